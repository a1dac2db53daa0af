/*
 * Places joint inside a trapezoid area driven by two Values: xValue sweeps it across width and
 * yValue moves it up height. skew pushes the sides inward, most at yValue 0 and not at all at
 * yValue 1. Positioning happens in LateUpdate and only when skew is above 0 and joint is assigned.
 * The gizmo draws the bounding box, a centre line, the two slanted sides and a sphere for the
 * joint.
 */
using UnityEngine;

namespace Hundred.Elbenia
{
    public class TrapezoidConstraint : MonoBehaviour
    {
        [SerializeField]
        public float x;

        [SerializeField]
        public float y;

        [SerializeField]
        public Value xValue;

        [SerializeField]
        public Value yValue;

        [SerializeField]
        public float width = 1f;

        [SerializeField]
        public float height;

        [SerializeField]
        [Range(-1, 1)]
        public float skew = 0f;

        [SerializeField]
        [Range(-1, 1)]
        public float pitch = 0f;

        [SerializeField]
        private bool local = false;

        [SerializeField]
        private Transform joint;

        private void LateUpdate()
        {
            if (skew > 0 && joint != null)
            {
                // w is the inward push; at yValue 1 it is 0, and at xValue 0.5 the factor i is 0,
                // so the joint stays on the plain line.
                float w = (1f - yValue.Get()) * (skew * width * 0.5f);
                // i maps xValue 0..1 to 1..-1, so the left edge is pushed right and the right edge
                // left.
                float i = (1 - xValue.Get() * 2f);

                // Example: width 2, skew 1, xValue 0, yValue 0 gives w 1, i 1, so x lands at
                // x + 1 from this object, one unit in from the edge.
                joint.position = transform.position + new Vector3(w * i + x + width * xValue.Get(), yValue.Get() * height + y, 0);
            }
        }

        private void OnDrawGizmosSelected()
        {
            // Calling LateUpdate here lets the joint follow the values in the editor while the
            // object is selected.
            LateUpdate();

            Gizmos.DrawWireCube(transform.parent.position + new Vector3(x + width * 0.5f, y + height * 0.5f, 0), new Vector3(width, height, 0));
            Gizmos.DrawLine(transform.parent.position + new Vector3(x + width * 0.5f, y, 0), transform.parent.position + new Vector3(x + width * 0.5f, y + height, 0));

            float offset = skew * width * 0.5f;
            // grow is 0 for positive skew and equals offset for negative skew, which decides
            // whether the slanted lines start at the bottom corners or are shifted inward.
            float grow = skew > 0 ? 0 : offset;

            Gizmos.DrawLine(transform.parent.position + new Vector3(x + grow, y, 0), transform.parent.position + new Vector3((x + offset) - grow, y + height, 0));
            Gizmos.DrawLine(transform.parent.position + new Vector3((x + width) - grow, y, 0), transform.parent.position + new Vector3((x + width - offset) + grow, y + height, 0));

            if (joint == null)
            {
                return;
            }

            // strength and inverted rebuild w and i from the joint's local position rather than
            // from the Values.
            float strength = (joint.localPosition.y - y) / height * (skew * width * 0.5f);
            float inverted = -(joint.localPosition.x - x) / width * 2f + 1;

            Gizmos.DrawSphere(transform.parent.position + new Vector3(joint.localPosition.x + strength * inverted, joint.localPosition.y, joint.localPosition.z), 0.1f);
        }
    }
}
