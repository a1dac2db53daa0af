/*
 * Writes the Value's current reading into a UI Text every frame with two decimals, so 0.5 shows as
 * 0.50.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Ui
{
    public class TextValue : MonoBehaviour
    {
        [SerializeField]
        private Text label;

        [SerializeField]
        private Elbenia.Value value;

        private void Update()
        {
            label.text = value.GetValue().ToString("0.00");
        }
    }
}
