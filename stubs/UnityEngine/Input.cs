// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
// There is no geometry: what a click hits is what the start has put under the pointer.

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>
        /// Set by the start for the frame of a click; the player loop clears it.
        /// </summary>
        internal static bool leftButtonDown;

        public static Vector3 mousePosition { get; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && leftButtonDown;
        }
    }

    /// <summary>
    /// The last camera created is the main one.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main { get; private set; }

        public Camera()
        {
            main = this;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray();
        }
    }

    /// <summary>
    /// Stands for the pointer's line into the scene.
    /// </summary>
    public struct Ray
    {
    }

    public struct RaycastHit
    {
        internal Transform _transform;

        public Transform transform { get { return _transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// The object under the pointer, or null for none.
        /// </summary>
        internal static Transform underPointer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { _transform = underPointer };
            return underPointer != null;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The last event system created is the current one.
    /// </summary>
    public class EventSystem : Component
    {
        public static EventSystem current { get; private set; }
        internal bool pointerOverUI;

        public EventSystem()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOverUI;
        }
    }
}
