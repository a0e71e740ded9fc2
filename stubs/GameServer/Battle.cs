// Stand-in for the game's servers: a short battle of two teams from the cards' attack and life, recorded as the
// rounds, actions and StartSkill/HitEffect messages that BattleManager replays (slots 0-5 own side, 6-11 enemy side).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using m_client;
using myth;
using ProjectM;

namespace GameServer
{
    public class Fighter
    {
        public int Slot, CardId, Skill, Type, Attack;
        public long MaxHp, Hp;
        public bool Boss;
        public RewardItemProto Drop;

        public Fighter(int slot, int cardId, int level, bool boss, double attackFactor)
        {
            CardDataConfig data = Config.Card(cardId);
            Slot = slot;
            CardId = cardId;
            Skill = data.mainSkillID;
            Type = data.cardTypeid;
            Attack = (int)((data.baseattack + level * data.attackfactor) * attackFactor);
            MaxHp = Hp = Math.Max(1, data.baselife + level * data.lifefactor);
            Boss = boss;
        }
    }

    public static class Battle
    {
        const int MaxRounds = 30;
        static readonly MySerializer serializer = new MySerializer();

        // A player's team in slots first..first+5; a helper's leader card takes the helper slot when it is free.
        public static List<Fighter> Team(Player p, int first, Player helper, double attackFactor)
        {
            List<Fighter> side = new List<Fighter>();
            foreach (KeyValuePair<int, int> slot in p.Slots.OrderBy(s => s.Key))
            {
                Card c = p.GetCard(slot.Value);
                if (c != null)
                    side.Add(new Fighter(first + slot.Key, c.Id, c.Level, false, attackFactor));
            }
            Card lead = helper != null ? helper.LeaderCard : null;
            if (lead != null && !p.Slots.ContainsKey(p.HelperSlot))
                side.Add(new Fighter(first + p.HelperSlot, lead.Id, lead.Level, false, attackFactor));
            return side;
        }

        public static List<Fighter> Enemies(List<StageBattleEnemyProto> enemies)
        {
            return enemies.Select(e => new Fighter(e.slotId, e.cardId, e.level, e.isBoss, 1)
            {
                Drop = e.isBoss ? new RewardItemProto { type = 0, id = e.cardId, num = 1 } : null,
            }).ToList();
        }

        // Rounds of blows until one side is down or 30 rounds have passed; winner 0 = own side.
        public static BattleResultProto Fight(List<Fighter> own, List<Fighter> enemy)
        {
            BattleResultProto result = new BattleResultProto();
            foreach (Fighter f in own.Concat(enemy))
            {
                result.fighters.Add(new FighterProto { id = f.Slot, cardId = f.CardId, maxHp = f.MaxHp, hp = f.Hp, isBoss = f.Boss });
            }
            for (int round = 1; round <= MaxRounds && own.Any(f => f.Hp > 0) && enemy.Any(f => f.Hp > 0); round++)
            {
                BattleRoundProto proto = new BattleRoundProto { round = round };
                List<Fighter> order = own.Concat(enemy).OrderBy(f => f.Slot % 6).ThenBy(f => f.Slot).ToList();
                foreach (Fighter f in order)
                {
                    List<Fighter> foes = own.Contains(f) ? enemy : own;
                    Fighter target = foes.Where(t => t.Hp > 0).OrderBy(t => t.Slot).FirstOrDefault();
                    if (f.Hp <= 0 || target == null)
                        continue;
                    long damage = Math.Max(1, (long)(f.Attack * (1 + Restraint(f.Type, target.Type))));
                    target.Hp = Math.Max(0, target.Hp - damage);
                    BattleActionProto action = new BattleActionProto();
                    action.battleMessages.Add(Message(BattleMessageType.StartSkill, new StartSkillProto { actorId = f.Slot, skillId = f.Skill }));
                    action.battleMessages.Add(Message(BattleMessageType.HitEffect, new BeEffectProto
                    {
                        actorId = target.Slot, casterId = f.Slot, type = 0, changeHp = damage, curHp = target.Hp, skillId = f.Skill,
                        reward = target.Hp == 0 ? target.Drop : null,
                    }));
                    proto.battleActions.Add(action);
                }
                result.battleRounds.Add(proto);
            }
            // BattleManager counts a 30th round as a loss, as it does a team still standing.
            result.winner = enemy.All(f => f.Hp <= 0) && result.battleRounds.Count < MaxRounds ? 0 : 1;
            return result;
        }

        // armsConfig: the row of the attacker's troop type, the column of the defender's ("10%", "-10%").
        static double Restraint(int attacker, int defender)
        {
            armsConfig row = Config.Arms.FirstOrDefault(a => a.id == attacker);
            object cell = row == null ? null : typeof(armsConfig).GetProperty("armType" + defender)?.GetValue(row);
            double pct;
            return cell != null && double.TryParse(cell.ToString().TrimEnd('%'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out pct) ? pct / 100 : 0;
        }

        static BattleMessageProto Message(BattleMessageType type, ProtoBuf.IExtensible data)
        {
            MemoryStream body = new MemoryStream();
            serializer.Serialize(body, data);
            return new BattleMessageProto { type = (int)type, data = body.ToArray() };
        }
    }
}
