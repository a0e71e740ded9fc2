/*
 * Plays out the two tutorial battles on the client and returns them as BattleResultProto records.
 * Set loads the card table into m_Cards and a sorted pool of base cards, then picks the leader,
 * the plainest card and the strongest card. It calls Fight twice. Fight lists the Fighter values
 * made by New as fighter entries, then records each hit as serialized StartSkill and HitEffect
 * messages built by Message. Fight lowers hp on the Fighter objects it is given, so each battle
 * gets new objects from Team and New.
 */
using System;
using System.Collections.Generic;
using System.IO;
using myth;
using ProjectM;
using UnityEngine;

// The new-player guide's two tutorial battles, fought here without the server and replayed by BattleManager.
// The team is the one the server gives a new character for the chosen role (id: a card id, or else the id-th base card,
// plus two of the plainest cards); first against two of the plainest cards, then against the strongest card as a boss.
// Built as the server's battles are: fighters in slots 0-5 (own side) and 6-11 (enemy side), rounds of actions of
// StartSkill/HitEffect messages until one side is down or 30 rounds have passed; winner 0 = own side.
public class TutorialBattleResult
{
    /// <summary>
    /// When this round limit is reached, the own side loses, even if both sides still have fighters
    /// alive.
    /// </summary>
    const int MaxRounds = 30;

    /// <summary>
    /// This is mutable state for one battle. The slot is also the actor id written into every
    /// message, and hp only goes down while Fight runs.
    /// </summary>
    class Fighter
    {
        public int slot, cardId, skillId;
        public long attack, maxHp, hp;
        public bool boss;
    }

    /// <summary>
    /// This one serializer is reused for every message body in both battles.
    /// </summary>
    private MySerializer m_Serializer = new MySerializer();
    /// <summary>
    /// Every card row, keyed by id. A later row with the same id replaces the earlier one.
    /// </summary>
    private Dictionary<int, m_client.CardDataConfig> m_Cards = new Dictionary<int, m_client.CardDataConfig>();

