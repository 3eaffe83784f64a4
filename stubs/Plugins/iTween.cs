// Stand-in for the iTween plug-in: ValueTo tweens a float and sends it by method name; PointOnPath.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }

    private float from, to, time, delay, elapsed;
    private EaseType easeType;
    private bool ignoreTimeScale;
    private string onUpdate, onComplete;
    private object onCompleteParams;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        // A missing time gives 0, ending the tween at once; iTween defaults to one second.
        tween.time = Convert.ToSingle(args["time"]);
        tween.delay = Convert.ToSingle(args["delay"]);
        // A missing easetype means linear here, not iTween's default easeOutExpo.
        tween.easeType = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.ignoreTimeScale = args["ignoretimescale"] is bool b && b;
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteParams = args["oncompleteparams"];
    }

    // Straight segments between the nodes, each segment an equal share of percent.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1)
        {
            return path[0];
        }
        // iTween curves through the nodes; this joins them with straight lines.
        float f = Mathf.Clamp01(percent) * (path.Length - 1);
        int i = Mathf.Min((int)f, path.Length - 2);
        return Vector3.Lerp(path[i], path[i + 1], f - i);
    }

    private void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        float eased = easeType == EaseType.easeInOutSine ? -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f) : t;
        if (onUpdate != null)
        {
            gameObject.SendMessage(onUpdate, from + (to - from) * eased, SendMessageOptions.DontRequireReceiver);
        }
        if (t >= 1f)
        {
            enabled = false;
            Destroy(this);
            if (onComplete != null)
            {
                gameObject.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
