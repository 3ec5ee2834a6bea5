// Stand-in for the Unity engine: the components that the scripts and the start put on objects.
// Nothing is drawn and no sound is played; the start reads the state these hold.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device: nothing is played.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Collider2D : Component { }

    /// <summary>A box of size world units centred on its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    /// <summary>An orthographic camera; screen pixels have (0, 0) at the bottom left.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.FindComponent<Camera>("MainCamera");

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f,
                               (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        /// <summary>z is the distance from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel + c.x,
                               (p.y - Screen.height / 2f) * UnitsPerPixel + c.y, c.z + p.z);
        }
    }

    /// <summary>A portrait phone screen.</summary>
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
