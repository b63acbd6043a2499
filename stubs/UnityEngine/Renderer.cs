// Stands in for Unity's Renderer, MeshRenderer and RenderSettings: they draw nothing and hold their materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material own;

        internal override void Created() => own = null;

        // The renderer's own copy of its material, made on first use (the material it was given stays unchanged).
        public Material material
        {
            get
            {
                if (own == null || own != sharedMaterial)
                    sharedMaterial = own = sharedMaterial == null ? new Material(name) : new Material(sharedMaterial);
                return own;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}
