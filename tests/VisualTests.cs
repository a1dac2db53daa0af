/*
 * Checks visual components that drive sprites, colours and generated meshes. These are random
 * sprite swaps, colour curves, bowed strips, ropes and polylines, lamp digit rows, colour lamps
 * and a slider bar. The helpers make named sprites and curves from time-value pairs. Row builds
 * four digit lamps, either Image-based or sprite-provider-based, under a LampController. Shown
 * reads each lamp as its digit or "_" when dimmed. Tests advance the host clock and compare
 * vertex, UV, colour or text output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hundred.Elbenia;
using Hundred.Ui;
using Hundred.Visual;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests
{
    public VisualTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Sprites are named by index so the tests can compare names.
    /// </summary>
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = i.ToString() }).ToArray();

    /// <summary>
    /// The arguments are time-value pairs.
    /// </summary>
    static AnimationCurve Curve(params float[] k) => new AnimationCurve(Enumerable.Range(0, k.Length / 2).Select(i => new Keyframe(k[2 * i], k[2 * i + 1])).ToArray());

    [Fact]
    public void RandomSpriteSwapsEverySpeedSecondsRandomNeverRepeating()
    {
        var s = Sprites(3);
        var r = Build.Add<RandomSprite>("sprites", s[..2], "speed", 0.5f).GetComponent<SpriteRenderer>();
        var q = Build.Add<RandomSprite>("sprites", s, "speed", 0.5f, "random", false).GetComponent<SpriteRenderer>();
        var seen = "";
        for (var i = 0; i < 6; i++)
        {
            Host.Frame(0.25f);
            seen += r.sprite.name + q.sprite.name + " ";
        }
        // At speed 0.5 with 0.25 s frames, sprites change every second frame. With only two
        // sprites, never repeating forces r to alternate. q walks its three sprites in order: 1,
        // 2, 0.
        Assert.Equal("11 11 02 02 10 10 ", seen);
    }

    [Fact]
    public void ColorEffectLoopsTheCurveBetweenItsColours()
    {
        var e = Build.Add<ColorEffect>("from", Color.black, "animation", Curve(0, 0, 1, 1), "speed", 2f, "randomize", false);
        var r = e.gameObject.AddComponent<SpriteRenderer>();
        Host.Set(e, "spriteRenderer", r);
        Host.Frame(0.125f);
        // At speed 2 with a curve rising from 0 to 1, 0.125 s reaches phase 0.25. At 0.625 s the
        // phase wraps from 1.25 back to 0.25.
        Assert.Equal(0.25f, r.color.r, 4);
        Host.Frame(0.5f);
        Assert.Equal(0.25f, r.color.r, 4);
    }

    [Theory]
    [InlineData(typeof(LinerVisual))]
    [InlineData(typeof(MeshLabVisual))]
    [InlineData(typeof(WireRenderer))]
    public void StripVisualsBuildTheBowedStrip(Type t)
    {
        var go = new GameObject("strip");
        go.AddComponent(t);
        Host.Frame();
        // The mesh is checked only after two frames.
        Host.Frame();
        var m = go.GetComponent<MeshFilter>().mesh;
        // There are 21 vertex pairs (42 vertices) and 20 quads of two triangles (120 indices).
        Assert.Equal(new[] { 42, 120, 42, 42 }, new[] { m.vertices.Length, m.triangles.Length, m.uv.Length, m.colors32.Length });
        // The strip runs from x −3.5 to 3.5, and its lower edge bows up from −1 to 1 at centre
        // vertex 20. The UV u goes from 1 to 6 along it, and the centre vertex is cyan.
        Assert.Equal("(-3.50, -1.00, 0.00)(-3.50, 0.00, 0.00)(-3.15, -0.69, 0.00)(0.00, 1.00, 0.00)(3.50, -1.00, 0.00)(3.50, 0.00, 0.00)",
            string.Concat(new[] { 0, 1, 2, 20, 40, 41 }.Select(i => m.vertices[i])));
        Assert.Equal("(1.00, 0.00)(1.00, 1.00)(1.34, 0.00)(6.00, 0.00)(6.00, 1.00)", string.Concat(new[] { 0, 1, 2, 40, 41 }.Select(i => m.uv[i])));
        Assert.Equal(new[] { 0, 1, 2, 3, 2, 1 }, m.triangles[..6]);
        Assert.Equal(new[] { 38, 39, 40, 41, 40, 39 }, m.triangles[^6..]);
        Assert.Equal(new Color32(0, 255, 255, 255), m.colors32[20]);
    }

    [Fact]
    public void StraightRopeSpansItsHeightAndRebuildsWhenItChanges()
    {
        var r = Build.Add<StraightRopeVisual>("height", 2f, "width", 1f);
        r.transform.localPosition = new Vector3(0, 3, 0);
        Host.Frame();
        var m = r.GetComponent<MeshFilter>().mesh;
        // The rope spans from the local y 3 to y 3 + height = 5 and is centred over width 1. Its v
        // runs from −height to 0.
        Assert.Equal("(-0.50, 5.00, 0.00)(0.50, 5.00, 0.00)(0.50, 3.00, 0.00)(-0.50, 3.00, 0.00)", string.Concat(m.vertices));
        Assert.Equal("(0.00, -2.00)(1.00, -2.00)(1.00, 0.00)(0.00, 0.00)", string.Concat(m.uv));
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, m.triangles);
        Host.Set(r, "height", 4f);
        Host.Frame();
        // After the height change, the same mesh is rebuilt with its top at 3 + 4 = 7.
        Assert.Equal(7f, m.vertices[0].y);
    }

    [Fact]
    public void PolylineRendererMitresCornersAndScalesUvsToLength()
    {
        var p = Build.Add<PolylineLineRenderer>("nodes", new List<Vector3> { Vector3.zero, new Vector3(2, 0, 0), new Vector3(2, 2, 0) });
        Host.Frame();
        var m = p.GetComponent<MeshFilter>().mesh;
        // With a half-width of 0.25, the corner at (2, 0) is mitred to an inner (1.82, 0.18) and
        // an outer (2.18, −0.18).
        Assert.Equal("(0.00, 0.25, 0.00)(0.00, -0.25, 0.00)(1.82, 0.18, 0.00)(2.18, -0.18, 0.00)(1.75, 2.00, 0.00)(2.25, 2.00, 0.00)", string.Concat(m.vertices));
        Assert.Equal(new[] { 0, 2, 1, 1, 2, 3, 2, 4, 3, 3, 4, 5 }, m.triangles);
        // u grows by 0.125 per unit of length: 0.25 at the corner after 2 units and 0.5 at the end
        // after 4.
        Assert.Equal("(0.00, 0.00)(0.00, 1.00)(0.25, 0.00)(0.25, 1.00)(0.50, 0.00)(0.50, 1.00)", string.Concat(m.uv));
    }

    // Four lamps with digit sprites "0".."9" that fade out and back in on a change.
    static LampController Row(bool universal, bool reverse)
    {
        var d = Sprites(10);
        var ls = new LampValueParent[4];
        for (var i = 0; i < 4; i++)
        {
            var go = new GameObject("lamp");
            if (universal)
            {
                go.AddComponent<SpriteRenderer>().sprite = d[0];
                go.AddComponent<LampValueSprite>();
            }
            else
            {
                go.AddComponent<Image>().sprite = d[0];
            }
            // The appearance curve dips from 1 to 0 at 0.5 and back to 1, so a digit change fades
            // out and in over 1 s at speed 1.
            var f = new object[] { "B", Color.white, "speed", 1f, "digits", d, "idle", Curve(0, 1), "appearance", Curve(0, 1, 0.5f, 0, 1, 1) };
            ls[i] = universal ? Build.On<LampValueUniversal>(go, f) : Build.On<LampValue>(go, f);
        }
        return Build.Add<LampController>("lamps", ls, "reverse", reverse);
    }

    // Each lamp's digit, or "_" while it is dimmed.
    static string Shown(LampController c) => string.Concat(Host.Get<LampValueParent[]>(c, "lamps").Select(l =>
    {
        var i = l.GetComponent<Image>();
        var r = l.GetComponent<SpriteRenderer>();
        return (i ? i.color : r.color).r < 0.5f ? "_" : (i ? i.sprite : r.sprite).name;
    }));

    [Fact]
    public void LampRowShowsDigitsAfterSetAddBackspaceAndReset()
    {
        // Without reverse the first digit lands on the last lamp.
        foreach (var (reverse, shown) in new[] { (true, "42__ 4___ ____ 123_"), (false, "__24 ___4 ____ _321") })
        {
            var c = Row(false, reverse);
            string Do(Action a)
            {
                a();
                // 1.5 s per step outlasts the 1 s fade, so Shown sees the settled digits.
                Host.Run(1.5f);
                return Shown(c);
            }
            // Adding 4 and 2 fills two lamps. Each Backspace removes the latest digit. A full row
            // of 1234 ends as "123" plus a blank after Add(5) and Backspace.
            Assert.Equal(shown, string.Join(" ", Do(() => { c.Reset(); c.Add(4); c.Add(2); }), Do(c.Backspace), Do(c.Backspace),
                Do(() => { c.Set(1234); c.Add(5); c.Backspace(); })));
        }
    }

    [Fact]
    public void UniversalLampsShowThroughTheirSpriteProvider()
    {
        var c = Row(true, false);
        Host.Frame();
        c.Set("4.2", true);
        // Set("4.2", true) shows "0024" at once, with no fade wait.
        Assert.Equal("0024", Shown(c));
        c.Set(7);
        Host.Run(1.5f);
        Assert.Equal("7000", Shown(c));
        // A transition sets its lamps as it opens, before their Start.
        var t = Build.Add<Hundred.HundredTransition>("lampController", Row(true, false), "machine", new GameObject().transform);
        foreach (var n in new[] { "bulbsStand", "bulbsLeft", "bulbsRight", "background", "digitLeft", "digitRight" })
        {
            Host.Set(t, n, Build.Ui<Image>());
        }
        Host.Frame();
        // The transition's own row is expected to read "0000" after one frame.
        Assert.Equal("0000", Shown(Host.Get<LampController>(t, "lampController")));
    }

    [Fact]
    public void ColorLampSettlesOnItsValuesDimmedPair()
    {
        var w = Build.Add<Image>();
        var g = Build.Add<Image>();
        var l = Build.Add<ColorLamp>("wire", w, "glow", g, "curve", Curve(0, 1));
        Host.Frame();
        l.Set(3);
        Host.Run(11);
        // Eleven seconds after Set(3), the wire and glow colours have settled on these values at
        // alpha 204.
        Assert.Equal(new Color32(255, 192, 0, 204), (Color32)w.color);
        Assert.Equal(new Color32(254, 241, 107, 204), (Color32)g.color);
    }

    [Fact]
    public void SliderBarStretchesByTheFractionOfItsClampedValue()
    {
        var b = Build.Add<Scrollbar>();
        var s = Build.Ui<SliderVisual>("scrollbar", b);
        var r = (RectTransform)s.transform;
        s.SetValue(0.25f);
        // A value of 0.25 sets the scrollbar to 0.5 immediately.
        Assert.Equal(0.5f, b.value);
        Host.Run(2);
        // The width eases over time: 822.5 two seconds after 0.25, and 800 two seconds after 1.
        Assert.Equal(822.5f, r.sizeDelta.x, 1);
        s.SetValue(1);
        Host.Run(2);
        Assert.Equal(800f, r.sizeDelta.x, 1);
    }
}
