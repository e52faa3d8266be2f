/*
 * A pooled prop skill that finds a linkable pair of matching cells and exposes the path between
 * them without changing the grid. DoBeforeFire scans the caller's grid and writes the first
 * matching, linkable pair into the request. DoFire later reruns the link check on the target's
 * grid and copies the resulting path points into Corners, along with StartPoint and EndPoint.
 */
using System.Collections.Generic;
using Common;
using Models;

namespace AppCore.PropsSkills
{
    [Entity]
    [Poolable]
    public class ZhiNanZhenSkill : PropsSkill
    {
        /// <summary>
        /// Initial search state, also used as the exit flag that every nested loop checks.
        /// </summary>
        const int NoLinkablePairErrorCode = EC.NotFoundCanLinkedCell;

        /// <summary>
        /// Path points from the most recent DoFire. The list is emptied at the start of each call
        /// and stays empty when the lookup or link check fails.
        /// </summary>
        public List<LinePoint> Corners
        {
            get;
            set;
        } = new List<LinePoint>();
        
        public LinePoint StartPoint
        {
            get;
            private set;
        }

        public LinePoint EndPoint
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Returns OK with reqMsg's points set for the first pair found; otherwise it returns
        /// NotFoundCanLinkedCell and leaves reqMsg unchanged.
        /// </summary>
        public override int DoBeforeFire(ref Models.Msgs.FireSkillReqMsg reqMsg, Models.LineGrid lineGrid)
        {
            // Pooled scratch list, returned in the finally block even if the scan throws.
            var path = ListPool<LinePoint>.Instance.Rent();
            var errCode = NoLinkablePairErrorCode;
            try
            {
                for (int row = 0; row < lineGrid.RowCount; ++row)
                {
                    if (errCode != NoLinkablePairErrorCode)
                    {
                        break;
                    }
                    
                    for (int col = 0; col < lineGrid.ColCount; ++col)
                    {
                        if (errCode != NoLinkablePairErrorCode)
                        {
                            break;
                        }
                        
                        var startPoint = new LinePoint
                        {
                            Row = row,
                            Col = col
                        };
                        var startCell = lineGrid.GetCell(startPoint);
                        
                        // 选两个相同的方块
                        var nextCol = col + 1;
                        // Scans only cells after the start in row-major order: the rest of the
                        // start row from col + 1, then later rows from column 0. So each unordered
                        // pair is checked at most once.
                        for (int nextRow = row; nextRow < lineGrid.RowCount; ++nextRow)
                        {
                            if (errCode != NoLinkablePairErrorCode)
                            {
                                break;
                            }

                            for (; nextCol < lineGrid.ColCount; ++nextCol)
                            {
                                if (errCode != NoLinkablePairErrorCode)
                                {
                                    break;
                                }
                                
                                var endPoint = new LinePoint
                                {
                                    Row = nextRow,
                                    Col = nextCol
                                };
                                var nextCell = lineGrid.GetCell(endPoint);
                                
                                // Cells must share a DefineName before the path search is tried.
                                if (startCell.DefineName != nextCell.DefineName)
                                {
                                    continue;
                                }
                                
                                // 查找是否存在路径

                                if (!LinkChecker.Check(ref lineGrid, ref startPoint, ref endPoint, path, 3))
                                {
                                    continue;
                                }
                                
                                // After this, every loop guard breaks, so the first linkable pair
                                // in scan order is the one sent.
                                errCode = ErrorCodes.OK;
                                reqMsg.StartPoint = startPoint;
                                reqMsg.EndPoint = endPoint;
                            }

                            nextCol = 0;
                        }
                    }
                }
            }
            finally
            {
                ListPool<LinePoint>.Instance.Return(path);
            }
            
            return errCode;
        }

        protected override void DoFire(SortedList<int, LineGrid> lineGrids, Dictionary<int, FightContext> contexts, int targetId, LinePoint startPoint, LinePoint endPoint)
        {
            // Clearing first keeps points from an earlier fire out of this result.
            Corners.Clear();
            
            StartPoint = startPoint;
            EndPoint = endPoint;
            
            
            // Corners gets copies of the points, because this list goes back to the pool and may
            // be reused.
            var path = ListPool<LinePoint>.Instance.Rent();
            try
            {
                // The grid is chosen by the target's Union, so the path is computed on the
                // target's board, not the caller's.
                if (contexts.TryGetValue(targetId, out var context) && lineGrids.TryGetValue(context.Union, out var grid))
                {
                    if (LinkChecker.Check(ref grid, ref startPoint, ref endPoint, path, 3))
                    {
                        // Copies LinkChecker's output only when a link exists, so a failed check
                        // leaves Corners empty.
                        foreach (var point in path)
                        {
                            Corners.Add(point);
                        }
                    }
                }
            }
            finally
            {
                ListPool<LinePoint>.Instance.Return(path);
            }
        }
    }
}
