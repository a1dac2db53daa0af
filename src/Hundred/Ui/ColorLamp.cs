/*
 * Pulsing coloured lamp made of a wire image and a glow image. Set picks a colour pair from the
 * static tables. Update blends each image toward that pair while swinging between its bright and
 * dimmed versions along curve. Start sets pair 0 and a random phase so lamps placed together do
 * not pulse in step.
 */
using UnityEngine;
using UnityEngine.UI;
using Hundred.Elbenia;

namespace Hundred.Ui
{
  public class ColorLamp : MonoBehaviour
  {
    [SerializeField]
    private Image wire;
    [SerializeField]
    private Image glow;
    [SerializeField]
    private AnimationCurve curve;
    [SerializeField]
    [Range(0.1f, 5f)]
    private float speed = 1;

    private float time;
    private float change;
    /// <summary>
    /// -1 never equals value * 2 for a value of 0 or more, so the first Set always applies.
    /// </summary>
    private int index = -1;

    [SerializeField]
    private Color wireColor = Color.white;
    [SerializeField]
    private Color wireDimmed = Color.white;
    [SerializeField]
    private Color glowColor = Color.white;
    [SerializeField]
    private Color glowDimmed = Color.white;

    /// <summary>
    /// Entries come in pairs, glow at 2 * value and wire at 2 * value + 1; 16 entries allow values
    /// 0 to 7.
    /// </summary>
    private static Color32[] colors = new Color32[]
    {
      new Color32(150, 150, 150, 20),
      new Color32(180, 180, 180, 40),
      new Color32(252, 88, 41, 255),
      new Color32(255, 20, 20, 255),
      new Color32(122, 244, 35, 255),
      new Color32(95, 238, 0, 255),
      new Color32(254, 241, 107, 255),
      new Color32(255, 192, 0, 255),
      new Color32(0, 172, 226, 255),
      new Color32(0, 67, 238, 255),
      new Color32(208, 115, 254, 255),
      new Color32(105, 31, 255, 255),
      new Color32(99,255,240,255),
      new Color32(0,198,255, 255),
      new Color32(226,226,226,255),
      new Color32(255,255,255, 255),
    };
    
    private static Color32[] dimmed = new Color32[]
    {
      new Color32(120, 120, 120, 10),
      new Color32(150, 150, 150, 30),
      new Color32(252, 88, 41, 255),
      new Color32(255, 20, 20, 255),
      new Color32(122, 244, 35, 255),
      new Color32(95, 238, 0, 255),
      new Color32(254, 241, 107, 255),
      new Color32(255, 192, 0, 255),
      new Color32(0, 172, 226, 255),
      new Color32(0, 67, 238, 255),
      new Color32(208, 115, 254, 255),
      new Color32(105, 31, 255, 255),
      new Color32(99,255,240,255),
      new Color32(0,198,255, 255),
      new Color32(226,226,226,255),
      new Color32(255,255,255, 255),
    };

    private void Start()
    {
      Set(0);
      this.time = Random.Range(0f, 10f);
    }

    public void Set(int value)
    {
      var v = value * 2;
      if (v != this.index)
      {
        this.glowColor = colors[v];
        this.wireColor = colors[v + 1];
        this.glowDimmed = dimmed[v];
        this.wireDimmed = dimmed[v + 1];
        // Dimmed versions are drawn at 0.8 alpha, whatever alpha the table holds.
        this.glowDimmed.a = 0.8f;
        this.wireDimmed.a = 0.8f;
        // Restarting change makes the new colours blend in instead of jumping.
        this.change = 0;
        this.index = v;
      }
    }

    private void Recolor(Image image, Color a, Color b)
    {
      // Both targets are approached from the current colour by change, which grows by 0.1 per
      // second, so a new colour takes over fully after about 10 seconds.
      var t = Color.Lerp(image.color, a, this.change);
      var v = Color.Lerp(image.color, b, this.change);
      // Only the fractional part of time feeds curve, so the pulse repeats every unit of time;
      // with speed 1 that is once per second.
      image.color = Color.Lerp(t, v, this.curve.Evaluate(this.time % 1));
    }

    private void Update()
    {
      Recolor(this.wire, this.wireColor, this.wireDimmed);
      Recolor(this.glow, this.glowColor, this.glowDimmed);
      this.time += Time.deltaTime * speed;
      this.change += Time.deltaTime * 0.1f;
    }
  }
}
