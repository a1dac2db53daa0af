/*
 * Reads its inputs as a binary number, where input i adds 2 to the power i when it is inside the
 * threshold. The number is shown with at least two digits, and GetValue reports 1 only when it
 * equals awaits.
 */
using UnityEngine;
using Hundred.Ui;
using Vil.Components;

namespace Hundred.Stages
{
  public class SwitchDisplay : Elbenia.Value
  {
    private int current;
    
    [SerializeField]
    private LampController controller;
    [SerializeField]
    private Threshold threshold;
    [SerializeField]
    private Elbenia.Value[] inputs;
    [SerializeField]
    private int awaits = 53;

    public override float GetValue()
    {
      return current == awaits ? 1 : 0;
    }

    public override void SetValue(float value)
    {
    }

    private void Update()
    {
      current = 0;
      var bit = 1;
      for (int i = 0, m = inputs.Length; i < m; i++)
      {
        if (threshold.In(this.inputs[i].Get()))
        {
          current |= bit;
        }
        // Doubles bit: 1, 2, 4, 8 and so on; e.g. inputs 0 and 2 inside the threshold give 5,
        // shown as "05".
        bit += bit;
      }
      controller.Set(current < 10 ? "0" + current : current + string.Empty);
    }
  }
}
