/*
 * Holds a row and column pair as a MessagePack-serializable value type, where two points are equal
 * exactly when both coordinates match.
 */
using System;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public struct LinePoint
    {
        /// <summary>
        /// Row is written under MessagePack key 0 and Col under key 1, so changing either key
        /// breaks reading data that has already been serialized.
        /// </summary>
        [Key(0)]
        public int Row { get; set; }
        [Key(1)]
        public int Col { get; set; }

        public LinePoint(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public bool Equals(LinePoint other)
        {
            return Row == other.Row && Col == other.Col;
        }

        public static bool operator ==(LinePoint lhs, LinePoint rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(LinePoint lhs, LinePoint rhs)
        {
            return !lhs.Equals(rhs);
        }
    }
}
