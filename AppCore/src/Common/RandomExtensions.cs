/*
 * Picks a point in a random horizontal direction from center, at a random distance between
 * minRange and maxRange. The direction comes from a random point on the XZ square of half-width
 * maxRange, and y stays at center.y.
 */
using Common;
using UnityEngine;

namespace AppCore.Common
{
    public static class RandomExtensions 
    {
        public static Vector3 Next(this System.Random random, Vector3 center, float minRange, float maxRange) {
            var start = Vector3.zero;
            // With maxRange at or below zero, start equals center, so the direction is zero.
            if (maxRange > 0) {
                start.x = random.Next(center.x - maxRange, center.x + maxRange);
                start.z = random.Next(center.z - maxRange, center.z + maxRange);
                start.y = center.y;
            } else {
                start = center;
            }
            
            var direction = start - center;
            direction.Normalize();

            var distance = random.Next(minRange, maxRange);
            start = center.Translate(direction, distance);

            return start;
        }
    }
}
