/*
 * Stores one integer per cell of a rectangular grid laid over a world area. GenGrid derives column
 * and row counts from the bounds and step, allocates the cells and zeroes them. Cells are
 * addressed either by column and row or by a world position whose x and z pick the cell; reads
 * outside the grid or after Clear return 0, and such writes are ignored. IteratorNear walks
 * outward from a center cell ring by ring and hands each in-grid cell to a visitor.
 */
using System;
using UnityEngine;

namespace Common
{
    public class IntGrid
    {
        private Vector2 _min;
        private Vector2 _max;
        private Vector2 _step;
        private int _xCount;
        private int _yCount;
        private int[] _cellValues;

        public void GenGrid(Vector2 min, Vector2 max, Vector2 step)
        {
            this.Clear();

            _min = min;
            _max = max;
            _step = step;

            if (_step.x > 0)
            {
                // Counts truncate: with min.x 0, max.x 10 and step 3 there are 3 columns covering
                // 0 to 9, and the leftover unit gets no cell.
                _xCount = (int)((_max.x - _min.x) / _step.x);
            }
            else
            {
                // A zero or negative step collapses the axis into a single column that spans the
                // whole range.
                _xCount = 1;
            }

            if (_step.y > 0)
            {
                _yCount = (int)((_max.y - _min.y) / _step.y);
            }
            else
            {
                _yCount = 1;
            }

            _cellValues = new int[_xCount * _yCount];
            this.Reset(0);
        }

        public void Clear()
        {
            _min.x = 0;
            _min.y = 0;

            _max.x = 0;
            _max.y = 0;

            _step.x = 0;
            _step.y = 0;

            _cellValues = null;
            _xCount = 0;
            _yCount = 0;
        }

        public void Reset(int value)
        {
            // Needs a generated grid; after Clear, or before GenGrid, the array is null and this
            // throws.
            for (var i = 0; i < _cellValues.Length; ++i)
            {
                _cellValues[i] = value;
            }
        }

        public void CopyCellValuesTo(IntGrid grid)
        {
            // Both grids must be generated; if their sizes differ, nothing is copied and no error
            // is raised. Only values are copied, not bounds or step.
            if (_cellValues.Length == grid._cellValues.Length)
            {
                Array.Copy(_cellValues, grid._cellValues, _cellValues.Length);
            }
        }

        public int GetXCount()
        {
            return _xCount;
        }

        public int GetYCount()
        {
            return _yCount;
        }

        public Vector2 GetMin()
        {
            return _min;
        }

        public Vector2 GetMax()
        {
            return _max;
        }

        public Vector2 GetStep()
        {
            return _step;
        }

        public void SetCellValue(int x, int y, int value)
        {
            if ((_cellValues != null) && this.IsValid(x, y))
            {
                _cellValues[this.GetIndex(x, y)] = value;
            }
        }

        public int GetCellValue(int x, int y)
        {
            if ((_cellValues != null) && this.IsValid(x, y))
            {
                return _cellValues[this.GetIndex(x, y)];
            }
            else
            {
                return 0;
            }
        }

        public float GetWidth()
        {
            return _max.x - _min.x;
        }

        public float GetHeight()
        {
            return _max.y - _min.y;
        }

        public Point2 GetCellIndex(Vector3 pos)
        {
            Point2 cell;

            if (_step.x > 0)
            {
                cell.x = (int)((pos.x - _min.x) / _step.x);
            }
            else
            {
                cell.x = 0;
            }

            if (_step.y > 0)
            {
                // The grid's y axis comes from the position's z, so pos.y is ignored; with min
                // (0,0), step (2,2) and pos (5,9,3) the cell is (2,1).
                cell.y = (int)((pos.z - _min.y) / _step.y);
            }
            else
            {
                cell.y = 0;
            }

            return cell;
        }

        public int GetCellValue(Vector3 pos)
        {
            var cell = this.GetCellIndex(pos);

            return this.GetCellValue(cell.x, cell.y);
        }

        public bool IsValid(int x, int y)
        {
            if ((x < 0) || (x >= _xCount))
            {
                return false;
            }

            if ((y < 0) || (y >= _yCount))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the center cell is outside the grid or the visitor returns false, and
        /// true once every ring up to near has been visited; a near of 0 or less visits only the
        /// center. Cells outside the grid are skipped without ending the walk.
        /// </summary>
        public bool IteratorNear(Func<Point2, int, bool> visitor, Point2 centerCell, int near)
        {
            if (!this.IsValid(centerCell.x, centerCell.y))
            {
                return false;
            }

            if (!visitor(centerCell, this.GetCellValue(centerCell.x, centerCell.y)))
            {
                return false;
            }

            for (var r = 1; r < near + 1; ++r)
            {
                var min = 0 - r;
                var max = r + 1;

                for (var j = min; j < max; ++j)
                {
                    var i = min;

                    while (i < max)
                    {
                        var p = new Point2(centerCell.x + j, centerCell.y + i);

                        if (this.IsValid(p.x, p.y))
                        {
                            if (!visitor(p, this.GetCellValue(p.x, p.y)))
                            {
                                return false;
                            }
                        }

                        // On the ring's outer columns (j = -r or r) every row offset is visited;
                        // on inner columns i jumps from -r straight to r. For r = 1 that gives 3 +
                        // 2 + 3 = 8 cells, the border of the 3 by 3 block, each visited once.
                        if (Math.Abs(j) == r)
                        {
                            ++i;
                        }
                        else
                        {
                            i += r * 2;
                        }
                    }
                }
            }

            return true;
        }

        private int GetIndex(int x, int y)
        {
            // Row-major order: with 4 columns, cell (1,2) is at index 2 * 4 + 1 = 9.
            return (y * _xCount) + x;
        }
    }
}
