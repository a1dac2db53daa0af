/*
 * Checks time-driven animation components by advancing the host clock with Host.Run and sampling
 * colours, scales, sprites and FSM states at chosen moments. The fixture covers the level
 * transition, menu hiding, the level button, item fades, the glow sequence and the DotweenCamera
 * action. Cam builds a camera whose FSM runs a DotweenCamera in "Zoom" and moves to "End" on
 * "done". Each test can tweak that action before time starts.
 */
using System;
using System.Linq;
using Hundred;
using Hundred.Tasks;
using Hundred.Ui;
using Hundred.Windows;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Items.Transitions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = HutongGames.PlayMaker.Actions.DotweenCamera.loopType;

public class TweenTests
{
    public TweenTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Rounded to two decimals so float drift in the tween cannot break exact comparisons.
    /// </summary>
    static float Size(DotweenCamera a) => MathF.Round(a.Owner.GetComponent<Camera>().orthographicSize, 2);

    // Its FSM tweens the camera's orthographicSize (5 at first), then goes to "End".
    static DotweenCamera Cam(float to, float d, Action<DotweenCamera> set = null)
    {
        var f = new GameObject("c", typeof(Camera)).AddComponent<PlayMakerFSM>().Fsm;
        var a = f.AddState("Zoom").AddAction(new DotweenCamera());
        f.AddState("End");
        f.AddTransition("Zoom", "done", "End");
        a.dotweenTypeSelect = DotweenCamera.doTweenType.orthographicSize;
        a.to = to;
        a.duration = d;
        a.finishEvent = new FsmEvent("done");
        // The optional callback changes loop, speed, delay or ease settings before any frame runs.
        set?.Invoke(a);
        return a;
    }

    [Fact]
    public void HundredTransitionShowsDigitsOnTheFadeTimeline()
    {
        PlayerPrefs.SetInt("CurrentLevel", 5);
        // Ten sprites indexed by digit; shown turns each lamp's sprite back into its index, so
        // "04" means the digits 0 and 4.
        var sp = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
        var lamps = Enumerable.Range(0, 2).Select(i =>
        {
            var go = new GameObject("l", typeof(RectTransform), typeof(Image));
            return (LampValueParent)Build.On<LampValue>(go, "current", go.GetComponent<Image>(), "digits", sp, "idle", new AnimationCurve(), "appearance", new AnimationCurve());
        }).ToArray();
        var m = new GameObject("m").transform;
        var t = Build.Ui<HundredTransition>("lampController", Build.Add<LampController>("reverse", true, "lamps", lamps), "machine", m);
        // Six images go into the named fields in this order, so im[0] is bulbsStand, im[3]
        // background and im[4] digitLeft.
        var im = "bulbsStand bulbsLeft bulbsRight background digitLeft digitRight".Split(' ').Select(n =>
        {
            var i = Build.Ui<Image>();
            Host.Set(t, n, i);
            return i;
        }).ToArray();
        Func<string> shown = () => string.Concat(lamps.Select(l => Array.IndexOf(sp, l.GetComponent<Image>().sprite)));
        Func<bool> on = () => lamps.All(l => l.enabled);
        Host.Frame();
        // With CurrentLevel 5, the lamps first show "04" and switch to "05" at 2.6 s.
        Assert.Equal("04", shown());
        // Timeline: at 0.8 s the background is still transparent, and by 1.2 s it and the left
        // digit are visible. At 2.4 s the bulb stand is mid-fade and the lamps are off. At 2.6 s
        // the stand is opaque, the machine is at full scale and the lamps are lit. At 2.75 s the
        // lamps are off again.
        Host.Run(0.8f);
        Assert.Equal(0, im[3].color.a);
        Host.Run(0.4f);
        Assert.True(im[3].color.a > 0 && im[4].color.a > 0);
        Assert.Equal(0, im[0].color.a);
        Host.Run(1.2f);
        Assert.True(im[0].color.a < 1);
        Assert.False(on());
        Host.Run(0.2f);
        Assert.Equal(1, im[0].color.a);
        Assert.Equal(1, m.localScale.x);
        Assert.True(on());
        Assert.Equal("05", shown());
        Host.Run(0.15f);
        Assert.False(on());
        // A fresh save plays level 1.
        PlayerPrefs.DeleteAll();
        t.gameObject.SetActive(false);
        // Toggling the object off and on replays the whole sequence.
        t.gameObject.SetActive(true);
        Host.Run(2.6f);
        Assert.Equal("01", shown());
    }

