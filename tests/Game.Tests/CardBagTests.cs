/*
 * These tests check the card bag pages against the client's CardData and the server's Player. Give
 * makes new cards on the server and sends them to the client. It then runs frames until the client
 * holds the last of them. Rows and RowText read only the active rows of the bag list, and ClickRow
 * clicks one by message because all rows share a name. Labels are compared with values worked out
 * from card data, such as level-1 attack as base plus factor, or a sell price as base price plus
 * price factor.
 */
using System.Collections.Generic;
using System.Linq;
using ProjectM;
using UnityEngine;
using Xunit;

// The card bag: J5 heroes and a card's detail, J6 the team (leader, members), J9 selling, J10 breaking up cards, J12 the gallery.
public class CardBagTests : JobTest
{
    /// <summary>
    /// Bag is the path prefix of the bag window, and Card that of the single-card detail list.
    /// </summary>
    const string Bag = "CardBagUI(Clone)/Wnd/", Card = "SingleCardUI(Clone)/Wnd/Drag/List/";

    // New cards on the server, pushed to the client as a draw or a reward does (S2C_ADD_CARD).
    void Give(params int[] ids)
    {
        int last;
        lock (server.Game)
        {
            GameServer.Player p = ServerPlayer();
            foreach (int id in ids)
                p.Send(MessageType.S2C_ADD_CARD, p.AddCard(id, 1).ToProto());
            // last holds the instance id of the last card in the server's list, the one whose
            // arrival the loop waits for.
            last = p.Cards.Last().InstId;
            p.Session.Flush();
        }
        // The loop runs at most 500 rounds, each one frame plus a 2 ms sleep.
        for (int i = 0; i < 500 && Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_CardPro.GetCard(last) == null; i++)
        {
            player.RunFrames(1);
            System.Threading.Thread.Sleep(2);
        }
    }

    static List<GameObject> Rows()
    {
        // Inactive children are left out, so only rows in use count.
        return GameObject.Find(Bag + "Drag/List").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();
    }

    static string RowText(int n, string child)
    {
        // Reads the label under child in the n-th active row.
        return Rows()[n].transform.Find(child).GetComponent<UILabel>().text;
    }

    // The n-th row of the bag (its rows come from one prefab and share a name), clicked as the player would.
    void ClickRow(int n)
    {
        // The click goes by message to that row object, then player.Settle() runs before the next
        // step.
        Rows()[n].SendMessage("OnClick");
        player.Settle();
    }

    static CardData Data(int id)
    {
        return Globals.Instance.CardManager.GetCardData(id);
    }

    [Fact]
    public void J5_HeroListShowsEachCardAndItsDetail()
    {
        CreateCharacter("Card1", "Liubei");
        Give(1006);
        Do("click HeroBtn", "wait 1");
        // Four cards: the team's Archer and two Recruits, then the new Rider.
        Assert.Equal(new[] { "Archer", "Recruit", "Recruit", "Rider" }, Enumerable.Range(0, 4).Select(i => RowText(i, "Name"))); // the team first
        // The bag's size comes from level 0's baseSlots.
        Assert.Equal("4/" + Globals.Instance.LevelManager.GetLevelData(0).baseSlots, Text(Bag + "CardNum"));
        Assert.Equal("1/1", Text(Bag + "Page"));
        Do("click H1006", "wait 0.5");
        CardData rider = Data(1006);
        Assert.Equal("Rider", Text(Card + "Name"));
        Assert.Equal("1/" + rider.m_MaxLevel, Text(Card + "Level"));
        // The attack shown at level 1 is base attack plus one attack factor.
        Assert.Equal((rider.m_BaseAttack + rider.m_AttackFactor).ToString(), Text(Card + "Attack"));
        Assert.Equal(rider.m_LeaderShip.ToString(), Text(Card + "Leadership"));
        Do("click GetCardBtn");
        // The get-card page offers the card's two origins, one on each button.
        Assert.Equal(rider.m_OriginName1, Text("GetCardWnd/Btn0/Label"));
        Assert.Equal(rider.m_OriginName2, Text("GetCardWnd/Btn1/Label"));
        Do("click GetCardWnd/ReturnBtn", "click CloseBtn");
        Assert.Null(GameObject.Find("SingleCardUI(Clone)"));
        // Closing the bag returns to the main page.
        Do("click JiangxinWnd/ReturnBtn", "wait 1");
        Assert.Null(GameObject.Find("CardBagUI(Clone)"));
        Assert.NotNull(GameObject.Find("UI-MainPage(Clone)"));
    }

