/*
 * Mirrors the inventory in slot visuals, with slot i showing cell i. Start finds the Inventory and
 * the item database, hides every slot, subscribes to the Messenger events for put, remove, select
 * and deselect, then syncs once. Put and Remove refresh every slot from the cells. Select
 * highlights the slot holding the selected item.
 */
using UnityEngine;
using Hundred.Ui;

namespace Hundred.Ui
{
  public class InventoryVisual : MonoBehaviour
  {
    [SerializeField]
    private ItemVisual[] items;

    private Inventory inventory;
    private Items.ItemDataBase database;

    private void Start()
    {
      if (this.inventory == null)
      {
        // Takes the first Inventory found, which may be inactive; if none exists, the index
        // throws.
        this.inventory = Resources.FindObjectsOfTypeAll<Inventory>()[0];
      }
      this.database = Items.ItemDataBase.Get();
      foreach (var item in this.items)
      {
        item.gameObject.SetActive(false);
      }
      Messenger.AddListener("Hundred.Inventory:Put", new Callback(Put));
      Messenger.AddListener("Hundred.Inventory:Remove", new Callback(Remove));
      Messenger.AddListener("Hundred.Inventory:Select", new Callback(Select));
      Messenger.AddListener("Hundred.Inventory:Deselect", new Callback(Deselect));
      // Syncs with items already in the inventory.
      Put();
    }

    public void Clear()
    {
      this.Deselect();
      Inventory.Clear();
      for (int i = 0, m = items.Length; i < m; i++)
      {
        items[i].Clear();
      }
      Put();
    }
    
    private void Put()
    {
      // Put was called before Start had run, so it initialises first; Start ends with its own Put.
      if (inventory == null)
      {
        Start();
        return;
      }
      // The inventory must have at least as many cells as there are slots.
      for (int i = 0, m = items.Length; i < m; i++)
      {
        if (inventory.Cells[i].item.Uid != Items.Item.None.Uid)
        {
          var data = database.Get(inventory.Cells[i].item);
          this.items[i].Set(data, inventory.Cells[i]);
        }
        else
        {
          this.items[i].Remove();
        }
      }
    }

    private void Select()
    {
      for (int i = 0, m = items.Length; i < m; i++)
      {
        // Slots are compared by item uid, so every slot holding the selected item is highlighted.
        if (items[i].item.Uid == inventory.selected.Uid)
        {
          this.items[i].Select();
        }
        else
        {
          items[i].Deselect();
        }
      }
    }
    
    private void Deselect()
    {
      for (int i = 0, m = items.Length; i < m; i++)
      {
        items[i].Deselect();
      }
    }

    private void Remove()
    {
      Put();
    }
  }
}
