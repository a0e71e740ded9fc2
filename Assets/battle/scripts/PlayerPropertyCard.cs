// The game's own PlayerPropertyCard (missing from the first commit): the main player's cards, and the orders the card lists are sorted in.
using System.Collections.Generic;
using UnityEngine;
using myth;

public class CardInfo
{
    public int instId;
    public int id;
    public int level;
    public int exp;
}

public class PlayerPropertyCard : MonoBehaviour
{
    public Dictionary<int, CardInfo> m_CardList = new Dictionary<int, CardInfo>(); // instId -> card
    public int m_CardBagID = -1;   // the card pack last drawn (DrawCardUI), for "draw again"
    public int m_CardType = -1;

    public void InitData(CardsProto info)
    {
        // A repeated instId in the message keeps the last one.
        m_CardList.Clear();
        foreach (CardProto card in info.cards)
            m_CardList[card.instId] = new CardInfo { instId = card.instId, id = card.id, level = card.level, exp = card.exp };
    }

    public void AddCard(CardProto card)
    {
        // An existing instId is overwritten, so a card sent twice is not doubled.
        m_CardList[card.instId] = new CardInfo { instId = card.instId, id = card.id, level = card.level, exp = card.exp };
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_CardBagUI, 0);
    }

    public void RemoveCard(int instId)
    {
        m_CardList.Remove(instId);
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_CardBagUI, 0);
    }

    public void CardLevelExpChange(CardLevelExperienceProto info)
    {
        CardInfo card = GetCard(info.cardInstId);
        // Unknown instIds are ignored, and no notice is sent.
        if (card == null)
            return;
        card.level = info.level;
        card.exp = info.experience;
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_CardBagUI, 0);
    }

    /// <summary>
    /// Only the kind changes; level and exp stay, and no UI notice is sent.
    /// </summary>
    public void CardTransform(int instId, int cardId)
    {
        CardInfo card = GetCard(instId);
        if (card != null)
            card.id = cardId;
    }

    public CardInfo GetCard(int instId)
    {
        CardInfo card;
        return m_CardList.TryGetValue(instId, out card) ? card : null;
    }

    // How many cards of this kind are owned; instId: one of them other than exceptInstId, a free one (not in the team or a building) if any.
    public int GetCardNum(int cardId, int exceptInstId, out int instId)
    {
        PlayerPropertyMain mainPro = GetComponent<PlayerPropertyMain>();
        PlayerPropertyBeachHead beachHeadPro = GetComponent<PlayerPropertyBeachHead>();
        int num = 0;
        instId = 0;
        foreach (CardInfo card in m_CardList.Values)
        {
            if (card.id != cardId)
                continue;
            num++;
            // The first match is taken at once; a later one replaces it only if it is free, so a
            // free card wins when there is one. instId 0 means none yet, and stays 0 when every
            // card of the kind is exceptInstId.
            if (card.instId != exceptInstId && (instId == 0 || !mainPro.HasCard(card.instId) && !beachHeadPro.HasCardInBuild(card.instId)))
                instId = card.instId;
        }
        return num;
    }
}

// Card list orders. Ascending "value" where the callers reverse the list to show the best first.
public abstract class CompareCard : IComparer<CardInfo>
{
    protected abstract long Value(CardInfo card, CardData data);

    public int Compare(CardInfo a, CardInfo b)
    {
        int r = Value(a, Globals.Instance.CardManager.GetCardData(a.id)).CompareTo(Value(b, Globals.Instance.CardManager.GetCardData(b.id)));
        // Ties fall back to instId so the order is total and the same on every sort.
        return r != 0 ? r : a.instId.CompareTo(b.instId);
    }
}

// Cards to sacrifice (feed, sell, explode): feed cards first, then the lowest star and level.
public class CompareCardByScariface : CompareCard
{
    /// <summary>
    /// Example: a 3-star card at level 20 gives 3020; ids above 100000 give 0 and so come first.
    /// </summary>
    protected override long Value(CardInfo c, CardData d) { return c.id > 100000 ? 0 : d.m_StarLevel * 1000L + c.level; }
}

// The card bag: by star, transform level and level.
public class CompareCardByJiangxin : CompareCard
{
    /// <summary>
    /// Example: star 4, transform 2, level 35 gives (400 + 2) * 1000 + 35 = 402035. Level must stay
    /// below 1000 and transform below 100 to keep the fields apart.
    /// </summary>
    protected override long Value(CardInfo c, CardData d) { return (d.m_StarLevel * 100L + d.m_ZhuanVal) * 1000 + c.level; }
}

// Cards to level up: by star, level and experience.
public class CompareByLevelup : CompareCard
{
    /// <summary>
    /// Experience must stay below 1000000 or it spills into the level part.
    /// </summary>
    protected override long Value(CardInfo c, CardData d) { return (d.m_StarLevel * 1000L + c.level) * 1000000 + c.exp; }
}

// Cards to transform: those at their maximum level, then by transform level, star and level.
public class CompareByTransform : CompareCard
{
    /// <summary>
    /// Example: at max level, transform 1, star 5, level 60 gives (100 + 10 + 5) * 1000 + 60 =
    /// 115060. Transform and star each assume one digit.
    /// </summary>
    protected override long Value(CardInfo c, CardData d) { return ((c.level >= d.m_MaxLevel ? 1L : 0L) * 100 + d.m_ZhuanVal * 10 + d.m_StarLevel) * 1000 + c.level; }
}

// Beach-head buildings: the best card for the building first (what BeachHeadBuildUI and BeachHeadMainUI count).
public class CompareBySta : CompareCard
{
    /// <summary>
    /// Negated so the ascending sort puts the highest level * stat * leadership first; the product
    /// is taken in long.
    /// </summary>
    protected override long Value(CardInfo c, CardData d) { return -(long)c.level * d.m_Ti * d.m_LeaderShip; }
}

public class CompareByStr : CompareCard
{
    protected override long Value(CardInfo c, CardData d) { return -(long)c.level * d.m_Wu * d.m_LeaderShip; }
}

public class CompareByInt : CompareCard
{
    protected override long Value(CardInfo c, CardData d) { return -(long)c.level * d.m_Int * d.m_LeaderShip; }
}

public class CompareByLevelAndLeaderpoint : CompareCard
{
    protected override long Value(CardInfo c, CardData d) { return -(long)c.level * d.m_LeaderShip; }
}
