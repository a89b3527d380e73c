// Stand-in for UnityEngine.Screen and UnityEngine.SystemInfo (Unity 4 engine): plain fixed values
// of a 1280x720 phone; tests may change them.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;

		static Screen()
		{
			Host.OnReset += () => { width = 1280; height = 720; };
		}
	}

	public static class SystemInfo
	{
		public static int graphicsMemorySize = 512;
		/// <summary>-1: not known, as Unity reports on phones.</summary>
		public static int graphicsPixelFillrate = -1;
		public static int graphicsShaderLevel = 30;
		public static int processorCount = 4;
		public static int systemMemorySize = 1536;
	}
}
