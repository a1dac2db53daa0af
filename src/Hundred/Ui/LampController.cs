/*
 * Holds a digit string and drives a row of lamps with one digit each. Set and Add change the
 * string. Update notices any change against current, splits the string into one digit per lamp
 * with GetList, and un-dims the lamps that hold real characters. When reverse is true, lamp 0
 * takes the first character; otherwise the last lamp does. Reset and Backspace clear lamps
 * directly. Set with instantly pushes digits without animation, and the gizmo uses it to preview
 * the value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Ui
{
    public class LampController : MonoBehaviour
    {
        public void Add(int value)
        {
            // Appends the digits with the sign dropped, so "12" plus -3 gives "123".
            this.value += value.ToString().Replace("-", string.Empty);
        }

        public string Get()
        {
            // Returns at most lamps.Length leading characters.
            return value.Substring(0, value.Length > lamps.Length ? lamps.Length : value.Length);
        }

        [SerializeField]
        private bool reverse;

        [SerializeField]
        private LampValueParent[] lamps;

        public void Set(int value)
        {
            // Pads with leading zeros to the lamp count, so 7 with 3 lamps becomes "007" and every
            // lamp is lit; longer numbers are kept whole.
            this.value = value.ToString().Replace("-", string.Empty);

            while (this.value.Length < lamps.Length)
            {
                this.value = "0" + this.value;
            }
        }

        public void Set(string value, bool instantly = false)
        {
            this.value = value.Replace("-", string.Empty).Replace(".", string.Empty);

            if (instantly)
            {
                // size is the stored digit count, after "-" and "." are stripped.
                int size = this.value.Length;
                List<int> digits = GetList();

                for (int i = 0, count = lamps.Length; i < count; i++)
                {
                    lamps[i].Set(digits[i]);

                    // Only lamps whose position falls within the string's length are un-dimmed;
                    // the rest keep their current dim state.
                    if ((reverse ? i : count - 1 - i) < size)
                    {
                        lamps[i].UnDim();
                    }
                }
            }
        }

        public void Activate(bool activate = true)
        {
            for (int i = 0, count = lamps.Length; i < count; i++)
            {
                lamps[i].enabled = activate;
            }
        }

        [SerializeField]
        private string value = "0";

        /// <summary>
        /// Empties the string, so the next Update sees a change, fills every lamp from the padding
        /// zeros and un-dims none.
        /// </summary>
        public void Reset()
        {
            value = string.Empty;

            for (int i = 0, count = lamps.Length; i < count; i++)
            {
                lamps[i].Value = 0;
                lamps[i].Dim();
            }
        }

        public void Backspace()
        {
            // With one character or none left, Backspace falls back to Reset.
            if (value.Length > 1)
            {
                if (value.Length > lamps.Length)
                {
                    value = value.Substring(0, lamps.Length);
                }

                int last = value.Length - 1;
                // Without reverse, character k sits on lamp lamps.Length - 1 - k, so with 4 lamps
                // a last index of 1 maps to lamp 2.
                int lamp = reverse ? last : lamps.Length - 1 - last;

                lamps[lamp].Value = 0;
                lamps[lamp].Dim();

                this.value = value.Remove(last);
            }
            else
            {
                Reset();
            }
        }

        /// <summary>
        /// String shown at the previous refresh; a differing value triggers the next one.
        /// </summary>
        private string current = "0";

        private List<int> GetList()
        {
            // Padding lets short strings fill every lamp; every character has to be a digit for
            // int.Parse.
            string digits = value + "00000000";
            List<int> list = new List<int>();

            if (reverse)
            {
                for (int i = 0; i < lamps.Length; i++)
                {
                    list.Add(int.Parse(digits[i].ToString()));
                }
            }
            else
            {
                for (int i = 0, count = lamps.Length; i < count; i++)
                {
                    list.Insert(0, int.Parse(digits[i].ToString()));
                }
            }

            return list;
        }

        private void Update()
        {
            if (value != current)
            {
                int size = value.Length;
                List<int> digits = GetList();

                for (int i = 0, count = lamps.Length; i < count; i++)
                {
                    lamps[i].Value = digits[i];

                    if ((reverse ? i : count - 1 - i) < size)
                    {
                        lamps[i].UnDim();
                    }
                }

                current = value;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Set(value, true);
        }
    }
}
