/*
 * Component whose OnGUI callback draws nothing.
 */
using UnityEngine;

namespace Hundred
{
    public class VibrationTest : MonoBehaviour
    {
        private void OnGUI()
        {
        }
    }
}
