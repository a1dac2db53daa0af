/*
 * Turns touches near this object into the inherited pressed flag, following one finger at a time
 * by its fingerId. While no finger is tracked, each frame scans every touch and captures any that
 * lands inside radius. Once a finger is tracked, the code only checks whether that finger is still
 * down. In non-toggle mode pressed mirrors that finger; in toggle mode each new capture flips
 * pressed and releasing leaves it unchanged. Nothing runs unless HundredInput.IsGame() is true.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Dooo
{
    public class MultiButtonInput : Interactable
    {
        [SerializeField]
        private bool toggle;

        [SerializeField]
        private float radius = 1f;

        /// <summary>
        /// -1 means no finger is tracked; any other value is the fingerId of the touch that
        /// captured the button.
        /// </summary>
        private int fingerId = -1;

        protected void Update()
        {
            if (HundredInput.IsGame())
            {
                if (Input.touchCount > 0)
                {
                    if (fingerId == -1)
                    {
                        for (int i = 0, count = Input.touchCount; i < count; i++)
                        {
                            Touch touch = Input.GetTouch(i);
                            // The screen point is converted by HundredInput.Position relative to
                            // this transform, then measured against transform.position.
                            Vector3 position = HundredInput.Position(transform, touch.position);
                            float distance = Utils.MathUtil.Length(position, transform.position);

                            if (distance < radius)
                            {
                                if (toggle)
                                {
                                    pressed = !pressed;
                                }
                                else
                                {
                                    pressed = true;
                                }

                                fingerId = touch.fingerId;
                            }
                        }
                    }
                    else
                    {
                        bool found = false;

                        for (int i = 0, count = Input.touchCount; i < count; i++)
                        {
                            if (Input.GetTouch(i).fingerId == fingerId)
                            {
                                found = true;
                            }
                        }

                        // Only a non-toggle button follows the finger, so pressed turns false on
                        // the frame the tracked finger disappears; a toggled state survives the
                        // release.
                        if (pressed && !toggle)
                        {
                            pressed = found;
                        }

                        if (!found)
                        {
                            fingerId = -1;
                        }
                    }
                }
                else
                {
                    // With no touches at all, a non-toggle button releases while a toggle keeps
                    // its state: toggle true and pressed true stays true.
                    pressed = pressed && toggle;
                    fingerId = -1;
                }
            }
        }

        protected void OnDrawGizmosSelected()
        {
            // The radius circle is drawn only for objects without a RectTransform.
            if (GetComponent<RectTransform>() == null)
            {
                Gizmos.DrawWireSphere(transform.position, radius);
            }
        }
    }
}
