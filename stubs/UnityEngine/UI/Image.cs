// Stand-in for the Unity engine's UI Image: a tint and a fill amount (nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1f;

        public Color color { get; set; } = Color.white;

        // 0..1, clamped as in the engine.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}
