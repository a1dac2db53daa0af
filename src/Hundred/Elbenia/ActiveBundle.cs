/*
 * Reports the fraction of listed objects whose activeSelf equals checkIs, from 0 to 1. SetValue
 * does nothing.
 */
using UnityEngine;

namespace Hundred.Elbenia
{
    public class ActiveBundle : Value
    {
        [SerializeField]
        private GameObject[] objects;

        [SerializeField]
        private bool checkIs = true;

        public override float GetValue()
        {
            float value = 0;
            // Each match adds 1/n, so 3 of 4 matching gives 0.75. An empty array uses 1 as the
            // divisor and returns 0.
            float delta = 1f / (objects.Length > 0 ? objects.Length : 1f);

            for (int i = 0, count = objects.Length; i < count; i++)
            {
                value += objects[i].activeSelf == checkIs ? delta : 0;
            }

            return value;
        }

        public override void SetValue(float value)
        {

        }
    }
}
