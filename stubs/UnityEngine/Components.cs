// Stand-in for the Unity engine (not Unity's code): the plain components the scripts touch, which
// keep their state and draw or play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera over a fixed screen of Screen.width x Screen.height pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// This stub does not check that the Camera component is enabled, while Unity's Camera.main
        /// returns only an enabled camera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.inScene && !o.destroyed && o.CompareTag("MainCamera") && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel, p.y + (position.y - Screen.height / 2f) * unitsPerPixel, p.z + position.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed writable fields here, whereas Unity's Screen.width and Screen.height are
        /// read-only and report the real window.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class ParticleSystem : Component { }

    public class LineRenderer : Component
    {
        public float startWidth, endWidth;
        public Vector3[] points = new Vector3[0];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => System.Array.Resize(ref points, count);
        public void SetPositions(Vector3[] positions) => points = positions.ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }
}
