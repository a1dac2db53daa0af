// Stand-in for the engine's render types: curves, sprites, meshes and renderers keep what they are
// given for tests to read; Gizmos records what was drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// The value at time: straight lines between neighbouring keys, the first or last key's
        /// value outside them, 0 without keys.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe from = keys[i - 1], to = keys[i];
                    return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>A blank placeholder picture; only its name tells sprites apart.</summary>
    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; private set; } = new Vector3[0];
        public int[] triangles { get; private set; } = new int[0];
        public Color32[] colors32 { get; private set; } = new Color32[0];
        public Vector2[] uv { get; private set; } = new Vector2[0];

        public void MarkDynamic()
        {
        }

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void SetTriangles(List<int> inTriangles, int submesh) => triangles = inTriangles.ToArray();
        public void SetColors(List<Color32> inColors) => colors32 = inColors.ToArray();

        public void SetUVs(int channel, List<Vector2> uvs) => uv = uvs.ToArray();

        public void UploadMeshData(bool markNoLongerReadable)
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Keeps a line of text per shape drawn, with the colour it was drawn in.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> drawn = new List<string>();

        static Gizmos()
        {
            Host.Cleared += () =>
            {
                drawn.Clear();
                color = Color.white;
            };
        }

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"Line {from} {to} {color}");
        public static void DrawSphere(Vector3 center, float radius) => drawn.Add($"Sphere {center} {radius} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add($"WireSphere {center} {radius} {color}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => drawn.Add($"WireCube {center} {size} {color}");
    }
}
