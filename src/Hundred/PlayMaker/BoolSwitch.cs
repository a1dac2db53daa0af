/*
 * PlayMaker action that compares a bool variable with a list of bool values and fires the event
 * paired with the first equal value, either once on entry or every frame.
 */
using HutongGames.PlayMaker;

namespace Hundred.PlayMaker
{
  [Tooltip("Sends an Event based on the value of an Boolean Variable.")]
  [ActionCategory(ActionCategory.Logic)]
  public class BoolSwitch : FsmStateAction
  {
    [RequiredField]
    public FsmBool boolVariable;

    /// <summary>
    /// compareTo and sendEvent are edited as one list, so index i in each array belongs together.
    /// </summary>
    [CompoundArray("Bool Switches", "Compare Bool", "Send Event")]
    public FsmBool[] compareTo;
    public FsmEvent[] sendEvent;
    public bool everyFrame;

    public override void Reset()
    {
      boolVariable = null;
      compareTo = new FsmBool[1];
      sendEvent = new FsmEvent[1];
      everyFrame = false;
    }

    public override void OnEnter()
    {
      DoBoolSwitch();

      // Without everyFrame the action finishes right after a single check.
      if (!everyFrame)
      {
        Finish();
      }
    }

    public override void OnUpdate()
    {
      DoBoolSwitch();
    }

    /// <summary>
    /// Only the first matching entry sends its event.
    /// </summary>
    void DoBoolSwitch()
    {
      // An unset variable sends nothing.
      if (boolVariable.IsNone)
      {
        return;
      }

      for (int i = 0; i < compareTo.Length; ++i)
      {
        if (boolVariable.Value == compareTo[i].Value)
        {
          Fsm.Event(sendEvent[i]);
          return;
        }
      }
    }
  }
}
