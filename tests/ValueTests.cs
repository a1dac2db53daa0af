/*
 * Checks components that produce or consume a float Value, such as counters, constraints, timers,
 * toggles and displays. V makes a VariableValue with clamping off. Step sets a value and runs one
 * frame. Lamps builds a reversed LampController over n Image lamps. Shown reads their digits after
 * the two frames the controller needs. Most tests set inputs, step frames and compare Get() or the
 * visible result.
 */
using System.Linq;
using Hundred;
using Hundred.Dooo;
using Hundred.Elbenia;
using Hundred.Elbenia.Action;
using Hundred.Stages;
using Hundred.Ui;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vil.Components;
using Xunit;

public class ValueTests
{
    public ValueTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Clamping is off so inputs outside 0..1, such as -0.3 or 2, reach the component under test
    /// unchanged.
    /// </summary>
    static VariableValue V(float x) => Build.Add<VariableValue>("value", x, "clamp", false);

    static Threshold T(float a, float b) => new Threshold { min = a, max = b };

    static void Step(Value v, float x)
    {
        v.SetValue(x);
        Host.Frame();
    }

    static LampController Lamps(int n) => Build.Add<LampController>("reverse", true, "lamps", Enumerable.Range(0, n)
        .Select(_ => Build.On<LampValue>(Build.Ui<Image>().gameObject, "idle", new AnimationCurve(), "appearance", new AnimationCurve(), "digits", new Sprite[10]))
        .ToArray<LampValueParent>());

    // The digits on the lamps two frames on: the controller pushes a frame after it was set.
    static string Shown(LampController l)
    {
        Host.Frame();
        Host.Frame();
        return string.Concat(Host.Get<LampValueParent[]>(l, "lamps").Select(x => x.Value));
    }