    public List<BattleResultProto> Set(int id)
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "CardDataConfig.protodata");
        ProtoData<m_client.CardDataConfig> table = new ProtoData<m_client.CardDataConfig>(data.bytes);
        List<m_client.CardDataConfig> pool = new List<m_client.CardDataConfig>();
        for (int i = 0; i < table.Count; i++)
        {
            m_Cards[table[i].id] = table[i];
            // Base cards are ids below 100000 with zhuanVal 0. Set reads pool[0] without a check,
            // so the table needs at least one such row.
            if (table[i].id < 100000 && table[i].zhuanVal == 0)
                pool.Add(table[i]);
        }
        // Sorting by id keeps "the id-th base card" the same whatever order the table rows come
        // in.
        pool.Sort((a, b) => a.id.CompareTo(b.id));

        // For an id that is not a base card: with 5 pool cards, id 7 gives ((6 % 5) + 5) % 5 = 1,
        // which is pool[1]. Id 0 gives ((-1 % 5) + 5) % 5 = 4, the last card. The double modulo
        // keeps zero and negative ids in range.
        int leader = m_Cards.ContainsKey(id) && id < 100000 ? id : pool[((id - 1) % pool.Count + pool.Count) % pool.Count].id;
        m_client.CardDataConfig plain = pool[0], strongest = pool[0];
        // The comparisons are strict, so on a star tie the lower-id card, which comes first in the
        // sorted pool, is kept.
        foreach (m_client.CardDataConfig c in pool)
        {
            if (c.starLvl < plain.starLvl)
                plain = c;
            if (c.starLvl > strongest.starLvl)
                strongest = c;
        }

        List<BattleResultProto> battles = new List<BattleResultProto>();
        battles.Add(Fight(Team(leader, plain.id), new List<Fighter> { New(6, plain.id, 1, false), New(7, plain.id, 1, false) }));
        // The boss stands alone in slot 7 at level 20. Enemy slot 6 stays empty.
        battles.Add(Fight(Team(leader, plain.id), new List<Fighter> { New(7, strongest.id, 20, true) }));
        return battles;
    }

    List<Fighter> Team(int leader, int plain)
    {
        return new List<Fighter> { New(0, leader, 1, false), New(1, plain, 1, false), New(2, plain, 1, false) };
    }

    Fighter New(int slot, int cardId, int level, bool boss)
    {
        m_client.CardDataConfig c = m_Cards[cardId];
        Fighter f = new Fighter { slot = slot, cardId = cardId, skillId = c.mainSkillID, boss = boss };
        f.attack = c.baseattack + level * c.attackfactor;
        // Hp is at least 1, so every fighter starts alive even when its life stats add up to zero
        // or less.
        f.maxHp = f.hp = Math.Max(1, c.baselife + level * c.lifefactor);
        return f;
    }

    BattleResultProto Fight(List<Fighter> own, List<Fighter> enemy)
    {
        BattleResultProto result = new BattleResultProto();
        List<Fighter> all = new List<Fighter>(own);
        all.AddRange(enemy);
        // Turn order goes by position and then by side. Slots run 0, 6, 1, 7, 2, 8, and so on, so
        // the two sides take turns.
        all.Sort((a, b) => a.slot % 6 != b.slot % 6 ? (a.slot % 6).CompareTo(b.slot % 6) : a.slot.CompareTo(b.slot));
        foreach (Fighter f in all)
        {
            result.fighters.Add(new FighterProto { id = f.slot, cardId = f.cardId, maxHp = f.maxHp, hp = f.hp, isBoss = f.boss });
        }

        // Both sides are checked only before each round. A fighter killed during a round skips its
        // later turn through the hp test below.
        for (int round = 1; round <= MaxRounds && Alive(own) && Alive(enemy); round++)
        {
            BattleRoundProto roundProto = new BattleRoundProto { round = round };
            foreach (Fighter f in all)
            {
                // The target is the lowest-slot living opponent, so all hits land on one fighter
                // until it falls.
                Fighter target = FirstAlive(own.Contains(f) ? enemy : own);
                if (f.hp <= 0 || target == null)
                    continue;
                // Damage is at least 1, so a fight with zero attack still ends within MaxRounds.
                long damage = Math.Max(1, f.attack);
                target.hp = Math.Max(0, target.hp - damage);
                BattleActionProto action = new BattleActionProto();
                action.battleMessages.Add(Message(BattleMessageType.StartSkill, new StartSkillProto { actorId = f.slot, skillId = f.skillId }));
                action.battleMessages.Add(Message(BattleMessageType.HitEffect, new BeEffectProto
                {
                    actorId = target.slot, casterId = f.slot, type = 0, changeHp = damage, curHp = target.hp, skillId = f.skillId,
                }));
                roundProto.battleActions.Add(action);
            }
            result.battleRounds.Add(roundProto);
        }
        // Own side wins (0) only if no enemy is alive and fewer than MaxRounds rounds were
        // recorded. Any other result gives 1.
        result.winner = !Alive(enemy) && result.battleRounds.Count < MaxRounds ? 0 : 1;
        return result;
    }

    static bool Alive(List<Fighter> side)
    {
        return FirstAlive(side) != null;
    }

    /// <summary>
    /// This picks by lowest slot rather than list order, which Team and Set happen to match.
    /// </summary>
    static Fighter FirstAlive(List<Fighter> side)
    {
        Fighter first = null;
        foreach (Fighter f in side)
        {
            if (f.hp > 0 && (first == null || f.slot < first.slot))
                first = f;
        }
        return first;
    }

    BattleMessageProto Message(BattleMessageType type, ProtoBuf.IExtensible body)
    {
        // The body is serialized on its own. The message carries the type as an int beside those
        // bytes.
        MemoryStream stream = new MemoryStream();
        m_Serializer.Serialize(stream, body);
        return new BattleMessageProto { type = (int)type, data = stream.ToArray() };
    }
}
