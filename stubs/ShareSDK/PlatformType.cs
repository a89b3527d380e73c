// Stand-in for ShareSDK's PlatformType (cn.sharesdk.unity3d): only named as a type in the project's callback delegates; no value is used.
namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
	}
}
