/*
 * Shows input scaled by maximum and rounded to the nearest whole number; e.g. 0.42 with maximum 10
 * shows 4.
 */
using Hundred.Ui;
using UnityEngine;

namespace Hundred.Stages
{
  public class ValueToDisplay : MonoBehaviour
  {
    [SerializeField]
    private LampController controller;
    [SerializeField]
    private Elbenia.Value input;
    [SerializeField]
    private int maximum;

    private void Update()
    {
      controller.Set(Mathf.RoundToInt(input.Get() * maximum));
    }
  }
}
