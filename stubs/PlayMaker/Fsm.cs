// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine, its states and the action base.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// A state machine the host builds in code: states with actions, and transitions from a state
    /// on an event name to another state. "FINISHED" is sent when all actions of the active state
    /// have finished.
    /// </summary>
    public class Fsm
    {
        private readonly PlayMakerFSM component;
        private readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
        private FsmState start;
        private FsmState active;
        // While actions run, an event they send is kept here and followed once the call returns,
        // so the rest of the old state's actions are skipped.
        private bool running;
        private FsmState next;
        // How many of the active state's actions got OnEnter: only those get OnExit.
        private int entered;

        public Fsm(PlayMakerFSM component)
        {
            this.component = component;
        }

        public string ActiveStateName => active?.Name;

        internal GameObject Owner => component.gameObject;

        public FsmState AddState(string name)
        {
            var state = new FsmState(this, name);
            states.Add(name, state);
            start = start ?? state;
            return state;
        }

        public void AddTransition(string from, string eventName, string to)
        {
            states[from].Transitions[eventName] = to;
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        /// <summary>
        /// Moves along the active state's transition for this event; an event without one is
        /// ignored. Sent while actions run, only the first such event counts.
        /// </summary>
        public void Event(string eventName)
        {
            string to;
            if (active == null || eventName == null || !active.Transitions.TryGetValue(eventName, out to))
            {
                return;
            }
            if (!running)
            {
                Enter(states[to]);
            }
            else if (next == null)
            {
                next = states[to];
            }
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null || ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner)
            {
                return Owner;
            }
            return ownerDefault.GameObject;
        }

        internal void Start()
        {
            Enter(start);
        }

        internal void Update()
        {
            if (active != null)
            {
                Enter(Run(action => { if (!action.Finished) action.OnUpdate(); }, active.Actions.Count));
            }
        }

        /// <summary>
        /// Leaves the active state for the given one (none: stays), then follows the event its
        /// actions sent, or "FINISHED", until a state stays.
        /// </summary>
        private void Enter(FsmState state)
        {
            while (state != null)
            {
                if (active != null)
                {
                    Run(action => action.OnExit(), entered);
                }
                active = state;
                active.Actions.ForEach(action => action.Finished = false);
                entered = 0;
                state = Run(action => { entered++; action.OnEnter(); }, active.Actions.Count);
            }
        }

        /// <summary>
        /// Calls the first count actions of the active state until one sends an event with a
        /// transition. Returns that event's state, else the "FINISHED" state once all actions have
        /// finished.
        /// </summary>
        private FsmState Run(Action<FsmStateAction> call, int count)
        {
            running = true;
            next = null;
            try
            {
                for (var i = 0; i < count; i++)
                {
                    call(active.Actions[i]);
                    if (next != null)
                    {
                        return next;
                    }
                }
            }
            finally
            {
                running = false;
            }
            string to;
            if (active.Actions.TrueForAll(action => action.Finished) && active.Transitions.TryGetValue("FINISHED", out to))
            {
                return states[to];
            }
            return null;
        }
    }

    public class FsmState
    {
        private readonly Fsm fsm;
        internal readonly List<FsmStateAction> Actions = new List<FsmStateAction>();
        internal readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();

        internal FsmState(Fsm fsm, string name)
        {
            this.fsm = fsm;
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Adds the action with its defaults (Reset) and returns it, so the host can set its fields.
        /// </summary>
        public T AddAction<T>(T action) where T : FsmStateAction
        {
            action.Fsm = fsm;
            action.Reset();
            Actions.Add(action);
            return action;
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public GameObject Owner => Fsm.Owner;
        public bool Finished { get; internal set; }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }

        public void Finish()
        {
            Finished = true;
        }
    }
}
