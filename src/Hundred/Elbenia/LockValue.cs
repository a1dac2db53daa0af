/*
 * Holds a float that is set from outside. On each enable it registers its code either with
 * ColorLockController, which also receives this object, or with PhoneLockController, chosen by
 * colorLock.
 */
using UnityEngine;

namespace Hundred.Elbenia
{
    public class LockValue : Value
    {
        [SerializeField]
        private bool colorLock;

        private float value;

        [SerializeField]
        private string code = "000000";

        private void OnEnable()
        {
            if (colorLock)
            {
                ColorLockController.SetCode(code, this);
            }
            else
            {
                PhoneLockController.SetCode(code);
            }
        }

        public override float GetValue()
        {
            return value;
        }

        public override void SetValue(float value)
        {
            this.value = value;
        }
    }
}