    [Fact]
    public void J5_MoreThanTwentyCardsArePaged()
    {
        CreateCharacter("Card0", "Caocao");
        // Card0 brings a team of three. With 18 more the total is 21: 20 on page 1 and 1 on page
        // 2.
        Give(Enumerable.Repeat(1001, 18).ToArray());
        Do("click HeroBtn", "wait 2");
        Assert.Equal("1/2", Text(Bag + "Page"));
        Assert.Equal(20, Rows().Count);
        // Page 1 has no left arrow, and the last page has no right arrow.
        Assert.Null(GameObject.Find(Bag + "LeftArrow"));
        Do("click RightArrow", "wait 1");
        Assert.Equal("2/2", Text(Bag + "Page"));
        Assert.Single(Rows());
        Assert.Null(GameObject.Find(Bag + "RightArrow"));
        Do("click LeftArrow", "wait 2");
        Assert.Equal("1/2", Text(Bag + "Page"));
        Assert.Equal(20, Rows().Count);
    }

    [Fact]
    public void J6_MembersWithinTheLeadershipLimitMakeTheNewTeam()
    {
        CreateCharacter("Card1", "Liubei"); // the Archer (leadership 20) leads two Recruits (10 each); level 1 leads up to 60
        Give(1006, 1002);                   // Rider 25, Spearman 15
        Do("click Team/Slot1", "wait 1");
        Assert.Equal("2", Text("SelectSubCardWnd/Num"));
        Assert.Equal("40[ffffff]/60", Text("SelectSubCardWnd/Leadership"));
        // Row 0 is the leader, the Archer, and row 2 the second Recruit.
        Assert.Equal(new[] { "Recruit", "Rider", "Spearman" }, new[] { 1, 3, 4 }.Select(i => RowText(i, "Name")));
        ClickRow(0); // the leader stays
        ClickRow(1); // a Recruit out: 30
        ClickRow(3); // the Rider in: 55
        ClickRow(4); // the Spearman would make 70: refused
        Assert.Equal("55[ffffff]/60", Text("SelectSubCardWnd/Leadership"));
        // The refused Spearman's checkbox stays off.
        Assert.False(Rows()[4].GetComponent<ItemSelectCard>().checkBox.isChecked);
        Do("click SelectSubCardWnd/OkBtn", "wait 1");
        // The server's new team is a Recruit, the Archer and the Rider, still led by the Archer
        // (1004).
        Assert.Equal(new[] { 1001, 1004, 1006 }, ServerPlayer().Team.Select(c => c.Id).OrderBy(id => id));
        Assert.Equal(1004, ServerPlayer().LeaderCard.Id);
        Assert.Equal("55/60", Text("MainPageWnd/Wnd0/Leadership"));
        // The client's sandbox holds three slots, one for each team member.
        Assert.Equal(3, Main().m_SandboxInfo.slots.Count);
    }