    [Fact]
    public void HundredMenuHideDeactivatesThenSendsOnContinue()
    {
        var b = Build.Ui<Image>();
        var c = Build.Ui<Image>();
        c.transform.SetParent(b.transform, false);
        var m = Build.Ui<HundredMenu>("buttons", new[] { b.rectTransform }, "background", Build.Ui<Image>());
        var f = Build.Fsm("MainController", "onContinue");
        m.Hide();
        Host.Run(0.5f);
        // The button's child image fades with it: partly transparent at 0.5 s, fully transparent
        // by 1.05 s, when the menu object is already inactive.
        Assert.InRange(c.color.a, 0.5f, 0.9f);
        Host.Run(0.55f);
        Assert.False(m.gameObject.activeSelf);
        Assert.Equal(0, c.color.a);
        // "onContinue" is expected between 6.95 s (still "Idle") and 7.05 s in total.
        Host.Run(5.9f);
        Assert.Equal("Idle", f.Fsm.ActiveStateName);
        Host.Run(0.1f);
        Assert.Equal("onContinue", f.Fsm.ActiveStateName);
    }

    [Fact]
    public void HundredLevelButtonPopsInAndWaitsToShowAgain()
    {
        var l = Build.Ui<Text>();
        var i = Build.Ui<Image>();
        var b = Build.Ui<HundredLevelButton>("label", l, "icon", i, "button", Build.Ui<Button>());
        var s = b.transform;
        b.Show(7);
        Host.Run(0.8f);
        Assert.Equal(1, s.localScale.x);
        // Show(7) pads the label to two digits.
        Assert.Equal("07", l.text);
        // HideAndShow(-1) shrinks the button to zero by 0.38 s with the label still on. By 0.43 s
        // the icon is shown instead of the label, and the button grows back to full scale.
        b.HideAndShow(-1);
        Host.Run(0.38f);
        Assert.Equal(0, s.localScale.x, 3);
        Assert.True(l.gameObject.activeSelf);
        Host.Run(0.05f);
        Assert.True(i.gameObject.activeSelf && !l.gameObject.activeSelf);
        Host.Run(0.8f);
        Assert.Equal(1, s.localScale.x);
    }

    [Fact]
    public void ItemFadeOutFadesThenSendsItsEventOnce()
    {
        var f = new GameObject("f").AddComponent<PlayMakerFSM>();
        f.Fsm.AddState("Idle");
        f.Fsm.AddState("A");
        f.Fsm.AddState("B");
        f.Fsm.AddTransition("Idle", "onComplete", "A");
        f.Fsm.AddTransition("A", "onComplete", "B");
        var s = Build.Add<SpriteRenderer>();
        var o = Build.Add<ItemFadeOut>("sprite", s, "color", Color.clear, "fsm", f, "duration", 2f);
        o.On();
        Host.Run(1);
        // A second On while fading does not restart the fade: alpha sits mid-way at 1 s of the 2 s
        // fade and no event has been sent yet.
        o.On();
        Assert.InRange(s.color.a, 0.5f, 0.9f);
        Assert.Equal("Idle", f.Fsm.ActiveStateName);
        Host.Run(1.1f);
        Assert.Equal(0, s.color.a);
        o.On();
        Host.Run(2.2f);
        // Across all three On calls the FSM moves only one step, to "A", so onComplete is sent
        // once.
        Assert.Equal("A", f.Fsm.ActiveStateName);
    }

