// Stand-in for the Unity engine's RectTransform: the UI layout values, kept as plain numbers.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
