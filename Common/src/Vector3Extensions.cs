/*
 * Moves a position along a direction; the direction's length scales the distance.
 */
using UnityEngine;

namespace Common
{
    public static class Vector3Extensions
    {
        public static Vector3 Translate(this Vector3 position, Vector3 direction, float distance)
        {
            return position + direction * distance;
        }
    }
}
