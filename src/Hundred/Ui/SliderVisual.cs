#pragma warning disable 1591

using UnityEngine.UI;
using Hundred.Ui;

namespace Hundred.Ui
{
	/// <summary>
	/// The visual responsible for creating a serpentine movement in a bar.
	/// </summary>
	[UnityEngine.RequireComponent( typeof( UnityEngine.RectTransform))]
	public class SliderVisual : UnityEngine.MonoBehaviour
	{			
	private float value;  // Internal representation of value.
	private float lastValue;  // The last _known_ value.
	public float Value;  // The last value that was supposed to have been applied to this Object.
	private UnityEngine.RectTransform rect;  // The RectTransform component of this SliderVisual.
	
        [UnityEngine.SerializeField]
        private float width = 800f;    // The width of the serpentine in pixels.
        [UnityEngine.SerializeField]
        private float step = 90;    // The number of pixels for each completed X.
        [UnityEngine.SerializeField]
        private float threshold = 4;
        [UnityEngine.RangeAttribute(0.125f, 1f)]
        [UnityEngine.SerializeField]
        private float speed = 0.125f;    // The rate at which value converges to Value per frame.
        [UnityEngine.SerializeField]
        private Scrollbar scrollbar;    // The UI element that executes scrolling on the serpentine.
        [UnityEngine.SerializeField]
        private LampController lampController;
	
		void Awake()
		{
		    this.rect = GetComponent<UnityEngine.RectTransform>();    // The RectTransform component of this SliderVisual.
		}		
		
		void Update()
		{
		    UnityEngine.Vector2 size = rect.sizeDelta;
		    // The fractional part of value stretches the bar by up to one step: value 2.25 gives
		    // 800 + 90 * 0.25 = 822.5 pixels.
		    size.x = width + step * (value % 1);
		    rect.sizeDelta = size;
		    // Each frame closes a speed-sized share of the remaining gap, so at 0.125 a gap of 8
		    // shrinks by 1; the rate depends on frame rate.
		    value += (Value - value) * speed;
		}		
		
		// Set a target value that the serpentine should move towards.
		public void SetValue( float v)
		{
		    // Value moves by v's offset from the centre, so v = 0.3 adds 0.2; recentring the
		    // scrollbar makes the next call measure a fresh offset.
		    Value += (0.5f - v);
		    scrollbar.value = 0.5f;
		    if (UnityEngine.Mathf.Abs(lastValue - Value) > 1)
		    {
		        lastValue = UnityEngine.Mathf.Sign(Value - lastValue);
		    }
		    Value = UnityEngine.Mathf.Max(UnityEngine.Mathf.Min(100, Value), 0);
		}		
		
	}
}
#pragma warning restore 1591
