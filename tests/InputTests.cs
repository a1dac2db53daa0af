/*
 * Drives input components with scripted mouse, touches and frames, and checks what they report.
 * The cases are the phone-style code lock with its dial and lever, the colour lock, multi-touch
 * buttons and dials, slots that take inventory items, and the MathUtil helpers. Scene sets up a
 * running level, a MainCamera at z -10 and a four-cell inventory, and S converts world points to
 * screen pixels for that camera. Pull and Click script whole gestures, so each assertion sees the
 * state after a release.
 */
using System.Linq;
using Hundred;
using Hundred.Dooo;
using Hundred.Elbenia;
using Hundred.Items;
using Hundred.Ui;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Vil.Components;
using Xunit;

public class InputTests
{
    static readonly ItemId Coin = new ItemId(0), Key = new ItemId(1), Bat = new ItemId(2);

    public InputTests()
    {
        Host.Reset();
    }

    // A level in play, a camera at z -10 (108 px a unit) and an inventory holding items.
    static Inventory Scene(params ItemId[] items)
    {
        Build.Stage();
        var c = Build.Add<Camera>();
        c.gameObject.tag = "MainCamera";
        c.transform.position = new Vector3(0, 0, -10);
        var inv = Build.Add<Inventory>("size", 4);
        foreach (var i in items)
        {
            Inventory.Put(i);
        }
        return inv;
    }

    /// <summary>
    /// The Scene camera puts world origin at pixel (960, 540) with 108 pixels a unit, so world x 3
    /// lands at pixel 1284.
    /// </summary>
    static Vector3 S(Vector3 w) => new Vector3(960 + 108 * w.x, 540 + 108 * w.y, 0);

    /// <summary>
    /// The point at distance r from c, deg degrees counterclockwise from +x; dividing by 57.29578
    /// turns degrees into radians.
    /// </summary>
    static Vector3 At(Vector3 c, float r, float deg) => c + new Vector3(Mathf.Cos(deg / 57.29578f), Mathf.Sin(deg / 57.29578f), 0) * r;

    static Touch T(int id, float x) => new Touch { fingerId = id, position = S(new Vector3(x, 0, 0)) };

    /// <summary>
    /// Pixel 960 is the screen centre, world x 0, where the tested objects sit; Click(0) presses
    /// the far left edge, which misses them.
    /// </summary>
    static void Click(float x = 960)
    {
        Input.mousePosition = new Vector3(x, 540, 0);
        Host.MouseDown(0);
        Host.Frame();
        Host.MouseUp(0);
    }

    // Grabs the dial right of its centre, turns it clockwise by deg, lets go and waits.
    static void Pull(Component d, float deg)
    {
        Host.MouseDown(0);
        // Negated angles make the turn clockwise, taken in two steps, with a last frame held still
        // before release. Run(1) lets a second pass before the next gesture.
        foreach (var a in new[] { 0, deg / 2, deg, deg })
        {
            Input.mousePosition = At(d.transform.position, 100, -a);
            Host.Frame();
        }
        Host.MouseUp(0);
        Host.Run(1);
    }

    static RotateInputUi Dial(float x)
    {
        // The ring runs from 50 to 300 pixels around the centre, and Pull grabs it at 100.
        var d = Build.Ui<RotateInputUi>("radiusMin", 50f, "radiusMax", 300f);
        d.transform.position = new Vector3(x, 500, 0);
        return d;
    }

    // A level prefab whose phone lock, under the level's root, wants that code.
    static GameObject PhoneLevel(string code)
    {
        // Every part is reparented under root so the asset carries the whole lock, and each level
        // cloned from it gets its own dial, lever and lamps.
        var root = new GameObject("Level " + code);
        var disk = Dial(500);
        var lever = Dial(1200);
        var lamps = new LampValueParent[3];
        for (var i = 0; i < 3; i++)
        {
            lamps[i] = Build.On<LampValue>(Build.Ui<Image>().gameObject, "idle", new AnimationCurve(), "appearance", new AnimationCurve(), "digits", new Sprite[10]);
        }
        var p = Build.Add<PhoneLockController>("disk", disk.transform, "diskInput", disk, "reset", lever.transform,
            "resetInput", lever, "display", Build.Add<LampController>("lamps", lamps));
        foreach (var c in lamps.Concat(new Component[] { Build.Add<LockValue>("code", code), disk, lever, p, Host.Get<LampController>(p, "display") }))
        {
            c.transform.SetParent(root.transform);
        }
        return Host.Asset(root);
    }

