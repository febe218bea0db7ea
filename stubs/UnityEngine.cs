// A plain stand-in for the Unity engine, its UI and TextMeshPro, not Unity: only what this project uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null is false here; Unity's operator is also false for destroyed objects.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new();
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        List<Component> components = new();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Only sets the flag: unlike Unity, children stay active and no OnDisable or OnEnable is
        /// sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here, unlike Unity, where Awake runs during
            // AddComponent.
            T component = new() { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
        /// <summary>
        /// Ignores scale and has no setter, unlike Unity's position.
        /// </summary>
        public Vector3 position => parent ? parent.position + parent.rotation * localPosition : localPosition;
        public Quaternion rotation => parent ? parent.rotation * localRotation : localRotation;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new(0, 1, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        // About z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float s = MathF.Sin(degrees * MathF.PI / 360);
            return new(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new(r.x, r.y, r.z);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new(1, 0, 0, 1);
        public static Color clear => new(0, 0, 0, 0);
    }

    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new() { mask = mask };
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s, where Unity measures each frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class TooltipAttribute(string tooltip) : Attribute;

    public class HeaderAttribute(string header) : Attribute;

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    public class Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : Object
    {
        public int width = width, height = height;
        Color[] pixels = new Color[width * height];

        // Outside the texture, coordinates repeat.
        ref Color Pixel(int x, int y) => ref pixels[(y % height + height) % height * width + (x % width + width) % width];
        public void SetPixel(int x, int y, Color color) => Pixel(x, y) = color;
        public Color GetPixel(int x, int y) => Pixel(x, y);

        // No GPU to upload to.
        public void Apply()
        {
        }
    }

    public class Material
    {
        public Texture2D mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    // An axis-aligned box centred on its transform.
    public class Collider : Component
    {
        public Vector3 size;
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Collider collider;
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask) => GameObject.all
            .Where(o => o.activeSelf && (layerMask >> o.layer & 1) != 0).SelectMany(o => o.GetComponents<Collider>());

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new();
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 low = c.transform.position + c.size * -0.5f;
                float near = 0, far = maxDistance;
                for (int k = 0; k < 3; k++)
                {
                    float a = (low[k] - ray.origin[k]) / ray.direction[k];
                    float b = (low[k] + c.size[k] - ray.origin[k]) / ray.direction[k];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    Vector3 p = ray.origin + ray.direction * near + low * -1;
                    hit.collider = c;
                    // Unity fills textureCoord only for mesh colliders; here any box gives one
                    // from the hit point's x and y over its size, whichever face is hit.
                    hit.textureCoord = new(p.x / c.size.x, p.y / c.size.y);
                }
            }
            return hit.collider;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Colliders(layerMask).Any(c =>
            Enumerable.Range(0, 3).Sum(k => Math.Pow(Math.Max(Math.Abs(c.transform.position[k] - position[k]) - c.size[k] / 2, 0), 2))
            <= radius * radius);
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Adds the motion with no collision, unlike Unity, which stops and slides at colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.localPosition += motion;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5, fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        // An orthographic ray, the screen's centre at the camera.
        public Ray ScreenPointToRay(Vector3 point)
        {
            float pixel = 2 * orthographicSize / pixelHeight;
            return new(transform.position + transform.right * ((point.x - pixelWidth / 2) * pixel)
                + transform.rotation * Vector3.up * ((point.y - pixelHeight / 2) * pixel), transform.forward);
        }
    }

    // Set by the host; mouseButtonUp and keysDown last one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButton, mouseButtonUp;
        public static HashSet<KeyCode> keysDown = new();
        public static Dictionary<string, float> axes = new();
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        List<Action<T0>> listeners = new();
        public void AddListener(Action<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    // Picking another option calls the listeners.
    public class Dropdown : MonoBehaviour
    {
        int option;
        public Events.UnityEvent<int> onValueChanged = new();
        public int value
        {
            get => option;
            set
            {
                // Any int is kept, with no clamping to an option list as in Unity's Dropdown.
                if (value != option)
                    onValueChanged.Invoke(option = value);
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Dropdown : UnityEngine.UI.Dropdown
    {
    }
}
