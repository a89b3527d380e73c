namespace WhiteCat
{
	/// <summary>
	/// Chooses how a tween along a path sets the rotation of the moving object.
	/// </summary>
	public enum RotationMode
	{
		/// <summary>
		/// Ignore rotation
		/// </summary>
		Ignore,
		/// <summary>
		/// Constant.Up
		/// </summary>
		ConstantUp,
		/// <summary>
		/// Slerp between CatTweenPath nodes
		/// </summary>
		SlerpNodes,
		/// <summary>
		/// Minimize delta angle between rotations in path
		/// </summary>
		MinimizeDelta
	}
}
