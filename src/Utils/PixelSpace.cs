using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Sits on the RectTransform that must clear the bottom banner.
	/// </summary>
	public class PixelSpace : MonoBehaviour
	{
		/// <summary>
		/// The banner's height in pixels.
		/// </summary>
		[SerializeField]
		private float height = 50f;

		/// <summary>
		/// Sets the bottom offset to the banner's height, so calling it again adds no more room.
		/// </summary>
		public void Add()
		{
			RectTransform rect = GetComponent<RectTransform>();
			rect.offsetMin = new Vector2( rect.offsetMin.x, height );
		}
	}
}
