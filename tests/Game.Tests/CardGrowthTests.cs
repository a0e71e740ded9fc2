/*
 * Drives the card level-up, transform, compose, pack draw, shop and energy screens with player
 * commands, then checks that the client's copy of the player and the in-process server's player
 * agree. Each scenario calls Start first to reach the main page. Push and its wrappers (Give,
 * Silver, Energy, EnergyBuys) then change the server player under the game lock and send the
 * matching message. Each one runs client frames until the change shows, so a screen opens on
 * exactly the state the scenario needs. Tip checks the text of an error tip and closes it, so the
 * next step begins with no tip open.
 */
using System;
using System.Linq;
using System.Threading;
using GameServer;
using myth;
using ProjectM;
using UnityEngine;
using Xunit;

// Jobs J7, J8, J11, J13, J14, J15 (card growth and the shop) from the main page, and the tips of their error paths.
public class CardGrowthTests : JobTest
{
    // A character with the Archer as leader and two Recruits, on the main page with the day's login gift taken.
    void Start()
    {
        CreateCharacter("Card1", "Liubei");
        // One second of game time after creation gives the main page time to settle before any
        // button is clicked.
        Do("wait 1");
    }

    /// <summary>
    /// Re-read on every call, so it always reflects what the client has received up to that moment
    /// rather than a stale reference.
    /// </summary>
    static PlayerPropertyCard Cards() => Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_CardPro;

    /// <summary>
    /// Wraps a number in the single-value proto that the silver, energy and gold2 change messages
    /// below all carry.
    /// </summary>
    static IntValueProto Int(int v) => new IntValueProto { value = v };

    // Changes the player on the server and sends the client the message that tells it; frames run until it has arrived.
    void Push(Action<GameServer.Player> change, Func<bool> arrived)
    {
        // Change and flush happen under the server's game lock, so no other code holding that lock
        // sees the player half changed; the lock is released before the client frames run.
        lock (server.Game)
        {
            GameServer.Player p = ServerPlayer();
            change(p);
            // Flush pushes the queued message out of the session so the client can pick it up in
            // the frame loop below.
            p.Session.Flush();
        }
        // Up to 2000 frames, with a 1 ms sleep after each one, because the sleep sits in the
        // loop's iterator part; arrived is checked before every frame.
        for (int i = 0; i < 2000 && !arrived(); i++, Thread.Sleep(1))
            player.RunFrames(1);
        // A message that never arrives fails here, rather than at some later and less clear
        // assertion.
        Assert.True(arrived());
    }

    int Give(int cardId, int level = 1)
    {
        // c is shared by both lambdas: change sets it on the server, and arrived reads c.InstId,
        // which is safe because arrived only runs after Push has called change.
        Card c = null;
        Push(p => p.Send(MessageType.S2C_ADD_CARD, (c = p.AddCard(cardId, level)).ToProto()), () => Cards().GetCard(c.InstId) != null);
        return c.InstId;
    }

