/*
 * Keeps a 2D array of pooled CellItem views in step with a LineGrid. Init subscribes to the grid's
 * change event and builds one item per cell; Clear unsubscribes and returns the items to
 * GameObjectPool. Clicks come in through SelectCell, which tracks a first and a second selection
 * and raises OnTwoCellsSeleted. The caller then calls DoConnectCell on success or
 * ResetSeletedCells on failure. Grid changes either refresh the listed cells or rebuild the whole
 * array, and any update to a selected item drops the selection.
 */
using System;
using System.Collections.Generic;
using Models;
using Models.Msgs;
using UnityEngine;

/// <summary>
/// 管理一个棋盘的方块：按格子坐标和格子大小摆放，选中两个方块，消除、闪烁
/// </summary>
public class CellController : MonoBehaviour
{
    [SerializeField]
    private string cellItemRes = "Views/Items/CellItem";
    [SerializeField]
    private float cellSize = 64f;
    [SerializeField]
    private int blinkTimes = 3;
    [SerializeField]
    private float blinkInterval = 0.1f;

    private LineGrid lineGrid;
    private CellItem[,] cells;
    private bool operable;
    private CellItem firstSelected;
    private CellItem secondSelected;

    public event Action<CellItem, CellItem> OnTwoCellsSeleted;

    public void Init(LineGrid grid, bool operable)
    {
        // Clearing first means a repeated Init unsubscribes from the previous grid and frees its
        // items before new ones are made.
        Clear();
        this.lineGrid = grid;
        this.operable = operable;
        grid.OnCellContentChanged += OnCellContentChanged;
        CreateCells();
    }

    public void Clear()
    {
        if (lineGrid != null)
        {
            lineGrid.OnCellContentChanged -= OnCellContentChanged;
            lineGrid = null;
        }
        FreeCells();
    }

    /// <summary>
    /// 点击一个方块（行、列）；只有可操作的棋盘响应，选中第二个时触发OnTwoCellsSeleted
    /// </summary>
    public void SelectCell(int row, int col)
    {
        var point = new LinePoint(row, col);
        var item = GetCellItem(point);
        var cell = lineGrid?.GetCell(point);
        // A point off the board gives a null item, and a cell whose IsValid is false can't be
        // selected.
        if (!operable || item == null || cell == null || !cell.IsValid)
        {
            return;
        }
        // 再次点击第一个取消选中；已选两个时重新开始
        if (item == firstSelected || secondSelected != null)
        {
            // Example: with A selected, clicking A clears the selection and returns. With A and B
            // selected, clicking C clears both, and C then becomes the new first selection.
            var again = item == firstSelected;
            ClearSelection();
            if (again)
            {
                return;
            }
        }
        item.SetSelected(true);
        if (firstSelected == null)
        {
            firstSelected = item;
            return;
        }
        secondSelected = item;
        // Both items stay selected after the event; the selection clears only on a later click, on
        // ResetSeletedCells, or when either item is updated.
        OnTwoCellsSeleted?.Invoke(firstSelected, secondSelected);
    }

    public Vector3[] GetCornersPosition(List<LinePoint> corners)
    {
        var positions = new Vector3[corners.Count];
        for (int i = 0; i < corners.Count; i++)
        {
            positions[i] = GetCellPosition(corners[i]);
        }
        return positions;
    }

    // 连接成功：路径两端的方块消失
    public void DoConnectCell(List<LinePoint> path)
    {
        // Only the first and last points are cleared; an empty path throws on path[0].
        SetCellNull(path[0]);
        SetCellNull(path[path.Count - 1]);
    }

    // 连接失败：取消选中，并按格子数据刷新选中的方块
    public void ResetSeletedCells(LineGrid grid)
    {
        foreach (var item in new[] { firstSelected, secondSelected })
        {
            if (item != null)
            {
                // Each selected item is redrawn from the grid's current data before the selection
                // is dropped.
                item.SetCell(item.CellPoint, grid.GetCell(item.CellPoint));
            }
        }
        ClearSelection();
    }

    public float BlinkCell(LinePoint point)
    {
        var item = GetCellItem(point);
        // Returns what CellItem.Blink returns, or 0 for a point off the board.
        return item != null ? item.Blink(blinkTimes, blinkInterval) : 0;
    }

    public Vector3 GetCellPosition(LinePoint point)
    {
        // The local offset is rotated by the controller's rotation, but its scale is not applied.
        return transform.position + transform.rotation * GetLocalPosition(point);
    }

    public void SetCellNull(LinePoint point)
    {
        UpdateCell(point, null);
    }

    // 以棋盘中心为原点，行向下、列向右
    private Vector3 GetLocalPosition(LinePoint point)
    {
        // Example: with 3 rows, 4 columns and cellSize 64, point (0,0) gives x = (0 - 1.5) * 64 =
        // -96 and y = (1 - 0) * 64 = 64, so the top-left cell sits left of and above the centre.
        var rows = lineGrid != null ? lineGrid.RowCount : 0;
        var cols = lineGrid != null ? lineGrid.ColCount : 0;
        return new Vector3((point.Col - (cols - 1) * 0.5f) * cellSize, ((rows - 1) * 0.5f - point.Row) * cellSize, 0);
    }

    private CellItem GetCellItem(LinePoint point)
    {
        // Bounds come from the item array, so any point outside it, including negative
        // coordinates, gives null.
        if (cells == null || point.Row < 0 || point.Col < 0
            || point.Row >= cells.GetLength(0) || point.Col >= cells.GetLength(1))
        {
            return null;
        }
        return cells[point.Row, point.Col];
    }

    private void CreateCells()
    {
        cells = new CellItem[lineGrid.RowCount, lineGrid.ColCount];
        for (int row = 0; row < lineGrid.RowCount; row++)
        {
            for (int col = 0; col < lineGrid.ColCount; col++)
            {
                var point = new LinePoint(row, col);
                // Items are pool allocations parented to this transform; FreeCells hands them back
                // with GameObjectPool.Free.
                var item = AppCore.Common.GameObjectPool.Allocate(cellItemRes, transform).GetComponent<CellItem>();
                item.name = string.Format("Cell{0}_{1}", row, col);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = GetLocalPosition(point);
                item.SetCell(point, lineGrid.GetCell(point));
                cells[row, col] = item;
            }
        }
    }

    private void FreeCells()
    {
        // The selection is cleared first, so items go back to the pool unselected.
        ClearSelection();
        if (cells == null)
        {
            return;
        }
        foreach (var item in cells)
        {
            AppCore.Common.GameObjectPool.Free(item.gameObject);
        }
        cells = null;
    }

    private void ClearSelection()
    {
        firstSelected?.SetSelected(false);
        secondSelected?.SetSelected(false);
        firstSelected = null;
        secondSelected = null;
    }

    // 部分改变只刷新给出的方块；整盘改变（重列）重建全部方块
    private void OnCellContentChanged(LineGrid grid, bool partial, List<PointLineCell> changed)
    {
        if (changed == null)
        {
            // The rebuild reads the grid's current row and column counts, so a change in board
            // size is picked up.
            FreeCells();
            CreateCells();
            return;
        }
        foreach (var plc in changed)
        {
            UpdateCell(plc.Point, plc.Cell);
        }
    }

    private void UpdateCell(LinePoint point, LineCell cell)
    {
        var item = GetCellItem(point);
        if (item == null)
        {
            return;
        }
        if (item == firstSelected || item == secondSelected)
        {
            // Updating either selected item drops both selections, so a changed or removed cell
            // never stays selected.
            ClearSelection();
        }
        item.SetCell(point, cell);
    }
}
