using System.Collections.Generic;
using System.Linq;
using GameServer;
using m_client;
using UnityEngine;
using Xunit;

// Rewards: activities (J18), daily sign-in (J19), VIP gifts (J20), accumulated-login gifts (J21), quests (J22), mail (J23).
public class RewardTests : JobTest
{
    /// <summary>
    /// These three paths name the lists the rows are read from.
    /// </summary>
    const string Rows = "ActiveUI(Clone)/Wnd/Draggable/List", Quests = "QuestUI(Clone)/Wnd/Draggable/List", Mails = "Draggable/Rows";

    /// <summary>
    /// GetChild counts inactive children too, unlike ClickRow, which skips them.
    /// </summary>
    static Transform RowAt(int n, string list = Rows) => GameObject.Find(list).transform.GetChild(n);
    static int RowCount(string list = Rows) => GameObject.Find(list).transform.childCount;
    static string Label(int n, string label) => RowAt(n).Find(label).GetComponent<UILabel>().text;

    // The state mark a row adds (ActiveAtlas: canget, notyet, taken; QuestAtlas: questdone, questtodo).
    static string Mark(int n, string list = Rows) => RowAt(n, list).Find("UISprite").GetComponent<UISprite>().spriteName;
    static PlayerPropertyCard Cards() => Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_CardPro;
    static string Args(int id, params object[] args) => Globals.Instance.LangManager.GetStringWithArgs(id, args.Select(a => a.ToString()).ToArray());

    // The next start on the same device: the AnySDK passport logs the same account in again.
    void Relogin()
    {
        Load("127.0.0.1:" + server.HttpPort, true);
        // The wait lets the login windows open before the test goes on.
        Do("click LoginUI/EnterGameBtn", "wait 1");
    }

