using Hundred.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmokeTests
{
    public SmokeTests() { Host.Reset(); }

    [Fact]
    public void LevelButtonPopsIn()
    {
        var go = new GameObject("b", typeof(RectTransform));
        var b = go.AddComponent<HundredLevelButton>();
        b.label = new GameObject("l", typeof(RectTransform)).AddComponent<Text>();
        b.icon = new GameObject("i", typeof(RectTransform)).AddComponent<Image>();
        b.button = go.AddComponent<Button>();
        b.label.transform.SetParent(go.transform, false);
        Host.Frame();
        b.Show(7);
        Assert.Equal("07", b.label.text);
        Host.Run(1f);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        var clone = Object.Instantiate(b);
        Assert.NotSame(b.label, clone.label);
        Assert.Same(clone.transform, clone.label.transform.parent);
        Assert.Same(b.icon, clone.icon);
    }
}
