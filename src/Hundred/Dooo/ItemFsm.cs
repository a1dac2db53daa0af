using Hundred.Items;
using UnityEngine;

namespace Hundred.Dooo
{
    /// <summary>
    /// Item slot clicked with the mouse: each click in radius with the item selected takes one
    /// from the inventory, counts it and sends eventName to the PlayMaker FSM on this object.
    /// </summary>
    public class ItemFsm : MonoBehaviour
    {
        [SerializeField]
        private ItemId item = Item.None;

        [SerializeField]
        private float radius = 1f;

        [SerializeField]
        private string eventName;

        public int Count { get; private set; }

        private void Update()
        {
            if (HundredInput.Click(0) && HundredInput.InRadius(transform, radius) && Inventory.Selected(item))
            {
                Inventory.Remove(item);
                Count++;
                GetComponent<PlayMakerFSM>().SendEvent(eventName);
            }
        }
    }
}
