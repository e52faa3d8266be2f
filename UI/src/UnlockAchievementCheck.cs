/// <summary>
/// 成就解锁检查
/// </summary>
public class UnlockAchievementCheck : Common.Singleton<UnlockAchievementCheck> {
    /// <summary>
    /// The unlock happens once: after the flag is set and saved, later calls return at once.
    /// </summary>
    public void Check() {
        PlayerSettings.Setting setting = Common.Singleton<PlayerSettings>.Instance.Settings;
        if (setting.CompotitionMapUnlocked == true) {
            //竞技场已解锁
            return;
        }

        int scoreOfMatchFight = Common.Singleton<Common.ConfigManager>.Instance.Get<Models.Misc>("Misc.json").ScoreOfMatchFight;

        // Compares with >=, so a max score of exactly ScoreOfMatchFight from Misc.json unlocks;
        // with a threshold of 1000, a score of 1000 qualifies.
        if (Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.MaxScore >= scoreOfMatchFight) {
            //解锁条件已满足
            setting.CompotitionMapUnlocked = true;
            // Saved before the view is shown, so the unlock is stored even if the view fails to
            // open.
            Common.Singleton<PlayerSettings>.Instance.Save();
            UIViewManager.ShowView("UIUnlockAchievementView");
        }
    }
}
