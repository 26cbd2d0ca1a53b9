// Stand-in for the Unity engine's Material: a color holder (there is no shader).
namespace UnityEngine
{
    public class Material : Object
    {
        public Material()
        {
            name = "Material";
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }
}
