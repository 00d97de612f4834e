// Stand-in of the Unity engine (UnityEngine.Gradient): colour and alpha keys evaluated linearly over 0..1.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = (GradientColorKey[])colorKeys.Clone();
            this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
        }

        /// <summary>
        /// This always blends linearly between keys, unlike Unity, whose Gradient also has a mode
        /// that holds each key's colour until the next key.
        /// </summary>
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                float[] times = colorKeys.Select(key => key.time).ToArray();
                int k = Segment(times, time, out float t);
                c = Color.Lerp(colorKeys[k].color, colorKeys[Math.Min(k + 1, times.Length - 1)].color, t);
            }
            float a = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                float[] times = alphaKeys.Select(key => key.time).ToArray();
                int k = Segment(times, time, out float t);
                a = Mathf.Lerp(alphaKeys[k].alpha, alphaKeys[Math.Min(k + 1, times.Length - 1)].alpha, t);
            }
            return new Color(c.r, c.g, c.b, a);
        }

        private static int Segment(float[] times, float time, out float t)
        {
            t = 0f;
            if (time <= times[0])
            {
                return 0;
            }
            for (int i = 0; i + 1 < times.Length; i++)
            {
                if (time < times[i + 1])
                {
                    float span = times[i + 1] - times[i];
                    t = span > 0f ? (time - times[i]) / span : 1f;
                    return i;
                }
            }
            return times.Length - 1;
        }
    }
}
