/*
 * Runs single PlayMaker actions, and the window components that talk to MainController, inside
 * small FSMs. The tests then check which state each FSM moves to and the PlayerPrefs, transforms
 * or analytics events the action changes. Act builds a fresh FSM whose state "A" holds only the
 * action under test and can leave on "yes", "no" or "FINISHED". After a frame, Active therefore
 * names the event the action sent. The window tests use Build.Fsm instead, whose active state is
 * the last event the component sent.
 */
using System.IO;
using GameAnalyticsSDK;
using Hundred.PlayMaker;
using Hundred.Windows;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using PlayMaker.Actions.Utils;
using UnityEngine;
using Xunit;

public class FsmActionTests
{
    /// <summary>
    /// Set by each Act call, so after a second Act only the newer FSM is checked through Active.
    /// </summary>
    PlayMakerFSM f;

    public FsmActionTests()
    {
        Host.Reset();
    }

    string Active => f.Fsm.ActiveStateName;

    // The action alone in state "A" of a new FSM, which moves on "yes", "no" and "FINISHED".
    T Act<T>(T a, GameObject go = null) where T : FsmStateAction
    {
        // Passing go lets owner-based actions such as DetachChildren and DontDestroyOnLoad act on
        // that object; otherwise a new empty object owns the FSM.
        f = (go ?? new GameObject("f")).AddComponent<PlayMakerFSM>();
        var s = f.Fsm.AddState("A");
        // Each event leads to a state of the same name, which is how Active reveals the event
        // sent.
        foreach (var e in new[] { "yes", "no", "FINISHED" })
        {
            f.Fsm.AddState(e);
            f.Fsm.AddTransition("A", e, e);
        }
        return s.AddAction(a);
    }

    static FsmEvent[] Events(params string[] n) => System.Array.ConvertAll(n, e => new FsmEvent(e));

    [Fact]
    public void BoolSwitchSendsFirstMatchingEvent()
    {
        var a = Act(new BoolSwitch());
        a.boolVariable = false;
        // Index 1 is the first compareTo equal to false, so "no" is sent even though index 2
        // matches too.
        a.compareTo = new FsmBool[] { true, false, false };
        a.sendEvent = Events("yes", "no", "FINISHED");
        Host.Frame();
        Assert.Equal("no", Active);
    }

    [Fact]
    public void BoolSwitchEveryFrameKeepsChecking()
    {
        var v = new FsmBool { Value = false };
        var a = Act(new BoolSwitch());
        a.boolVariable = v;
        // With everyFrame the action stays in A while nothing matches and checks again each frame,
        // so it sees the later change to the shared FsmBool v.
        a.compareTo = new FsmBool[] { true };
        a.sendEvent = Events("yes");
        a.everyFrame = true;
        Host.Frame();
        Assert.Equal("A", Active);
        v.Value = true;
        Host.Frame();
        Assert.Equal("yes", Active);
    }

