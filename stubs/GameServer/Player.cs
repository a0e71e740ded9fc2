// Stand-in for the game's servers: the config tables the server reads and the state it keeps per account (in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using m_client;
using myth;

namespace GameServer
{
    // The game's config tables, read from the same Resources/ClientProto/*.protodata files as the client.
    public static class Config
    {
        public static List<CardDataConfig> Cards = Load<CardDataConfig>();
        public static List<CardbagConfig> Bags = Load<CardbagConfig>();
        public static List<CardExpConfig> CardExp = Load<CardExpConfig>();
        public static List<loginGiftConfig> LoginGifts = Load<loginGiftConfig>();
        public static List<vipGiftConfig> VipGifts = Load<vipGiftConfig>();
        public static List<adduploginGiftConfig> AccuGifts = Load<adduploginGiftConfig>();
        public static List<StageDataConfig> Stages = Load<StageDataConfig>();
        public static List<hardStageConfig> HardStages = Load<hardStageConfig>();
        public static List<actStageConfig> ActStages = Load<actStageConfig>();
        public static List<QuestDataConfig> Quests = Load<QuestDataConfig>();
        public static List<armsConfig> Arms = Load<armsConfig>();
        public static List<tpcostsConfig> EnergyCosts = Load<tpcostsConfig>();
        public static List<pvpcostsConfig> PvpCosts = Load<pvpcostsConfig>();
        public static List<othersConfig> Others = Load<othersConfig>();
        public static List<LevelConfig> Levels = Load<LevelConfig>();
        public static List<ItemConfig> Items = Load<ItemConfig>();
        public static List<PvpConfig> Ranks = Load<PvpConfig>();

        // A PVP rank's row (PvpConfig, position = rank - 1), the top one past the table.
        public static PvpConfig Rank(int rank) => Ranks[Math.Clamp(rank, 1, Ranks.Count) - 1];

        public static CardDataConfig Card(int id) => Cards.FirstOrDefault(c => c.id == id);

        // Cards that can be drawn, dropped or chosen: not feed cards (id > 100000), not transformed forms.
        public static List<CardDataConfig> BaseCards => Cards.Where(c => c.id < 100000 && c.zhuanVal == 0).OrderBy(c => c.id).ToList();

        // "H1006" -> 1006: a stage's icon names the card that leads it.
        public static int IconCard(string icon)
        {
            int id;
            return icon != null && icon.StartsWith("H") && int.TryParse(icon.Substring(1), out id) && Card(id) != null ? id : BaseCards[0].id;
        }

