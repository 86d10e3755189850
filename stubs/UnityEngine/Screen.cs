// Stand-in for the Unity engine: the screen is 640x480 unless the host sets another size.

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 480;
	}
}
