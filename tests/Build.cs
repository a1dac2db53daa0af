using System.Linq;
using Hundred;
using UnityEngine;

// Builds in code what a scene would hold.
static class Build
{
    // A component on a new object, its serialized fields filled by name as a scene file does.
    public static T Add<T>(params object[] fields) where T : Component
    {
        return On<T>(new GameObject(typeof(T).Name), fields);
    }

    // The same on a UI object (RectTransform).
    public static T Ui<T>(params object[] fields) where T : Component
    {
        return On<T>(new GameObject(typeof(T).Name, typeof(RectTransform)), fields);
    }

    public static T On<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
        {
            Host.Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    // An object with that tag holding an FSM that moves to the state named after each event it
    // gets, from any state: ActiveStateName is the last event that arrived.
    public static PlayMakerFSM Fsm(string tag, params string[] events)
    {
        var fsm = new GameObject(tag) { tag = tag }.AddComponent<PlayMakerFSM>();
        fsm.Fsm.AddState("Idle");
        foreach (var e in events)
        {
            fsm.Fsm.AddState(e);
        }
        foreach (var from in new[] { "Idle" }.Concat(events))
        {
            foreach (var e in events)
            {
                fsm.Fsm.AddTransition(from, e, e);
            }
        }
        return fsm;
    }

    // A stage with levels "1-1", "1-2"... of empty prefabs, the first one running.
    public static HundredStage Stage(int levels = 2)
    {
        var items = new LevelItem[levels];
        for (var i = 0; i < levels; i++)
        {
            var n = "1-" + (i + 1);
            items[i] = new LevelItem
            {
                name = n,
                prefab = Host.Asset(new GameObject("Level " + n)),
                hint = new Solution { en = "hint " + n, ru = "подсказка " + n },
                clue = new Solution { en = "clue " + n, ru = "ключ " + n },
                solution = new Solution { en = "solution " + n, ru = "решение " + n },
            };
        }
        var stage = Add<HundredStage>("levels", items);
        stage.Next();
        return stage;
    }
}
