/*
 * A slot that accepts several item types, each with its own Count and Quantity at the same index
 * in parallel arrays. On a click inside radius it walks items in order. It stops at the first
 * index where a move succeeds: it inserts the selected item if that count is below its quantity.
 * When removable and nothing is selected, it instead returns one item to the inventory.
 */
using Hundred.Items;
using UnityEngine;

namespace Hundred.Elbenia
{
    public class MultiItem : MonoBehaviour
    {
        [SerializeField]
        private ItemId[] items;

        [SerializeField]
        public int[] Quantity;

        [SerializeField]
        public int[] Count;

        [SerializeField]
        private bool removable;

        [SerializeField]
        private bool active = true;

        [SerializeField]
        private float radius = 1f;

        private void Update()
        {
            if (active && HundredInput.Click(0))
            {
                if(HundredInput.InRadius(transform, radius))
                {
                    for (int i = 0, count = items.Length; i < count; i++)
                    {
                        ItemId item = items[i];

                        if (Inventory.Selected(item))
                        {
                            if (Count[i] < Quantity[i])
                            {
                                Inventory.Remove(item);
                                Count[i]++;
                                // The break ensures one click moves at most one item; a full slot
                                // for the selected item lets the walk continue.
                                break;
                            }
                        }
                        else if (removable && Count[i] > 0 && Inventory.Selected(Item.None) && Inventory.Put(item))
                        {
                            Count[i]--;
                            break;
                        }
                    }
                }
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
