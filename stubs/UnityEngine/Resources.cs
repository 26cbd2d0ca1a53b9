// Stand-in for the Unity engine's Resources: asset unloading, which has nothing to free here.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }
}
