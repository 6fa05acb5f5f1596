// Stand-in for Unity's built-in components, input, cursor, physics and render textures: only what
// the game, the example and the tests call. Nothing is drawn or heard; what a player would notice is
// reported through Engine.Report.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 scale = parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            // isPlaying stays true until Stop is called; unlike Unity, it does not turn false when
            // the clip would have ended.
            Engine.Report("sound " + name + ": " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Report("sound " + name + ": " + oneShot?.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void SetBool(string parameter, bool value)
        {
            Engine.Report("animator " + name + " " + parameter + "=" + value);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Engine.Report("particles " + name);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Texture2D : Object
    {
        public Texture2D(string name)
        {
            this.name = name;
        }
    }

    /// <summary>An axis-aligned box of the object's world scale round its position.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            // The motion is applied in full with no collision test, unlike Unity's controller,
            // which is stopped by colliders and slides along them.
            if (enabled)
                transform.position += motion;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject o in Engine.objects)
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null || !c.enabled || !o.activeInHierarchy)
                    continue;
                // Every collider, whatever its kind, is tested as a box of the object's world
                // scale, aligned to the world axes. Unlike Unity, the object's rotation and the
                // collider's own size and shape are not used.
                Vector3 centre = o.transform.position, half = o.transform.lossyScale * 0.5f;
                float near = 0f, far = maxDistance;
                bool inside = true;
                float[] from = { origin.x, origin.y, origin.z }, dir = { direction.x, direction.y, direction.z };
                float[] low = { centre.x - Math.Abs(half.x), centre.y - Math.Abs(half.y), centre.z - Math.Abs(half.z) };
                float[] high = { centre.x + Math.Abs(half.x), centre.y + Math.Abs(half.y), centre.z + Math.Abs(half.z) };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    inside &= from[i] > low[i] && from[i] < high[i];
                    if (Math.Abs(dir[i]) < 1e-9f)
                    {
                        if (from[i] < low[i] || from[i] > high[i])
                            near = float.MaxValue;
                        continue;
                    }
                    float t1 = (low[i] - from[i]) / dir[i], t2 = (high[i] - from[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hit.distance)
                    hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Space and Escape exist here, unlike Unity's full set of key codes.
        /// </summary>
        Space,
        Escape
    }

    public static class Input
    {
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host presses a key (a KeyCode name) or button for one frame.</summary>
        public static void Press(string keyOrButton) => pressed.Add(keyOrButton.ToLowerInvariant());
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLowerInvariant());
        public static bool GetButtonDown(string button) => pressed.Contains(button.ToLowerInvariant());
        /// <summary>
        /// The value set by the host is returned as it is, unlike Unity's GetAxis, which smooths
        /// keyboard axes toward their target over time.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float value) ? value : 0f;

        internal static void EndFrame() => pressed.Clear();

        internal static void Reset()
        {
            pressed.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public enum CursorMode
    {
        Auto
    }

    /// <summary>The cursor is seen while it is visible and not locked.</summary>
    public static class Cursor
    {
        static CursorLockMode lockMode;
        static bool isVisible = true, shown = true;
        static Texture2D texture;

        public static CursorLockMode lockState
        {
            get => lockMode;
            set
            {
                lockMode = value;
                Changed();
            }
        }

        public static bool visible
        {
            get => isVisible;
            set
            {
                isVisible = value;
                Changed();
            }
        }

        public static void SetCursor(Texture2D cursorTexture, Vector2 hotspot, CursorMode mode)
        {
            if (cursorTexture != texture)
                Engine.Report("cursor texture " + cursorTexture?.name);
            texture = cursorTexture;
        }

        static void Changed()
        {
            bool seen = isVisible && lockMode != CursorLockMode.Locked;
            if (seen != shown)
                Engine.Report(seen ? "cursor shown" : "cursor hidden");
            shown = seen;
        }

        internal static void Reset()
        {
            lockMode = CursorLockMode.None;
            isVisible = shown = true;
            texture = null;
        }
    }

    public enum FilterMode
    {
        Point
    }

    /// <summary>An image held as pixels, row by row from the bottom.</summary>
    public class RenderTexture : Object
    {
        readonly Color[] pixels;
        public FilterMode filterMode;

        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// A new texture is made on every call and release does nothing, unlike Unity, which pools
        /// temporary render textures for reuse.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height);

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public static class Graphics
    {
        /// <summary>Copies source to the size of dest, sampling the nearest pixel.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest)
        {
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.SetPixel(x, y, source.GetPixel(x * source.width / dest.width, y * source.height / dest.height));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
