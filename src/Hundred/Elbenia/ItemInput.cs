/*
 * Lets the player place the required inventory item into this slot by clicking within radius, up
 * to quantity items, and take items back out when removable. cameraZ, computed in Start, turns
 * each click into a world point at this object's depth from the main camera. Each placement
 * removes the item from Inventory and raises count, and pressed is true only on the frame an item
 * goes in. Fill reports when count reaches quantity, and Count(float) sets count from a fraction
 * of quantity.
 */
using Utils;
using Hundred.Items;
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia
{
    [System.Obsolete]
    public class ItemInput : Interactable
    {
        [Tooltip("Count of items in input")]
        [SerializeField]
        private int count;

        private Vector3 cameraZ = new Vector3(0, 0, 20);

        [Tooltip("Is items can be removed from input")]
        [SerializeField]
        private bool removable;

        [SerializeField]
        private float radius = 1f;

        [Tooltip("Required item")]
        [SerializeField]
        private ItemId required = Item.None;
        
        [Tooltip("Quantity")]
        [SerializeField]
        private int quantity = 1;

        [SerializeField]
        private bool active = true;

        private void Start()
        {
            // Holds the z distance from the camera to this object, so the screen point is
            // projected onto the object's plane.
            cameraZ = new Vector3(0, 0, 1) * -(Camera.main.transform.position - transform.position).z;
        }

        public ItemId Required()
        {
            return required;
        }

        public int Count()
        {
            return count;
        }

        public bool Fill()
        {
            return count == quantity;
        }

        public void Count(float value)
        {
            // For example, value 0.5 with quantity 3 rounds 1.5 to 2.
            count = Mathf.RoundToInt(value * quantity);
        }
        
        public int Quantity()
        {
            return quantity;
        }

        private void Update()
        {
            if (active)
            {
                // Cleared every frame, so pressed marks only the click that inserted an item.
                pressed = false;
                if (Input.GetMouseButtonDown(0) && MathUtil.Length(MathUtil.WorldPoint(Input.mousePosition + cameraZ, Camera.main), transform.position) < radius)
                {
                    if (Inventory.Selected(required))
                    {
                        if (count < quantity)
                        {
                            pressed = true;
                            Inventory.Remove(required);
                            count++;
                        }
                    }
                    else if (removable && count > 0 && Inventory.Selected(Item.None) && Inventory.Put(required))
                    {
                        // Removal needs an empty selection and a successful Inventory.Put; the
                        // count drops only when Put returns true.
                        count--;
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
