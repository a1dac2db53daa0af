using UnityEngine;

namespace Hundred
{
    /// <summary>
    /// Pointer input for the puzzles, taken only while a level is in play.
    /// </summary>
    public static class HundredInput
    {
        public static bool IsGame()
        {
            return HundredStage.InPlay();
        }

        /// <summary>
        /// The screen point as a world point at the transform's depth; a UI element
        /// (RectTransform) takes the screen point as it is.
        /// </summary>
        public static Vector3 Position(Transform transform, Vector3 screenPoint)
        {
            if (transform.GetComponent<RectTransform>() != null)
            {
                return screenPoint;
            }

            Camera camera = Camera.main;
            Vector3 depth = new Vector3(0, 0, 1) * -(camera.transform.position - transform.position).z;
            return Utils.MathUtil.WorldPoint(screenPoint + depth, camera);
        }

        public static bool Click(int button)
        {
            return IsGame() && Input.GetMouseButtonDown(button);
        }

        public static bool InRadius(Transform transform, float radius)
        {
            return Utils.MathUtil.Length(Position(transform, Input.mousePosition), transform.position) < radius;
        }
    }
}
