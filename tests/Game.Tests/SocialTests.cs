/*
 * Plays two characters against the shared test server to check follows, notes, friends, the
 * ranking and PVP fights. SecondCharacter registers another account and creates a character on it,
 * and the tests read Main() and ServerPlayer() again afterwards, so ids and server players of the
 * first character are saved before the call. Server state is read under the lock on server.Game,
 * and client state through Friends() and the main player's properties. One test opens a raw TCP
 * connection with a saved session id to act as the other player while the client stays logged in
 * as the first.
 */
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Group "Social": J24 friends (follows, friends, notes, strangers), J25 PVP "hegemony", J26 ranking.
public class SocialTests : JobTest
{
    /// <summary>
    /// Both prefixes end in a slash so that a child name can be appended; they point at a row named
    /// ItemMyConcern(Clone) in the concern list and in the stranger list.
    /// </summary>
    const string MyList = "MyConcernWnd/Draggable/List/ItemMyConcern(Clone)/", Strangers = "AddConcernWnd/Draggable/List/ItemMyConcern(Clone)/";

    /// <summary>
    /// Client-side friend data of the logged-in main player; it changes only as the client receives
    /// updates, so the tests wait before reading it.
    /// </summary>
    static PlayerPropertyFriend Friends() => Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_FriendPro;

    /// <summary>
    /// Looks a player up by id under the game lock; First throws when no player has that id.
    /// </summary>
    GameServer.Player Server(int id)
    {
        lock (server.Game)
            return server.Game.Players.First(p => p.Id == id);
    }

    // A second character on an account of its own.
    void SecondCharacter(string account, string card, string name)
    {
        // Loads the client and registers a new account, so the character is created on an account
        // separate from the first test character.
        Load("127.0.0.1:" + server.HttpPort);
        Register(account, "pw1234");
        Do("click PanelLogin/LoginBtn", "click " + card, "click NextBtn", "type InputUserNameWnd/Name " + name, "click BeginBtn", "wait 1");
    }

    /// <summary>
    /// Polls every half second for up to 120 rounds, about 60 seconds; on timeout it returns
    /// without failing, and the next assertion fails instead.
    /// </summary>
    void WaitFor(string path)
    {
        for (int i = 0; i < 120 && GameObject.Find(path) == null; i++)
            Do("wait 0.5");
    }

    [Fact]
    public void J24_FollowByIdThenFollowBackFromTheNoteMakesFriendsThenUnfollow()
    {
        CreateCharacter("Card0", "Liubei");
        // Liubei's id is kept before SecondCharacter, since Main() then refers to Caocao.
        int liubei = Main().m_id;
        SecondCharacter("caocao", "Card1", "Caocao");
        int caocao = Main().m_id;
        // Caocao's session id is reused below to log in as Caocao over a second connection.
        string session = Main().m_SessionID;
        // Follows Liubei by typing his id; tip 128 is the success tip, which appears again for
        // following a stranger.
        Do("click Panel-FuncBtn/Wnd/SocialBtn", "click Tabs/AddFriendBtn", "type AddConcernWnd/Input " + liubei, "click AddConcernWnd/AddBtn");
        Assert.Equal(Lang(128), Text("TipsUI(Clone)/Desc"));
        Do("click SilverLessWnd/ReturnBtn", "click Tabs/MyFriendBtn");
        Assert.Equal("Liubei", Text(MyList + "Name"));
        // A one-way follow shows relation 8 in white and a concern count of 1.
        Assert.Equal("[ffffff]" + Lang(8), Text(MyList + "Relation"));
        Assert.Equal("1", Text("MyConcernWnd/Concerns"));

        // Liubei, back in the game, finds the note and follows back while Caocao plays on another device: online friends
        Load("127.0.0.1:" + server.HttpPort);
        Do("click LoginUI/EnterGameBtn", "wait 1", "click Panel-FuncBtn/Wnd/SocialBtn", "click Tabs/MessageBtn");
        using TcpClient other = new TcpClient("127.0.0.1", server.TcpPort);
        ProjectM.Network.Client.Write(other.GetStream(), ProjectM.ProtoMessageBuilder.buildLogin(session));
        Assert.True(SpinWait.SpinUntil(() => Server(caocao).Session != null, 5000));
        Assert.Equal("Caocao", Text("ItemSocialMessage(Clone)/Name"));
        Assert.Equal(Lang(12), Text("ItemSocialMessage(Clone)/Desc"));
        // Following back from the note removes the note and makes Caocao a friend on the client.
        Do("click ItemSocialMessage(Clone)/ConcernBtn");
        Assert.Null(GameObject.Find("ItemSocialMessage(Clone)"));
        Assert.True(Friends().IsFriend(caocao));
        Do("click Tabs/MyFriendBtn");
        // Once both follow each other, relation 7 replaces 8, with tip 9 in yellow.
        Assert.Equal("[ffffff]" + Lang(7), Text(MyList + "Relation"));
        Assert.Equal("[fff9b3]" + Lang(9), Text(MyList + "Tip"));
        Assert.Equal("1/1", Text("MyConcernWnd/Friends"));

        // Caocao unfollows and follows back on the other device: Liubei's open list shows the friend once, online
        foreach (ProjectM.ProtoIndexes cmd in new[] { ProjectM.ProtoIndexes.C2S_REMOVE_CONCERN, ProjectM.ProtoIndexes.C2S_ADD_CONCERN })
        {
            // Sent from Caocao's socket: first remove, then add. After each, Until waits for the
            // client's friend flag to match, false after the remove and true after the add.
            ProjectM.Network.Client.Write(other.GetStream(), ProjectM.ProtoMessageBuilder.buildC2SIntProto((int)cmd, liubei));
            Assert.True(Until(() => Friends().IsFriend(caocao) == (cmd == ProjectM.ProtoIndexes.C2S_ADD_CONCERN)));
        }
        Do("wait 1");
        // After the remove and re-add, the open list must still hold exactly one row, not one per
        // add.
        Assert.Equal(1, GameObject.Find("MyConcernWnd/Draggable/List").transform.childCount);
        Assert.Equal("[fff9b3]" + Lang(9), Text(MyList + "Tip"));

        // the details, unfollow: back to an empty list; Caocao still follows Liubei
        Do("click " + MyList + "Background");
        // The detail window shows Caocao's id; removing him from there empties Liubei's list.
        Assert.Equal(caocao.ToString(), Text("FriendDetailUI(Clone)/Id"));
        Do("click FriendDetailUI(Clone)/RemoveBtn");
        Assert.Null(GameObject.Find(MyList + "Name"));
        // Liubei's unfollow empties only his own server concerns; Caocao's follow of Liubei stays.
        Assert.Empty(Server(liubei).Concerns);
        Assert.Contains(liubei, Server(caocao).Concerns);
    }

