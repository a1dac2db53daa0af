// Stand-in for PlayMaker (HutongGames.PlayMaker): the component that hosts an Fsm on a GameObject.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Runs its Fsm from the engine's frame loop: the start state is entered at Start, and the
/// active state's unfinished actions get OnUpdate on every Update.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    private Fsm fsm;

    public Fsm Fsm => fsm ?? (fsm = new Fsm(this));

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    private void Start()
    {
        Fsm.Start();
    }

    private void Update()
    {
        Fsm.Update();
    }
}