    [Fact]
    public void RepeatTaskGlowsInTheCodesOrder()
    {
        var g = Enumerable.Range(0, 3).Select(i => Build.Add<SpriteRenderer>("color", Color.clear)).ToArray();
        Build.Add<RepeatTask>("glows", g, "colors", new[] { Color.red, Color.green, Color.blue }, "code", "201", "animate", true);
        // The code "201" lights glow 2 at 0.25 s, glow 0 at 0.7 s and glow 1 at 1.15 s, with none
        // lit at 1.6 s.
        foreach (var n in new[] { 2, 0, 1, -1 })
        {
            Host.Run(n == 2 ? 0.25f : 0.45f);
            Assert.Equal(n, Array.FindIndex(g, s => s.color.a > 0.5f));
        }
    }

    [Fact]
    public void DotweenCameraTweensThenFinishesAndStopsWithItsState()
    {
        var a = Cam(10, 1);
        Host.Run(0.5f);
        // From 5 to 10 over 1 s, the midpoint is 7.5.
        Assert.Equal(7.5f, Size(a));
        Assert.False(a.DotweenDone.Value);
        Host.Run(0.55f);
        Assert.Equal(10, Size(a));
        Assert.True(a.DotweenDone.Value);
        Assert.Equal("End", a.Fsm.ActiveStateName);
        // Entered again, it is not done; left halfway, its tween stops.
        a.to = 5;
        a.Fsm.AddTransition("End", "again", "Zoom");
        a.Fsm.AddTransition("Zoom", "leave", "End");
        a.Fsm.Event("again");
        // Re-entering "Zoom" clears DotweenDone at once.
        Assert.False(a.DotweenDone.Value);
        Host.Run(0.5f);
        Assert.Equal(7.5f, Size(a));
        a.Fsm.Event("leave");
        Host.Run(1);
        // After "leave" halfway through the 10-to-5 tween, the size stays at 7.5, so leaving the
        // state stops the tween.
        Assert.Equal(7.5f, Size(a));
    }

    [Fact]
    public void DotweenCameraLoopsRelativeSpeedDelayAndStopMotion()
    {
        var c = new[]
        {
            Cam(10, 1, a => { a.loopsQuantity = 2; a.loopTypeSelect = L.Restart; }),
            Cam(10, 1, a => { a.loopsQuantity = 2; a.loopTypeSelect = L.Yoyo; }),
            Cam(10, 1, a => { a.loopsQuantity = 2; a.loopTypeSelect = L.Incremental; }),
            Cam(10, 1, a => { a.loopDontFinish = true; a.loopTypeSelect = L.Restart; }),
            Cam(2, 1, a => a.setRelative = true),
            Cam(10, 2, a => a.isSpeedBased = true),
            Cam(10, 1, a => a.setDelay = 1),
            Cam(10, 2, a => { a.enableEaseFactory = true; a.easeFactoryFps = 2; }),
        };
        // At 1.25 s the values match a linear ease. Restart is on loop 2 at 0.25, giving 6.25.
        // Yoyo is running back, giving 8.75. Incremental has gone past 10, giving 11.25. The
        // endless restart gives 6.25. Relative +2 gives 7. Speed 2 per second gives 5 + 2.5 = 7.5.
        // The 1 s delay leaves 0.25 s, giving 6.25. The ease factory at 2 fps samples t = 1.0 of 2
        // s, giving 7.5.
        Host.Run(1.25f);
        Assert.Equal(new[] { 6.25f, 8.75f, 11.25f, 6.25f, 7, 7.5f, 6.25f, 7.5f }, c.Select(Size));
        // At 2.6 s Restart ends at 10, Yoyo back at 5 and Incremental at 15. The endless loop sits
        // at 0.6 (8) and stays in "Zoom". The speed-based run (2.5 s), the delayed run (2 s) and
        // the ease-factory run (2 s) have all reached 10.
        Host.Run(1.35f);
        Assert.Equal(new[] { 10, 5, 15, 8, 7, 10, 10, 10f }, c.Select(Size));
        Assert.Equal(new[] { "End", "End", "End", "Zoom", "End", "End", "End", "End" }, c.Select(a => a.Fsm.ActiveStateName));
    }
}