    [Fact]
    public void J24_StrangersAndFollowByIdErrors()
    {
        CreateCharacter("Card2", "Sunquan");
        // The stranger list is filled when the add tab opens; Bandit King is its first row here.
        Do("click Panel-FuncBtn/Wnd/SocialBtn", "click Tabs/AddFriendBtn");
        Assert.Equal("Bandit King", Text(Strangers + "Name"));
        // An empty id gives tip 127 and an unknown id such as 999 gives tip 129; neither adds a
        // concern or disables the add button.
        Do("click AddConcernWnd/AddBtn");
        Assert.Equal(Lang(127), Text("TipsUI(Clone)/Desc"));
        Do("click SilverLessWnd/ReturnBtn", "type AddConcernWnd/Input 999", "click AddConcernWnd/AddBtn");
        Assert.Equal(Lang(129), Text("TipsUI(Clone)/Desc"));
        Assert.Empty(Friends().m_ConcernList);
        Assert.True(GameObject.Find("AddConcernWnd/AddBtn").GetComponent<UIButton>().isEnabled);

        // a stranger followed from the list leaves it; following again is refused before asking the server
        int bandit = Friends().m_Strangers.Values.First(p => p.name == "Bandit King").id;
        // Following from the stranger row gives the success tip and replaces the row with the next
        // stranger; the server then holds exactly the bandit's id.
        Do("click SilverLessWnd/ReturnBtn", "click " + Strangers + "AddConcernWnd/ConcernBtn");
        Assert.Equal(Lang(128), Text("TipsUI(Clone)/Desc"));
        Assert.Equal("Rebel Chief", Text(Strangers + "Name"));
        Assert.Equal(new[] { bandit }, ServerPlayer().Concerns);
        // Typing the id of someone already followed gives tip 136.
        Do("click SilverLessWnd/ReturnBtn", "type AddConcernWnd/Input " + bandit, "click AddConcernWnd/AddBtn");
        Assert.Equal(Lang(136), Text("TipsUI(Clone)/Desc"));
        // Typing one's own id shows no tip at all.
        Do("click SilverLessWnd/ReturnBtn", "type AddConcernWnd/Input " + Main().m_id, "click AddConcernWnd/AddBtn");
        Assert.Null(GameObject.Find("TipsUI(Clone)"));
        Do("click Tabs/MyFriendBtn");
        // With one follow and no mutual friend, the tip is 11 in red and the friend count reads
        // 0/0.
        Assert.Equal("[ff3030]" + Lang(11), Text(MyList + "Tip"));
        Assert.Equal("0/0", Text("MyConcernWnd/Friends"));
    }

