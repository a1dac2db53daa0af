/*
 * Counts how many times input enters the threshold, stopping at count, and reports progress as
 * current over count; e.g. count 4 after two entries gives 0.5.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Stages
{
  public class ValueCounter : Elbenia.Value
  {
    [SerializeField]
    private Threshold threshold;
    [SerializeField]
    private Elbenia.Value input;
    [SerializeField]
    private int count;

    private int current;
    private float previous;

    public override float GetValue()
    {
      return (float)this.current / this.count;
    }

    public override void SetValue(float value)
    {
    }

    private void Update()
    {
      if (current >= this.count) return;

      var value = this.input.Get();
      // previous changes only on a crossing, so each entry is counted once however long the input
      // stays inside.
      if (this.threshold.In(value) != this.threshold.In(this.previous))
      {
        this.previous = value;
        if (this.threshold.In(value)) this.current++;
      }
    }
  }
}
