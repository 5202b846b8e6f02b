// Stand-in for iTween: MoveTo, ScaleTo and ShakeRotation tween linearly over "time" via a
// temporary iTween component, then set the end value, send "oncomplete" and remove themselves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none }

    int kind; // 0 world position, 1 local position, 2 local scale, 3 shake rotation
    Vector3 from, to;
    Quaternion rot;
    float time, elapsed;
    string oncomplete;
    GameObject target;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, args["islocal"] is bool local && local ? 1 : 0, "position");
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, 2, "scale");
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = 3;
        t.rot = target.transform.localRotation;
        t.to = amount;
        t.time = time;
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    /// <summary>
    /// Keys other than the end value, x, y, time, oncomplete and oncompletetarget, such as delay or
    /// easetype, have no effect here, unlike iTween.
    /// </summary>
    static void Launch(GameObject target, Hashtable args, int kind, string endKey)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.from = t.Value;
        Vector3 end = args[endKey] is Vector3 v ? v : t.from;
        if (args.ContainsKey("x"))
        {
            end.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            end.y = Convert.ToSingle(args["y"]);
        }
        t.to = end;
        t.time = Convert.ToSingle(args["time"] ?? 1f);
        t.oncomplete = args["oncomplete"] as string;
        t.target = args["oncompletetarget"] as GameObject ?? target;
    }

    Vector3 Value
    {
        get { return kind == 0 ? transform.position : kind == 1 ? transform.localPosition : transform.localScale; }
        set
        {
            if (kind == 0) transform.position = value;
            else if (kind == 1) transform.localPosition = value;
            else transform.localScale = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (kind == 3)
        {
            float s = (float)Math.Sin(elapsed * 60f);
            transform.localRotation = elapsed < time
                ? Quaternion.Euler(rot.x + to.x * s, rot.y + to.y * s, rot.z + to.z * s)
                : rot;
        }
        else
        {
            Value = elapsed < time ? from + (to - from) * (elapsed / time) : to;
        }
        if (elapsed < time)
        {
            return;
        }
        if (oncomplete != null && target)
        {
            target.SendMessage(oncomplete);
        }
        Destroy(this);
    }
}
