/*
 * Another player's board; a click reports that player's user id, and clicks before a fight context
 * is set report nothing.
 */
using System;

/// <summary>
/// 其他玩家的棋盘：不可操作，点击时选中该玩家（道具目标）
/// </summary>
public class OthersCellCheckerboard : CellCheckerboard
{
    public event Action<int> OnClickOthersCheckerboardEvent;

    public void OnClick()
    {
        if (FightContext != null)
        {
            OnClickOthersCheckerboardEvent?.Invoke(FightContext.UserId);
        }
    }
}
