/*
 * These tests drive the beach-head pages by clicks, then compare the client's m_BeachHeadPro with
 * the server's Player, which they read or change inside lock(server.Game). GiveCard puts a card on
 * the server and waits until the client's bag holds it, so later clicks can pick it. Login starts
 * a fresh client for an account and registers it first when a starting card is given. This lets
 * the occupation tests switch between two players, caocao and lubu. Fight runs one beach-head
 * fight from its clicks through to the result page and back to the occupation page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The beach-head: J27 buildings, J28 silver mine, J29 occupation (its fights through the battle page PVPUI and the battle replay).
public class BeachHeadTests : JobTest
{
    /// <summary>
    /// Names the select button of a card row in the card chooser. The clicks below pick the first
    /// such row.
    /// </summary>
    const string Item = "\"ItemBeachHeadSelectCard(Clone)/Button\"";

    /// <summary>
    /// Reads the main player's beach-head data as the client holds it.
    /// </summary>
    static PlayerPropertyBeachHead BeachHead() => Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_BeachHeadPro;

    // A card the server gives (as a draw would), outside the team.
    int GiveCard(int id, int level)
    {
        Card c;
        // The card is added, sent as S2C_ADD_CARD and flushed inside one lock on the game, so no
        // other server work on the player interleaves.
        lock (server.Game)
        {
            GameServer.Player p = ServerPlayer();
            c = p.AddCard(id, level);
            p.Send(ProjectM.MessageType.S2C_ADD_CARD, c.ToProto());
            p.Session.Flush();
        }
        // Waiting for the card in the client's bag lets the next clicks find it. The return value
        // is the card's instance id, not its card id.
        Until(() => Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_CardPro.GetCard(c.InstId) != null);
        return c.InstId;
    }

    // J1 by account (registered on first use), then J2 when card is given.
    void Login(string name, string card = null)
    {
        Load("127.0.0.1:" + server.HttpPort);
        // A given card means a new account: it is registered here and created with that card and
        // name after logging in.
        if (card != null)
            Register(name, "pw1234");
        Do("type PanelLogin/ID " + name, "type PanelLogin/Password pw1234", "click PanelLogin/LoginBtn");
        if (card != null)
            Do("click " + card, "click NextBtn", "type InputUserNameWnd/Name " + name, "click BeginBtn");
        // The pause gives the login's data time to reach the client.
        Do("wait 1");
    }

    // From the beach-head's button to PVPUI, its battle button, the battle replayed, its result clicked away: back on the occupation page.
    void Fight(params string[] clicks)
    {
        // Each argument becomes one click step, in the order given.
        Do(clicks.Select(c => "click " + c).ToArray());
        Until(() => GameObject.Find("BattleResultUI(Clone)") != null);
        // Until only polls, so this assert fails the test when no result page came.
        Assert.NotNull(GameObject.Find("BattleResultUI(Clone)"));
        // The wait lets the replay play out before the result is clicked away.
        Do("wait 3", "click BattleResultUI(Clone)", "wait 1");
        Assert.NotNull(GameObject.Find("BeachHeadOccupyUI(Clone)"));
    }

    [Fact]
    public void J27_ACardGoesIntoTheBarrack()
    {
        CreateCharacter("Card1", "Liubei");
        // The Rider (card 1006) at level 5. The test keeps its instance id.
        int rider = GiveCard(1006, 5);
        Do("wait 1", "click Panel-FuncBtn/Wnd/BeachHeadBtn");
        // The barrack's label ends in 0/1: one slot, still empty.
        Assert.Equal(Lang(91) + "0/1", Text("Barrack/Desc"));
        Do("click Barrack", "click Slots/Slot0");
        Assert.Equal("0/1", Text("Wnd/Selected"));
        Assert.Equal("Rider", Text("ItemBeachHeadSelectCard(Clone)/Name"));
        Do("click " + Item, "click Wnd/OkBtn");
        // The client's and the server's barracks both hold exactly the Rider's instance.
        Assert.Equal(new[] { rider }, BeachHead().m_Barrack);
        lock (server.Game)
            Assert.Equal(new[] { rider }, ServerPlayer().Barrack);
        // The filled slot carries the Rider's head icon, H1006.
        Assert.NotNull(GameObject.Find("BeachHeadBuildUI(Clone)/Slots/Slot0/H1006"));
        Do("click ReturnBtn");
        Assert.Equal(Lang(91) + "1/1", Text("Barrack/Desc"));
        Assert.NotNull(GameObject.Find("Barrack/H1006"));
    }

    [Fact]
    public void J27_LockedSlotsTeamCardsAndCardsOfOtherBuildingsAreRefused()
    {
        CreateCharacter("Card1", "Liubei");
        int rider = GiveCard(1006, 5);
        Do("wait 1", "click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Ordnance", "click Slots/Slot19");
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(112, new[] { "50" }), Text("TipsUI(Clone)/Desc")); // the last slot opens at the top level
        // The Rider goes into slot 0 of the Ordnance. The Council's chooser is opened next.
        Do("click SilverLessWnd/ReturnBtn", "click Slots/Slot0", "click " + Item, "click Wnd/OkBtn", "click ReturnBtn", "click Council", "click Slots/Slot0");
        GameObject[] items = GameObject.Find("BeachHeadSelectCard(Clone)/List").GetComponentsInChildren<ItemBeachHeadSelectCard>().Select(i => i.gameObject).ToArray();
        // The four rows are the Rider and the three team cards (the Archer and two Recruits).
        Assert.Equal(4, items.Length);
        // The Rider's row reads tip 85 (in another building) and the three team rows read 86.
        // OrderBy on t != Lang(85) sorts false before true, which puts the Rider's row first.
        Assert.Equal(new[] { Lang(85), Lang(86), Lang(86), Lang(86) }, items.Select(i => i.transform.Find("Tips").GetComponent<UILabel>().text).OrderBy(t => t != Lang(85)));
        // Every row's button is switched off, so none can be picked.
        Assert.All(items, i => Assert.False(i.transform.Find("Button").GetComponent<BoxCollider>().enabled));
        // the server keeps a building as it was when asked for a team card, a card of another building or more cards than its slots
        int team = (int)Main().m_SandboxInfo.slots[0];
        // Three requests go to the server in turn: a team card, the Rider already in the Ordnance,
        // and two fresh cards, more than the Council's slots.
        foreach (List<int> ask in new[] { new List<int> { team }, new List<int> { rider }, new List<int> { GiveCard(1004, 1), GiveCard(1008, 1) } })
        {
            // The request is sent straight to the server, since the page's buttons are disabled.
            NetSender.Instance.SendCouncilDeploy(ask);
            // After each short wait the client's Council is still empty, as is the server's after
            // the loop.
            Do("wait 0.2");
            Assert.Empty(BeachHead().m_Council);
        }
        lock (server.Game)
            Assert.Empty(ServerPlayer().Council);
    }

    [Fact]
    public void J27_TheTeamCardsOnTheSecondPageAreRefusedToo()
    {
        CreateCharacter("Card1", "Liubei");
        // Twenty more cards make 23 in all. With 20 rows a page, three rows land on page 2.
        for (int i = 0; i < 20; i++)
            GiveCard(1004, 1);
        Do("wait 1", "click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Barrack", "click Slots/Slot0", "click Wnd/RightBtn", "wait 1");
        Assert.Equal("2/2", Text("Wnd/Page"));
        ItemBeachHeadSelectCard[] items = GameObject.Find("BeachHeadSelectCard(Clone)/List").GetComponentsInChildren<ItemBeachHeadSelectCard>();
        // Those three rows on page 2 are the team's cards, each with tip 86 and its button off.
        Assert.Equal(new[] { Lang(86), Lang(86), Lang(86) }, items.Select(i => i.transform.Find("Tips").GetComponent<UILabel>().text));
        Assert.All(items, i => Assert.False(i.transform.Find("Button").GetComponent<BoxCollider>().enabled));
    }

    [Fact]
    public void J28_TheMineDigsSilverThatTheHarvestPays()
    {
        CreateCharacter("Card1", "Liubei");
        GiveCard(1006, 5);
        Do("wait 1", "click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Mine", "click Slots/Slot0", "click " + Item, "click Wnd/OkBtn");
        Until(() => GameObject.Find("BeachHeadMineUI(Clone)") != null);
        // The mine digs 3 plus 5 for each point of the Rider's leadership every hour.
        int rate = 3 + 5 * Config.Card(1006).leadership;
        // The output text shows that rate in green.
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(102, new[] { "[00ff00]" + rate + "[ffffff]" + Lang(23) }), Text("BeachHeadMineUI(Clone)/Output"));
        long silver;
        lock (server.Game)
        {
            // MineStart is moved two hours back (3,600,000 ms an hour), so 2 * rate is waiting.
            ServerPlayer().MineStart -= 2 * 3600000L;
            silver = ServerPlayer().Silver;
        }
        // Leaving and opening the mine again makes it show the new amount.
        Do("click ReturnBtn", "click Mine");
        Assert.Equal(Lang(103) + ":" + 2 * rate, Text("BeachHeadMineUI(Clone)/Silver"));
        Do("click HarvestBtn");
        // After the harvest the label reads 0, and the tip quotes the 2 * rate paid.
        Until(() => Text("BeachHeadMineUI(Clone)/Silver") == Lang(103) + ":0");
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(187, new[] { (2 * rate).ToString() }), Text("TipsUI(Clone)/Desc"));
        // The server and the client both gain exactly 2 * rate silver.
        lock (server.Game)
            Assert.Equal(silver + 2 * rate, ServerPlayer().Silver);
        Assert.Equal(silver + 2 * rate, Main().m_silver);
    }

    [Fact]
    public void J28_NothingDugOnlyTipsAndTheMineIsFullAfterEightHours()
    {
        CreateCharacter("Card0", "Zhangfei");
        // With no card in the mine nothing has been dug, so Harvest only shows tip 186.
        Do("wait 1", "click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Mine", "click HarvestBtn");
        Assert.Equal(Lang(186), Text("TipsUI(Clone)/Desc"));
        lock (server.Game)
            ServerPlayer().MineStart -= 30 * 3600000L;
        Do("click SilverLessWnd/ReturnBtn", "click ReturnBtn", "click Mine");
        // The mine still shows 8 * 3 = 24: the base 3 an hour, for eight hours at most.
        Assert.Equal(Lang(103) + ":" + 8 * 3, Text("BeachHeadMineUI(Clone)/Silver"));
        // The time line shows tip 130 in green.
        Assert.Equal(Lang(104) + ":[00ff00]" + Lang(130), Text("BeachHeadMineUI(Clone)/Time"));
    }

    [Fact]
    public void J29_AConqueredPlayerResistsAndTheLordHarvestsTheFreedCape()
    {
        Login("caocao", "Card0");
        // caocao's client id is kept here so the cape's holder can be checked after the switch to
        // lubu.
        int caocao = Main().m_id;
        Login("lubu", "Card2");
        // Cape1's battle button lists the players who can be conquered; caocao is among them.
        Do("click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Capes", "click Only/Cape1/BattleWnd/BattleBtn");
        Assert.Equal("caocao", Text("ItemConquer(Clone)/Name"));
        Fight("\"ItemConquer(Clone)\"", "BattleSandboxWnd/BattleBtn");
        // After the fight, lubu's only cape is held over caocao.
        Assert.Equal(caocao, BeachHead().m_OccupyInfo.capes.Single().id);
        GameServer.Player lubu;
        lock (server.Game)
        {
            lubu = ServerPlayer();
            // The server counts two tokens for lubu after the conquest.
            Assert.Equal(2, lubu.Token);
            lubu.Capes[0].Start -= 3600000; // held an hour
            server.Game.Players.First(p => p.Id == caocao).Token = 2; // the strength fight buys its third token first
        }

        // Back as caocao, the cape page names lubu as King.
        Login("caocao");
        Do("click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Capes");
        Assert.Equal("lubu", Text("Full/King/Name"));
        // caocao resists through the strength fight and confirms its cost.
        Fight("Full/King/ResistBtn", "BattleSandboxWnd/StrengthBattleBtn", "EnergyLessWnd/ConfirmBtn");
        Assert.Equal(0, BeachHead().m_OccupyInfo.king.id); // S2C_BASE_FREE
        lock (server.Game)
            Assert.True(ServerPlayer().King == null && ServerPlayer().Token == 0);

        Login("lubu");
        // The freed cape reaches the client after login, so the test waits for it.
        Until(() => BeachHead().m_OccupyInfo.capes.Count > 0);
        Do("click Panel-FuncBtn/Wnd/BeachHeadBtn");
        // The beach-head page shows the cape with caocao's head icon, H1002.
        Assert.NotNull(GameObject.Find("Capes/H1002"));
        long silver = Main().m_silver;
        Do("click Capes");
        string desc = Text("Only/Cape1/Desc");
        // A freed cape's text starts with tip 115 in green.
        Assert.StartsWith("[00ff00]" + Lang(115), desc);
        // The collected silver is the last word of the text, up to the slash. A text ending in
        // "12/80" would give 12.
        int collected = int.Parse(desc.Substring(desc.LastIndexOf(' ') + 1).Split('/')[0]);
        Assert.True(collected > 0, desc);
        // Harvesting a freed cape asks nothing first: no tip window opens.
        Do("click Only/Cape1/HarvestWnd/HarvestBtn");
        // The cape list empties once the harvest is done.
        Until(() => BeachHead().m_OccupyInfo.capes.Count == 0);
        Assert.Null(GameObject.Find("TipsUI(Clone)"));
        // With the cape empty again, Cape1's battle button is back.
        Assert.NotNull(GameObject.Find("Only/Cape1/BattleWnd/BattleBtn"));
        // The client's silver grows by exactly the amount shown.
        Assert.Equal(silver + collected, Main().m_silver);
        // lubu is the server record captured earlier, read here without the lock.
        Assert.Empty(lubu.Capes);
    }

    [Fact]
    public void J29_AHeldCapeIsNotAttackedAgainAndItsEarlyHarvestAsksFirstThenFreesThePlayer()
    {
        Login("caocao", "Card0");
        GameServer.Player caocao;
        // caocao's server record is kept now, because after the switch to lubu ServerPlayer()
        // gives lubu's.
        lock (server.Game)
            caocao = ServerPlayer();
        Login("lubu", "Card2");
        Do("click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Capes", "click Only/Cape1/BattleWnd/BattleBtn");
        Fight("\"ItemConquer(Clone)\"", "BattleSandboxWnd/BattleBtn");
        NetSender.Instance.SendBeachHeadAttack(0, caocao.Id, false); // the page offers no attack on a held cape: the server's guard
        Do("wait 0.2");
        lock (server.Game)
            Assert.True(ServerPlayer().Token == 2 && caocao.King == ServerPlayer());
        Assert.Single(BeachHead().m_OccupyInfo.capes);

        Login("lubu");
        Do("click Panel-FuncBtn/Wnd/BeachHeadBtn", "click Capes");
        // A cape still held shows tip 107 in pale yellow.
        Assert.StartsWith("[fff9b3]" + Lang(107), Text("Only/Cape1/Desc"));
        Do("click Only/Cape1/HarvestWnd/HarvestBtn");
        // An early harvest asks first with tip 111, and the cape stays until that is confirmed.
        Assert.Equal(Lang(111), Text("TipsUI(Clone)/Desc"));
        Assert.NotEmpty(BeachHead().m_OccupyInfo.capes);
        Do("click EnergyLessWnd/ConfirmBtn");
        // Only after the confirm does the cape list empty.
        Until(() => BeachHead().m_OccupyInfo.capes.Count == 0);
        lock (server.Game)
            Assert.True(ServerPlayer().Capes.Count == 0 && caocao.King == null && BeachHead().m_OccupyInfo.capes.Count == 0);
    }
}
