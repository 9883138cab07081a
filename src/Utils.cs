/*
 * Static helpers grouped into nested classes: combat rolls and damage reduction, a constant, a
 * component check, vector geometry on squared distances, and cached coroutine wait objects. The
 * Yielder caches are the only state kept here, and every coroutine that uses them shares them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Utils
{
    private static Utils instance;
    private Utils() { }
    public static Utils Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new Utils();
            }

            return instance;
        }
    }

    public static class Calculator
    {
        // Default formula
        public static bool IsAttackHit(int alvl, int aar, int dlvl, int deva)
        {
            // Example: alvl 10, aar 50, dlvl 10 and deva 30 give (20 * 20) / 20 = 20, then 100 -
            // 20 = 80.
            float result = (aar - deva) * 1f * (alvl + dlvl) / (2 * alvl);
            result = 100 - result;


            // Clamped to 5..95, so neither outcome is ever certain.
            result = result < 5f ? 5f : result > 95f ? 95f : result;

            // An integer Range with an exclusive upper bound gives 1..100. A hit needs a roll
            // above result, so a result of 80 means a 20 percent hit chance.
            float roll = Random.Range(1, 101);

            if (roll > result)
            {
                return true;
            }

            return false;
        }

        public static bool IsAttackHit2(int alvl, int aar, int dlvl, int deva)
        {
            // Example: aar 50, deva 50, alvl 10 and dlvl 10 give 100 * 50 / 100 * 2 * 10 / 20 =
            // 50, so a roll above 50 hits, a 50 percent chance.
            float result = 100f * aar / (aar + deva) * 2f * alvl / (alvl + dlvl);
            result = result < 5f ? 5f : result > 95f ? 95f : result;
            float roll = Random.Range(1, 101);

            if (roll > result)
            {
                return true;
            }

            return false;
        }

        public static bool IsCriticalHit(int criticalRate)
        {
            // Example: criticalRate 1615 gives 0.5, a 50 percent chance; the chance is capped at
            // 0.75.
            float result = criticalRate * 1f / 3230f;
            result = result > 0.75f ? 0.75f : result;

            if (Random.Range(0f, 1f) < result)
            {
                return true;
            }

            return false;
        }

        public static int CalculateDamage(int damage, int defense)
        {
            float dmg = damage;
            // Positive defense scales damage toward zero without reaching it, and negative defense
            // raises it. Damage 100 with defense 1000 gives 100 * (1 - 1/2) = 50, and with defense
            // -1000 it gives 150. The cast truncates toward zero.
            dmg = dmg * (1 - (0.001f * defense) / (1 + 0.001f * Mathf.Abs(defense)));                 // dammage = dammage * (1 - (0.001*DEF) / (1+0.001*ABS(DEF)))

            return (int)dmg;
        }

        public static bool canTakeDoubleTurn(int doubleTurnChance)
        {
            // The chance is per thousand over 0..999: 250 gives 25 percent, 0 or less never
            // succeeds and 1000 or more always does.
            return Random.Range(0, 1000) < doubleTurnChance;
        }
    }

    public static class Const
    {
        public static readonly float CRITICAL_MULTIPLE = 1.8f;
    }

    public static class Checker
    {
        public static bool IsObjectHasComponent<T>(GameObject obj)
        {
            T component = obj.GetComponent<T>();

            // ReferenceEquals compares the raw reference and bypasses any == overload on the
            // component type.
            if (!ReferenceEquals(component, null))
            {
                return true;
            }

            return false;
        }
    }

    public struct Math
    {
        /// <summary>
        /// Check a point is containing in a circle
        /// </summary>
        /// <param name="cCenter"> center of circle</param>
        /// <param name="cRadius">radius of circle</param>
        /// <param name="point">point to check</param>
        /// <returns></returns>
        public static bool CheckPointInsideCircle(Vector3 point, Vector3 cCenter, float cRadius)
        {
            Vector3 v = point - cCenter;
            // Compares squared length with squared radius to avoid a square root; a point exactly
            // on the circle counts as outside.
            return QuickMagnitude(v) < (cRadius * cRadius);
        }

        /// <summary>
        /// Check Intersection of a line and a circle
        /// </summary>
        /// <param name="pLine1"> start point of line</param>
        /// <param name="pLine2">end point of line</param>
        /// <param name="cCenter">center of circle</param>
        /// <param name="cRadius">radiuus of circle</param>
        /// <returns></returns>
        public static bool CheckIntersectionBetweenLineAndCircle(Vector3 pLine1, Vector3 pLine2, Vector3 cCenter, float cRadius)
        {
            Vector3 dis = cCenter - pLine1;
            Vector3 direction = (pLine2 - pLine1).normalized;
            // angle is the signed length of dis projected onto the segment direction, not an
            // angle.
            float angle = Vector3.Dot(dis, direction);

            Vector3 projectOfCircle = pLine1 + direction * angle;
            // A circle centre behind the start point is reported as no intersection.
            if (angle < 0f)
            {
                return false;
            }
            // When the projection lands past the end point, only the distance from the end point
            // to the centre is tested.
            if (Vector3.Distance(pLine2, pLine1) < Vector3.Distance(projectOfCircle, pLine1))
            {
                if (Vector3.Distance(cCenter, pLine2) < cRadius)
                {
                    return true;
                }
                return false;
            }

            Vector3 res = cCenter - projectOfCircle;
            if (res.magnitude < cRadius)
            {
                return true;
            }
            return false;
        }

        public static float CheckIntersectionBetweenRayAndCircle(Vector3 point, Vector3 direction, Vector3 cCenter, float cRadius)
        {
            float result = 0;
            direction.Normalize();
            Vector3 dis = cCenter - point;
            float angle = Vector3.Dot(dis, direction);

            Vector3 projectOfCircle = point + angle * direction;
            // Returns perpendicular distance divided by radius, so values below 1 mean the ray's
            // line passes inside the circle. The sign of the projection is not checked. Example:
            // radius 2 at distance 1 gives 0.5.
            result = Vector3.Distance(projectOfCircle, cCenter) / cRadius;

            return result;
        }

        public static float PingPong(float value, float min, float max)
        {
            // An empty or inverted range returns the value unchanged.
            if (max <= min)
                return value;
            float span = max - min;
            // Out-of-range values wrap around rather than reflect. Example with min 0 and max 10:
            // value 13 gives 3, and value -3 gives 7.
            if (value > max)
            {
                float over = value - max;
                float remain = over - Mathf.Floor(over / span) * span;
                return min + remain;
            }
            else if (value < min)
            {
                float delta = min - value;
                float remain = delta - Mathf.Floor(delta / span) * span;
                return max - remain;
            }
            else
                return value;
        }

        public static float QuickMagnitude(Vector3 v3)
        {
            return v3.x * v3.x + v3.y * v3.y + v3.z * v3.z;
        }

        public static bool CheckDistanceOptimized(Vector3 from, Vector3 to, float dist)
        {
            Vector3 c = to - from;
            return (QuickMagnitude(c) < dist * dist);
        }

        public static bool CheckDistanceOutMagnitudeOptimized(Vector3 from, Vector3 to, float dist, out float magnitude)
        {
            Vector3 c = to - from;
            magnitude = QuickMagnitude(c);
            // magnitude is output as the squared distance, not the distance.
            return (magnitude < dist * dist);
        }

        public static bool CheckDistanceOutMagnitudeOptimized(Vector3 v, float dist, out float magnitude)
        {
            magnitude = QuickMagnitude(v);
            return (magnitude < dist * dist);
        }
    }

    public static class Yielder
    {
        static WaitForEndOfFrame waitforendofframe = new WaitForEndOfFrame();
        public static WaitForEndOfFrame waitForEndOfFrame
        {
            get
            {
                return waitforendofframe;
            }
        }

        static WaitForFixedUpdate waitforfixedupdate = new WaitForFixedUpdate();
        public static WaitForFixedUpdate waitForFixedUpdate
        {
            get
            {
                return waitforfixedupdate;
            }
        }

        static Dictionary<float, WaitForSeconds> yieldDict = new Dictionary<float, WaitForSeconds>();
        /// <summary>
        /// Get the waitForSeconds for time
        /// </summary>
        /// <param name="second"> the time wait</param>
        /// <returns></returns>
        public static WaitForSeconds GetTimeYielder(float second)
        {
            // One WaitForSeconds is created for each exact float key and then reused; each
            // distinct duration stays in the dictionary.
            if (!yieldDict.ContainsKey(second))
            {
                yieldDict.Add(second, new WaitForSeconds(second));
            }

            return yieldDict[second];
        }
    }
}
