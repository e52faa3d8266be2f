/*
 * Presents one player's grid of linkable cells and reacts to play on it. Init stores the fight
 * context, binds the grid to the cell controller and subscribes to grid, controller and selection
 * events; Unint removes those subscriptions and clears the controller, so the two must be paired.
 * When two cells are selected, a local LinkChecker pass decides whether to send a connect request
 * or reset the selection, and an error reply from the fight controller also resets it. A connect
 * event from the grid draws a lightning path and refreshes the combo text and the remaining-cell
 * counter.
 */
using System.Collections.Generic;
using AppCore.Common;
using Common;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public abstract class CellCheckerboard : MonoBehaviour
{


    [SerializeField]
    private CellController cellCtrller;

    [SerializeField]
    private FloatingText floatingText;

    [SerializeField]
    private Text remainCellAmount;


    /// <summary>
    /// Each cheer plays once, when the combo count is exactly 10, 20 or 30; counts in between play
    /// nothing.
    /// </summary>
    [Header("连击欢呼音效")]
    [SerializeField]
    private AudioClip combo10Sound;
    [SerializeField]
    private AudioClip combo20Sound;
    [SerializeField]
    private AudioClip combo30Sound;

    /// <summary>
    /// lightingRes and exploedRes are keys passed to GameObjectPool.Allocate; lightingWidth is used
    /// for both ends of the lightning LineRenderer.
    /// </summary>
    [Header("连接闪电参数")]
    [SerializeField]
    private AudioClip lightingSound;
    [SerializeField]
    private AudioClip lightingSound2;
    [SerializeField]
    private string lightingRes;
    [SerializeField]
    private float lightingWidth;
    [SerializeField]
    private string exploedRes;

    /// <summary>
    /// Exposed read-only through the Effect* properties below; the position properties read the
    /// transforms' world positions each time they are called.
    /// </summary>
    [Header("道具使用的特效位置、大小")]
    [SerializeField]
    private Transform effectStartPos;
    [SerializeField]
    private Transform effectEndPos;
    [SerializeField]
    private Vector3 effectStartScale = Vector3.one;
    [SerializeField]
    private Vector3 effectEndScale = Vector3.one;
    [SerializeField]
    private float propsEffectFlyDuration = 1.0f;

    public LineGrid LineGrid { get; private set; }

    public FightContext FightContext { get; private set; }

    public CellController CellCtrller { get { return cellCtrller; } }

    /// <summary>
    /// True when the context's UserId equals the local player's id; it gates the lightning sounds
    /// in PlayerConnectEffect.
    /// </summary>
    public bool IsMySelf { get; private set; }

    public Vector3 EffectStartPos { get { return effectStartPos.position; } }
    public Vector3 EffectEndPos { get { return effectEndPos.position; } }
    public Vector3 EffectStartScale { get { return effectStartScale; } }
    public Vector3 EffectEndScale { get { return effectEndScale; } }
    public float PropsEffectFlyDuration { get { return propsEffectFlyDuration; } }

    /// <summary>
    /// operable decides whether the fight controller's connect replies are listened to. The counter
    /// is filled from the grid right away, so it shows a value before any change event arrives.
    /// </summary>
    public virtual void Init(GameMode gameMode, FightContext context, LineGrid lineGrid, bool operable)
    {
        this.FightContext = context;
        IsMySelf = context.UserId == AppCore.PlayerManager.MyUserId;
        InitLineGrid(lineGrid, operable);

        remainCellAmount.text = lineGrid.ValidCellsCount.ToString();
    }

    /// <summary>
    /// Null checks let this run even when no grid was bound or no fight controller exists; removing
    /// the reply handler when it was never added, because operable was false, does nothing.
    /// </summary>
    public virtual void Unint()
    {
        if (LineGrid != null)
        {
            LineGrid.OnValidCellsCountChanged -= OnValidCellsCountChanged;
            LineGrid.OnConnectLineCell -= OnConnectLineCell;
        }

        var controller = AppCore.FightManager.Instance.Controller;
        if (controller != null)
        {
            controller.OnConnectLineCell -= OnConnectLineCellRsp;
        }

        cellCtrller.OnTwoCellsSeleted -= OnDoRequestLink;
        cellCtrller.Clear();
    }

    /// <summary>
    /// Every handler added here is removed in Unint, so each call must be balanced by one Unint, or
    /// handlers would run twice per event.
    /// </summary>
    protected void InitLineGrid(LineGrid gridData, bool operable = false)
    {
        LineGrid = gridData;

        cellCtrller.Init(gridData, operable);
        cellCtrller.OnTwoCellsSeleted += OnDoRequestLink;

        var controller = AppCore.FightManager.Instance.Controller;
        if (controller != null && operable)
        {
            controller.OnConnectLineCell += OnConnectLineCellRsp;
        }

        LineGrid.OnValidCellsCountChanged += OnValidCellsCountChanged;
        LineGrid.OnConnectLineCell += OnConnectLineCell;
    }

    /// <summary>
    /// The combo text shows only when asked for and when the combo count is positive; for example,
    /// count 15 shows text such as the combo label plus "15/30" with no sound, while 20 also plays
    /// combo20Sound. The remaining-cell counter is refreshed in every case.
    /// </summary>
    public virtual void UpdateComboInfoAndTotalValidCellsCount(bool showComboxFloatingText)
    {
        if (showComboxFloatingText && 0 < FightContext.ComboxCount)
        {
            var combos = FightContext.ComboxCount;
            switch(combos)
            {
                case 10:
                    UISound.GetInstance().PlayOneShot(combo10Sound);
                    break;
                case 20:
                    UISound.GetInstance().PlayOneShot(combo20Sound);
                    break;
                case 30:
                    UISound.GetInstance().PlayOneShot(combo30Sound);
                    break;
            }
            
            floatingText.Show(string.Format("{0} {1}/{2}", Language.Combo, FightContext.ComboxCount, FightContext.MaxComboxCount));
        }

        remainCellAmount.text = LineGrid.ValidCellsCount.ToString();
    }

    private void OnConnectLineCell(int operatorId, LineGrid lineGrid, List<LinePoint> path)
    {
        // Corner positions are taken from the path before DoConnectCell updates the cells. Combo
        // text is shown only when operatorId equals this board's FightContext.UserId.
        var corners = cellCtrller.GetCornersPosition(path);
        cellCtrller.DoConnectCell(path);
        PlayerConnectEffect(corners);
        UpdateComboInfoAndTotalValidCellsCount(operatorId == FightContext.UserId);
    }

    /// <summary>
    /// Draws the link as a pooled LineRenderer through every corner. Unless onlyShowLighting is
    /// set, an explosion is placed at the first and last corner, so corners must then hold at least
    /// one point, and the local player hears both lightning sounds.
    /// </summary>
    public void PlayerConnectEffect(Vector3[] corners, bool onlyShowLighting = false, int duration = 500)
    {
        
        var lighting = AppCore.Common.GameObjectPool.Allocate(lightingRes);
        lighting.transform.SetParent(transform);
        lighting.transform.localScale = Vector3.one;
        lighting.transform.position = Vector3.zero;
        if (!onlyShowLighting)
        {
            var exploed1 = AppCore.Common.GameObjectPool.Allocate(exploedRes);
            exploed1.transform.SetParent(transform);
            exploed1.transform.localScale = Vector3.one;
            exploed1.transform.position = corners[0];

            var exploed2 = AppCore.Common.GameObjectPool.Allocate(exploedRes);
            exploed2.transform.SetParent(transform);
            exploed2.transform.localScale = Vector3.one;
            exploed2.transform.position = corners[corners.Length -1];
        }

        var lineRander = lighting.GetComponent<LineRenderer>();
        lineRander.startWidth = lightingWidth;
        lineRander.endWidth = lightingWidth;
        lineRander.positionCount = corners.Length;
        for (int i = 0; i < corners.Length; i++)
        {
            var current = corners[i];
            // Each point is shifted by -0.1 on z; the corners array itself is not changed, because
            // current is a copy.
            current.z -= 0.1f;
            lineRander.SetPosition(i, current);
        }

        if (!onlyShowLighting && IsMySelf)
        {
            UISound.GetInstance().PlayOneShot(lightingSound);
            UISound.GetInstance().PlayOneShot(lightingSound2);
        }
    }

    private void OnDoRequestLink(CellItem first, CellItem second)
    {
        // The path list comes from a pool and is returned in finally, so it goes back even if the
        // check or the request throws.
        List<LinePoint> path = ListPool<LinePoint>.Instance.Rent();
        try
        {
            // Local copies are passed by ref, so the check cannot reassign the LineGrid property
            // or the cells' CellPoint values.
            var grid = LineGrid;
            var p1 = first.CellPoint;
            var p2 = second.CellPoint;
            if (LinkChecker.Check(ref grid, ref p1, ref p2, path, 3))
            {
                var controller = AppCore.FightManager.Instance.Controller;
                // The error code returned at once by the request is shown as a hint; errors
                // reported later arrive through OnConnectLineCellRsp.
                HintUtility.ShowHintAtErrorCode(controller.ConnectLineCell(first.CellPoint, second.CellPoint));
            }
            else
            {
                // A failed local check clears both selected cells without sending any request.
                cellCtrller.ResetSeletedCells(LineGrid);
            }
        }
        finally
        {
            ListPool<LinePoint>.Instance.Return(path);
        }
    }

    private void OnConnectLineCellRsp(AppCore.Controllers.IFightController controller, int error)
    {
        // Only error replies are acted on; the selection is reset against the controller's
        // MyLineGrid rather than this board's LineGrid.
        if (error != AppCore.ErrorCodes.OK)
        {
            HintUtility.ShowHintAtErrorCode(error);
            cellCtrller.ResetSeletedCells(controller.MyLineGrid);
        }
    }

    private void OnValidCellsCountChanged(LineGrid lineGrid)
    {
        this.remainCellAmount.text = lineGrid.ValidCellsCount.ToString();
    }
}
