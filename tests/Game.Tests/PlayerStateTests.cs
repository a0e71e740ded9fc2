/*
 * Feeds the client's NetReceiver the messages the server would send and checks the main player's
 * state. Watcher is an observer that counts its refreshes, and the second case uses it to show
 * that card changes reach the card bag screen once per change, during frames. The constructor
 * loads the first scene with a reset engine state and keeps the main player, and Dispose resets
 * again.
 */
using System;
using myth;
using ProjectM;
using UnityEngine;
using Xunit;

// The main player's state as NetReceiver writes it, and the observer chain the screens refresh through.
[Collection("Client")]
public class PlayerStateTests : IDisposable
{
    private readonly UnityEngine.Player player = new UnityEngine.Player();
    private readonly Actor actor;

    /// <summary>
    /// A counting observer: its type decides which refreshes it receives.
    /// </summary>
    private class Watcher : IObserver
    {
        public ObserverType type;
        public int refreshed;

        /// <summary>
        /// Hides object.GetType with the observer's own method of the same name.
        /// </summary>
        public new ObserverType GetType() { return type; }

        public void Refresh(PMProtocol.IObservable obs, int id) { refreshed++; }
    }

    public PlayerStateTests()
    {
        UnityEngine.Player.Reset();
        FirstScene.Load();
        actor = Globals.Instance.PlayerManager.GetMainPlayer();
    }

    public void Dispose()
    {
        UnityEngine.Player.Reset();
    }

    [Fact]
    public void EnterGameFillsThePlayer()
    {
        EnterGameCharProto info = new EnterGameCharProto
        {
            cid = 7, name = "Guan", gold1 = 5, gold2 = 100, silver = 10000, energy = 52, lv = 3, exp = 40,
            cards = new CardsProto(), items = new ItemsProto(), vip = new VipProto { level = 1, exp = 10 },
            stages = new StagesProto { currentNormalStageID = 2, currentBigStageID = 1 },
            sandbox = new SandboxProto { leader = 0, helper = 5, slots = new VariableValuesProto() },
        };
        info.cards.cards.Add(new CardProto { instId = 1, id = 1006, level = 4, exp = 30 });
        info.cards.cards.Add(new CardProto { instId = 2, id = 1001, level = 1 });
        info.cards.cards.Add(new CardProto { instId = 3, id = 1001, level = 1 });
        info.items.items.Add(new ItemProto { id = 2001, num = 2 });
        info.stages.bigStages.Add(new BigStageStatusChangeProto { stageId = 0, leftTimes = 3 });
        info.sandbox.slots.values.Add(new VariableValueProto { id = 0, value = 1 });
        info.sandbox.slots.values.Add(new VariableValueProto { id = 1, value = 2 });

        NetReceiver.Instance.ParseCharDetailInfo(info);

        PlayerPropertyMain pm = actor.m_property.m_mainPro;
        PlayerPropertyCard pc = actor.m_property.m_CardPro;
        Assert.Equal("Guan", pm.m_name);
        Assert.Equal(7, pm.m_id);
        Assert.Equal(10000, pm.m_silver);
        // Gold1 5 plus gold2 100 is 105: CheckGold passes at 105 and fails at 106.
        Assert.True(pm.CheckGold(105, false));
        Assert.False(pm.CheckGold(106, false));
        Assert.Equal(3, pc.m_CardList.Count);
        Assert.Equal(1006, pc.GetCard(1).id);
        Assert.Equal(4, pc.GetCard(1).level);
        Assert.Equal(0, pm.m_SandboxInfo.leader);
        Assert.Equal(5, pm.m_SandboxInfo.friend);
        // The sandbox slots hold instance ids 1 and 2, so card 2 counts as held and card 3 does
        // not.
        Assert.True(pm.HasCard(2));
        Assert.False(pm.HasCard(3));
        int other;
        // 2 matches the two cards of id 1001; with 2 passed in, other comes back as 3.
        Assert.Equal(2, pc.GetCardNum(1001, 2, out other));
        Assert.Equal(3, other);
        Assert.Equal(2, pm.m_StageInfo.currentNormalStageID);
        Assert.Equal(3, pm.GetBigStageLeftTimes(0));
        Assert.Equal(2, pm.GetItemNum(2001));
        Assert.Equal(1, pm.m_VipInfo.level);
    }

    [Fact]
    public void CardChangesRefreshTheirScreenOnceInLateUpdate()
    {
        Watcher bag = new Watcher { type = ObserverType.OT_CardBagUI };
        Watcher mainInfo = new Watcher { type = ObserverType.OT_MainInfo };
        actor.Register(bag);
        actor.Register(mainInfo);
        // One frame runs before any change, so the refreshes counted later come only from the card
        // messages.
        player.RunFrames(1);
        PlayerPropertyCard pc = actor.m_property.m_CardPro;

        NetReceiver.Instance.CardAdd(new CardProto { instId = 9, id = 1002, level = 1 });
        Assert.Equal(1002, pc.GetCard(9).id);
        // The refresh is not immediate; it waits for a frame.
        Assert.Equal(0, bag.refreshed);
        player.RunFrames(2);
        // Two frames give exactly one refresh per change.
        Assert.Equal(1, bag.refreshed);

        NetReceiver.Instance.CardLevelExpChange(new CardLevelExperienceProto { cardInstId = 9, level = 3, experience = 20 });
        player.RunFrames(2);
        Assert.Equal(3, pc.GetCard(9).level);
        Assert.Equal(2, bag.refreshed);

        NetReceiver.Instance.CardRemove(9);
        player.RunFrames(2);
        Assert.Null(pc.GetCard(9));
        Assert.Equal(3, bag.refreshed);
        // Card changes never refresh the main info observer.
        Assert.Equal(0, mainInfo.refreshed);

        actor.Unregister(bag);
        NetReceiver.Instance.CardAdd(new CardProto { instId = 10, id = 1002, level = 1 });
        player.RunFrames(1);
        // Once unregistered, the bag is no longer refreshed.
        Assert.Equal(3, bag.refreshed);
    }
}
