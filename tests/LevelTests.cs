/*
 * Covers the level flow around the stage. The cases are the level picker's pages and locks,
 * HundredStage opening the saved current level, the transition that begins a level, the inventory
 * and its slot visuals, localized words and the hint window. Levels and Slots wire up in code the
 * child objects these components use, setting fields by name with Host.Set and reading private
 * ones back with Host.Get. Saved progress goes through ObscuredPrefs under CurrentLevel and
 * OpenedLevels, which tests set before acting and read afterwards.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Hundred;
using Hundred.Elbenia;
using Hundred.Items;
using Hundred.Ui;
using Hundred.Windows;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Utils.Localizations;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The MainController FSM from the latest Levels call; the picker's results are read from its
    /// active state.
    /// </summary>
    PlayMakerFSM fsm;

    public LevelTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// A UI component on a new child of p, parented without keeping its world position.
    /// </summary>
    static T In<T>(GameObject p) where T : Component
    {
        var c = Build.Ui<T>();
        c.transform.SetParent(p.transform, false);
        return c;
    }

    static LampController Lamps()
    {
        return Build.Ui<LampController>("lamps", new LampValueParent[0]);
    }

    /// <summary>
    /// Saves opened as the number of opened levels, then builds the picker around a button prefab
    /// whose label, lock icon and Button are set by field name. It turns the button into an asset,
    /// as the stage's level prefabs are.
    /// </summary>
    HundredLevels Levels(int opened)
    {
        ObscuredPrefs.SetInt("OpenedLevels", opened);
        var b = new GameObject("Button", typeof(RectTransform));
        var p = Build.On<HundredLevelButton>(b, "label", In<Text>(b), "icon", In<Image>(b), "button", b.AddComponent<Button>());
        Host.Asset(b);
        fsm = Build.Fsm("MainController", "onGame", "Closed", "onShop");
        return Build.Ui<HundredLevels>("background", Build.Ui<Image>(), "buttonBack", Build.Ui<RectTransform>(),
            "buttonPrevious", Build.Ui<RectTransform>(), "buttonNext", Build.Ui<RectTransform>(), "pages", Lamps(),
            "buttons", Build.Ui<RectTransform>(), "prefab", p);
    }

    /// <summary>
    /// Zero-based on the current page, so on page one B(l, 4) is level "05".
    /// </summary>
    static HundredLevelButton B(HundredLevels l, int i)
    {
        return Host.Get<RectTransform>(l, "buttons").GetChild(i).GetComponent<HundredLevelButton>();
    }

    /// <summary>
    /// Each of the n cells gets an ItemVisual with image, selection, label and count children, and
    /// InventoryVisual is given all the slots.
    /// </summary>
    static ItemVisual[] Slots(int n, out Inventory inv)
    {
        inv = Build.Add<Inventory>("size", n);
        var s = new ItemVisual[n];
        for (var i = 0; i < n; i++)
        {
            var g = new GameObject("Slot", typeof(RectTransform));
            s[i] = Build.On<ItemVisual>(g, "image", In<Image>(g), "selection", In<Image>(g), "label", In<Text>(g), "count", In<Text>(g));
        }
        Build.Add<InventoryVisual>("items", s);
        return s;
    }

    static Text T(Component c, string f)
    {
        return Host.Get<Text>(c, f);
    }

    static bool Lit(ItemVisual v)
    {
        // A slot counts as selected while its selection image is active in the hierarchy.
        return Host.Get<Image>(v, "selection").gameObject.activeInHierarchy;
    }

    [Fact]
    public void PickerLocksUnopenedLevelsAndOpensTheClickedOne()
    {
        var l = Levels(5);
        Host.Frame();
        // A page holds 12 buttons. With 5 levels opened, index 4 reads "05" and index 5 shows its
        // lock icon with no label.
        Assert.Equal(12, Host.Get<RectTransform>(l, "buttons").childCount);
        Assert.Equal("05", B(l, 4).label.text);
        Assert.True(B(l, 5).icon.gameObject.activeSelf);
        Assert.False(B(l, 5).label.gameObject.activeSelf);
        // Clicking the locked button leaves CurrentLevel at 0, and clicking index 2 stores 3.
        B(l, 5).button.onClick.Invoke();
        Assert.Equal(0, ObscuredPrefs.GetInt("CurrentLevel"));
        B(l, 2).button.onClick.Invoke();
        Assert.Equal(3, ObscuredPrefs.GetInt("CurrentLevel"));
        // onGame is not sent at 0.7 s but has been by 0.8 s, when the picker has also hidden
        // itself.
        Host.Run(0.7f);
        Assert.Equal("Idle", fsm.Fsm.ActiveStateName);
        Host.Run(0.1f);
        Assert.Equal("onGame", fsm.Fsm.ActiveStateName);
        Assert.False(l.gameObject.activeSelf);
    }

    [Fact]
    public void PagingWaitsForTheSwapStopsAtTheEndsAndCancelGoesBack()
    {
        // Fourteen opened levels fill page one with 1 to 12 and put 13 and 14 on page two.
        var l = Levels(14);
        Host.Frame();
        // Next sent right after opening, while the first swap runs, is ignored, so page one still
        // shows "01". Previous on page one does nothing, and the following Next moves on.
        l.Next();
        Host.Run(0.8f);
        Assert.Equal("01", B(l, 0).label.text);
        l.Previous();
        l.Next();
        Host.Run(0.8f);
        // On page two the pages lamp reads "2", index 1 is level 14, index 2 is locked, and unused
        // places such as index 8 are scaled to zero.
        Assert.Equal("2", Host.Get<string>(Host.Get<LampController>(l, "pages"), "value"));
        Assert.Equal("14", B(l, 1).label.text);
        Assert.True(B(l, 2).icon.gameObject.activeSelf);
        Assert.Equal(0f, B(l, 8).transform.localScale.x);
        // Next on the last page stays put, and Previous returns to page one.
        l.Next();
        Host.Run(0.8f);
        Assert.Equal("13", B(l, 0).label.text);
        l.Previous();
        Host.Run(0.8f);
        Assert.Equal("01", B(l, 0).label.text);
        // Cancel closes the picker, which sends Closed to MainController.
        Host.ButtonDown("Cancel");
        Host.Run(0.8f);
        Assert.Equal("Closed", fsm.Fsm.ActiveStateName);
        // Back while a page swap waits to show its buttons: one click still selects once.
        l.gameObject.SetActive(true);
        Host.Run(0.8f);
        l.Next();
        Host.Run(0.1f);
        // Back comes 0.1 s after Next, while the new page has yet to show its buttons.
        l.Back();
        Host.Run(0.8f);
        l.gameObject.SetActive(true);
        Host.Frame();
        fsm.Fsm.AddState("again");
        // A second onGame would move the FSM to "again", so ending on onGame proves the click sent
        // it once.
        fsm.Fsm.AddTransition("onGame", "onGame", "again");
        B(l, 0).button.onClick.Invoke();
        Host.Run(0.8f);
        Assert.Equal("onGame", fsm.Fsm.ActiveStateName);
    }

    [Fact]
    public void StageNextOpensTheCurrentLevel()
    {
        var s = Build.Stage(3);
        // CurrentLevel 3 opens the third prefab as the stage's only child, and as the last level
        // it has no next one; from level 2 a next one exists.
        ObscuredPrefs.SetInt("CurrentLevel", 3);
        s.Next();
        Assert.Equal(1, s.transform.childCount);
        Assert.Equal("Level 1-3(Clone)", s.transform.GetChild(0).name);
        Assert.Equal("1-3", HundredStage.Current().name);
        Assert.False(HundredStage.NextLevelIsExists());
        ObscuredPrefs.SetInt("CurrentLevel", 2);
        Assert.True(HundredStage.NextLevelIsExists());
        s.Next();
        // Reopening level 2 leaves OpenedLevels at 3, so it is not lowered.
        Assert.Equal(3, ObscuredPrefs.GetInt("OpenedLevels"));
    }

    [Fact]
    public void LevelBeginMovesTheStageOnAndEmptiesTheInventory()
    {
        var s = Build.Stage();
        var v = Slots(2, out var inv);
        var t = Build.Add<HundredTransition>("lampController", Lamps(), "machine", new GameObject().transform);
        foreach (var n in new[] { "bulbsStand", "bulbsLeft", "bulbsRight", "background", "digitLeft", "digitRight" })
        {
            Host.Set(t, n, Build.Ui<Image>());
        }
        // The frame lets the transition start before LevelBegin.
        Host.Frame();
        Inventory.Put(new ItemId(1));
        ObscuredPrefs.SetInt("CurrentLevel", 2);
        // LevelBegin swaps in the saved level 2 at once and empties the inventory, hiding slot 0.
        // By 1.1 s the transition has hidden itself.
        t.LevelBegin();
        Assert.Equal("Level 1-2(Clone)", s.transform.GetChild(0).name);
        Assert.Equal(Item.None.Uid, inv.Cells[0].item.Uid);
        Assert.False(v[0].gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.False(t.gameObject.activeSelf);
        ObscuredPrefs.SetInt("CurrentLevel", 1);
        // Called again after the transition has hidden itself, LevelBegin leaves the 1-2 clone in
        // place although CurrentLevel is now 1.
        t.LevelBegin();
        Assert.Equal("Level 1-2(Clone)", s.transform.GetChild(0).name);
    }

    [Fact]
    public void InventoryStacksFillsEmptiesAndSelects()
    {
        var inv = Build.Add<Inventory>("size", 2);
        ItemId coin = new ItemId(0), key = new ItemId(1);
        // Coins stack, so the second coin raises cell 0 to 2 while the key takes cell 1. A second
        // key finds no room and Put returns false, and id 9 throws.
        Assert.True(Inventory.Put(coin));
        Assert.True(Inventory.Put(key));
        Assert.True(Inventory.Put(coin));
        Assert.False(Inventory.Put(key));
        Assert.Equal(2, inv.Cells[0].count);
        Assert.Throws<Exception>(() => Inventory.Put(new ItemId(9)));
        // Select toggles, so a second select of cell 1 clears the selection. After a third select,
        // removing a coin clears the key's selection too.
        inv.Select(1);
        Assert.True(Inventory.Selected(key));
        inv.Select(1);
        Assert.True(Inventory.Selected(Item.None));
        inv.Select(1);
        Inventory.Remove(coin);
        Assert.Equal(1, inv.Cells[0].count);
        Assert.True(Inventory.Selected(Item.None));
        Inventory.Remove(key);
        Assert.Equal(Item.None.Uid, inv.Cells[1].item.Uid);
        Assert.True(Inventory.Selected(Item.None));
        // Removing Item.None leaves the emptied cell 1 at count 0.
        Inventory.Remove(Item.None);
        Assert.Equal(0, inv.Cells[1].count);
    }

    [Fact]
    public void SlotsFollowPutSelectAndRemove()
    {
        var s = Slots(2, out var inv);
        Host.Frame();
        Assert.False(s[0].gameObject.activeSelf);
        Inventory.Put(new ItemId(0));
        Inventory.Put(new ItemId(0));
        Inventory.Put(new ItemId(1));
        // Two coins in slot 0 show as "Coin" with "x2", and the key in slot 1 shows as "Key".
        Assert.Equal("Coin", T(s[0], "label").text);
        Assert.Equal("x2", T(s[0], "count").text);
        Assert.Equal("Key", T(s[1], "label").text);
        inv.Select(0);
        Assert.True(Lit(s[0]));
        Assert.False(Lit(s[1]));
        // Selecting the lit slot again deselects it, and its light is checked 0.3 s later.
        inv.Select(0);
        Host.Run(0.3f);
        Assert.False(Lit(s[0]));
        inv.Select(1);
        Assert.True(Lit(s[1]));
        // Removing the only key hides slot 1 and sets its item to Item.None, while the coin slot
        // stays shown.
        Inventory.Remove(new ItemId(1));
        Host.Run(0.3f);
        Assert.False(s[1].gameObject.activeSelf);
        Assert.Equal(Item.None.Uid, s[1].item.Uid);
        Assert.True(s[0].gameObject.activeSelf);
        // A holder for two coins takes one a click, the coin picked before each: the hand and the
        // slot let go each time, and the emptied slot goes.
        Build.Stage();
        var c = Build.Add<Camera>();
        c.gameObject.tag = "MainCamera";
        c.transform.position = new Vector3(0, 0, -10);
        // With the camera at z -10, the click at (960, 540) lands on the holder at the origin.
        var h = Build.Add<MultiItem>("items", new[] { new ItemId(0) }, "Quantity", new[] { 2 }, "Count", new[] { 0 }, "removable", true);
        for (var i = 0; i < 2; i++)
        {
            inv.Select(0);
            Assert.True(Lit(s[0]));
            Input.mousePosition = new Vector3(960, 540, 0);
            Host.MouseDown(0);
            Host.Frame();
            Host.MouseUp(0);
            Host.Run(0.3f);
            Assert.True(Inventory.Selected(Item.None) && !Lit(s[0]));
        }
        // Both coins went into the holder, so the slot that held them is hidden.
        Assert.Equal(2, h.Count[0]);
        Assert.False(s[0].gameObject.activeSelf);
    }

    [Fact]
    public void WordsFollowTheLanguage()
    {
        // English is the default. Russian switches both Solution.Get and Localization.Get, and the
        // unknown code "de" falls back to English. A key with no entry comes back unchanged, so
        // Assert.All requires a Russian entry for every hint name, hint description and item name.
        var s = new Solution { en = "Open", ru = "Открой" };
        Assert.Equal("Open", s.Get());
        Assert.Equal("Hint", Localization.Get("hint"));
        Assert.Equal("nope", Localization.Get("nope"));
        LocalizationManager.CurrentLanguageCode = "ru";
        Assert.Equal("Открой", s.Get());
        Assert.Equal("Подсказка", Localization.Get("hint"));
        var keys = HundredConst.HintsNames.Concat(HundredConst.HintsDescription).Concat(ItemDataBase.Get().list.Select(i => i.name));
        Assert.All(keys, k => Assert.NotEqual(k, Localization.Get(k)));
        LocalizationManager.CurrentLanguageCode = "de";
        Assert.Equal("Open", s.Get());
        Assert.Equal("Hint", Localization.Get("hint"));
    }

    [Fact]
    public void HintVariantShowsTheClueUnderTheShopHeading()
    {
        GameObject shop = new GameObject(), clue = new GameObject();
        var v = Build.Add<HintVariant>("shop", shop, "clue", clue, "icon", Build.Ui<Image>(), "heading", Build.Ui<Text>(),
            "description", Build.Ui<Text>(), "price", Build.Ui<Text>(), "clueHeading", Build.Ui<Text>(), "solution", Build.Ui<Text>());
        // Shop shows the shop part. Clue then hides it and puts the heading given to Shop, "Clue",
        // above the clue text.
        v.Shop(null, "Clue", "d", "10");
        Assert.True(shop.activeSelf);
        Assert.False(clue.activeSelf);
        v.Clue("Turn it");
        Assert.False(shop.activeSelf);
        Assert.Equal("Clue", T(v, "clueHeading").text);
        Assert.Equal("Turn it", T(v, "solution").text);
    }
}
