using UnityEngine;

namespace Utils
{
    public static class MathUtil
    {
        public static float Length(Vector3 a, Vector3 b)
        {
            return Vector3.Distance(a, b);
        }

        /// <summary>
        /// Direction from one point to another in degrees, 0..360 counter-clockwise from +x.
        /// </summary>
        public static float PointDirection(Vector3 from, Vector3 to)
        {
            float angle = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
            return angle < 0 ? angle + 360f : angle;
        }

        /// <summary>
        /// The signed shortest turn from one angle to the other, -180..180; e.g. 350 to 10 is 20.
        /// </summary>
        public static float GetAngle(float from, float to)
        {
            float delta = (to - from) % 360f;

            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }

            return delta;
        }

        public static Vector3 WorldPoint(Vector3 screen, Camera camera)
        {
            return camera.ScreenToWorldPoint(screen);
        }

        /// <summary>
        /// Whether the segments p1..p1+d1 and p2..p2+d2 cross in the XY plane; result is the
        /// crossing (zero for parallel segments).
        /// </summary>
        public static bool LineIntersect(out Vector3 result, Vector3 p1, Vector3 d1, Vector3 p2, Vector3 d2)
        {
            float cross = d1.x * d2.y - d1.y * d2.x;

            if (cross == 0)
            {
                result = Vector3.zero;
                return false;
            }

            Vector3 gap = p2 - p1;
            // Fractions along each segment where the two lines meet.
            float t = (gap.x * d2.y - gap.y * d2.x) / cross;
            float u = (gap.x * d1.y - gap.y * d1.x) / cross;

            result = p1 + d1 * t;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1;
        }
    }
}