    [Fact]
    public void J18_AnActivityStageIsEnteredFromTheEventList()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1", "click MainPageWnd/Wnd1/ActivationBtn", "wait 2");
        Assert.Equal("[fff900]Boss Raid", Text("List/ItemActive(Clone)/Name"));
        Assert.Equal("[fff900]" + Lang(21), Text("List/ItemActive(Clone)/Desc"));
        Do("click ItemActive(Clone)", "wait 1");
        actStageConfig stage = Config.ActStages[0];
        Assert.Equal("[fff900]" + stage.StageName, Label(0, "Name"));
        Assert.Equal(" [00ff00]" + Args(44, stage.NeedEnergy, 3), Label(0, "Reward"));
        int energy = Main().m_energy;
        Do("click ItemActiveChild(Clone)", "wait 1");
        Assert.Null(GameObject.Find("ActiveUI(Clone)"));
        Do("click Friend0", "click Panel-Battle(Clone)/Wnd/Team/StartBtn", "wait 1");
        Assert.NotNull(GameObject.Find("BattleSceneUI(Clone)/StartBtn"));
        GameServer.Player p = ServerPlayer();
        // The server records the stage the client entered and has already taken the energy before
        // the battle starts.
        Assert.Equal((2, 0), (p.Stage.StageType, p.Stage.StageId));
        Assert.Equal(energy - stage.NeedEnergy, p.Energy);
        Assert.Equal(p.Energy, Main().m_energy);
        // The row offered 3 tries (Args 44), and entering spent one.
        Assert.Equal(2, p.ActTriesLeft(0));
        // its three waves fought: won, its box paid, the stage counted as cleared
        long silver = p.Silver;
        // Presses start whenever it is shown and otherwise waits. It ends once the server clears
        // Stage, after at most 300 steps.
        for (int i = 0; i < 300 && p.Stage != null; i++)
            Do(GameObject.Find("BattleSceneUI(Clone)/StartBtn") != null ? "click BattleSceneUI(Clone)/StartBtn" : "wait 0.2");
        Do("wait 1");
        Assert.NotNull(GameObject.Find("BattleResultUI(Clone)/Win"));
        // The box pays 100 silver per energy spent, e.g. 6 energy gives 600. Server and client
        // must agree.
        Assert.Equal((silver + 100 * stage.NeedEnergy, silver + 100 * stage.NeedEnergy), (p.Silver, Main().m_silver));
        Assert.Contains("2:0", p.ActCleared);
    }

    [Fact]
    public void J18_AnActivityStageNeedsTriesLeftAndEnergy()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1");
        lock (server.Game)
        {
            GameServer.Player p = ServerPlayer();
            // The result is unused. The call comes first so the entry for stage 0 exists when it
            // is set.
            p.ActTriesLeft(0);
            p.ActTries[0] = 0;
            p.Energy = 3;
        }
        // The client sees server-side edits only through a fresh login.
        Relogin();
        Do("click ReturnBtn", "wait 1", "click MainPageWnd/Wnd1/ActivationBtn", "wait 2", "click ItemActive(Clone)", "wait 1");
        // no tries left: the row goes last, greyed; the other one wants more energy than there is: the buy-energy tip
        Assert.Equal("[fff900]" + Config.ActStages[0].StageName, Label(1, "Name"));
        Assert.False(RowAt(1).GetComponent<Collider>().enabled);
        Do("click ItemActiveChild(Clone)");
        Assert.Equal(Args(118, Config.EnergyCosts[0].buyTimes), Text("TipsUI(Clone)/Desc"));
        // A refused entry spends nothing: there is no stage and the energy is unchanged.
        Assert.Null(ServerPlayer().Stage);
        Assert.Equal(3, ServerPlayer().Energy);
    }

    [Fact]
    public void J18_ALevelRewardIsTakenOnceAndOnlyWhenTheLevelIsReached()
    {
        CreateCharacter("Card1", "Liubei");
        // The level is raised under the lock before the list is opened, so the rows are built from
        // level 5.
        lock (server.Game)
            ServerPlayer().Level = 5;
        Do("wait 1", "click MainPageWnd/Wnd1/ActivationBtn", "wait 2");
        ClickRow(Rows, 1);
        Do("wait 1");
        Assert.Equal("[fff900]Level 5", Label(0, "Name"));
        Assert.Equal("[00ff00]5/5", Label(0, "Num"));
        Assert.Equal("[00ff00]5/10", Label(1, "Num"));
        long silver = Main().m_silver;
        int gold = Main().m_gold2;
        Do("click ItemActiveChild(Clone)");
        // The level-5 reward: 2500 silver and 5 gold2.
        Assert.Equal(silver + 2500, Main().m_silver);
        Assert.Equal(gold + 5, Main().m_gold2);
        Assert.Equal("taken", Mark(0));
        // a taken row no longer answers; level 10 is not reached: its row sends nothing
        Do("click ItemActiveChild(Clone)");
        ClickRow(Rows, 1);
        Assert.Equal(silver + 2500, Main().m_silver);
        // Only one reward is recorded despite the second click and the unreached row.
        Assert.Equal(new[] { "3:0" }, ServerPlayer().ActGotten.ToArray());
    }

    [Fact]
    public void J19_ADayIsSignedForOnceAndTheNextDaysWait()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1", "click Panel-FuncBtn/Wnd/SignBtn", "wait 1");
        Assert.Equal(Config.LoginGifts.Count, RowCount());
        Assert.Equal("[fff900]" + Args(22, 1), Label(0, "Name"));
        Assert.Equal("canget", Mark(0));
        long silver = Main().m_silver;
        Do("click ItemActiveChild(Clone)", "wait 1");
        Assert.Equal(silver + Config.LoginGifts[0].rewardSilver, Main().m_silver);
        // the taken day goes last; the first row is day 2, not yet due, and sends nothing
        Assert.Equal("[fff900]" + Args(22, 1), Label(RowCount() - 1, "Name"));
        Assert.Equal("taken", Mark(RowCount() - 1));
        Assert.Equal("notyet", Mark(0));
        int gold = Main().m_gold2;
        Do("click ItemActiveChild(Clone)");
        Assert.Equal(gold, Main().m_gold2);
        // The server's flag is unchanged by the click on the row that isn't due.
        Assert.Equal(1, ServerPlayer().ConsFlag);
    }

    [Fact]
    public void J19_TheSignInPageOpensAtLoginAndTheDaysRunOnConsecutiveLoginsOnly()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1");
        Relogin();
        // The same day's login skips the accumulated gift window and opens the sign-in page with
        // day 1 claimable.
        Assert.Null(GameObject.Find("AccumulateLoginUI(Clone)"));
        Assert.Equal("canget", Mark(0));
        Do("click ItemActiveChild(Clone)");
        Relogin();
        // Once today's day is taken, the next login opens no sign-in page.
        Assert.Null(GameObject.Find("ActiveUI(Clone)"));
        // last login yesterday: day 2 is due, day 1 stays taken
        lock (server.Game)
            ServerPlayer().LastLoginDay--;
        Relogin();
        Assert.Equal(2, Main().m_ContSign.m_ConsecutiveDays);
        Assert.Equal(1, Main().m_ContSign.m_ConsecutiveFlag);
        // a day missed: back to day 1, nothing taken
        lock (server.Game)
            ServerPlayer().LastLoginDay -= 2;
        Relogin();
        Assert.Equal(1, Main().m_ContSign.m_ConsecutiveDays);
        Assert.Equal(0, Main().m_ContSign.m_ConsecutiveFlag);
    }

    [Fact]
    public void J20_VipGiftsWaitForAVipLevelThatNothingPays()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1", "click Panel-FuncBtn/Wnd/VipGiftBtn", "wait 1");
        Assert.Equal(Config.VipGifts.Count, RowCount());
        Assert.Equal("[fff900]" + Args(50, Config.VipGifts[0].money), Label(0, "Name"));
        Assert.All(Enumerable.Range(0, RowCount()), i => Assert.Equal("notyet", Mark(i)));
        long silver = Main().m_silver;
        Do("click ItemActiveChild(Clone)");
        // the server refuses the gift at VIP 0 too
        NetSender.Instance.SendVipGiftReceiveCmd(1);
        player.Settle();
        Assert.Equal(0, ServerPlayer().VipGift);
        Assert.Equal(0, Main().m_vipGift);
        Assert.Equal(silver, Main().m_silver);
    }

    [Fact]
    public void J21_TheAccumulatedLoginGiftIsTakenThenTheSignInPageFollows()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1");
        Assert.Equal(10000 + Config.AccuGifts[0].rewardSilver, Main().m_silver); // a new character's silver and day 1's gift
        Assert.Equal(0, Main().m_ContSign.m_CumulateRewardNum);
        Assert.Equal(0, ServerPlayer().CumReward);
        // Day 1 of the accumulated gifts is paid at creation, so its mark already reads taken.
        Assert.Equal("taken", GameObject.Find("Day0/mark").GetComponent<UISprite>().spriteName);
        Do("click AccumulateLoginUI(Clone)", "wait 1");
        Assert.Null(GameObject.Find("AccumulateLoginUI(Clone)"));
        Assert.Equal("canget", Mark(0));
    }

    [Fact]
    public void J22_ADoneQuestIsHandedInForItsReward()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1", "click Panel-Maininfo/MailBtn", "wait 1", "click ItemActive(Clone)", "wait 1", "click GetBtn");
        Do("click Panel-FuncBtn/Wnd/MainPageBtn", "wait 1", "click MainPageWnd/Wnd1/QuestBtn", "wait 1");
        // All three quests start undone.
        Assert.Equal(new[] { "questtodo", "questtodo", "questtodo" }, Enumerable.Range(0, RowCount(Quests)).Select(n => Mark(n, Quests)));
        Do("click ItemQuest(Clone)", "wait 1");
        Assert.Equal(3, RowCount(Quests));
        // the welcome mail's feed card fed to the leader, as the level-up screen asks: quest 2 is done, the list shows it at once
        int feed = Cards().m_CardList.Values.First(c => c.id > 100000).instId;
        // Slot 0 holds the leader's instance id.
        NetSender.Instance.SendCardStrengthCmd((int)Main().m_SandboxInfo.slots[0], new List<int> { feed });
        Do("wait 1");
        Assert.Equal("questdone", Mark(1, Quests));
        int gold = Main().m_gold2, cards = Cards().m_CardList.Count;
        ClickRow(Quests, 1);
        Do("wait 1");
        // A handed-in quest leaves the list, so 3 rows become 2.
        Assert.Equal(2, RowCount(Quests));
        Assert.Equal(gold + 10, Main().m_gold2);
        Assert.Equal(cards + 1, Cards().m_CardList.Count);
        // The server drops quest 2 and keeps 1 and 3.
        Assert.Equal(new[] { 1, 3 }, ServerPlayer().Quests.Keys.OrderBy(k => k));
    }

    [Fact]
    public void J22_TheMainPageMarksADoneQuestOnce()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1", "click Panel-Maininfo/MailBtn", "wait 1", "click ItemActive(Clone)", "wait 1", "click GetBtn", "click Panel-FuncBtn/Wnd/MainPageBtn", "wait 1");
        int feed = Cards().m_CardList.Values.First(c => c.id > 100000).instId;
        NetSender.Instance.SendCardStrengthCmd((int)Main().m_SandboxInfo.slots[0], new List<int> { feed });
        Do("wait 1");
        // the team sent again twice: the page is filled anew each time
        for (int i = 0; i < 2; i++)
        {
            NetSender.Instance.SendSandboxChangeCmd(Main().m_SandboxInfo.slots, Main().m_SandboxInfo.leader, Main().m_SandboxInfo.friend, false);
            Do("wait 1");
        }
        // However often the page is refilled, only one mark sprite hangs under the quest button.
        Assert.Single(GameObject.Find("MainPageWnd/Wnd1/QuestBtn").transform.Cast<Transform>(), t => t.GetComponent<UISprite>() != null);
    }

    [Fact]
    public void J23_AMailIsReadItsAttachmentTakenOnceThenItIsRemoved()
    {
        CreateCharacter("Card1", "Liubei");
        Do("wait 1");
        // A login without the creation day's gift flow shows the unread count straight from the
        // server.
        Relogin(); // a later login: the bar shows the unread count with no gift to refresh it
        Assert.Equal("1", Text("Panel-Maininfo/MailBtn/Num"));
        Do("click Panel-Maininfo/MailBtn", "wait 1");
        Assert.Equal("Welcome", Text(Mails + "/ItemActive(Clone)/Name"));
        Assert.Equal("1", Text("List/Total"));
        Assert.Equal("unread", GameObject.Find(Mails + "/ItemActive(Clone)/Icon/UISprite").GetComponent<UISprite>().spriteName);
        Do("click ItemActive(Clone)", "wait 1");
        Assert.Equal("Welcome", Text("Content/Title"));
        Assert.Equal("0", Text("Panel-Maininfo/MailBtn/Num"));
        // deleting a mail whose attachment waits asks first; cancel keeps it
        Do("click DeleteBtn");
        Assert.Equal(Lang(74), Text("TipsUI(Clone)/Desc"));
        // ReturnBtn is the tip window's cancel.
        Do("click EnergyLessWnd/ReturnBtn");
        Assert.Single(ServerPlayer().Mails);
        long silver = Main().m_silver;
        int cards = Cards().m_CardList.Count;
        // GetBtn is clicked twice, but the attachment pays only once.
        Do("click GetBtn", "wait 1", "click GetBtn", "wait 1");
        Assert.Equal(silver + 1000, Main().m_silver);
        Assert.Equal(cards + 1, Cards().m_CardList.Count);
        Assert.Equal("taken", GameObject.Find("GetBtn/Sprite").GetComponent<UISprite>().spriteName);
        Do("click DeleteBtn", "click EnergyLessWnd/ConfirmBtn", "wait 1");
        Assert.Empty(ServerPlayer().Mails);
        Assert.Equal("0", Text("List/Total"));
        // The deleted row is destroyed, not just hidden.
        Assert.Equal(0, RowCount(Mails));
    }
}
