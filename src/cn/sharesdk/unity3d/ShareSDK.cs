using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	/// <summary>
	/// 菜单弹出位置，相对指定控件
	/// </summary>
	public enum MenuArrowDirection
	{
		/// <summary>
		/// 上
		/// </summary>
		Up = 0x00000001,
		/// <summary>
		/// 下
		/// </summary>
		Down = 0x00000002,
		/// <summary>
		/// 左
		/// </summary>
		Left = 0x00000004,
		/// <summary>
		/// 右
		/// </summary>
		Right = 0x00000008,
		/// <summary>
		/// 任意
		/// </summary>
		Any = 0x0000000F,
		/// <summary>
		/// 未知方向（一般由平台指定）
		/// </summary>
		Unknown = 0x7FFFFFFF
	}

	/// <summary>
	/// A callback may fire with Begin before its final Success, Fail or Cancel.
	/// </summary>
	public enum ResponseState
	{
		/// <summary>
		///  开始操作
		/// </summary>
		Begin,
		/// <summary>
		///  操作成功
		/// </summary>
		Success,
		/// <summary>
		///  操作失败
		/// </summary>
		Fail,
		/// <summary>
		///  操作取消
		/// </summary>
		Cancel
	}

	/// <summary>
	/// The error table is only relevant when state is Fail.
	/// </summary>
	public delegate void AuthResultEvent (ResponseState state, PlatformType type, Hashtable error);

	public delegate void GetCredentialResultEvent (ResponseState state, PlatformType type, Hashtable credential, Hashtable error);

	/// <summary>
	/// The end flag marks the last callback for a share request; earlier calls may still report
	/// progress.
	/// </summary>
	public delegate void ShareResultEvent (ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public delegate void GetUserInfoResultEvent (ResponseState state, PlatformType type, Hashtable userInfo, Hashtable error);

	/// <summary>
	/// Users holds the returned friend list; error applies on failure.
	/// </summary>
	public delegate void GetFriendsResultEvent (ResponseState state, PlatformType type, ArrayList users, Hashtable error);
}
