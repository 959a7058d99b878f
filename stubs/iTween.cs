// Stand-in for iTween, the tween library: a small replacement written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens that move a value over the frames (Engine.Frame ticks them) and call back by method
/// name: "onupdate" each frame with the value, "oncomplete" once at the end. Keys are read in
/// any case. A tween on an inactive object waits; a looping one never completes.
/// </summary>
public class iTween
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInOutBack,
        easeOutCirc,
        easeOutExpo
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private sealed class Tween
    {
        public GameObject Target;
        public string Kind;
        public Hashtable Args;
        public float Elapsed;
        public bool Begun;
        public bool Backwards;
        public object From;
        public object To;
    }

    private static readonly List<Tween> tweens = new List<Tween>();

    /// <summary>
    /// An odd last argument is dropped here without any message, whereas iTween's Hash logs an
    /// error and returns null when the argument count is odd.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Add(target, "value", args); }
    public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }
    public static void RotateAdd(GameObject target, Hashtable args) { Add(target, "rotate", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Add(target, "shake", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Add(target, "punch", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Add(target, "fade", args); }

    public static void Stop(GameObject target)
    {
        tweens.RemoveAll(t => t.Target == target);
    }

    public static void StopByName(string name)
    {
        tweens.RemoveAll(t => (string)t.Args["name"] == name);
    }

    public static void StopByName(GameObject target, string name)
    {
        tweens.RemoveAll(t => t.Target == target && (string)t.Args["name"] == name);
    }

    private static void Add(GameObject target, string kind, Hashtable args)
    {
        tweens.Add(new Tween { Target = target, Kind = kind, Args = args });
    }

    private static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    internal static void Clear()
    {
        tweens.Clear();
    }

    internal static void Tick(float seconds)
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween) || !tween.Target.activeInHierarchy)
            {
                if (tween.Target.destroyed)
                {
                    tweens.Remove(tween);
                }
                continue;
            }
            tween.Elapsed += seconds;
            float delay = Number(tween.Args, "delay", 0f);
            if (tween.Elapsed < delay)
            {
                continue;
            }
            if (!tween.Begun)
            {
                tween.Begun = true;
                Begin(tween);
            }
            float time = Number(tween.Args, "time", 1f);
            float progress = time <= 0f ? 1f : Math.Min(1f, (tween.Elapsed - delay) / time);
            Apply(tween, Ease(tween.Args["easetype"], tween.Backwards ? 1f - progress : progress), progress >= 1f);
            if (progress < 1f)
            {
                continue;
            }
            object loop = tween.Args["looptype"];
            if (loop != null && (LoopType)loop != LoopType.none)
            {
                tween.Elapsed = delay;
                tween.Backwards = (LoopType)loop == LoopType.pingPong && !tween.Backwards;
                continue;
            }
            tweens.Remove(tween);
            if (tween.Args["oncomplete"] is string complete)
            {
                (tween.Args["oncompletetarget"] as GameObject ?? tween.Target).SendMessage(complete);
            }
        }
    }

    /// <summary>
    /// Takes the start and end values when the delay is over.
    /// </summary>
    private static void Begin(Tween tween)
    {
        Transform transform = tween.Target.transform;
        Hashtable args = tween.Args;
        switch (tween.Kind)
        {
            case "value":
                tween.From = args["from"];
                tween.To = args["to"];
                break;
            case "move":
                Vector3 end = transform.position;
                if (args["position"] is Vector3 position)
                {
                    end = position;
                }
                end = new Vector3(Number(args, "x", end.x), Number(args, "y", end.y), Number(args, "z", end.z));
                tween.From = transform.position;
                tween.To = end;
                break;
            case "scale":
                tween.From = transform.localScale;
                tween.To = (Vector3)args["scale"];
                break;
            case "rotate":
                tween.From = transform.localRotation;
                // Only the z key is read, as degrees about the z axis, whereas iTween's RotateAdd
                // also takes x, y and an amount vector.
                tween.To = Number(args, "z", 0f);
                break;
            case "shake":
                tween.From = transform.localPosition;
                break;
            case "punch":
                tween.From = transform.localScale;
                break;
            case "fade":
                Color colour = Tinted(tween.Target);
                tween.From = colour.a;
                tween.To = Number(args, "alpha", 0f);
                break;
        }
    }

    private static void Apply(Tween tween, float p, bool last)
    {
        Transform transform = tween.Target.transform;
        switch (tween.Kind)
        {
            case "value":
                object value = tween.From is Color from
                    ? (object)Color.Lerp(from, (Color)tween.To, p)
                    : Convert.ToSingle(tween.From) + (Convert.ToSingle(tween.To) - Convert.ToSingle(tween.From)) * p;
                if (tween.Args["onupdate"] is string update)
                {
                    // The update message always goes to the tweened object, whereas iTween also
                    // honours an onupdatetarget key, which this stub ignores.
                    tween.Target.SendMessage(update, value);
                }
                break;
            case "move":
                transform.position = Lerp((Vector3)tween.From, (Vector3)tween.To, p);
                break;
            case "scale":
                transform.localScale = Lerp((Vector3)tween.From, (Vector3)tween.To, p);
                break;
            case "rotate":
                transform.localRotation = (Quaternion)tween.From * Quaternion.Euler(0, 0, (float)tween.To * p);
                break;
            case "shake":
                Vector3 amount = (Vector3)tween.Args["amount"] * (last ? 0f : 1f - p);
                transform.localPosition = (Vector3)tween.From + new Vector3(Spread(amount.x), Spread(amount.y), Spread(amount.z));
                break;
            case "punch":
                transform.localScale = (Vector3)tween.From + (Vector3)tween.Args["amount"] * (float)(Math.Sin(p * Math.PI * 3) * (1 - p));
                break;
            case "fade":
                Color colour = Tinted(tween.Target);
                colour.a = (float)tween.From + ((float)tween.To - (float)tween.From) * p;
                if (tween.Target.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                {
                    sprite.color = colour;
                }
                else if (tween.Target.GetComponent<UnityEngine.UI.Image>() is UnityEngine.UI.Image image)
                {
                    image.color = colour;
                }
                break;
        }
    }

    private static Color Tinted(GameObject target)
    {
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        UnityEngine.UI.Image image = target.GetComponent<UnityEngine.UI.Image>();
        return sprite != null ? sprite.color : image != null ? image.color : Color.white;
    }

    private static float Spread(float amount)
    {
        return UnityEngine.Random.Range(-amount, amount);
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float p)
    {
        return from + (to - from) * p;
    }

    private static float Ease(object easeType, float t)
    {
        const double back = 1.70158;
        // A missing easetype gives linear here, whereas iTween defaults to easeOutExpo. An
        // easetype given as a string, which iTween accepts, fails this cast.
        switch (easeType == null ? EaseType.linear : (EaseType)easeType)
        {
            case EaseType.easeOutBack:
                return (float)(1 + (back + 1) * Math.Pow(t - 1, 3) + back * Math.Pow(t - 1, 2));
            case EaseType.easeInOutBack:
                double b = back * 1.525;
                return (float)(t < 0.5
                    ? Math.Pow(2 * t, 2) * ((b + 1) * 2 * t - b) / 2
                    : (Math.Pow(2 * t - 2, 2) * ((b + 1) * (t * 2 - 2) + b) + 2) / 2);
            case EaseType.easeOutCirc:
                return (float)Math.Sqrt(1 - Math.Pow(t - 1, 2));
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : (float)(1 - Math.Pow(2, -10 * t));
            default:
                return t;
        }
    }
}