    [Fact]
    public void ActiveBundleIsShareOfMatchingObjects()
    {
        var o = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject() };
        o[0].SetActive(false);
        var b = Build.Add<ActiveBundle>("objects", o);
        // Three of four objects are active, giving 0.75. With checkIs false the inactive ones are
        // counted instead, giving 0.25. An empty list gives 0.
        Assert.Equal(0.75f, b.Get());
        Host.Set(b, "checkIs", false);
        Assert.Equal(0.25f, b.Get());
        Host.Set(b, "objects", new GameObject[0]);
        Assert.Equal(0f, b.Get());
    }

    [Fact]
    public void ValueDamperMovesEachReadAndOvershoots()
    {
        var v = V(1);
        var d = Build.Add<ValueDamper>("value", v);
        Host.Frame();
        // Each Get advances the damper one step: the first read gives 0.0095 and the second
        // 0.028025. Within 100 reads it passes 1.1, so it overshoots its target of 1.
        Assert.Equal(0.0095f, d.Get(), 5);
        Assert.Equal(0.028025f, d.Get(), 5);
        Assert.True(Enumerable.Range(0, 100).Max(_ => d.Get()) > 1.1f);
        d.SetValue(0.3f);
        // SetValue on the damper writes through to the wrapped value.
        Assert.Equal(0.3f, v.Get());
    }

    [Fact]
    public void ValueInputCopiesEveryFrame()
    {
        var a = V(0.4f);
        var b = V(0);
        var p = Build.Add<Interactable>();
        Build.Add<ValueInput>("input", a, "output", b);
        Build.Add<ValueInput>("input", a, "output", p);
        Build.Add<ValueInput>("output", b);
        Host.Frame();
        // b still reads 0.4 even though a third ValueInput with no input also targets it.
        Assert.Equal(0.4f, b.Get());
        Assert.True(p.pressed);
        Step(a, 0);
        Assert.Equal(0f, b.Get());
        Assert.False(p.Interacting());
    }

    [Theory]
    [InlineData(true, true, 1.25f, 0.25f)]
    [InlineData(true, true, 1f, 1f)]
    [InlineData(true, true, -0.25f, 0.75f)]
    [InlineData(true, true, -1.5f, 0f)]
    [InlineData(true, false, -1.5f, -0.5f)]
    [InlineData(false, true, 1.5f, 1f)]
    [InlineData(false, true, -0.2f, 0f)]
    public void VariableValueCyclesAndClampsItsInput(bool cycle, bool clamp, float x, float y)
    {
        var v = Build.Add<VariableValue>("input", V(x), "cycle", cycle, "clamp", clamp);
        Host.Frame();
        Assert.Equal(y, v.Get(), 5);
    }

    [Fact]
    public void ValueConstraintClampsAfterUpdate()
    {
        var v = V(0.9f);
        Build.Add<ValueConstraint>("value", v, "minimum", 0.2f, "maximum", 0.6f);
        Host.Frame();
        // The constraint clamps to 0.2..0.6 after the value changes: 0.9 becomes 0.6, 0.1 becomes
        // 0.2, and 0.4 is left alone.
        Assert.Equal(0.6f, v.Get());
        Step(v, 0.1f);
        Assert.Equal(0.2f, v.Get());
        Step(v, 0.4f);
        Assert.Equal(0.4f, v.Get());
    }

    [Fact]
    public void TimerInputWaitsStepsStopsAndRestarts()
    {
        var t = Build.Add<TimerInput>("length", 2f, "delay", 0.5f, "per", 0.25f, "resetOnEnable", true);
        var l = Build.Add<TimerInput>("loop", true);
        Host.Frame(0.4f);
        // At 0.4 s the 0.5 s delay has not passed, so the value is 0.
        Assert.Equal(0f, t.Get());
        Host.Frame(0.7f);
        // At 1.1 s, 0.6 s has run of a 2 s length, a fraction of 0.3, shown as the 0.25 step.
        Assert.Equal(0.25f, t.Get());
        Host.Run(3, 0.5f);
        // At 4.1 s the timer is capped at 1. The looping timer with default settings reads 4.1.
        Assert.Equal(1f, t.Get());
        Assert.Equal(4.1f, l.Get(), 2);
        t.SetValue(0.5f);
        Host.Frame(0.5f);
        // After SetValue(0.5), half a second on a 2 s length adds 0.25, giving 0.75.
        Assert.Equal(0.75f, t.Get());
        t.enabled = false;
        t.enabled = true;
        // resetOnEnable zeroes the timer on re-enable, with no frame needed.
        Assert.Equal(0f, t.Get());
    }

    [Fact]
    public void NonInteractConstraintFallsFasterTillZeroWhenReleased()
    {
        var i = Build.Add<Interactable>("pressed", true);
        var o = V(0.5f);
        Build.Add<NonInteractConstraint>("input", i, "output", o, "acceleration", 10f);
        Host.Frame(1);
        // While the input is pressed, the output holds at 0.5.
        Assert.Equal(0.5f, o.Get());
        i.Set(false);
        // Once released, the output falls by 0.1, then by 0.2, then stops at zero.
        foreach (var y in new[] { 0.4f, 0.2f, 0f })
        {
            Host.Frame(1);
            Assert.Equal(y, o.Get(), 5);
        }
        o.SetValue(0.5f);
        Host.Frame(1);
        // After reaching zero and being set back to 0.5, the fall restarts at the slow first step.
        Assert.Equal(0.4f, o.Get(), 5);
    }

    [Fact]
    public void CoinCounterAddsSlotWorthToLampsAndGoal()
    {
        var m = Build.Add<MultiItem>("Count", new[] { 3, 2 });
        var l = Lamps(3);
        var c = Build.Add<CoinCounter>("inputs", new ItemFsm[0], "input", m, "price", new[] { 0.5f, 10f }, "goal", 22, "lampController", l);
        // Counts 3 and 2 at prices 0.5 and 10 give 21.5, shown as "022", and Get reports the goal
        // of 22 as met.
        Assert.Equal("022", Shown(l));
        Assert.Equal(1f, c.Get());
        Host.Set(c, "divide", 10);
        Host.Set(c, "inverted", 10);
        // With divide 10 and inverted 10, 10 − 2.15 gives 7.85, shown as "008".
        Assert.Equal("008", Shown(l));
        Assert.Equal(1f, c.Get());
        Host.Set(c, "inputs", new[] { Build.Add<ItemFsm>() });
        Assert.Equal("010", Shown(l));
        Assert.Equal(0f, c.Get());
    }

    [Fact]
    public void PressDisplayFlipsNeighboursAndCountsLit()
    {
        var b = Enumerable.Range(0, 16).Select(_ => Build.Add<Interactable>()).ToArray();
        var r = V(0);
        var p = Build.Add<PressDisplay>("buttons", b, "reset", r);
        Host.Frame();
        b[5].Set(true);
        Host.Frame();
        // Pressing button 5 on the 4×4 grid flips it and its neighbours 1, 4, 6 and 9.
        Assert.Equal(new[] { 1, 4, 5, 6, 9 }, Enumerable.Range(0, 16).Where(i => b[i].pressed));
        b[0].Set(true);
        Host.Run(3);
        // Pressing 0 flips 0, 1 and 4, leaving 0, 5, 6 and 9 lit. Four of 16 lit gives 0.25.
        Assert.Equal(new[] { 0, 5, 6, 9 }, Enumerable.Range(0, 16).Where(i => b[i].pressed));
        Assert.Equal(0.25f, p.Get());
        // Setting the reset value to 1 clears every button.
        Step(r, 1);
        Host.Run(0.5f);
        Assert.DoesNotContain(b, x => x.pressed);
        Assert.Equal(0f, p.Get());
    }

    [Fact]
    public void SwitchDisplaySetsABitPerInputInRange()
    {
        var v = new[] { 0.5f, 0, 1, 0.49f, 1, 1 }.Select(V).ToArray();
        var l = Lamps(2);
        var s = Build.Add<SwitchDisplay>("controller", l, "threshold", T(0.5f, 1), "inputs", v.ToArray<Value>());
        // The inputs in [0.5, 1] are indices 0, 2, 4 and 5, giving bits 1 + 4 + 16 + 32 = 53,
        // shown as "53".
        Assert.Equal("53", Shown(l));
        Assert.Equal(1f, s.Get());
        v[2].SetValue(0);
        v[4].SetValue(0);
        v[5].SetValue(0);
        // Only input 0 is left in range, so the value is 1, shown as "01".
        Assert.Equal("01", Shown(l));
        Assert.Equal(0f, s.Get());
    }

    [Fact]
    public void ValueCounterCountsEntriesUpToCount()
    {
        var i = V(0);
        var c = Build.Add<ValueCounter>("threshold", T(0.5f, 1), "input", i, "count", 2);
        Step(i, 1);
        Host.Frame();
        // One entry into the range against a count of 2 gives 0.5.
        Assert.Equal(0.5f, c.Get());
        foreach (var x in new[] { 0, 1, 0, 1f })
        {
            Step(i, x);
        }
        // Each move from 0 to 1 is a further entry. Three entries exceed the count, so the result
        // is capped at 1.
        Assert.Equal(1f, c.Get());
    }

    [Fact]
    public void ValueToDisplayShowsRoundedScaledValue()
    {
        var l = Lamps(2);
        Build.Add<ValueToDisplay>("controller", l, "input", V(0.46f), "maximum", 10);
        // 0.46 × 10 = 4.6 rounds to 5, shown as "05".
        Assert.Equal("05", Shown(l));
    }

    [Fact]
    public void ActivationActionSwitchesOncePerEntry()
    {
        var i = Build.Add<Interactable>();
        var g = new GameObject();
        Build.Add<ActivationAction>("threshold", T(1, 1), "input", i, "target", g, "switchType", 2);
        Host.Frame();
        // switchType 2 toggles the target. It starts active, goes inactive on entering the range,
        // stays so on a second frame in range, and toggles back only after leaving and
        // re-entering.
        Assert.True(g.activeSelf);
        Step(i, 1);
        Host.Frame();
        Assert.False(g.activeSelf);
        Step(i, 0);
        Step(i, 1);
        Assert.True(g.activeSelf);
    }

    [Fact]
    public void ActivationComponentActionEnablesOnEntryOnly()
    {
        var i = Build.Add<Interactable>();
        var t = Build.Add<TimerInput>();
        t.enabled = false;
        Build.Add<ActivationComponentAction>("threshold", T(1, 1), "input", i, "target", t, "switchType", 1);
        Step(i, 1);
        Assert.True(t.enabled);
        t.enabled = false;
        Host.Frame();
        // switchType 1 enables the target only when the input enters the range. Staying in range
        // does not re-enable it after it is switched off by hand.
        Assert.False(t.enabled);
    }

    [Fact]
    public void EventActionFiresEveryFrameInRange()
    {
        var n = 0;
        var e = new UnityEvent();
        e.AddListener(() => n++);
        var i = Build.Add<Interactable>("pressed", true);
        Build.Add<EventAction>("threshold", T(1, 1), "input", i, "action", e);
        Host.Run(0.05f);
        Step(i, 0);
        // The listener runs once per frame while the input stays at 1. The three calls come from
        // the frames before Step drops the input to 0.
        Assert.Equal(3, n);
    }

    [Fact]
    public void TransformConstraintKeepsLocalPositionInBox()
    {
        var t = Build.Add<TransformConstraint>("x", -1f, "width", 2f, "height", 1f);
        t.transform.localPosition = new Vector3(3, -1, 5);
        Host.Frame();
        // The box spans x −1..1 and y 0..1. Position (3, −1, 5) is pulled to (1, 0, 0), with z
        // forced to 0.
        Assert.Equal("(1.00, 0.00, 0.00)", t.transform.localPosition.ToString());
        Assert.True(t.In(new Vector3(0, 0.5f, 0)));
        // A point at x = 1 is outside, so In treats the right edge as outside the box.
        Assert.False(t.In(new Vector3(1, 0.5f, 0)));
    }

    [Fact]
    public void TrapezoidConstraintPlacesJointInsideOnlyWithPositiveSkew()
    {
        var x = V(0);
        var y = V(0);
        var j = new GameObject().transform;
        var c = Build.Add<TrapezoidConstraint>("xValue", x, "yValue", y, "width", 2f, "height", 1f, "skew", 1f, "joint", j);
        c.transform.SetParent(new GameObject { transform = { position = new Vector3(5, 0, 0) } }.transform);
        c.transform.localPosition = new Vector3(1, 0, 0);
        Host.Frame();
        // Parent at x 5 plus local x 1, with both values 0, puts the joint at world x 7.
        Assert.Equal("(7.00, 0.00, 0.00)", j.position.ToString());
        x.SetValue(0.75f);
        Step(y, 0.5f);
        Assert.Equal("(7.25, 0.50, 0.00)", j.position.ToString());
        c.skew = 0;
        Step(y, 1);
        // With skew 0 the joint is not moved, even though y changed to 1.
        Assert.Equal("(7.25, 0.50, 0.00)", j.position.ToString());
    }

    [Fact]
    public void MirrorMapsValuesToUvWindow()
    {
        var m = Build.Add<Mirror>("width", 2f, "height", 1f, "x", V(0.5f), "y", V(1), "minV", 0.5f);
        Host.Frame();
        var mesh = m.GetComponent<MeshFilter>().mesh;
        // Vertex 3 is the corner (width/2, height/2). Its UV (0.75, 1.25) comes from x 0.5, y 1
        // and minV 0.5.
        Assert.Equal("(1.00, 0.50, 0.00)", mesh.vertices[3].ToString());
        Assert.Equal("(0.75, 1.25)", mesh.uv[3].ToString());
        Host.Set(m, "width", 4f);
        Host.Set(m, "restart", true);
        Host.Frame();
        // Restart rebuilds into the same Mesh object, now with the corner at x 2 for width 4.
        Assert.Same(mesh, m.GetComponent<MeshFilter>().mesh);
        Assert.Equal(2f, mesh.vertices[3].x);
    }

    [Fact]
    public void CircleValueFillsBackwardsForNegative()
    {
        var v = V(-0.3f);
        var i = Build.Ui<Image>();
        Build.Add<CircleValue>("image", i, "value", v);
        Host.Frame();
        Assert.False(i.fillClockwise);
        // A negative value fills anticlockwise by its magnitude, and a positive one fills
        // clockwise.
        Assert.Equal(0.3f, i.fillAmount);
        Step(v, 0.6f);
        Assert.True(i.fillClockwise);
        Assert.Equal(0.6f, i.fillAmount);
    }

    [Fact]
    public void ColorValueBlendsClamped()
    {
        var v = V(0.5f);
        var i = Build.Ui<Image>();
        Build.Add<ColorValue>("value", v, "target", i, "from", Color.black, "to", Color.white);
        Host.Frame();
        Assert.Equal("RGBA(0.500, 0.500, 0.500, 1.000)", i.color.ToString());
        Step(v, 2);
        // A value of 2 is clamped, so the colour stops at white.
        Assert.Equal(Color.white.ToString(), i.color.ToString());
    }

    [Fact]
    public void TextValueWritesTwoDecimals()
    {
        var t = Build.Ui<Text>();
        Build.Add<TextValue>("label", t, "value", V(0.5f));
        Host.Frame();
        // The value is formatted with two decimals.
        Assert.Equal("0.50", t.text);
    }
}