    [Fact]
    public void J26_RankingShowsOwnPlaceAndThePlayersByPvpRank()
    {
        CreateCharacter("Card1", "Zhouyu");
        Do("click Panel-FuncBtn/Wnd/PvpBtn", "click RankingBtn");
        // Own place is third, which matches Zhouyu being the last of the three rows.
        Assert.Equal(Lang(215) + "3", Text("RankUI(Clone)/Wnd/YouRank"));
        Transform rows = GameObject.Find("RankUI(Clone)/Wnd/Draggable/List").transform;
        Assert.Equal(3, rows.childCount);
        // Rows follow the order of PVP rank, with the two server-side characters first.
        Assert.Equal(new[] { "Rebel Chief", "Bandit King", "Zhouyu" }, Enumerable.Range(0, 3).Select(i => rows.GetChild(i).Find("Name").GetComponent<UILabel>().text));
        // The first row's title comes from the PVP data at index 1, and its Rank object holds two
        // children.
        Assert.Equal(Globals.Instance.PVPManager.GetPvpData(1).m_title, rows.GetChild(0).Find("Title").GetComponent<UILabel>().text);
        Assert.Equal(2, rows.GetChild(0).Find("Rank").childCount);
        // The third row carries a Crown3 clone under Crown.
        Assert.NotNull(rows.GetChild(2).Find("Crown/Crown3(Clone)"));
        Do("click RankUI(Clone)/Wnd/PVPBtn");
        Assert.NotNull(GameObject.Find("PVPUI(Clone)/MainPageWnd"));
    }

    [Fact]
    public void J25_AWonFightGivesSilverAndRankExpThenTokensAreBoughtForTheStrengthFight()
    {
        CreateCharacter("Card0", "Zhangjue");
        // The first character becomes the foe; its server object is kept before SecondCharacter,
        // after which ServerPlayer gives the attacker.
        GameServer.Player foe = ServerPlayer();
        SecondCharacter("liubiao", "Card0", "Liubiao"); // the same team, but the attacker strikes first
        GameServer.Player p = ServerPlayer();
        long silver = Main().m_silver;
        // PVP data is looked up at the foe's rank level minus one.
        PVPData rank = Globals.Instance.PVPManager.GetPvpData(foe.RankLv - 1);
        // Rewards are the foe's power times the rank factors, truncated to int: for example, a
        // power of 1000 with a silver factor of 0.35 gives 350 silver.
        int silverWon = (int)(foe.Power * rank.m_silverFactor), expWon = (int)(foe.Power * rank.m_factor);
        Do("click Panel-FuncBtn/Wnd/PvpBtn", "click Targets/0");
        // The sandbox window shows the expected exp and silver before the fight starts.
        Assert.Equal(expWon + Lang(76) + "  " + silverWon + Lang(23), Text("BattleSandboxWnd/reward"));
        Do("click BattleSandboxWnd/BattleBtn");
        Assert.NotNull(GameObject.Find("BattleSceneUI(Clone)/Own/Slot0/ActorProto"));
        // The fight runs by itself; WaitFor gives it up to a minute to reach the result window.
        WaitFor("BattleResultUI(Clone)");
        Assert.Equal("[00ff00]+" + silverWon, Text("PvP/Silver"));
        Do("click PvP/LeaveBtn");
        // After one won fight the attacker holds two tokens, target 0 is marked 1, and rank exp
        // equals the exp reward.
        Assert.Equal((2, 1, expWon), (p.Token, p.TargetStatus[0], p.RankExp));
        Assert.Equal(silver + silverWon, Main().m_silver);
        // The exp bar reads the new rank exp over the rank's m_exp.
        Assert.Equal(expWon + "/" + rank.m_exp, Text("MainPageWnd/Exp/Label"));
        Assert.NotNull(GameObject.Find("Targets/0/Panel-top/icon"));
        Do("click Targets/0");
        // Clicking the beaten target again opens no sandbox window; the target shows an icon
        // instead.
        Assert.Null(GameObject.Find("BattleSandboxWnd"));

        // the strength fight takes three tokens: the missing one is bought for 20 gold, then the fight runs
        Do("click Targets/1", "click BattleSandboxWnd/StrengthBattleBtn");
        // With two tokens left, the strength fight needs one more, priced at 20 gold in tip 79.
        Assert.Equal(Lang(79).Replace("{0}", "20"), Text("TipsUI(Clone)/Desc"));
        Do("click EnergyLessWnd/ConfirmBtn");
        WaitFor("BattleResultUI(Clone)");
        // Tokens end at 0 on both server and client, and 80 gold remains after paying 20.
        Assert.Equal((0, 80), (p.Token, p.Gold));
        Assert.Equal(0, Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_PvpPro.m_Token);
    }

