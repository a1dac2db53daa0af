/*
 * Output that shows a sprite and a color for a digit lamp.
 */
using UnityEngine;

namespace Hundred.Ui
{
    public abstract class LampValueProvider : MonoBehaviour
    {
        public abstract void Set(Sprite sprite);

        public abstract void Color(Color color);
    }
}
