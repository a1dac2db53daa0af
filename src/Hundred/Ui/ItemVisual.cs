/*
 * One inventory slot, with an item image, a localised name, a count and a selection frame. Set
 * either refreshes the count of the item already shown or swaps in a new item with a fade-in.
 * Select and Deselect fade the frame in and out. Remove fades the slot out, then Clear hides it
 * and forgets the item, so the next Set takes the new-item path.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Hundred.Items;
using Utils.Localizations;

namespace Hundred.Ui
{
  public class ItemVisual : MonoBehaviour
  {
    private Item data;
    
    [SerializeField]
    private Image image;
    [SerializeField]
    private Image selection;
    [SerializeField]
    private Text label;
    [SerializeField]
    private Text count;
    [SerializeField]
    private Color selectionColor;
    [SerializeField]
    private Color labelColor;    
    [SerializeField]
    private Color selectionColorTransparent;
    [SerializeField]
    private Color labelColorTransparent;

    private int counter;
    
    /// <summary>
    /// Guards Select and Deselect so that repeated calls do not restart the fades.
    /// </summary>
    private bool selected;
    
    public ItemId item
    {
      get
      {
        if (this.data != null)
        {
          // An empty slot reports Item.None.
          return new ItemId(this.data.uid);
        }
        return Item.None;
      }
    }

    public void Set(Item data, InventoryCell cell)
    {
      if (this.data == data)
      {
        // A count of 1 or less shows nothing; a count of 3 shows "x3".
        count.text = cell.count > 1 ? "x" + cell.count + "" : string.Empty;
        if (cell.count != counter)
        {
          // Pulses to 1.2 scale and back, 0.1 seconds each way, only when the count has changed.
          this.count.rectTransform.DOScale(1.2f, 0.1f).SetLoops(2, LoopType.Yoyo);
        }
        counter = cell.count;
      }
      else
      {
        this.data = data;
        image.sprite = data.sprite;

        // The new sprite and label start transparent, then fade in over 0.5 seconds.
        image.color = new Color(1f, 1f, 1f, 0f);
        label.text = Localization.Get(data.name);
        label.color = labelColorTransparent;
        count.text = cell.count > 1 ? "x" + cell.count + "" : string.Empty;
        counter = cell.count;
        selection.gameObject.SetActive(false);
        image.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
        label.DOColor(labelColor, 0.5f);
      }
      gameObject.SetActive(true);
      // Every Set leaves the slot visible and unselected.
      Deselect();
    }

    public void Select()
    {
      if (!selected)
      {
        selection.gameObject.SetActive(true);
        selection.DOColor(selectionColor, 0.25f);
        selected = true;
      }
    }

    public void Deselect()
    {
      if (selected)
      {
        selected = false;
        selection.DOColor(selectionColorTransparent, 0.25f).OnComplete(() =>
        {
          // The frame is hidden only after the fade ends.
          this.selection.gameObject.SetActive(false);
        });
      }
    }

    public void Clear()
    {
      gameObject.SetActive(false);
      this.data = null;
    }
    
    public void Remove()
    {
      // Fades out only when the selection frame is active in the hierarchy; otherwise the slot is
      // left as it is.
      if (this.selection.gameObject.activeInHierarchy)
      {
        this.image.DOColor(new Color(1f, 1f, 1f, 0f), 0.25f).OnComplete(this.Clear);
        this.label.DOColor(labelColorTransparent, 0.25f);
        this.selection.DOColor(selectionColorTransparent, 0.25f);
      }
    }
  }
}