    [Fact]
    public void J25_DailyPayOnceAndRefreshesFreeThenForGold()
    {
        CreateCharacter("Card0", "Machao");
        // Waiting first lets the gift raise silver before it is read, so the pay check below sees
        // only the 1000 from the daily pay.
        Do("wait 1"); // the accumulated-login gift lands first
        GameServer.Player p = ServerPlayer();
        long silver = Main().m_silver;
        Do("click Panel-FuncBtn/Wnd/PvpBtn");
        Assert.Equal("0/100", Text("MainPageWnd/Exp/Label"));
        Assert.Equal("Bandit King", Text("Targets/0/Name"));
        Do("click PayBtn", "wait 5");
        // Daily pay adds 1000 silver, shown in tip 185 with the silver name before the amount.
        Assert.Equal(Lang(185).Replace("{0}", Lang(23) + "1000"), Text("TipsUI(Clone)/Desc"));
        // The client's silver must have risen by 1000 and must match the server's.
        Assert.Equal((silver + 1000, p.Silver), (Main().m_silver, Main().m_silver));
        Do("click SilverLessWnd/ReturnBtn");
        // Pay works once a day, so the button is disabled afterwards.
        Assert.False(GameObject.Find("PayBtn").GetComponent<UIButton>().isEnabled);

        // two free refreshes a day at VIP 0, then each costs gold (pvpcostsConfig)
        for (int i = 0; i < 2; i++)
        {
            Do("click RefreshBtn");
            // Tip 77 shows how many free refreshes remain before this one is used: 2, then 1.
            Assert.Equal(Lang(77).Replace("{0}", (2 - i).ToString()), Text("TipsUI(Clone)/Desc"));
            Do("click EnergyLessWnd/ConfirmBtn");
        }
        Assert.Equal(2, p.RefreshCount);
        // Free refreshes leave the 100 gold untouched.
        Assert.Equal(100, Main().m_gold1 + Main().m_gold2);
        // The third refresh is priced from the cost table entry for times 3.
        int price = Globals.Instance.OtherDataManager.GetPvpCostDataByTimes(3).m_BuyPrice;
        Do("click RefreshBtn", "click PvPRefreshCostWnd/ConfirmBtn");
        Assert.Equal(3, Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_PvpPro.m_RefreshHegemonyCount);
        // Server gold is 100 minus that price, and the client's two gold counts add up to the same
        // amount.
        Assert.Equal((100 - price, p.Gold), (p.Gold, Main().m_gold1 + Main().m_gold2));
    }

    [Fact]
    public void J25_WithoutGoldNoTokenIsBoughtAndNoRefreshAsked()
    {
        CreateCharacter("Card1", "Dongzhuo");
        Do("wait 1");
        GameServer.Player p = ServerPlayer();
        lock (server.Game)
        {
            // Tokens and gold are zeroed on the server, then the client is loaded again so it
            // starts from these values.
            p.Token = 0;
            p.Gold1 = p.Gold2 = 0;
        }
        Load("127.0.0.1:" + server.HttpPort);
        Do("click LoginUI/EnterGameBtn", "wait 1", "click Panel-FuncBtn/Wnd/PvpBtn", "click Targets/0", "click BattleSandboxWnd/BattleBtn");
        // With no tokens, the fight asks to buy one for 20 gold; confirming without gold gives tip
        // 69.
        Assert.Equal(Lang(79).Replace("{0}", "20"), Text("TipsUI(Clone)/Desc"));
        Do("click EnergyLessWnd/ConfirmBtn");
        Assert.Equal(Lang(69), Text("TipsUI(Clone)/Desc"));
        Do("click GlodNotEnoughWnd/ReturnBtn", "click BattleSandboxWnd/CancelBtn");
        // PVPUI asks for the price of the next refresh even while it is free
        Do("click RefreshBtn", "click EnergyLessWnd/ConfirmBtn");
        Assert.Equal(Lang(69), Text("TipsUI(Clone)/Desc"));
        Assert.Null(GameObject.Find("BattleSceneUI(Clone)"));
        // Nothing was bought, fought or refreshed: tokens, gold and refresh count all stay 0.
        Assert.Equal((0, 0, 0), (p.Token, p.Gold, p.RefreshCount));
    }
}