    [Fact]
    public void PhoneLockTakesTheDialledCodeAndTheLeverDeletesADigit()
    {
        var lk = Build.Fsm("CodeLock", "Close");
        var lc = Build.Fsm("LevelController", "onCodeLockSolved");
        // Codes 705 and 7; stage.Next opens the first level.
        var stage = Build.Add<HundredStage>("levels", new[] { new LevelItem { prefab = PhoneLevel("705") }, new LevelItem { prefab = PhoneLevel("7") } });
        stage.Next();
        var p = Object.FindObjectOfType<PhoneLockController>();
        var disk = Host.Get<RotateInputUi>(p, "diskInput");
        Pull(disk, 155);
        Pull(disk, 259);
        // The first two pulls read back as "73".
        Assert.Equal("73", p.Value());
        Pull(Host.Get<RotateInputUi>(p, "resetInput"), -90);
        Pull(disk, 40);
        Pull(disk, 78);
        // After the lever pull and two more dial pulls the value is "70"; with the code
        // incomplete, CodeLock is still Idle.
        Assert.Equal(("70", "Idle"), (p.Value(), lk.Fsm.ActiveStateName));
        Pull(disk, 208);
        // The third digit completes 705, and in the same step CodeLock gets Close and
        // LevelController gets onCodeLockSolved.
        Assert.Equal(("705", "Close", "onCodeLockSolved"), (p.Value(), lk.Fsm.ActiveStateName, lc.Fsm.ActiveStateName));
        var lamps = Host.Get<LampValueParent[]>(Host.Get<LampController>(p, "display"), "lamps");
        // Lamps show the digits last-first: lamp 0 holds 5, the last digit of 705.
        Assert.Equal(new[] { 5f, 0, 7 }, lamps.Select(l => l.Value));
        // The next level's lock, cloned from its prefab, keeps its dial and lever apart.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CurrentLevel", 2);
        stage.Next();
        Host.Frame();
        p = Object.FindObjectOfType<PhoneLockController>();
        Pull(Host.Get<RotateInputUi>(p, "diskInput"), 155);
        // One pull on the new lock gives "7", so nothing dialled on the first lock carried into
        // the clone.
        Assert.Equal("7", p.Value());
    }

    [Fact]
    public void ColorLockSetsTheValueWhenTheLampsSpellTheCode()
    {
        // The value stays 0 until the presses 0, 1, 0 make the lamps spell code 21, then becomes
        // 1.
        var v = Build.Add<LockValue>("colorLock", true, "code", "21");
        var im = Build.Ui<Image>();
        var b = new[] { Build.Add<Interactable>(), Build.Add<Interactable>() };
        var l = b.Select(_ => Build.Ui<ColorLamp>("wire", im, "glow", im, "curve", new AnimationCurve())).ToArray();
        Build.Add<ColorLockController>("lamps", l, "buttons", b);
        foreach (var i in new[] { 0, 1, 0 })
        {
            Assert.Equal(0, v.GetValue());
            // Each press lasts 0.05 s of run time and each release is followed by a frame, so
            // every tap is seen separately.
            b[i].Set(true);
            Host.Run(0.05f);
            b[i].Set(false);
            Host.Frame();
        }
        Assert.Equal(1, v.GetValue());
    }

    [Fact]
    public void MultiButtonHoldsWhileItsFingerStaysAndTheToggleFlipsPerTap()
    {
        var b = Build.Add<MultiButtonInput>();
        var t = Build.Add<MultiButtonInput>("toggle", true);
        t.transform.position = new Vector3(3, 0, 0);
        // Before Scene adds the main camera, a touch right on b leaves it unpressed.
        Host.Touches(T(0, 0));
        Host.Frame();
        Assert.False(b.pressed);
        Scene();
        // b at x 0 stays pressed while finger 0 stays down. t at x 3 flips on the tap by finger 1
        // and stays on after every finger lifts.
        Host.Touches(T(0, 0), T(1, 3));
        Host.Frame();
        Host.Touches(T(0, 0), T(2, 6));
        Host.Frame();
        Assert.True(b.pressed && t.pressed);
        Host.Touches();
        Host.Frame();
        Assert.True(!b.pressed && t.pressed);
        // Finger 3 on t flips it off, finger 2 at x 6 touches nothing, and b drops because finger
        // 0 is gone.
        Host.Touches(T(2, 6), T(3, 3));
        Host.Frame();
        Assert.False(b.pressed || t.pressed);
        // With a finger held on the button, every tap flips the toggle.
        foreach (var (id, on) in new[] { (4, true), (5, false), (6, true) })
        {
            Host.Touches(T(0, 0));
            Host.Frame();
            Host.Touches(T(0, 0), T(id, 3));
            Host.Frame();
            Assert.Equal((true, on), (b.pressed, t.pressed));
        }
    }

