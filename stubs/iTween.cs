// Stands in for the iTween tweening asset (own code written from the game's calls, not the asset's): ValueTo,
// ScaleTo and MoveTo with the keys the scripts pass, eased out exponentially over "time" after "delay".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo }

    string type;
    Hashtable args;
    float startTime;
    bool begun;
    Vector3 start;
    object lastValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        tween.startTime = Time.time;
    }

    float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    void Update()
    {
        float elapsed = Time.time - startTime - Number("delay", 0);
        if (elapsed < 0) return;
        float t = Math.Min(1, elapsed / Number("time", 1));
        float eased = t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (!begun)
        {
            begun = true;
            start = type == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
        }
        if (type == "value")
        {
            sendValue(t >= 1, eased);
        }
        else if (type == "scale")
        {
            transform.localScale = new Vector3(Lerp(start.x, Number("x", start.x), eased), Lerp(start.y, Number("y", start.y), eased), start.z);
        }
        else
        {
            Vector3 p = local ? transform.localPosition : transform.position;
            p.y = Lerp(start.y, Number("y", start.y), eased);
            if (local) transform.localPosition = p; else transform.position = p;
        }
        if (t >= 1) Destroy(this);
    }

    static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

    /// <summary>Sends "onupdate" a value of the type of "from" when it changes. Whole numbers are cut toward
    /// "from", so only the end gives "to" exactly.</summary>
    void sendValue(bool end, float eased)
    {
        double from = Convert.ToDouble(args["from"]), to = Convert.ToDouble(args["to"]);
        double v = end ? to : from + (to - from) * eased;
        object value = args["from"] is int ? (object)(int)v : (float)v;
        if (value.Equals(lastValue)) return;
        lastValue = value;
        gameObject.SendMessage((string)args["onupdate"], value);
    }
}
