/// <summary>
/// The AudioType argument of AudioController.Play: which AudioSource plays the clip.
/// </summary>
public static class AudioType
{
	/// <summary> 界面音效: the UI source on the 2DUICamera (type 2) </summary>
	public const int Sound = 2;
	/// <summary> 按键音效: the click source (type 6) </summary>
	public const int Button = 6;
}
