/*
 * Clamps the local position of joint, which Start sets to this transform, into a box that starts
 * at x, y, z and has size width, height, depth. LateUpdate runs after the Update calls, so
 * movement made there is clamped in the same frame. In adds a separate containment test on x and y
 * only.
 */
using UnityEngine;

namespace Hundred.Elbenia
{
    public class TransformConstraint : MonoBehaviour
    {
        [SerializeField]
        public float x;

        [SerializeField]
        public float y;

        [SerializeField]
        public float z;

        [SerializeField]
        public float width = 1f;

        [SerializeField]
        public float height = 0f;

        [SerializeField]
        public float depth = 0f;

        [SerializeField]
        private bool local = false;

        [HideInInspector]
        public Transform joint;

        private void Start()
        {
            joint = transform;
        }

        public bool In(Vector3 point)
        {
            // Bounds are exclusive, so a point exactly on an edge counts as outside, and with
            // height 0 no point passes on y.
            if (point.x > x && point.y > y &&
                point.x < x + width && point.y < y + height)
            {
                return true;
            }

            return false;
        }

        public void LateUpdate()
        {
            Vector3 position = joint.localPosition;

            // The lower bound is applied before the upper one, so with x 0 and width 1, a
            // position.x of 1.4 becomes 1.
            if (position.x < x) position.x = x;
            if (position.y < y) position.y = y;
            if (position.z < z) position.z = z;

            if (position.x > width + x) position.x = width + x;
            if (position.y > height + y) position.y = height + y;
            if (position.z > depth + z) position.z = depth + z;

            joint.localPosition = position;
        }

        private void OnDrawGizmosSelected()
        {
            // Start does not run in the editor, so joint is set here before LateUpdate clamps the
            // selected object.
            joint = transform;

            // The box is drawn around the parent's world position; it lines up with the
            // localPosition clamp only when the parent is unrotated and unscaled.
            Gizmos.DrawWireCube(transform.parent.position + new Vector3(x + width * 0.5f, y + height * 0.5f, z + depth * 0.5f), new Vector3(width, height, depth));
            LateUpdate();
        }
    }
}
