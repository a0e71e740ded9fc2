// Stand-in for the game's share service (a screenshot and a message posted to a social network): nothing is captured or sent;
// a share is written to the game's log, with the moment it stands for. The screens' own state (isNeedShare, the boss stage) is kept.
using UnityEngine;

public class ShareManager
{
    public enum ShareStage
    {
        STAGE_GACHA,
        STAGE_DEFEAT_BOSS,
        STAGE_PVP_9WIN,
        STAGE_RANK_UP,
        STAGE_CONQUER,
    }

    public bool isNeedShare;

    private string[] m_BossStageInfo = { string.Empty, string.Empty };
    private string m_Screenshot;

    // The moment to share: what a screenshot would show.
    public void CaptureScreenshot(ShareStage stage)
    {
        m_Screenshot = stage + " at " + Time.time.ToString("0.0") + "s";
    }

    public void ShareMsgwithImg(ShareStage stage, string[] args)
    {
        if (!isNeedShare)
            return;
        // One-shot: cleared before logging, so later calls do nothing until isNeedShare is set
        // again.
        isNeedShare = false;
        // args follows GetBossStageInfo order, [0] stage and [1] boss; with fewer than two entries
        // the names are dropped. STAGE_CONQUER gets the last message.
        string msg = stage == ShareStage.STAGE_GACHA ? "I drew a new card!"
            : stage == ShareStage.STAGE_DEFEAT_BOSS ? "I beat the boss" + (args != null && args.Length > 1 ? " " + args[1] + " in " + args[0] : "") + "!"
            : stage == ShareStage.STAGE_PVP_9WIN ? "I beat all nine PVP foes!"
            : stage == ShareStage.STAGE_RANK_UP ? "My PVP rank went up!"
            : "I took a beach-head!";
        // Without an earlier CaptureScreenshot, m_Screenshot is null and adds nothing.
        Utility.DebugLog("share: " + msg + " [screenshot: " + m_Screenshot + "]");
    }

    // The stage and boss of the last stage entered (ItemBattle), for the boss share (BattleBalanceUI).
    public void SaveBossStageInfo(string stageName, string bossName)
    {
        m_BossStageInfo = new string[] { stageName, bossName };
    }

    public string[] GetBossStageInfo()
    {
        return m_BossStageInfo;
    }
}