    [Fact]
    public void J6_TheLeaderIsChosenFromTheBag()
    {
        CreateCharacter("Card1", "Liubei");
        Give(1006);
        Do("click Team/Slot0", "wait 1");
        ClickRow(0); // the leader again: nothing changes
        Do("wait 1");
        // Picking the leader closes the bag.
        Assert.Null(GameObject.Find("CardBagUI(Clone)"));
        Assert.Equal(1004, ServerPlayer().LeaderCard.Id);
        Do("click Team/Slot0", "wait 1");
        Assert.Equal("Rider", RowText(3, "Name"));
        ClickRow(3); // a card out of the team takes the leader's place
        Do("wait 1");
        Assert.Null(GameObject.Find("CardBagUI(Clone)"));
        // The Archer leaves the team, and the Rider leads two Recruits.
        Assert.Equal(new[] { 1001, 1001, 1006 }, ServerPlayer().Team.Select(c => c.Id).OrderBy(id => id));
        Assert.Equal(1006, ServerPlayer().LeaderCard.Id);
        // The team's first slot now carries the Rider's head icon, H1006.
        Assert.Equal("H1006", GameObject.Find("Team/Slot0/HeadIcon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void J9_SellsTheChosenSpareCardsForTheirPrice()
    {
        CreateCharacter("Card1", "Liubei");
        Give(1002, 1006);
        // Confirming the sale with nothing chosen shows tip 191.
        Do("click HeroBtn", "wait 1", "click SellBtn", "wait 1", "click SellCardWnd/OkBtn");
        Assert.Equal(Lang(191), Text("TipsUI(Clone)/Desc"));
        long silver = Main().m_silver;
        Do("click SilverLessWnd/ReturnBtn", "click SelectAllBtn");
        Assert.Equal(3, Enumerable.Range(0, 5).Count(i => RowText(i, "Tips") == "[ff0000]" + Lang(60))); // the team's cards are not for sale
        // Each level-1 card sells for its base price plus one price factor; the two are summed
        // here for the Spearman and the Rider.
        int price = new[] { 1002, 1006 }.Sum(id => Data(id).m_BasePrice + Data(id).m_PriceFactor);
        Assert.Equal("2", Text("SellCardWnd/Num"));
        Assert.Equal(price.ToString(), Text("SellCardWnd/Price"));
        Do("click SellCardWnd/OkBtn", "wait 1");
        // Tip 168 quotes the count and the price.
        Assert.Equal(Globals.Instance.LangManager.GetStringWithArgs(168, "2", price.ToString()), Text("TipsUI(Clone)/Desc"));
        // The client's silver rises by the price and matches the server's.
        Assert.Equal(silver + price, Main().m_silver);
        Assert.Equal(Main().m_silver, ServerPlayer().Silver);
        // The server, the bag and the price label all reflect the sale: 3 cards, 3 rows, price
        // back to 0.
        Assert.Equal(3, ServerPlayer().Cards.Count);
        Assert.Equal(3, Rows().Count);
        Assert.Equal("0", Text("SellCardWnd/Price"));
    }

    [Fact]
    public void J10_BreaksSpareCardsIntoShards()
    {
        CreateCharacter("Card0", "Sunce"); // the Spearman and Recruits: their transforms need no items, so they are not listed
        Give(1004);                         // an Archer: 3 stars, 3 Shard III (item 1002)
        Do("click Panel-FuncBtn/Wnd/ItemBtn", "wait 1", "click ItemUI(Clone)/ExplodeBtn", "wait 1", "click ExplodeCardWnd/OkBtn");
        Assert.Equal(Lang(220), Text("TipsUI(Clone)/Desc"));
        Do("click SilverLessWnd/ReturnBtn");
        // Only the Archer is offered for breaking.
        Assert.Single(Rows());
        ClickRow(0);
        // Choosing the Archer shows its 3 shards in the Item3 slot.
        Assert.Equal("3", Text("ExplodeCardWnd/Item3"));
        Do("click ExplodeCardWnd/OkBtn", "wait 1");
        // Item 1002 counts 3 on both sides, and the Archer is gone from the server.
        Assert.Equal(3, Main().GetItemNum(1002));
        Assert.Equal(3, ServerPlayer().ItemNum(1002));
        Assert.DoesNotContain(ServerPlayer().Cards, c => c.Id == 1004);
        // nothing left to break up: an empty first page (no blank row from page -1)
        Assert.Empty(Rows());
        Assert.Equal("1/1", Text(Bag + "Page"));
        Assert.Equal("0", Text("ExplodeCardWnd/Item3"));
    }

    [Fact]
    public void J12_GalleryShowsEveryCollectableCard()
    {
        CreateCharacter("Card2", "Dongzhuo");
        Do("click IconCollectionBtn", "wait 1");
        List<CardData> all = Globals.Instance.CardManager.m_CardData1;
        // Every card in m_CardData1 counts as collected, which gives 100%.
        Assert.Equal(all.Count + "/" + all.Count + "(100%)", Text("AllCardHeadUI(Clone)/Wnd/Total"));
        Assert.Equal("1/1", Text("AllCardHeadUI(Clone)/Wnd/Page"));
        // The whole gallery fits on one page, one child for each card.
        Assert.Equal(all.Count, GameObject.Find("AllCardHeadUI(Clone)/Wnd/Drag/List").transform.childCount);
        // The gallery entry for all[2] is named "3" followed by its icon name.
        Do("click 3" + all[2].m_CardIcon, "wait 0.5");
        Assert.Equal(all[2].m_CardName, Text(Card + "Name"));
        Assert.Equal("1/" + all[2].m_MaxLevel, Text(Card + "Level"));
        Do("click CloseBtn", "click AllCardHeadUI(Clone)/Wnd/ReturnBtn", "wait 1");
        Assert.Null(GameObject.Find("AllCardHeadUI(Clone)"));
        Assert.NotNull(GameObject.Find("UI-MainPage(Clone)"));
    }
}