        public static string ResourcesDir()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
                        return Path.Combine(d.FullName, "Assets", "Resources", "ClientProto");
                }
            }
            throw new DirectoryNotFoundException("no Game.sln above " + AppContext.BaseDirectory);
        }

        static List<T> Load<T>()
        {
            ProtoData<T> data = new ProtoData<T>(File.ReadAllBytes(Path.Combine(ResourcesDir(), typeof(T).Name + ".protodata")));
            List<T> rows = new List<T>();
            for (int i = 0; i < data.Count; i++)
                rows.Add(data[i]);
            return rows;
        }
    }

    public class Account
    {
        public string UserId, UserName, Password, DeviceId;
        public Player Player;
    }

    public class Card
    {
        public int InstId, Id, Level = 1, Exp;

        public CardDataConfig Data => Config.Card(Id);

        public int Attack => Data.baseattack + Level * Data.attackfactor;

        public int Life => Data.baselife + Level * Data.lifefactor;

        // What the client shows as a card's price (ItemSellCardInfo) and counts in the revive cost.
        public int Price => Data.basePrice + Level * Data.priceFactor;

        public CardProto ToProto() => new CardProto { instId = InstId, id = Id, level = Level, exp = Exp };
    }

    public class Mail
    {
        public long Id;
        public string Title, Text;
        public RewardProto Reward;
        public int Status; // 0 unread, 1 read, 2 reward taken
    }

    public class Cape
    {
        public Player Who;
        public long Start, Free;
        public int Production; // silver an hour
    }

    // One stage being played: its wave, enemies and the box of rewards so far.
    public class StageRun
    {
        public int StageId, StageType, ActivityId, ActItem, BattleId, NeedEnergy, BossCard;
        public bool NeedRevive;
        public Player Helper;
        public List<StageBattleEnemyProto> Enemies = new List<StageBattleEnemyProto>();
        public RewardProto Box = new RewardProto();
    }

    public class Player
    {
        public int Id;
        public string Name;
        public Session Session;
        public int Gold1, Gold2, Energy, Token = 3, Level = 1, Exp, RankLv = 1, RankExp, MaxPower, GuideStep;
        public long Silver, EnergyTime;
        public List<Card> Cards = new List<Card>();
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public int NextInstId = 1;
        public Dictionary<int, int> Slots = new Dictionary<int, int>(); // team slot 0..5 -> card instId
        public int Leader, HelperSlot = 5;
        public int NormalStage, BigStage, BigDay;
        public Dictionary<int, int> BigLeft = new Dictionary<int, int>();
        public StageRun Stage;
        public Dictionary<int, bool> Quests = new Dictionary<int, bool>();
        public int ConsNum, ConsFlag, CumNum, CumReward, LastLoginDay = -1;
        public int VipGift, BuyEnergyCount, BuyEnergyDay, RefreshCount, RefreshDay, PayDay;
        public List<int> TargetIds = new List<int>(), TargetStatus = new List<int>();
        public List<int> Training = new List<int>(), Mine = new List<int>(), Barrack = new List<int>(), Ordnance = new List<int>(), Council = new List<int>();
        public long MineStart;
        public Player King;
        public List<Cape> Capes = new List<Cape>();
        public HashSet<int> Concerns = new HashSet<int>();
        public List<NoteProto> Notes = new List<NoteProto>();
        public List<Mail> Mails = new List<Mail>();
        public Dictionary<int, long> HelperCooldown = new Dictionary<int, long>();
        public Dictionary<int, int> ActTries = new Dictionary<int, int>();
        public int ActDay;
        public HashSet<string> ActCleared = new HashSet<string>(), ActGotten = new HashSet<string>();

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // The day number the client uses (PVPUI: hours + 8, over 24).
        public static int Today => (int)(Now / 1000d / 3600d + 8d) / 24;

        // The player level table (LevelConfig, position = level - 1, as the client's LevelManager); the top level has no next.
        public static int NeedExp(int level) => level >= 1 && level < Config.Levels.Count ? Config.Levels[level - 1].needExp : int.MaxValue;

        public static int MaxEnergy(int level) => Config.Levels[Math.Clamp(level, 1, Config.Levels.Count) - 1].maxEnergy;

        public Card GetCard(int instId) => Cards.FirstOrDefault(c => c.InstId == instId);

        public Card AddCard(int id, int level)
        {
            Card card = new Card { InstId = NextInstId++, Id = id, Level = Math.Min(Math.Max(level, 1), Config.Card(id).maxLvl) };
            Cards.Add(card);
            return card;
        }

        public List<Card> Team => Slots.OrderBy(s => s.Key).Select(s => GetCard(s.Value)).Where(c => c != null).ToList();

        public Card LeaderCard
        {
            get
            {
                int instId;
                return Slots.TryGetValue(Leader, out instId) && GetCard(instId) != null ? GetCard(instId) : Team.FirstOrDefault();
            }
        }

        public int Power => Team.Sum(c => c.Attack + c.Life);

        public int Gold => Gold1 + Gold2;

        public bool InBuilding(int instId) => Training.Contains(instId) || Mine.Contains(instId) || Barrack.Contains(instId) || Ordnance.Contains(instId) || Council.Contains(instId);

        public int ItemNum(int id)
        {
            int n;
            return Items.TryGetValue(id, out n) ? n : 0;
        }

        // Energy comes back one point every 3 minutes up to the level's maximum.
        public void TickEnergy()
        {
            long now = Now;
            int max = MaxEnergy(Level);
            if (Energy >= max) { EnergyTime = now; return; }
            int gained = (int)((now - EnergyTime) / 180000);
            if (gained > 0)
            {
                Energy = Math.Min(max, Energy + gained);
                EnergyTime += gained * 180000L;
            }
        }

        // Silver an hour, as BeachHeadMineUI shows it: 3 a player level and each mine card's leadership times its level; full after 8 hours.
        public int MineRate => 3 * Level + Mine.Select(GetCard).Where(c => c != null).Sum(c => c.Data.leadership * c.Level);

        public int MineIncome => (int)(Math.Min(Now - MineStart, 8 * 3600000L) * MineRate / 3600000);

        // The slots a building has at the player's level (LevelConfig).
        public int BuildingSlots(Func<LevelConfig, int> slots) => slots(Config.Levels[Math.Clamp(Level, 1, Config.Levels.Count) - 1]);

        public void Send(int type, ProtoBuf.IExtensible data)
        {
            if (Session != null)
                Session.Send(type, data);
        }

        public void Send(ProjectM.MessageType type, ProtoBuf.IExtensible data = null)
        {
            Send((int)type, data);
        }

        public BriefPlayerProto Brief(Player viewer)
        {
            Card leader = LeaderCard;
            return new BriefPlayerProto
            {
                id = Id, name = Name, level = Level, leaderCardId = leader != null ? leader.Id : 0, leaderCardLevel = leader != null ? leader.Level : 0,
                isFriend = viewer != null && viewer.Concerns.Contains(Id) && Concerns.Contains(viewer.Id),
            };
        }

        public TargetSandboxProto TargetSandbox()
        {
            TargetSandboxProto sandbox = new TargetSandboxProto { leader = Leader };
            foreach (KeyValuePair<int, int> slot in Slots.OrderBy(s => s.Key))
            {
                Card c = GetCard(slot.Value);
                if (c != null)
                {
                    sandbox.slots.Add(new TargetSandboxSlotProto { slotId = slot.Key, cardId = c.Id, cardlevel = c.Level });
                }
            }
            return sandbox;
        }

        public OccupyItemProto OccupyItem(Cape cape)
        {
            Card leader = cape.Who.LeaderCard;
            return new OccupyItemProto
            {
                id = cape.Who.Id, name = cape.Who.Name, level = cape.Who.Level, rank = cape.Who.RankLv, leaderCardId = leader != null ? leader.Id : 0,
                leaderCardLevel = leader != null ? leader.Level : 0, production = cape.Production, startTime = cape.Start, freeTime = cape.Free,
            };
        }

        public SandboxProto SandboxProto()
        {
            SandboxProto proto = new SandboxProto { leader = Leader, helper = HelperSlot, slots = new VariableValuesProto() };
            foreach (KeyValuePair<int, int> slot in Slots.OrderBy(s => s.Key))
            {
                proto.slots.values.Add(new VariableValueProto { id = slot.Key, value = slot.Value });
            }
            return proto;
        }

        public ContSignProto ContSign() => new ContSignProto { cumulativeNum = CumNum, cumulativeRewardNum = CumReward, consecutiveNum = ConsNum, consecutiveReceiveFlag = ConsFlag };

        public QuestsProto QuestsProto()
        {
            QuestsProto proto = new QuestsProto();
            foreach (KeyValuePair<int, bool> q in Quests)
            {
                proto.quests.Add(new QuestProto { questId = q.Key, finished = q.Value });
            }
            return proto;
        }

        public StagesProto StagesProto()
        {
            StagesProto proto = new StagesProto { currentNormalStageID = NormalStage, currentBigStageID = BigStage };
            foreach (hardStageConfig s in Config.HardStages)
            {
                proto.bigStages.Add(new BigStageStatusChangeProto { stageId = s.StageID, leftTimes = BigLeftTimes(s.StageID) });
            }
            return proto;
        }

        // Elite stages can be played twice a day (ItemBattle shows the tries left of 2).
        public int BigLeftTimes(int stageId)
        {
            if (BigDay != Today)
            {
                BigDay = Today;
                BigLeft.Clear();
            }
            int left;
            return BigLeft.TryGetValue(stageId, out left) ? left : 2;
        }

        // Boss activity stages can be played 3 times a day.
        public int ActTriesLeft(int item)
        {
            if (ActDay != Today)
            {
                ActDay = Today;
                ActTries.Clear();
            }
            int left;
            return ActTries.TryGetValue(item, out left) ? left : 3;
        }

        public static IntValuesProto Ints(IEnumerable<int> values)
        {
            IntValuesProto proto = new IntValuesProto();
            proto.values.AddRange(values);
            return proto;
        }
    }
}
