using System;
using UnityEngine;
using Hundred.Items;

namespace Hundred
{
  [Serializable]
  public class InventoryCell
  {
    public ItemId item = Item.None;
    public int count;
  }

  /// <summary>
  /// The player's pockets. The statics work on the first Inventory that
  /// Resources.FindObjectsOfTypeAll finds, the one InventoryVisual draws.
  /// </summary>
  public class Inventory : MonoBehaviour
  {
    [SerializeField]
    private int size = 6;

    private InventoryCell[] cells;

    public ItemId selected = Item.None;

    public InventoryCell[] Cells
    {
      get
      {
        // Built on first use, so the cells are there before Awake for a visual that found an
        // inactive inventory.
        if (cells == null)
        {
          cells = new InventoryCell[size];
          for (int i = 0; i < size; i++)
          {
            cells[i] = new InventoryCell();
          }
        }
        return cells;
      }
    }

    /// <summary>
    /// The slot buttons: selects the cell's item; an empty cell or the selected item deselects.
    /// </summary>
    public void Select(int cell)
    {
      var item = Cells[cell].item;
      if (item.Uid == selected.Uid || item.Uid == Item.None.Uid)
      {
        selected = Item.None;
        Messenger.Broadcast("Hundred.Inventory:Deselect");
      }
      else
      {
        selected = item;
        Messenger.Broadcast("Hundred.Inventory:Select");
      }
    }

    /// <summary>
    /// Adds one: onto the cell holding it when the database says stackable, else into the first
    /// free cell. False when there is no room.
    /// </summary>
    public static bool Put(ItemId id)
    {
      var inventory = Instance();
      var index = ItemDataBase.Get().Get(id).stackable ? inventory.Find(id) : -1;
      if (index < 0)
      {
        index = inventory.Find(Item.None);
        if (index < 0)
        {
          return false;
        }
        inventory.Cells[index].item = id;
      }
      inventory.Cells[index].count++;
      Messenger.Broadcast("Hundred.Inventory:Put");
      return true;
    }

    /// <summary>
    /// Takes one from the first cell holding it and empties the hand, as the slots let go of the
    /// highlight on every change.
    /// </summary>
    public static void Remove(ItemId id)
    {
      var inventory = Instance();
      var index = inventory.Find(id);
      // Item.None would match a free cell, and there is nothing in it to take.
      if (index < 0 || id.Uid == Item.None.Uid)
      {
        return;
      }
      var cell = inventory.Cells[index];
      cell.count--;
      if (cell.count == 0)
      {
        cell.item = Item.None;
      }
      inventory.selected = Item.None;
      Messenger.Broadcast("Hundred.Inventory:Remove");
    }

    /// <summary>
    /// Whether id is in hand; Selected(Item.None) is true for an empty hand.
    /// </summary>
    public static bool Selected(ItemId id)
    {
      return Instance().selected.Uid == id.Uid;
    }

    /// <summary>
    /// Empties every cell and the hand. Sends no message: its caller, InventoryVisual.Clear,
    /// redraws itself.
    /// </summary>
    public static void Clear()
    {
      var inventory = Instance();
      foreach (var cell in inventory.Cells)
      {
        cell.item = Item.None;
        cell.count = 0;
      }
      inventory.selected = Item.None;
    }

    private static Inventory Instance()
    {
      return Resources.FindObjectsOfTypeAll<Inventory>()[0];
    }

    private int Find(ItemId id)
    {
      for (int i = 0; i < Cells.Length; i++)
      {
        if (Cells[i].item.Uid == id.Uid)
        {
          return i;
        }
      }
      return -1;
    }
  }
}