    [Fact]
    public void DialsTurnByTheFingerOrMouseGrabbedInTheirRing()
    {
        Scene();
        var m = Build.Add<MultiRotateInput>("radiusMin", 1f, "radiusMax", 3f);
        var d = Build.Add<RotateInput>("radiusMin", 1f, "radiusMax", 3f);
        Host.MouseDown(0);
        // The first point, at radius 0.5, is inside radiusMin and grabs nothing. The rest, at
        // radius 2, sweep from 350 through 80 to 170 degrees, 180 degrees in all, read back below
        // as 0.5.
        foreach (var (r, a) in new[] { (0.5f, 260f), (2f, 350f), (2f, 80f), (2f, 170f) })
        {
            Input.mousePosition = S(At(Vector3.zero, r, a));
            // The same point is fed as mouse and as touch finger 4, so each dial sees the gesture
            // whichever input it reads.
            Host.Touches(new Touch { fingerId = 4, position = Input.mousePosition });
            Host.Frame();
        }
        Assert.True(m.pressed && d.pressed);
        Host.MouseUp(0);
        Host.Touches();
        Host.Frame();
        Assert.False(m.pressed || d.pressed);
        Assert.Equal(0.5f, m.GetValue(), 3);
        Assert.Equal(0.5f, d.GetValue(), 3);
    }

    [Fact]
    public void ItemInputTakesTheRequiredItemUpToQuantityAndGivesItBack()
    {
        var inv = Scene(Key, Key);
        // The slot takes up to one Key. The first Click(0) misses, and the centre click takes the
        // key from cell 0. With the second key selected, a click gives the held key back instead
        // of taking more. The last click empties the slot again into cell 0.
        var s = Build.Add<ItemInput>("required", Key, "removable", true);
        inv.Select(0);
        Click(0);
        Click();
        Assert.Equal((true, 1, 0), (s.pressed, s.Count(), inv.Cells[0].count));
        inv.Select(1);
        Click();
        Assert.Equal((false, 1, true), (s.pressed, inv.Cells[1].count, Inventory.Selected(Key)));
        inv.Select(1);
        Click();
        Assert.Equal((0, 1), (s.Count(), inv.Cells[0].count));
    }

    [Fact]
    public void MultiItemTakesOnePerClickAndGivesOneBack()
    {
        var inv = Scene(Coin, Coin, Coin, Bat);
        // Quantity allows 2 coins and 1 bat. With removable set, some clicks return an item, so
        // the counts asserted are what remains after the whole sequence.
        var s = Build.Add<MultiItem>("items", new[] { Coin, Bat }, "Quantity", new[] { 2, 1 }, "Count", new[] { 0, 0 }, "removable", true);
        for (var i = 0; i < 3; i++)
        {
            inv.Select(0);
            Click();
        }
        inv.Select(1);
        Click();
        Click();
        Assert.Equal(new[] { 1, 1 }, s.Count);
        Assert.Equal((2, 0), (inv.Cells[0].count, inv.Cells[1].count));
    }

    [Fact]
    public void ItemFsmCountsTheSelectedItemClickedInItsRadius()
    {
        var inv = Scene(Key, Coin);
        var f = Build.Fsm("Slot", "onKey");
        var s = Build.On<ItemFsm>(f.gameObject, "item", Key, "eventName", "onKey");
        inv.Select(1);
        Click();
        inv.Select(0);
        Click(0);
        // A selected Coin, or a Key clicked outside the radius at the far left, counts nothing and
        // sends no event.
        Assert.Equal((0, "Idle"), (s.Count, f.Fsm.ActiveStateName));
        Click();
        // The accepted Key leaves cell 0 with item Uid -1, and onKey reaches the FSM.
        Assert.Equal((1, "onKey", -1), (s.Count, f.Fsm.ActiveStateName, inv.Cells[0].item.Uid));
    }

    [Fact]
    public void MathUtilDirectionsTurnsAndCrossings()
    {
        var o = new Vector3(1, 2, 0);
        // Directions are degrees counterclockwise from +x, so the four diagonals from o give 45,
        // 135, 225 and 315.
        Assert.Equal(new[] { 45f, 135, 225, 315 }, new[] { (1, 1), (-1, 1), (-1, -1), (1, -1) }
            .Select(q => Mathf.Round(MathUtil.PointDirection(o, o + new Vector3(q.Item1, q.Item2, 0)))));
        // GetAngle is the signed shortest turn from the first angle to the second, wrapping
        // through 360: 350 to 10 is +20, 0 to 270 is -90, and -100 to 70 is 170.
        Assert.Equal(new[] { 20f, -20, -90, 170 }, new[] { (350f, 10f), (10f, 350f), (0f, 270f), (-100f, 70f) }
            .Select(q => MathUtil.GetAngle(q.Item1, q.Item2)));
        var a = new Vector3(2, 2, 0);
        var b = new Vector3(2, -2, 0);
        var c = new Vector3(0, 2, 0);
        Assert.True(MathUtil.LineIntersect(out var x, Vector3.zero, a, c, b));
        Assert.Equal(new Vector3(1, 1, 0), x);
        Assert.False(MathUtil.LineIntersect(out x, Vector3.zero, a, c, b / 4));
        Assert.False(MathUtil.LineIntersect(out x, Vector3.zero, a / 4, c, b));
        Assert.False(MathUtil.LineIntersect(out x, Vector3.zero, a, o, a));
    }
}
