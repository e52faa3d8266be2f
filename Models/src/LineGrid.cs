/*
 * Holds a board of cells for MessagePack. Each set of ValidCellsCount updates running totals of
 * increases and decreases and raises an event. DeepClone copies every cell into new objects, and
 * GetCell returns null outside the bounds. IsStalemate tests each pair of cells with equal names
 * through LinkChecker, passing 3 as its last argument.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Models.Msgs;
using Common;

namespace Models
{
    [MessagePackObject]
    public class LineGrid
    {
        /// <summary>
        /// Backing field; assigning it directly, as DeepClone does, skips the counter updates and
        /// the event in the setter.
        /// </summary>
        private int _validCellsCount;

        [Key(0)] public int RowCount { get; set; }

        [Key(1)] public int ColCount { get; set; }

        /// <summary>
        /// Sum of every increase ever applied through the ValidCellsCount setter, not the largest
        /// value reached.
        /// </summary>
        [IgnoreMember] public int ValidCellsMaxCount { get; private set; }

        /// <summary>
        /// Sum of every decrease applied through the setter, so it only grows.
        /// </summary>
        [IgnoreMember] public int ErasedCellsCount { get; private set; }

        [Key(2)]
        public int ValidCellsCount
        {
            get => _validCellsCount;
            set
            {
                // Example: going from 10 to 7 gives a diff of -3, so ErasedCellsCount grows by 3;
                // going from 7 to 9 adds 2 to ValidCellsMaxCount. A diff of 0 adds nothing but
                // still raises the event.
                var diff = value - _validCellsCount;
                _validCellsCount = value;
                if (diff < 0)
                {
                    ErasedCellsCount += -diff;
                }
                else
                {
                    ValidCellsMaxCount += diff;
                }
                OnValidCellsCountChanged?.Invoke(this);
            }
        }

        [Key(3)] public LineCell[,] Cells { get; set; }

        public event Action<LineGrid> OnValidCellsCountChanged;

        [IgnoreMember]
        public Action<LineGrid, bool, List<PointLineCell>> OnCellContentChanged;

        [IgnoreMember]
        public Action<int, LineGrid, List<LinePoint>> OnConnectLineCell;

        public LineGrid DeepClone()
        {
            // The clone gets its counts through the backing field and init, so nothing is
            // double-counted; ErasedCellsCount starts at 0, and handlers are not carried over.
            LineGrid clone = new LineGrid()
            {
                RowCount = RowCount,
                ColCount = ColCount,
                _validCellsCount = _validCellsCount,
                ValidCellsMaxCount = ValidCellsMaxCount,
                Cells = new LineCell[RowCount, ColCount],
            };

            for (var row = 0; row < RowCount; row++)
            {
                for (var col = 0; col < ColCount; col++)
                {
                    var cell = Cells[row, col];
                    // Each source cell must be non-null, because it is read before copying.
                    clone.Cells[row, col] = new LineCell() { DefineName = cell.DefineName, IsValid = cell.IsValid };
                }
            }

            return clone;
        }

        /// <summary>
        /// Callers such as IsStalemate rely on a null result rather than an exception for
        /// out-of-range coordinates.
        /// </summary>
        public LineCell GetCell(int row, int col)
        {
            if (row >= 0 && row < RowCount && col >= 0 && col < ColCount)
            {
                return Cells[row, col];
            }

            return null;
        }

        public LineCell GetCell(LinePoint point)
        {
            return GetCell(point.Row, point.Col);
        }

        public int GetRemainCellCount()
        {
            var count = 0;

            // foreach over a two-dimensional array visits all RowCount times ColCount elements.
            foreach (var cell in Cells)
            {
                if (cell.IsValid)
                {
                    count++;
                }
            }

            return count;
        }

        public static bool IsStalemate(LineGrid lineGrid)
        {
            // The rented list is scratch space for LinkChecker and goes back to the pool in
            // finally, even when a check throws.
            var matchedList = ListPool<LinePoint>.Instance.Rent();
            var isStalemate = true;
            try
            {
                for (var row = 0; row < lineGrid.RowCount && isStalemate; row++)
                {
                    for (var col = 0; col < lineGrid.ColCount && isStalemate; col++)
                    {
                        var point1 = new LinePoint { Row = row, Col = col };
                        var cell1 = lineGrid.GetCell(point1);
                        for (var row2 = row; row2 < lineGrid.RowCount && isStalemate; row2++)
                        {
                            // On the same row, col2 starts after col; on later rows it starts at
                            // 0. This way each unordered pair is tested once: on a 2x2 grid, (0,0)
                            // pairs with (0,1), (1,0) and (1,1).
                            for (var col2 = row2 == row ? col + 1 : 0; col2 < lineGrid.ColCount && isStalemate; col2++)
                            {
                                var point2 = new LinePoint { Row = row2, Col = col2 };
                                var cell2 = lineGrid.GetCell(point2);

                                if (cell1.DefineName != cell2.DefineName)
                                {
                                    continue;
                                }

                                if (!LinkChecker.Check(in lineGrid, in point1, in point2, matchedList, 3))
                                {
                                    continue;
                                }

                                // Every loop condition checks isStalemate, so finding the first
                                // linkable pair ends the whole scan.
                                isStalemate = false;
                            }
                        }
                    }
                }
            }
            finally
            {
                ListPool<LinePoint>.Instance.Return(matchedList);
            }
            return isStalemate;
        }
    }
}
