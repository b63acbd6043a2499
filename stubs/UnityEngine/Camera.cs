// Stands in for Unity's Camera with one fixed projection: a 1920x1080 screen, 100 pixels per world unit
// around the camera's x,y; rays go along +z from the camera's z (camera rotation ignored).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f, HalfWidth = 960f, HalfHeight = 540f;
        public int cullingMask = -1;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - HalfWidth) / PixelsPerUnit, p.y + (screen.y - HalfHeight) / PixelsPerUnit, p.z + screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 w = ScreenToWorldPoint(screen);
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }

        // z of the result is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3((world.x - p.x) * PixelsPerUnit + HalfWidth, (world.y - p.y) * PixelsPerUnit + HalfHeight, world.z - p.z);
        }
    }
}
