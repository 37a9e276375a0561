// Small replacement for the iTween tweening library, written from its one caller (ItweenScaling):
// MoveTo with a linear ease and a ping-pong loop, the only kinds that caller asks for.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    public enum LoopType
    {
        pingPong
    }

    private Vector3 from, to;
    private float time, elapsed;

    /// <summary>Pairs keys and values: Hash("x", 3f, "time", 0.5f).</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>Moves the target's position linearly to the given x, y, z in "time" seconds, then back, over and over.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = new Vector3(Get(args, "x", tween.from.x), Get(args, "y", tween.from.y), Get(args, "z", tween.from.z));
        tween.time = Get(args, "time", 1);
    }

    private static float Get(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float leg = elapsed / time % 2;
        transform.position = from + (to - from) * (leg <= 1 ? leg : 2 - leg);
    }
}
