// Stand-in for the Unity engine, not the engine itself: vectors, the camera, box colliders and
// rays, the mouse and the cursor, as far as the scripts of src/ call them.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>A box of the given size, centred on its object.</summary>
    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public static class Physics
    {
        /// <summary>Finds the nearest box the ray enters within maxDistance; the direction is of unit length.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var box in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<BoxCollider>())
            {
                float enter = 0f, exit = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = box.transform.position[axis] - box.size[axis] / 2 - ray.origin[axis];
                    float high = low + box.size[axis], step = ray.direction[axis];
                    if (step == 0f)
                    {
                        if (low > 0f || high < 0f) exit = -1f;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(low / step, high / step));
                    exit = Math.Min(exit, Math.Max(low / step, high / step));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// Looks straight down from its position onto an 800 by 600 pixel screen; screen x follows
    /// world x, screen y follows world z, and a screen point's z is the depth below the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 1000f, centreX = 400f, centreY = 300f;

        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            centreX + (position.x - transform.position.x) * pixelsPerUnit,
            centreY + (position.z - transform.position.z) * pixelsPerUnit,
            transform.position.y - position.y);

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - centreX) / pixelsPerUnit,
            transform.position.y - position.z,
            transform.position.z + (position.y - centreY) / pixelsPerUnit);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, -1f, 0f));
    }

    public static class Input
    {
        /// <summary>Set by the host: the mouse in screen pixels, and whether the left button is held.</summary>
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        internal static bool wasHeld;
        static bool down, up;

        internal static void NextFrame()
        {
            down = mouseHeld && !wasHeld;
            up = wasHeld && !mouseHeld;
            wasHeld = mouseHeld;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        /// <summary>The texture the screen shows as the cursor.</summary>
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }
}
