/*
 * Decides whether two matching tiles on a LineGrid can be joined by straight segments through
 * empty cells, and records the route's points in order. Check rejects cells that are missing, not
 * IsValid or differently named, then hands off to TryLink. TryLink tries a direct segment, then
 * one bend through either corner cell, and only then walks outward from the first point, retrying
 * each empty cell as a new start with a smaller segment budget. HorizontalCheck and VerticalCheck
 * do the clearance tests, and a cell blocks whenever IsValid is true.
 */
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// 连接消除模式连接检测
    /// </summary>
    public static class LinkChecker
    {
        /// <summary>
        /// Fails at the first IsValid cell strictly between the two columns on firstCell's row. For
        /// columns 2 and 6, count is 3 and columns 3, 4 and 5 are checked. Adjacent or equal
        /// columns give a count of 0 or -1, which returns true. secondCell's row is never read.
        /// </summary>
        private static bool HorizontalCheck(in LineGrid gridData, in LinePoint firstCell, in LinePoint secondCell)
        {
            var count = System.Math.Abs(firstCell.Col - secondCell.Col) - 1;
            var col = System.Math.Min(firstCell.Col, secondCell.Col) + 1;
            for (var i = 0; i < count; i++)
            {
                if (gridData.GetCell(firstCell.Row, col + i).IsValid)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same scan down firstCell's column: for rows 1 and 3, only row 2 is checked.
        /// </summary>
        private static bool VerticalCheck(in LineGrid gridData, in LinePoint firstCell, in LinePoint cell2)
        {
            var count = System.Math.Abs(firstCell.Row - cell2.Row) - 1;
            var row = System.Math.Min(firstCell.Row, cell2.Row) + 1;
            for (var i = 0; i < count; i++)
            {
                if (gridData.GetCell(row + i, firstCell.Col).IsValid)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// On success, corners holds the route from firstCell to secondCell and the method returns
        /// true. On failure, corners is left untouched, because every Add and Insert is on a
        /// success path. Insert(0, ...) puts firstCell at the very front, so corners should be
        /// empty on entry.
        /// </summary>
        private static bool TryLink(in LineGrid gridData,
            in LinePoint firstCell, in LinePoint secondCell, List<LinePoint> corners, int lines = 3)
        {
            var firstInSameRow = firstCell.Row == secondCell.Row;
            var firstInSameCol = firstCell.Col == secondCell.Col;
            if (firstInSameRow && firstInSameCol)
            {
                return false;
            }
            if (firstInSameRow)
            {
                if (HorizontalCheck(in gridData, in firstCell, in secondCell))
                {
                    corners.Add(firstCell);
                    corners.Add(secondCell);
                    return true;
                }
            }
            else if (firstInSameCol)
            {
                if (VerticalCheck(in gridData, in firstCell, in secondCell))
                {
                    corners.Add(firstCell);
                    corners.Add(secondCell);
                    return true;
                }
            }
            else
            {
                // 一条线的折角
                var cornerA = new LinePoint(secondCell.Row, firstCell.Col);
                // cornerA takes firstCell's column and secondCell's row. For first (1,1) and
                // second (3,4), cornerA is (3,1). It must be empty, column 1 must be clear at row
                // 2, and row 3 must be clear at columns 2 to 3. The result is [(1,1),(3,1),(3,4)].
                if (!gridData.GetCell(cornerA).IsValid
                    && VerticalCheck(in gridData, in cornerA, in firstCell)
                    && HorizontalCheck(in gridData, in cornerA, in secondCell))
                {
                    corners.Add(firstCell);
                    corners.Add(cornerA);
                    corners.Add(secondCell);
                    return true;
                }

                // The mirror bend at firstCell's row and secondCell's column is tried only if
                // cornerA fails.
                var cornerB = new LinePoint(firstCell.Row, secondCell.Col);
                if (!gridData.GetCell(cornerB).IsValid
                    && VerticalCheck(in gridData, in cornerB, in secondCell)
                    && HorizontalCheck(in gridData, in cornerB, in firstCell))
                {
                    corners.Add(firstCell);
                    corners.Add(cornerB);
                    corners.Add(secondCell);
                    return true;
                }
            }
            // Outward walking needs lines of at least 3, and it decrements lines. With the default
            // of 3, the nested calls get 2 and try only the direct and one-bend tests, so a route
            // has at most two bends.
            if (lines < 3)
            {
                return false;
            }
            lines--;
            // 向左右和上下延伸连接
            var cornerBCell = gridData.GetCell(firstCell.Row, secondCell.Col);
            // Walks left and stops at the first occupied cell. On success, firstCell is put in
            // front of the nested route.
            for (var j = firstCell.Col - 1; j >= 0; j--)
            {
                var indicator = new LinePoint(firstCell.Row, j);
                var leftCell = gridData.GetCell(indicator);
                if (leftCell.IsValid)
                {
                    break;
                }
                if (leftCell == cornerBCell)
                {
                    continue;
                }
                if (TryLink(in gridData, in indicator, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }
            for (var j = firstCell.Col + 1; j < gridData.ColCount; j++)
            {
                var indicator = new LinePoint(firstCell.Row, j);
                var rightCell = gridData.GetCell(indicator);
                if (rightCell.IsValid)
                {
                    break;
                }
                if (rightCell == cornerBCell)
                {
                    continue;
                }
                if (TryLink(in gridData, in indicator, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }
            // Plays the same skip role for the column walks, which go toward higher rows and then
            // lower rows.
            var cornerACell = gridData.GetCell(secondCell.Row, firstCell.Col);
            for (var j = firstCell.Row + 1; j < gridData.RowCount; j++)
            {
                var indicator = new LinePoint(j, firstCell.Col);
                var upCell = gridData.GetCell(indicator);
                if (upCell.IsValid)
                {
                    break;
                }
                if (upCell == cornerACell)
                {
                    continue;
                }
                if (TryLink(in gridData, in indicator, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            for (var j = firstCell.Row - 1; j >= 0; j--)
            {
                var indicator = new LinePoint(j, firstCell.Col);
                var downCell = gridData.GetCell(indicator);
                if (downCell.IsValid)
                {
                    break;
                }
                if (downCell == cornerACell)
                {
                    continue;
                }
                if (TryLink(in gridData, in indicator, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            // The first route found, in the order left, right, higher rows, lower rows, wins; it
            // is not necessarily the shortest.
            return false;
        }

        /// <summary>
        /// Both points must resolve to non-null, IsValid cells with equal DefineName before any
        /// search runs. If any test fails, the method returns false and corners is unchanged.
        /// </summary>
        public static bool Check(in LineGrid gridData, in LinePoint firstPoint,
            in LinePoint secondPoint, List<LinePoint> corners, int lines = 3)
        {
            var firstCell = gridData.GetCell(firstPoint);
            if (firstCell == null)
            {
                return false;
            }
            var secondCell = gridData.GetCell(secondPoint);
            if (secondCell == null)
            {
                return false;
            }
            if (!firstCell.IsValid || !secondCell.IsValid)
            {
                return false;
            }
            if (firstCell.DefineName != secondCell.DefineName)
            {
                return false;
            }
            return TryLink(in gridData, in firstPoint, in secondPoint, corners, lines);
        }
    }
}
