// Stand-in for the iTween plug-in (not on these machines): linear moves run by the engine stand-in's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    string oncomplete;
    bool running;

    /// <summary>
    /// A table of the key, value pairs given in turn.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the target's position to "position" over "time" seconds, then sends "oncomplete" to
    /// it. Other keys are ignored. While a move runs on the target, a new one is not taken.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.running)
            {
                return;
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.oncomplete = args["oncomplete"] as string;
        tween.running = true;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    void Update()
    {
        if (!running) return;

        elapsed += Time.deltaTime;
        if (elapsed < time)
        {
            transform.position = from + (to - from) * (elapsed / time);
            return;
        }

        transform.position = to;
        running = false;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
