/*
 * Plays code as a flash sequence when animate is set. Each digit selects a glow and a colour,
 * fades the glow in over fade seconds, then back to transparent over fade seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Hundred.Tasks
{
  public class RepeatTask : MonoBehaviour
  {
    [SerializeField]
    private SpriteRenderer[] glows;
    [SerializeField]
    private Color[] colors;
    [SerializeField]
    private string code;
    [SerializeField]
    private bool animate;

    private int current;
    
    [SerializeField]
    private float fade = 0.2f;
    [SerializeField]
    private float delay = 0.05f;

    private void Update()
    {
      if (this.animate)
      {
        Animate();
      }
    }

    public void Animate()
    {
      // Cleared first so that one request plays the sequence once.
      animate = false;
      var sequence = DOTween.Sequence();
      var point = 0f;
      for (int i = 0, m = code.Length; i < m; i++)
      {
        // Each character must be a digit below the lengths of glows and colors, or the parse or
        // the indexing throws.
        var value = int.Parse(code[i].ToString());
        sequence.Insert(point, this.glows[value].DOColor(this.colors[value], fade).SetEase(Ease.InSine));
        var faded = this.colors[value];
        faded.a = 0f;
        sequence.Insert(point + fade, this.glows[value].DOColor(faded, fade).SetEase(Ease.InSine));
        // Steps start 2 * fade + delay apart; with 0.2 and 0.05 they begin at 0, 0.45 and 0.9
        // seconds.
        point += fade * 2 + delay;
      }      
    }
  }
}
