/*
 * Integer x and y pair, stored as a mutable struct.
 */
namespace Common
{
    public struct Point2
    {
        public int x;
        public int y;

        public Point2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
