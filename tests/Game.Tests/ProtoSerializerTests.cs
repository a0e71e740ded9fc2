/*
 * Round-trips messages through MySerializer: Save writes an object to bytes and Load reads bytes
 * back as a chosen type. The cases cover nested messages and a bytes field holding another
 * serialized message. They also cover repeated fields, nested messages left null, and fields
 * unknown to the type being read.
 */
using System.IO;
using myth;
using Xunit;

public class ProtoSerializerTests
{
    static byte[] Save(object msg)
    {
        MemoryStream ms = new MemoryStream();
        new MySerializer().Serialize(ms, msg);
        return ms.ToArray();
    }

    static T Load<T>(byte[] bytes)
    {
        return (T)new MySerializer().Deserialize(new MemoryStream(bytes, false), null, typeof(T));
    }

    [Fact]
    public void BattleResultRoundTripsWithNestedSkillMessage()
    {
        BattleResultProto br = new BattleResultProto { winner = 1 };
        br.fighters.Add(new FighterProto { id = 6, cardId = 1001, maxHp = 500, hp = 420, isBoss = true });
        br.changeCards.Add(new ChangeCardProto { slotId = 2, fromCardId = 1001, toCardId = 1002 });
        BattleActionProto action = new BattleActionProto();
        action.battleMessages.Add(new BattleMessageProto { type = 1, data = Save(new StartSkillProto { actorId = 3, skillId = 77 }) });
        BattleRoundProto round = new BattleRoundProto { round = 1 };
        round.battleActions.Add(action);
        br.battleRounds.Add(round);

        HegemonyBattleResultProto back = Load<HegemonyBattleResultProto>(Save(new HegemonyBattleResultProto
            { battleResult = br, silver = 30, rankExp = 5, box = new HegemonyBattleBoxProto { cardId = 9, cardLevel = 2, isBig = true } }));

        Assert.Equal(30, back.silver);
        Assert.True(back.box.isBig);
        BattleResultProto r = back.battleResult;
        Assert.Equal(1, r.winner);
        Assert.Equal(420, r.fighters[0].hp);
        Assert.True(r.fighters[0].isBoss);
        Assert.Equal(1002, r.changeCards[0].toCardId);
        BattleMessageProto m = r.battleRounds[0].battleActions[0].battleMessages[0];
        Assert.Equal(1, m.type);
        StartSkillProto skill = Load<StartSkillProto>(m.data);
        Assert.Equal(3, skill.actorId);
        Assert.Equal(77, skill.skillId);
    }

    [Fact]
    public void RepeatedFieldsKeepOrderAndCount()
    {
        EnterGameCharProto ch = new EnterGameCharProto { cid = 5, name = "hero", cards = new CardsProto(), training = new IntValuesProto() };
        // The duplicate 10 checks that repeated fields keep every entry, not just distinct ones.
        int[] ids = { 30, 10, 20, 10 };
        foreach (int id in ids)
        {
            ch.cards.cards.Add(new CardProto { instId = id * 100, id = id, level = 1 });
            ch.training.values.Add(id);
        }

        // Wrapped in EnterGameRetProto so the message is read back as a nested field.
        EnterGameCharProto back = Load<EnterGameRetProto>(Save(new EnterGameRetProto { result = 0, enterGameChar = ch })).enterGameChar;

        Assert.Equal(ids.Length, back.cards.cards.Count);
        for (int i = 0; i < ids.Length; i++)
        {
            Assert.Equal(ids[i], back.cards.cards[i].id);
            Assert.Equal(ids[i] * 100, back.cards.cards[i].instId);
        }
        Assert.Equal(ids, back.training.values.ToArray());
    }

    [Fact]
    public void OptionalNestedMessageLeftNullStaysNull()
    {
        EnterGameRetProto ret = Load<EnterGameRetProto>(Save(new EnterGameRetProto { result = 2, errmsg = "no char" }));
        Assert.Equal(2, ret.result);
        // An unset nested message reads back as null, not as an empty object.
        Assert.Null(ret.enterGameChar);

        EnterGameCharProto ch = Load<EnterGameCharProto>(Save(new EnterGameCharProto { cid = 1, name = "a", vip = new VipProto { level = 3 } }));
        Assert.Equal(3, ch.vip.level);
        Assert.Null(ch.stageState);
        Assert.Null(ch.cards);
        Assert.Null(ch.contSign);
    }

    [Fact]
    public void UnknownFieldsSurviveAsExtensionData()
    {
        // BeEffectProto shares tags 1 and 2 with StartSkillProto; its tags 3..8 are unknown to StartSkillProto.
        BeEffectProto full = new BeEffectProto { actorId = 7, casterId = 8, type = 2, changeHp = -120, curHp = 380, skillId = 44, hitPoint = 3,
            reward = new RewardItemProto { type = 1, id = 501, num = 2 } };

        StartSkillProto narrow = Load<StartSkillProto>(Save(full));
        Assert.Equal(7, narrow.actorId);
        // Tag 2 is BeEffectProto's casterId, so 8 lands in skillId.
        Assert.Equal(8, narrow.skillId);

        // Tags 3 to 8, kept by narrow as unknown fields, come back out when it is saved again.
        BeEffectProto back = Load<BeEffectProto>(Save(narrow));
        Assert.Equal(2, back.type);
        Assert.Equal(-120, back.changeHp);
        Assert.Equal(380, back.curHp);
        Assert.Equal(44, back.skillId);
        Assert.Equal(3, back.hitPoint);
        Assert.Equal(501, back.reward.id);
        // The bytes are identical to the original.
        Assert.Equal(Save(full), Save(back));
    }
}
