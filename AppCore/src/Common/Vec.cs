/*
 * Plain float vector structs with public fields and no methods.
 */
namespace UnityEngine
{
    public struct Vec2
    {
        public float x;
        public float y;
    }

    public struct Vec3
    {
        public float x;
        public float y;
        public float z;
    }
}
