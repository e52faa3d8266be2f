/*
 * A pooled prop skill that finds one linkable pair of matching cells before firing, then clears
 * both cells on the target's grid. DoBeforeFire writes the first pair it finds into the request.
 * DoFire empties those cells on the grid chosen through the target's context and keeps the points.
 */
using System.Collections.Generic;
using Common;
using Models;

namespace AppCore.PropsSkills
{
    [Entity]
    [Poolable]
    public class ZhaDanSkill : PropsSkill
    {
        /// <summary>
        /// The search starts in this state, and it doubles as the exit flag: every nested loop
        /// breaks once errCode differs from it.
        /// </summary>
        const int NoLinkablePairErrorCode = EC.NotFoundCanLinkedCell;

        /// <summary>
        /// Set by each DoFire call, whether or not the target's grid was found.
        /// </summary>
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
        /// Returns OK only when a pair was found; otherwise it returns NotFoundCanLinkedCell and
        /// leaves reqMsg unchanged.
        /// </summary>
        public override int DoBeforeFire(ref Models.Msgs.FireSkillReqMsg reqMsg, Models.LineGrid lineGrid)
        {
            // Scratch list for LinkChecker; the finally block returns it to the pool even if the
            // search throws.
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
                        // Candidates are the cells after the start in row-major order: the rest of
                        // the start row from col + 1, then each later row from column 0. On a 2x2
                        // grid, start (0,1) finds nothing left in row 0, because nextCol is
                        // already 2. It then tries (1,0) and (1,1), so each unordered pair is
                        // tried once.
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
                                
                                // Only cells with the same DefineName can pair, and this cheap
                                // check runs before the path search.
                                if (startCell.DefineName != nextCell.DefineName)
                                {
                                    continue;
                                }
                                
                                // 查找是否存在路径

                                if (!LinkChecker.Check(ref lineGrid, ref startPoint, ref endPoint, path, 3))
                                {
                                    continue;
                                }

                                // The guards at each loop level then stop the search, so the first
                                // linkable pair in scan order wins.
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
            // If the target has no context, or its Union has no grid, no cell changes, but the
            // points below are still recorded.
            if (contexts.TryGetValue(targetId, out var context) && lineGrids.TryGetValue(context.Union, out var grid))
            {
                var startCell = grid.GetCell(startPoint);
                var endCell = grid.GetCell(endPoint);

                startCell.Clear();
                endCell.Clear();
                // Keeps the grid's valid-cell count in step with the two cells just cleared.
                grid.ValidCellsCount -= 2;
            }
            
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }
}
