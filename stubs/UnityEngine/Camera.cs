// Stand-in for the Unity engine's orthographic Camera, looking along +z.
namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// Defaults to 10, where a new Unity camera has 5.
        /// </summary>
        public float orthographicSize = 10f;
        public Color backgroundColor;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                // Ignores whether the camera is enabled; Unity returns the first enabled tagged
                // camera.
                GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
                return cameras.Length == 0 ? null : cameras[0].GetComponent<Camera>();
            }
        }

        private float UnitsPerPixel
        {
            get { return 2f * orthographicSize / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (position.y - Screen.height / 2f) * UnitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (position.y - eye.y) / UnitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(position);
            return new Ray(new Vector3(origin.x, origin.y, transform.position.z), Vector3.forward);
        }
    }
}
