/*
 * Fills a player's score panel with a nickname, head icon, a rank title and a number. The mode
 * decides which context value drives the title and number. Competition pulls both from a division
 * item, while other modes use a score-table item for the title and show the score itself.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScoreDivisionInfo : MonoBehaviour
{
    [Tooltip("头像")]
    [SerializeField]
    private HeadIcon headIcon = null;

    [Tooltip("名字")]
    [SerializeField]
    private Text nickname = null;

    [Tooltip("段位/称号")]
    [SerializeField]
    private Text division = null;

    [Tooltip("星数/分数")]
    [SerializeField]
    private Text stars = null;

    public void SetData(GameMode gameMode, FightContext context)
    {
        nickname.text = context.Nickname;
        headIcon.Refresh(context.HeadIcon);

        // Competition mode derives both texts from DivisionExp; every other mode uses Score for both the
        // title lookup and the number shown.
        if (gameMode == GameMode.Competition)
        {
            var divisionItem = DivisionManager.Instance.GetItem(context.DivisionExp);
            division.text = divisionItem.Name;
            // The number shown is the division item's star count followed by the localized star
            // word, not the raw experience.
            stars.text = $"{divisionItem.DivisionStar.ToString()}{Language.Star}";
        }
        else
        {
            division.text = ScoreManager.Instance.GetItem(context.Score).Name;
            stars.text = context.Score.ToString();
        }
    }
}
