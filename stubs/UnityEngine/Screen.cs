// Stand-in for the Unity engine's Screen: a resolution the host sets and the game may change.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            SetSize(width, height);
        }

        internal static void SetSize(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
        }
    }
}
