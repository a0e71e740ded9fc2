/*
 * These tests play battles by clicking through the game's pages and check each result twice: on
 * the client and on the server's GameServer.Player record, which a test reads directly after the
 * clicks. The helpers build on one another. Character makes a character, edits its server record
 * and logs in again. EnterStage walks from the main page into a battle, and Fight plays one wave.
 * Any step that waits on game or server time goes through Until. Each Until polls for an object to
 * appear or vanish rather than sleeping a fixed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle jobs from the start: J16 stage battles (normal and elite, waves, revive, leave, rewards, level-up), J17 auto battle
// and speed-up, J30 the new-player guide; the rules and error paths they rest on.
public class BattleTests : JobTest
{
    /// <summary>
    /// StartBtn is the battle scene's start button. Its showing marks a wave that is ready to
    /// begin, and the waits below key on it.
    /// </summary>
    const string Scene = "BattleSceneUI(Clone)", StartBtn = Scene + "/StartBtn";

    // Frames until the object is active (or gone): the waves of a battle take game time, and the server's answers real time.
    void Until(string path, bool active = true) =>
        Assert.True(Until(() => (GameObject.Find(path) != null) == active), path + (active ? " not shown" : " still shown"));

    /// <summary>
    /// Reads the name label of a card in a battle slot on the Own or Enemy side. For example,
    /// Card("Own", 5) reads
    /// BattleSceneUI(Clone)/Own/Slot5/ActorProto/CardIcon/Sprite/cardname/Label.
    /// </summary>
    static string Card(string side, int slot) => Text(Scene + "/" + side + "/Slot" + slot + "/ActorProto/CardIcon/Sprite/cardname/Label");

    /// <summary>
    /// Expects the object to be there and reads the sprite name of its UISprite.
    /// </summary>
    static string Sprite(string path) => GameObject.Find(path).GetComponent<UISprite>().spriteName;

    // From the main page: the stage list (elite or normal), a section, a stage row, the first helper, the team, fight.
    void EnterStage(string stageRow, bool elite = false)
    {
        Do("click Panel-FuncBtn/Wnd/BattleBtn");
        // The elite button switches the list to elite stages before a section is picked.
        if (elite)
            Do("click EliteBtn");
        // The clicks choose Item0, the first section, then the given row (such as "Battle2"), then
        // Friend0, the first helper. The team's start button opens the battle.
        Do("click Item0", "click " + stageRow, "click Friend0", "click Panel-Battle(Clone)/Wnd/Team/StartBtn");
        // Returning only once the start button shows means the battle scene has loaded before the
        // first Fight.
        Until(StartBtn);
    }

    // One wave: start it when the button shows, until the battle has begun.
    void Fight()
    {
        // Waiting for the button first lets Fight follow a wave still being played out. Waiting
        // for it to vanish afterwards keeps the next Fight from clicking the same button twice.
        Until(StartBtn);
        Do("click " + StartBtn);
        Until(StartBtn, false);
    }

    // A new character with the Archer, played again after a change of its state on the server (a fresh login shows it;
    // today's login gifts taken, so that no gift window opens).
    GameServer.Player Character(Action<GameServer.Player> change)
    {
        CreateCharacter("Card1", "Liubei");
        GameServer.Player p = ServerPlayer();
        // The change is made on the server's record before logging in again, so the client loads
        // the changed values.
        change(p);
        (p.CumReward, p.ConsFlag) = (0, 1);
        Load("127.0.0.1:" + server.HttpPort, true);
        Do("click LoginUI/EnterGameBtn");
        return p;
    }

    [Fact]
    public void J16_ClearsANormalStageWaveByWaveTakesItsRewardsAndLevelsUp()
    {
        // Exp 70 plus the stage's 40 gives 110. The level-up to 2 leaves 10 (checked below), so
        // this level-up takes 100.
        GameServer.Player p = Character(q => q.Exp = 70);
        long silver = p.Silver;
        int energy = p.Energy;
        EnterStage("Battle2");
        Assert.Equal(("Archer", "Rider", "Recruit"), (Card("Own", 0), Card("Own", 5), Card("Enemy", 0)));
        // Entering the stage has already cost 2 energy, before any wave is fought.
        Assert.Equal(energy - 2, p.Energy);
        Fight();
        Fight();
        // After two waves the server's stage record is on wave index 2, with one wave still to go.
        Assert.Equal(2, p.Stage.BattleId);
        Fight();
        Until("LevelupUI(Clone)");
        Assert.Equal(("200", "40"), (Text("BattleBalanceUI/Silver"), Text("BattleBalanceUI/ExpGot")));
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(49, new[] { "2" }), Text("LevelupUI(Clone)/Desc"));
        // Once the stage is settled, the server drops its Stage record and NormalStage 1 marks the
        // first stage cleared.
        Assert.Equal((silver + 200, 2, 10, 1), (p.Silver, p.Level, p.Exp, p.NormalStage));
        Assert.Null(p.Stage);
        Do("click LevelupUI(Clone)", "click BattleBalanceUI/QuitBtn");
        // Leaving offers to follow the helper picked through Friend0.
        Assert.Equal("Follow Bandit King? Followed players help you in battle.", Text("AddConcernUI(Clone)/Desc"));
        // The wait gives the follow reply time to reach the client before its concern list is
        // read.
        Do("click AddConcernUI(Clone)/ConcernBtn", "wait 1");
        Assert.Equal(new[] { "Bandit King" }, Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_FriendPro.m_ConcernList.Values.Select(b => b.name));
        Assert.Single(p.Concerns);
        // After the clear, the row named Battle1 reads "Stage 2".
        Assert.Equal("Stage 2", Text("Panel-Battle(Clone)/Scroll/List/Battle1/Name"));
    }

    // Stage 1 cleared, the Archer alone in the team: the elite stage's boss wave beats it and the Bandit King helping.
    GameServer.Player LoseEliteStage(long silver)
    {
        GameServer.Player p = Character(q =>
        {
            q.NormalStage = 1;
            // Only slot 0 is kept, so the Archer fights alone.
            q.Slots = new Dictionary<int, int> { { 0, q.Slots[0] } };
            q.Silver = silver;
        });
        EnterStage("Battle1", true);
        // The first elite count holds 1, and the revive test later checks that leaving leaves it
        // at 1.
        Assert.Equal(1, p.BigLeft[0]);
        Fight();
        Fight();
        Fight();
        Until("BattleResultUI(Clone)/Lose/LoseWnd/AgainBtn");
        Assert.True(p.Stage.NeedRevive);
        Do("click AgainBtn");
        // The tip quotes the revive price, 93 silver.
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(54, new[] { "93" }), Text("TipsUI(Clone)/Desc"));
        return p;
    }

    [Fact]
    public void J16_ALostEliteWaveIsRevivedForSilverAndFoughtAgainOrLeft()
    {
        // 1000 silver covers the 93 revive: 1000 - 93 = 907, checked on the server and on the
        // client.
        GameServer.Player p = LoseEliteStage(1000);
        Do("click ReviveBtn");
        Assert.Equal((907, 907), (p.Silver, Main().m_silver));
        Assert.Null(GameObject.Find("BattleResultUI(Clone)"));
        Fight();
        // The revived boss wave is lost again, and this time the Leave button is offered.
        Until("BattleResultUI(Clone)/Lose/LoseWnd/LeaveBtn");
        Assert.Equal(2, p.Stage.BattleId);
        Do("click LeaveBtn", "wait 1");
        // Leaving clears Stage and BigStage but spends nothing from BigLeft[0].
        Assert.Equal((null, 0, 1), (p.Stage, p.BigStage, p.BigLeft[0]));
        Assert.Equal("Hard 1", Text("Panel-Battle(Clone)/Scroll/List/Battle1/Name"));
        Assert.StartsWith(Lang(16), Text("Panel-Battle(Clone)/Scroll/List/Battle1/Times"));
    }

    [Fact]
    public void J16_ReviveWithoutTheSilverShowsTheTipAndSpendsNothing()
    {
        // 50 silver is below the 93 price, so the revive is refused.
        GameServer.Player p = LoseEliteStage(50);
        Do("click ReviveBtn");
        Assert.Equal(Lang(68), Text("TipsUI(Clone)/Desc"));
        // The silver is untouched and the wave still waits for a revive.
        Assert.Equal((50, true), (p.Silver, p.Stage.NeedRevive));
    }

    [Fact]
    public void J17_AutoBattleAndFasterSpeedsAreGatedByLevelWithTheirTips()
    {
        // A new character keeps its starting level, so auto battle is refused with tip 202.
        CreateCharacter("Card1", "Liubei");
        EnterStage("Battle2");
        Do("click AutoBtn");
        Assert.Equal(Lang(202), Text("TipsUI(Clone)/Desc"));
        Assert.False(Globals.Instance.AutoBattleManager.isEnableAutoBattle());
        Do("click SilverLessWnd/ReturnBtn", "click SpeedBtn");
        // The first click doubles timeScale and saves 1 in PlayerPrefs under a key carrying the
        // player's id, so the setting is per character.
        Assert.Equal((2f, "speed2"), (Time.timeScale, Sprite("SpeedBtn")));
        Assert.Equal(1, PlayerPrefs.GetInt("SAVE_GAME_SPEED" + Main().m_id));
        // A second click asks for a faster speed. At this level that shows tip 203 and returns to
        // 1x with the speed1 sprite.
        Do("click SpeedBtn");
        Assert.Equal(Lang(203), Text("TipSpeedUp(Clone)/Desc"));
        Assert.Equal((1f, "speed1"), (Time.timeScale, Sprite("SpeedBtn")));
    }

    [Fact]
    public void J17_AutoBattleFightsTheWavesAndPlaysTheStageAgainByItself()
    {
        // Level 15 passes the gate that refused the new character above.
        GameServer.Player p = Character(q => q.Level = 15);
        EnterStage("Battle2");
        Do("click AutoBtn");
        // While auto battle runs, the AutoBtn shows the QuXiaoTuoGuan sprite.
        Assert.Equal("QuXiaoTuoGuan", Sprite("AutoBtn"));
        Until("BattleBalanceUI");
        Assert.Equal(1, p.NormalStage);
        // Auto battle clears the stage and enters it again on its own. The stage behind row
        // Battle2 has StageId 0.
        Assert.True(Until(() => p.Stage != null && GameObject.Find(Scene + "/AutoBtn") != null), "stage 1 not entered again");
        Assert.Equal(0, p.Stage.StageId);
        // Turning auto battle off leaves the next wave waiting for a manual start.
        Do("click AutoBtn");
        Assert.False(Globals.Instance.AutoBattleManager.isEnableAutoBattle());
        Until(StartBtn);
        int wave = p.Stage.BattleId;
        // After 5 seconds the start button still shows and the wave index has not moved.
        Do("wait 5");
        Assert.Equal((true, wave), (GameObject.Find(StartBtn) != null, p.Stage.BattleId));
    }

    // A new character begins the guide (step 1) with its comic: Next until the comic is over.
    GameServer.Player GuideComic()
    {
        // GuideStart 1 makes each new character begin at guide step 1.
        server.Game.GuideStart = 1;
        CreateCharacter("Card1", "Liubei");
        GameServer.Player p = ServerPlayer();
        Assert.Equal((1, 1), (p.GuideStep, Main().m_NewGuideStep));
        Assert.Equal("Long ago, in a land at war...", Text("NewGuideUI(Clone)/Tip"));
        // While the comic shows, the main info panel is absent.
        Assert.Null(GameObject.Find("Panel-Maininfo"));
        NextUntilComicEnds();
        return p;
    }

    void NextUntilComicEnds()
    {
        // At most 20 clicks, so a comic that never ends fails the assert below instead of looping
        // forever.
        for (int i = 0; i < 20 && GameObject.Find("IntroduceUI/NextBtn") != null; i++)
            Do("click IntroduceUI/NextBtn");
        Assert.Null(GameObject.Find("IntroduceUI"));
    }

    [Fact]
    public void J30_ANewCharacterPlaysTheIntroComicAndTwoTutorialBattlesThenDrawsACard()
    {
        GameServer.Player p = GuideComic();
        Assert.Equal(2, p.GuideStep);
        // Waiting for the enemy's second slot icon means the tutorial battle is laid out before
        // its cards are read.
        Until(Scene + "/Enemy/Slot1/ActorProto/CardIcon");
        Assert.Equal(("Archer", "Recruit"), (Card("Own", 0), Card("Enemy", 1)));
        // The tutorial battles play without any clicks. Each one moves the server's step on by
        // one, to 3 and then to 4.
        Assert.True(Until(() => p.GuideStep == 3), "first tutorial battle not over");
        Assert.True(Until(() => p.GuideStep == 4), "second tutorial battle not over");
        Assert.Equal("The story goes on...", Text("NewGuideUI(Clone)/Tip"));
        NextUntilComicEnds();
        // Step 5 is reached on the server and on the client alike.
        Assert.Equal((5, 5), (p.GuideStep, Main().m_NewGuideStep));
        Assert.Equal("Draw a card to strengthen your team.", Text("NewGuideUI(Clone)/Tip"));
        Assert.NotNull(GameObject.Find("Panel-Maininfo"));
        Assert.Equal((null, null), (GameObject.Find(Scene), p.Stage));
        // the guide's draw: its card shown, then back the guide is over
        Do("wait 1", "click ItemDrawCard(Clone)/DrawBtn", "click TipsUI(Clone)/EnergyLessWnd/ConfirmBtn", "wait 4", "click DrawCardScene(Clone)", "wait 1");
        // The guide's draw offers no draw-again button.
        Assert.Null(GameObject.Find("SingleCardUI(Clone)/Wnd/DrawCardWnd/DrawCardAgainBtn"));
        Do("click SingleCardUI(Clone)/Wnd/DrawCardWnd/ReturnBtn", "wait 1");
        // Step 0 on both sides marks the guide as over.
        Assert.Equal((0, 0), (p.GuideStep, Main().m_NewGuideStep));
        Assert.Null(GameObject.Find("NewGuideUI(Clone)"));
        Assert.Equal("Liubei", Text("Panel-Maininfo/Name"));
        Assert.NotNull(GameObject.Find("Panel-FuncBtn/Wnd/MainPageBtn"));
        // H1004 is the Archer's head icon, still the team leader.
        Assert.Equal("H1004", Sprite("Team/Slot0/HeadIcon"));
    }

    [Fact]
    public void J30_BackOnAnotherDeviceInTheGuideItsTutorialBattlesAreSkipped()
    {
        GameServer.Player p = GuideComic();
        // This Load leaves out the second argument. The client then has no KDSG_LEADER_PARTY key
        // saved, and the server has moved the guide to step 4, past both tutorial battles.
        Load("127.0.0.1:" + server.HttpPort);
        Do("click LoginUI/EnterGameBtn");
        Assert.False(PlayerPrefs.HasKey("KDSG_LEADER_PARTY"));
        Until("IntroduceUI");
        Assert.Equal(4, p.GuideStep);
        Assert.Null(GameObject.Find(Scene));
    }
}
