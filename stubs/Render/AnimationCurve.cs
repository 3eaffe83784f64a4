// Stand-in for UnityEngine's AnimationCurve and Keyframe: linear between keys, clamped at the ends.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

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
                if (time < keys[i].time)
                {
                    var a = keys[i - 1];
                    // Unity instead follows each key's in and out tangents between keys.
                    return Mathf.Lerp(a.value, keys[i].value, (time - a.time) / (keys[i].time - a.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
