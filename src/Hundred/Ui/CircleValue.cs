/*
 * Shows a value as a radial image fill: the size of the value sets the fill amount and its sign
 * sets the direction, with negative values filling counterclockwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Ui
{
  public class CircleValue : MonoBehaviour
  {
    [SerializeField]
    private Image image;
    [SerializeField]
    private Elbenia.Value value;

    private void Update()
    {
      var amount = value.GetValue();
      if (amount < 0)
      {
        image.fillClockwise = false;
        image.fillAmount = -amount;
      }
      else
      {
        image.fillClockwise = true;
        image.fillAmount = amount;
      }
    }
  }
}
