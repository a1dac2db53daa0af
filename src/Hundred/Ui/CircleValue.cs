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
      var temp = value.GetValue();
      // A negative value fills the image counter-clockwise by its magnitude.
      if (temp < 0)
      {
        image.fillClockwise = false;
        image.fillAmount = -temp;
      }
      else
      {
        image.fillClockwise = true;
        image.fillAmount = temp;
      }
    }
  }
}