    [Fact]
    public void IsCurrentLevelWritesBooleanOrItsNegation()
    {
        bool Run(int level)
        {
            var o = new FsmBool();
            Act(new IsCurrentLevel { level = level, boolean = true, output = o });
            Host.Frame();
            return o.Value;
        }
        // no save counts as level 1
        Assert.True(Run(1));
        // After level 2 is saved, level 2 matches and level 1 does not, so output follows whether
        // the saved level equals level.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Assert.True(Run(2));
        Assert.False(Run(1));
        // Active reads the FSM from the last Run, which has finished after writing its output.
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void IsRateUsOnlyOnLevels7And21UntilSaved()
    {
        bool Run(int level)
        {
            // The prompt is due on levels 7 and 21 but not on 8, and a saved RateUs value turns it
            // off even on 7.
            PlayerPrefs.SetInt("CurrentLevel", level);
            var o = new FsmBool();
            Act(new IsRateUs { output = o });
            Host.Frame();
            return o.Value;
        }
        Assert.True(Run(7));
        Assert.True(Run(21));
        Assert.False(Run(8));
        PlayerPrefs.SetInt("RateUs", 1);
        Assert.False(Run(7));
    }

    [Fact]
    public void NextLevelRaisesCurrentLevel()
    {
        // With nothing saved the level counts as 1, so NextLevel stores 2; from a saved 3 it
        // stores 4.
        Act(new NextLevel());
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Act(new NextLevel());
        Host.Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void LevelExistsWhileALevelFollows()
    {
        // With levels 1-1 and 1-2, a next level exists from level 1 but not from level 2.
        Build.Stage(2);
        var o = new FsmBool();
        Act(new LevelExists { store = o });
        Host.Frame();
        Assert.True(o.Value);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Act(new LevelExists { store = o });
        Host.Frame();
        Assert.False(o.Value);
    }

    [Fact]
    public void DetachChildrenUnparentsOwnersChildren()
    {
        var p = new GameObject("p");
        var c = new GameObject("c");
        c.transform.SetParent(p.transform, false);
        Act(new DetachChildren(), p);
        Host.Frame();
        Assert.Null(c.transform.parent);
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void DetachChildrenTakesGivenObjectAndSkipsMissingOne()
    {
        var p = new GameObject("p");
        var c = new GameObject("c");
        c.transform.SetParent(p.transform, false);
        var o = new GameObject("o");
        new GameObject("oc").transform.SetParent(o.transform, false);
        var a = Act(new DetachChildren(), o);
        // SpecifyGameObject points the action at p although the FSM is on o, so o keeps its one
        // child.
        a.gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = p };
        Host.Frame();
        Assert.Null(c.transform.parent);
        Assert.Equal(1, o.transform.childCount);
        a = Act(new DetachChildren());
        // No GameObject is given here, yet the action still finishes.
        a.gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject };
        Host.Frame();
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void DeviceShakeEventAboveThreshold()
    {
        Act(new DeviceShakeEvent()).sendEvent = new FsmEvent("yes");
        // A reading of (3, 0, 0) sends nothing, while (3, 0.5, 0) sends "yes", so the threshold
        // lies between these two readings.
        Input.acceleration = new Vector3(3, 0, 0);
        Host.Frame();
        Assert.Equal("A", Active);
        Input.acceleration = new Vector3(3, 0.5f, 0);
        Host.Frame();
        Assert.Equal("yes", Active);
    }

    [Fact]
    public void DeviceVibrateVibrates()
    {
        var w = new StringWriter();
        // Vibration shows only as text written to the console, so output is redirected before the
        // action runs.
        System.Console.SetOut(w);
        Act(new DeviceVibrate());
        Host.Frame();
        Assert.Contains("Handheld.Vibrate()", w.ToString());
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsTheRoot()
    {
        var r = new GameObject("r");
        var c = new GameObject("c");
        c.transform.SetParent(r.transform, false);
        // The action runs on child c, but the only object kept is its root r.
        Act(new DontDestroyOnLoad(), c);
        Host.Frame();
        Assert.Same(r, Assert.Single(Host.Kept));
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void OrthographicAspectRatioFitsWidth()
    {
        var cam = new GameObject("cam").AddComponent<Camera>();
        Act(new OrthographicAspectRatio()).camera = new FsmObject { Value = cam };
        Host.Frame();
        Assert.Equal(2.8125f, cam.orthographicSize);
        // The second run has no camera set and must still reach FINISHED.
        Act(new OrthographicAspectRatio());
        Host.Frame();
        Assert.Equal("FINISHED", Active);
    }

    [Fact]
    public void BottomSendsPauseAndHint()
    {
        var m = Build.Fsm("MainController", "onPause", "onHint");
        var b = Build.Ui<HundredBottom>();
        // The frame lets HundredBottom run its start-up before Pause and Hints send their events
        // to MainController.
        Host.Frame();
        b.Pause();
        Assert.Equal("onPause", m.Fsm.ActiveStateName);
        b.Hints();
        Assert.Equal("onHint", m.Fsm.ActiveStateName);
    }

    [Fact]
    public void ComingSoonReportsAndCloses()
    {
        var m = Build.Fsm("MainController", "onMenu");
        var c = Build.Ui<HundredComingSoon>();
        Host.Frame();
        // Opening the window alone sends the ComingSoon event; Close then sends onMenu.
        Assert.Contains("ComingSoon", GameAnalytics.Events);
        c.Close();
        Assert.Equal("onMenu", m.Fsm.ActiveStateName);
    }

    [Fact]
    public void PauseRestartAndMenu()
    {
        var m = Build.Fsm("MainController", "onRestart", "onMenu");
        var p = Build.Ui<HundredPause>();
        Host.Frame();
        p.Restart();
        Assert.Equal("onRestart", m.Fsm.ActiveStateName);
        p.Menu();
        Assert.Equal("onMenu", m.Fsm.ActiveStateName);
        // Opening sends Pause:Open, and each button sends its own event, all in the order they
        // happened.
        Assert.Equal(new[] { "Pause:Open", "Pause:Restart", "Pause:Menu" }, GameAnalytics.Events);
    }
}
