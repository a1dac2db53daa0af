/*
 * Tints target between from and to by the value; Color.Lerp clamps the value, so anything below 0
 * or above 1 gives the end colours.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Ui
{
  public class ColorValue : MonoBehaviour
  {
    [SerializeField]
    private Elbenia.Value value;
    [SerializeField]
    private MaskableGraphic target;
    [SerializeField]
    private Color from;
    [SerializeField]
    private Color to;

    private void Update()
    {
      target.color = Color.Lerp(from, to, this.value.GetValue());
    }
  }
}