    /// <summary>
    /// p.Silver is assigned n and the result is cast to int for the proto; the client is done when
    /// m_silver equals n.
    /// </summary>
    void Silver(int n) => Push(p => p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)(p.Silver = n))), () => Main().m_silver == n);
    void Energy(int n) => Push(p => p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy = n)), () => Main().m_energy == n);
    /// <summary>
    /// The day is stamped as today together with the count, so the server treats the count as this
    /// day's buys; the client waits only on the count.
    /// </summary>
    void EnergyBuys(int n) => Push(p => p.Send(MessageType.S2C_BUY_ENERGY_NUM, new CountChangeProto { count = p.BuyEnergyCount = n, lastday = p.BuyEnergyDay = GameServer.Player.Today }), () => Main().m_EnergyInfo.count == n);

    void Tip(int lang, string window)
    {
        Assert.Equal(Lang(lang), Text("TipsUI(Clone)/Desc"));
        Do("click TipsUI(Clone)/" + window + "/ReturnBtn");
        Assert.Null(GameObject.Find("TipsUI(Clone)"));
    }

    [Fact]
    public void J7_FeedingACardLevelsUpTheChosenOne()
    {
        Start();
        // archer is the instance id in sandbox slot 0, the leader from Start; food is a spare
        // level-5 card of id 1001 that the team does not hold.
        int archer = (int)Main().m_SandboxInfo.slots[0], food = Give(1001, 5);
        // Kept so the silver cost can be checked as a difference at the end.
        long silver = Main().m_silver;
        // The item picked in the main slot is the archer, as the final assertions on archer
        // confirm; "1/30" reads level 1 out of 30.
        Do("click MainPageWnd/Wnd1/LevelupBtn", "click CardLevelupUI(Clone)/MainCardSlot", "wait 1.1", "click ItemCardLevelup(Clone)/Background");
        Assert.Equal("1/30", Text("CardLevelupUI(Clone)/LevelLabel"));
        // the food picker: the spare card first, the team's cards refused
        Do("click Foods/0", "wait 1");
        // The first row is the spare card, shown at its level of 5.
        Assert.Equal("5", Text("ItemSelectScarifice(Clone)/LevelLabel"));
        // Three rows carry the red refusal text of language string 60, matching the team of three
        // that Start creates.
        Assert.Equal(3, GameObject.Find("SelectSacrificeUI(Clone)/Wnd/Drag/List").GetComponentsInChildren<ItemSelectScarifice>().Count(i => i.TipLabel.text == "[ff0000]" + Lang(60)));
        Do("click ItemSelectScarifice(Clone)/Background", "click SelectSacrificeUI(Clone)/Wnd/ConfirmBtn");
        // a level-5 Recruit: 25% of 50*(1+..+5) exp, 1 star: 100 silver; levels 1->2->3 take 50 + 100 of it
        Assert.Equal("187", Text("CardLevelupUI(Clone)/ExpLabel"));
        Assert.Equal("100", Text("CardLevelupUI(Clone)/CostSilverLabel"));
        // Worked through: 50 × (1+2+3+4+5) = 750, and a quarter of that is 187.5, shown as 187.
        // Spending 150 of it on two levels leaves 37, the exp asserted below.
        Assert.Equal("[00ff00]+2(3)", Text("CardLevelupUI(Clone)/LevelupLabel"));
        // exactly the exp of two levels makes two levels; more than the top level needs stops there
        CardExpManager exp = Globals.Instance.CardExpManager;
        // These calls match the screen: 150 exp from level 1 lands exactly on 3. A huge amount
        // from 49 stops at 50, in line with the exp table having no entry for level 51.
        Assert.Equal((3, 50), (exp.GetLevelByExp(1, 0, 150), exp.GetLevelByExp(49, 0, 2000000)));
        Do("click CardLevelupUI(Clone)/StartBtn", "wait 3");
        Assert.Equal("3/30", Text("CardLevelupUI(Clone)/LevelLabel"));
        // On the client the leader is level 3 with 37 exp left over, silver is down by exactly
        // 100, and the food has left the card list.
        Assert.Equal((3, 37, silver - 100, false), (Cards().GetCard(archer).level, Cards().GetCard(archer).exp, Main().m_silver, Cards().m_CardList.ContainsKey(food)));
        // The server holds the same numbers, and its food card is gone.
        Assert.Equal((3, 37, silver - 100, null), (ServerPlayer().GetCard(archer).Level, ServerPlayer().GetCard(archer).Exp, ServerPlayer().Silver, ServerPlayer().GetCard(food)));
    }

    [Fact]
    public void J7_NoCardNoFoodShortSilverAndAFourStarFoodStopTheLevelUp()
    {
        Start();
        // Auto is pressed before any main card is chosen, which raises tip 169.
        Do("click MainPageWnd/Wnd1/LevelupBtn", "click CardLevelupUI(Clone)/AutoBtn");
        Tip(169, "SilverLessWnd");
        // Now a main card is chosen but no food is picked, so Start raises tip 170 instead.
        Do("click CardLevelupUI(Clone)/MainCardSlot", "wait 1.1", "click ItemCardLevelup(Clone)/Background", "click CardLevelupUI(Clone)/StartBtn");
        Tip(170, "SilverLessWnd");
        // Two spare cards outside the team, for Auto to use as food.
        int bun = Give(100001), rider = Give(1006);
        Do("click CardLevelupUI(Clone)/AutoBtn");
        // The cost of 1100 covers both foods, since both are consumed once the feed goes through.
        Assert.Equal("1100", Text("CardLevelupUI(Clone)/CostSilverLabel"));
        // a card of 4 stars or more is fed only when confirmed; silver is checked first
        Do("click CardLevelupUI(Clone)/StartBtn");
        // With the starting silver, the four-star food asks for confirmation first; closing with
        // return feeds nothing.
        Tip(67, "CardLevelupWnd");
        // 1000 is below the 1100 cost.
        Silver(1000);
        Do("click CardLevelupUI(Clone)/StartBtn");
        // The silver tip now appears before any confirmation, which shows that silver is checked
        // first.
        Tip(68, "SilverLessWnd");
        // Three team cards plus the two foods, so the refused attempts consumed nothing.
        Assert.Equal(5, ServerPlayer().Cards.Count);
        Silver(5000);
        // 5000 − 1100 = 3900, the silver asserted next, once both foods are eaten.
        Do("click CardLevelupUI(Clone)/StartBtn", "click TipsUI(Clone)/CardLevelupWnd/ConfirmBtn", "wait 1");
        Assert.Equal((null, null, 3900), (ServerPlayer().GetCard(bun), ServerPlayer().GetCard(rider), ServerPlayer().Silver));
        Assert.Equal(24, Cards().GetCard((int)Main().m_SandboxInfo.slots[0]).exp);
    }

    [Fact]
    public void J8_TransformTurnsAMaxLevelCardIntoItsTarget()
    {
        Start();
        // The card to transform sits at level 20; second is a level-1 copy of the same card, used
        // as its material.
        int spearman = Give(1002, 20), second = Give(1002);
        Do("click MainPageWnd/Wnd1/TransBtn", "wait 2", "click CardZhuanUI(Clone)/CardSlot", "wait 1", "click Slot0", "wait 1.1");
        // The list item shows language string 14 in green.
        Assert.Equal("[00ff00]" + Lang(14), Text("ItemCardLevelup(Clone)/TipLabel"));
        Do("click ItemCardLevelup(Clone)/Background");
        // One of the one required material cards is present.
        Assert.Equal("1/1", Text("CardZhuanUI(Clone)/Mats/0/num"));
        Assert.Equal("20/[00ff00]30", Text("CardZhuanUI(Clone)/LevelLabel1"));
        Do("click CardZhuanUI(Clone)/StartBtn", "wait 1");
        // The same instance id now carries card id 1003, and the material card has left the
        // client's list.
        Assert.Equal((1003, false), (Cards().GetCard(spearman).id, Cards().m_CardList.ContainsKey(second)));
        // The server agrees: same instance, new id, material removed.
        Assert.Equal((1003, null), (ServerPlayer().GetCard(spearman).Id, ServerPlayer().GetCard(second)));
        // The transform slot empties afterwards, ready for the next card.
        Assert.Null(GameObject.Find("CardZhuanUI(Clone)/CardSlot/CardIcon"));
    }

    [Fact]
    public void J8_TransformNeedsMaxLevelAndSpareMaterialCards()
    {
        Start();
        // The first card listed is a level-1 team card, so Start raises tip 123.
        Do("click MainPageWnd/Wnd1/TransBtn", "wait 2", "click CardZhuanUI(Clone)/CardSlot", "wait 1.1", "click ItemCardLevelup(Clone)/Background", "click CardZhuanUI(Clone)/StartBtn");
        Tip(123, "SilverLessWnd");
        // the Rider needs two Recruits: those of the team are refused
        int rider = Give(1006, 40);
        Do("wait 2", "click CardZhuanUI(Clone)/CardSlot", "wait 1", "click Slot2", "wait 1.1", "click ItemCardLevelup(Clone)/Background", "click CardZhuanUI(Clone)/StartBtn");
        Tip(122, "SilverLessWnd");
        // two spare Recruits: the client names one, the server takes both and leaves the team alone
        int r1 = Give(1001), r2 = Give(1001);
        Do("wait 2", "click CardZhuanUI(Clone)/CardSlot", "wait 1", "click Slot2", "wait 1.1", "click ItemCardLevelup(Clone)/Background", "click CardZhuanUI(Clone)/StartBtn", "wait 1");
        // The rider becomes 1007 on both sides, and the team still counts three.
        Assert.Equal((1007, 1007, 3), (ServerPlayer().GetCard(rider).Id, Cards().GetCard(rider).id, ServerPlayer().Team.Count));
        // Both spare Recruits are gone from the server; on the client, r1 is checked.
        Assert.True(ServerPlayer().GetCard(r1) == null && ServerPlayer().GetCard(r2) == null && Cards().GetCard(r1) == null);
    }

    [Fact]
    public void J11_ComposeMakesASealOfFiveShardsAndIsOffWhenShort()
    {
        Start();
        // Sets item 1000 to 7 on the server and tells the client, so the bag opens with 7 shards.
        Push(p => p.Send(MessageType.S2C_ITEM_NUM_CHANGE, new VariableValueProto { id = 1000, value = p.Items[1000] = 7 }), () => Main().GetItemNum(1000) == 7);
        Do("click Panel-FuncBtn/Wnd/ItemBtn", "wait 1");
        Assert.Equal("[ffff00]Bronze Seal", Text("ItemBox(Clone)/NameLabel"));
        // 7 of the 5 needed, shown in yellow because there are enough.
        Assert.Equal("[ffff00]7[ffffff]/5", Text("ItemBox(Clone)/explodeCardLabel"));
        Do("click ItemBox(Clone)/ComposeBtn", "wait 1");
        // One compose turns 5 shards into one seal: 7 − 5 = 2 shards left, matching on both sides.
        Assert.Equal((1, 2, 1, 2), (Main().GetItemNum(2001), Main().GetItemNum(1000), ServerPlayer().ItemNum(2001), ServerPlayer().ItemNum(1000)));
        Assert.Equal("[ffffff]You have [ffff00]1[ffffff]", Text("ItemBox(Clone)/curItemNumLabel"));
        Assert.Equal("[ff0000]2[ffffff]/5", Text("ItemBox(Clone)/explodeCardLabel"));
        // With 2 of 5 the count turns red and the button's collider is disabled, so the click that
        // follows has no effect.
        Assert.False(GameObject.Find("ItemBox(Clone)/ComposeBtn").GetComponent<Collider>().enabled);
        Do("click ItemBox(Clone)/ComposeBtn", "wait 1");
        // Server counts are unchanged after that click.
        Assert.Equal((1, 2), (ServerPlayer().ItemNum(2001), ServerPlayer().ItemNum(1000)));
    }

    [Fact]
    public void J13_DrawingFromAPackAddsTheCardAndCharges()
    {
        Start();
        // A snapshot of instance ids, so the one new card can be told apart after the draw.
        int[] before = Cards().m_CardList.Keys.ToArray();
        Do("click Panel-FuncBtn/Wnd/DrawCardBtn", "wait 0.5");
        Assert.Equal("[fff600]Gold Pack", Text("ItemDrawCard(Clone)/NameLabel"));
        Do("click ItemDrawCard(Clone)/DrawBtn");
        Assert.Equal(Lang(137), Text("TipsUI(Clone)/Desc"));
        // Confirming the tip starts the draw; four seconds of game time cover the draw scene.
        Do("click TipsUI(Clone)/EnergyLessWnd/ConfirmBtn", "wait 4");
        // Single fails if the draw added no card or more than one.
        CardInfo drawn = Cards().m_CardList.Values.Single(c => !before.Contains(c.instId));
        CardData data = Globals.Instance.CardManager.GetCardData(drawn.id);
        Assert.InRange(data.m_StarLevel, 3, 5);
        // J14 shows the starting gold2 is 100, so a single draw cost 50 on both sides.
        Assert.Equal((drawn.id, 50, 50), (ServerPlayer().GetCard(drawn.instId).Id, ServerPlayer().Gold2, Main().m_gold2));
        // The draw scene's sprite is named "H" followed by the drawn card's id.
        Assert.Equal("H" + drawn.id, GameObject.Find("DrawCardScene(Clone)/CardIcon/Sprite/card").GetComponent<UISprite>().spriteName);
        Do("click DrawCardScene(Clone)");
        Assert.Equal(data.m_CardName, Text("SingleCardUI(Clone)/Wnd/Drag/List/Name"));
        // A freshly drawn card starts at level 1 of its table maximum.
        Assert.Equal("1/" + data.m_MaxLevel, Text("SingleCardUI(Clone)/Wnd/Drag/List/Level"));
        Do("click SingleCardUI(Clone)/Wnd/DrawCardWnd/ReturnBtn", "wait 1");
        // Returning closes the card page and leaves the pack list on screen.
        Assert.True(GameObject.Find("SingleCardUI(Clone)") == null && GameObject.Find("DrawCardUI(Clone)/Wnd/Drag/List/ItemDrawCard(Clone)") != null);
    }

    [Fact]
    public void J14_ShortOfGoldTheShopOpensARechargePaysNothingTheVipPageListsThePrivileges()
    {
        Start();
        int cards = ServerPlayer().Cards.Count;
        // ContBtn with too little gold raises tip 69, the same tip J15 shows for short gold.
        Do("click Panel-FuncBtn/Wnd/DrawCardBtn", "wait 0.5", "click ItemDrawCard(Clone)/ContBtn");
        Assert.Equal(Lang(69), Text("TipsUI(Clone)/Desc"));
        Do("click TipsUI(Clone)/GlodNotEnoughWnd/ConsumeBtn", "wait 0.5");
        // VIP progress starts at 0 of the gold that VIP1 requires.
        Assert.Equal("0/" + Globals.Instance.OtherDataManager.GetVipData(1).m_Gold, Text("ShopUI(Clone)/Wnd/VipExp"));
        Do("click Bill0/PayBtn", "click Bill2/PayBtn", "wait 1");
        // Two pay buttons changed neither gold, the VIP level, nor the card count, on either side.
        Assert.Equal((0, 100, 0, 0, 100, cards), (Main().m_gold1, Main().m_gold2, Main().m_VipInfo.level, ServerPlayer().Gold1, ServerPlayer().Gold2, ServerPlayer().Cards.Count));
        Assert.Equal("100", Text("Panel-Maininfo/Gold"));
        Do("click ShopUI(Clone)/Wnd/CheckVipBtn");
        // The VIP page opens with the VIP1 header followed by its table description.
        Assert.StartsWith("\n[fff900]VIP1\n[ffffff]" + Globals.Instance.OtherDataManager.GetVipData(1).m_VipDesc, Text("ShopUI(Clone)/Vip/List/Desc"));
        // The consume list is hidden while the VIP page shows; the first return brings it back,
        // and the second closes the shop onto the main page.
        Assert.Null(GameObject.Find("ShopUI(Clone)/Consume"));
        Do("click ShopUI(Clone)/ReturnBtn", "wait 0.5");
        Assert.NotNull(GameObject.Find("ShopUI(Clone)/Consume/Drag/List/Bill0"));
        Do("click ShopUI(Clone)/ReturnBtn", "wait 0.5");
        Assert.True(GameObject.Find("ShopUI(Clone)") == null && GameObject.Find("MainPageWnd/Wnd1/LevelupBtn") != null);
    }

    [Fact]
    public void J15_TwoEnergyBuysAreFreeTheThirdCostsGold()
    {
        Start();
        Energy(10);
        // maxEnergy for level 0, which GlobalsTests shows is 52.
        int max = Globals.Instance.LevelManager.GetLevelData(0).maxEnergy;
        Do("click Panel-Maininfo/AddEnergyBtn");
        // Language string 118, filled with "2", before the first of the free buys.
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(118, new[] { "2" }), Text("TipsUI(Clone)/Desc"));
        Do("click TipsUI(Clone)/EnergyLessWnd/ConfirmBtn", "click Panel-Maininfo/AddEnergyBtn", "click TipsUI(Clone)/EnergyLessWnd/ConfirmBtn");
        // Each free buy adds a full max: 10 + 2 × 52 = 114, shown as "114/52", above the max.
        Assert.Equal((10 + 2 * max) + "/" + max, Text("Panel-Maininfo/Energy/Label"));
        Do("click Panel-Maininfo/AddEnergyBtn");
        // The third buy switches to the gold-cost tip, language string 119, with its four
        // arguments.
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(119, new[] { "3", "1", "15", "18" }), Text("TipsUI(Clone)/Desc"));
        Do("click TipsUI(Clone)/PvPRefreshCostWnd/ConfirmBtn", "wait 0.5");
        // Gold2 falls from 100 to 85, the 15 among the tip's arguments, and energy is 10 + 3 ×
        // max.
        Assert.Equal((3, 10 + 3 * max, 85), (ServerPlayer().BuyEnergyCount, ServerPlayer().Energy, ServerPlayer().Gold2));
        Assert.Equal((3, 10 + 3 * max, 85), (Main().m_EnergyInfo.count, Main().m_energy, Main().m_gold2));
    }

    [Fact]
    public void J15_FullEnergyShortGoldAndTwentyBuysStopTheBuy()
    {
        Start();
        // Energy is full after Start, so the buy button's collider is off.
        Assert.False(GameObject.Find("Panel-Maininfo/AddEnergyBtn").GetComponent<Collider>().enabled);
        Energy(0);
        Push(p => p.Send(MessageType.S2C_GOLD2_CHANGE, Int(p.Gold2 = 10)), () => Main().m_gold2 == 10);
        // Two buys are already used, so the next buy costs gold, and 10 gold2 is set as too little
        // for it.
        EnergyBuys(2);
        Do("click Panel-Maininfo/AddEnergyBtn", "click TipsUI(Clone)/PvPRefreshCostWnd/ConfirmBtn", "wait 0.5");
        Tip(69, "GlodNotEnoughWnd");
        // After the short-gold tip, count, energy and gold are all unchanged on the server.
        Assert.Equal((2, 0, 10), (ServerPlayer().BuyEnergyCount, ServerPlayer().Energy, ServerPlayer().Gold2));
        // At 20 buys, the button goes straight to tip 120 with no cost prompt.
        EnergyBuys(20);
        Do("click Panel-Maininfo/AddEnergyBtn");
        Tip(120, "SilverLessWnd");
    }
}
