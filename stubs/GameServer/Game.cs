// Stand-in for the game's servers: every request the client sends, answered with the replies its handlers read,
// computed from the player state and the config tables. Billing is not rebuilt: nothing pays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using m_client;
using myth;
using ProjectM;

namespace GameServer
{
    public class Game
    {
        const int BossActivity = 2, LevelActivity = 3, TokenPrice = 20;
        static readonly int[] LevelGoals = { 5, 10, 20 };
        readonly Server server;
        readonly Random random = new Random();
        public readonly List<Session> Sessions = new List<Session>();
        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Account> logins = new Dictionary<string, Account>();
        readonly Dictionary<string, long> loginExpire = new Dictionary<string, long>();
        readonly List<Player> players = new List<Player>();
        public IEnumerable<Player> Players => players;
        int nextUser = 1001, nextPlayer = 1;
        long nextMail = 1;
        // The new-player guide step a new character starts at (SelectRoleUI readies the tutorial battles for it); 0: none, 1 with --guide.
        public int GuideStart;

        public Game(Server server)
        {
            this.server = server;
            // Two computer-held players from the activity bosses, so the social, PVP and beach-head lists are never empty.
            List<CardDataConfig> pool = Config.BaseCards;
            for (int i = 0; i < Config.ActStages.Count && i < 2; i++)
            {
                Player p = NewPlayer(Config.ActStages[i].StageName, 5 * (i + 1));
                p.RankLv = i + 1;
                int[] ids = { Config.IconCard(Config.ActStages[i].StageIcon), pool[(2 * i) % pool.Count].id, pool[(2 * i + 1) % pool.Count].id };
                for (int k = 0; k < ids.Length; k++)
                    p.Slots[k] = p.AddCard(ids[k], p.Level).InstId;
            }
        }

        // ---------------------------------------------------------------- HTTP (LoginUI, PanelLogin, PanelSignIn)

        public object Http(string path, Dictionary<string, string> form)
        {
            Func<string, string> get = k => form.TryGetValue(k, out string v) ? v : "";
            string self = "http://127.0.0.1:" + server.HttpPort + "/";
            switch (path)
            {
                case "services":
                    if (get("regionid") == "")
                        return new { result = -1 };
                    return new Dictionary<string, object>
                    {
                        ["result"] = 0, ["billingBaseUrl"] = self, ["loginBaseUrl"] = self,
                        ["services"] = new[] { new { id = 1, name = "Server 1", status = "open", stateflag = 1 }, new { id = 2, name = "Server 2", status = "open", stateflag = 0 } },
                    };
                case "login.php":
                {
                    if (get("username") == "" || get("password") == "")
                        return new { status = -1 };
                    Account a = accounts.Find(x => x.UserName == get("username"));
                    return a == null || a.Password != get("password") ? new { status = -2 } : User(a);
                }
                case "fastlogin.php":
                {
                    if (get("deviceid") == "")
                        return new { status = -1 };
                    Account a = accounts.Find(x => x.DeviceId == get("deviceid"));
                    if (a == null)
                    {
                        a = NewAccount(null, null);
                        a.UserName = "guest" + a.UserId;
                        a.DeviceId = get("deviceid");
                    }
                    return User(a);
                }
                case "register.php":
                    if (get("username") == "" || get("password") == "")
                        return new { status = -1 };
                    if (accounts.Any(x => x.UserName == get("username")))
                        return new { status = -2 };
                    return User(NewAccount(get("username"), get("password")));
                case "session/get":
                {
                    // login.php/fastlogin.php give a userid; AnySDK gives "<channel>_<uid>", an account of its own on first use.
                    string passport = get("passport");
                    Account a = accounts.Find(x => x.UserId == passport);
                    if (a == null && passport.Contains('_'))
                    {
                        a = NewAccount(passport, null);
                        a.UserId = passport;
                    }
                    if (a == null)
                        return new { result = -1 };
                    string id = Guid.NewGuid().ToString("N");
                    long expire = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400;
                    logins[id] = a;
                    loginExpire[id] = expire;
                    return new { result = 0, serverip = "127.0.0.1", serverport = server.TcpPort, sessionid = id, expiretime = expire };
                }
            }
            return null;
        }

        Account NewAccount(string name, string password)
        {
            Account a = new Account { UserId = (nextUser++).ToString(), UserName = name, Password = password };
            accounts.Add(a);
            return a;
        }

        static object User(Account a) => new { status = 0, user = new { username = a.UserName, userid = a.UserId } };

        // ---------------------------------------------------------------- TCP

        public void Handle(Session s, ProtoMessage m)
        {
            if (m.Type == (int)MessageType.C2S_LOGIN) { Login(s, m.Data as LoginProto); return; }
            if (m.Type == (int)MessageType.C2S_NEW_CHARACTER) { NewCharacter(s, m.Data as CreateCharProto); return; }
            Player p = s.Player;
            if (p == null) { s.Send(MessageType.S2C_LOGIN_FAIL); return; }
            p.TickEnergy();
            int v = m.Data is IntValueProto iv ? iv.value : 0;
            long lv = m.Data is LongValueProto lp ? lp.value : 0;
            VariableValueProto vv = m.Data as VariableValueProto ?? new VariableValueProto();
            List<int> values = m.Data is IntValuesProto ivs ? ivs.values.Distinct().ToList() : new List<int>();
            switch ((ProtoIndexes)m.Type)
            {
                case ProtoIndexes.C2S_PVE_BATTLE_ENTER:
                {
                    EnterStageProto e = m.Data as EnterStageProto ?? new EnterStageProto();
                    EnterStage(p, e.isBigStage ? 1 : 0, e.stageId, 0, e.helper);
                    break;
                }
                case ProtoIndexes.C2S_NORMAL_ACT_ENTER:
                {
                    EnterActivityStageProto e = m.Data as EnterActivityStageProto ?? new EnterActivityStageProto();
                    if (e.activityId == BossActivity)
                        EnterStage(p, 2, e.itemId, e.activityId, e.helperId);
                    else
                        ActivityItems(p, e.activityId);
                    break;
                }
                case ProtoIndexes.C2S_PVE_BATTLE_START: StageBattle(p); break;
                case ProtoIndexes.C2S_PVE_BATTLE_CONTINUE: StageContinue(p); break;
                case ProtoIndexes.C2S_PVE_BATTLE_CONTINUE_GO: StageRevive(p); break;
                case ProtoIndexes.C2S_PVE_BATTLE_LEAVE:
                    p.Send(MessageType.S2C_LEAVE_STAGE, Leave(p.Stage));
                    p.Stage = null;
                    break;
                case ProtoIndexes.C2S_SANDBOX_CHANGE: Sandbox(p, m.Data as SandboxProto); break;
                case ProtoIndexes.C2S_STRENGTH_DO: Strength(p, m.Data as CardFoodsProto ?? new CardFoodsProto()); break;
                case ProtoIndexes.C2S_TRANSFORM_DO: Transform(p, m.Data as CardFoodsProto ?? new CardFoodsProto()); break;
                case ProtoIndexes.C2S_CARD_SELL: Sell(p, values, false); break;
                case ProtoIndexes.C2S_CARD_EXPLODE: Sell(p, values, true); break;
                case ProtoIndexes.C2S_ITEM_COMPOSE: Compose(p, v); break;
                case ProtoIndexes.C2S_CARD_DRAW_DO: Draw(p, vv.id, (int)vv.value); break;
                case ProtoIndexes.C2S_CARDDRAW_ACTIVITY_LIST:
                    p.Send(MessageType.S2C_CARD_DRAW_ACTIVITIES, new CardDrawActivitiesProto()); // no draw promotions are running
                    break;
                case ProtoIndexes.C2S_BUY_ENERGY: BuyEnergy(p); break;
                case ProtoIndexes.C2S_SIGN_RWA_CONT: SignIn(p, v); break;
                case ProtoIndexes.C2S_VIP_GIFT_RECEIVE: VipGiftReceive(p, v); break;
                case ProtoIndexes.C2S_ACCUMULATE_LOGIN_REWARD: AccumulateReward(p); break;
                case ProtoIndexes.C2S_QUEST_FINISH: QuestSubmit(p, v); break;
                case ProtoIndexes.C2S_NORMAL_ACT_GET: Activities(p); break;
                case ProtoIndexes.C2S_NORMAL_ACT_GET_ITEM: ActivityItems(p, v); break;
                case ProtoIndexes.C2S_NORMAL_ACT_REWARD: ActivityReward(p, vv.id, (int)vv.value); break;
                case ProtoIndexes.C2S_MAIL_GETLIST: p.Send(MessageType.S2C_MAIL_LIST, MailList(p)); break;
                case ProtoIndexes.C2S_MAIL_GETINFO: MailRead(p, lv); break;
                case ProtoIndexes.C2S_MAIL_GETREWARD: MailReward(p, lv); break;
                case ProtoIndexes.C2S_MAIL_REMOVE: MailRemove(p, lv); break;
                case ProtoIndexes.C2S_ADD_CONCERN: AddConcern(p, v); break;
                case ProtoIndexes.C2S_REMOVE_CONCERN: RemoveConcern(p, v); break;
                case ProtoIndexes.C2S_SEND_NOTE: SendNote(p, v); break;
                case ProtoIndexes.C2S_OTHER_PLAYER_INFO:
                {
                    Player q = Find(v);
                    Card c = q != null ? q.LeaderCard : null;
                    p.Send(MessageType.S2C_FRIEND_LEADER_CHANGE, new FriendLeaderCardChangeProto { friendId = v, leaderCardId = c != null ? c.Id : 0, leaderCardLevel = c != null ? c.Level : 0 });
                    break;
                }
                case ProtoIndexes.C2S_HEGEMONY_ONE_TOKEN_FIGHT: PvpFight(p, v, 1); break;
                case ProtoIndexes.C2S_HEGEMONY_THREE_TOKEN_FIGHT: PvpFight(p, v, 3); break;
                case ProtoIndexes.C2S_HEGEMONY_REFRESH: PvpRefresh(p, v); break;
                case ProtoIndexes.C2S_HEGEMONY_GET_PAY: PvpPay(p); break;
                case ProtoIndexes.C2S_BUY_TOKEN: BuyToken(p, v); break;
                case ProtoIndexes.C2S_GUIDE_NEXT:
                    p.GuideStep = v;
                    p.Send(MessageType.S2C_NEW_GUIDE_STEP, Int(v));
                    break;
                case ProtoIndexes.C2S_BARRACK_DEPLOY: p.Barrack = Deploy(p, p.Barrack, values, l => l.barrackSlotNum, MessageType.S2C_BASE_BARRACK_INFO); break;
                case ProtoIndexes.C2S_ORDNANCE_DEPLOY: p.Ordnance = Deploy(p, p.Ordnance, values, l => l.ordnanceSlotNum, MessageType.S2C_BASE_ORDNANCE_INFO); break;
                case ProtoIndexes.C2S_COUNCIL_DEPLOY: p.Council = Deploy(p, p.Council, values, l => l.councilSlotNum, MessageType.S2C_BASE_COUNCIL_INFO); break;
                case ProtoIndexes.C2S_WALL_DEPLOY: p.Training = Deploy(p, p.Training, values, l => l.wallSlotNum, MessageType.S2C_BASE_WALL_INFO); break;
                case ProtoIndexes.C2S_MINE_DEPLOY:
                    Silver(p, p.MineIncome); // what the mine dug so far is paid; the new cards dig from now
                    p.MineStart = Player.Now;
                    p.Send(MessageType.S2C_BASE_MINE_INCOME_INFO, MineIncome(p));
                    p.Mine = Deploy(p, p.Mine, values, l => l.mineSlotNum, MessageType.S2C_BASE_MINE_INFO);
                    break;
                case ProtoIndexes.C2S_MINE_INCOME: p.Send(MessageType.S2C_BASE_MINE_INCOME_INFO, MineIncome(p)); break;
                case ProtoIndexes.C2S_HARVEST_MINE_INCOME: HarvestMine(p); break;
                case ProtoIndexes.C2S_HARVEST_CAPEMINE_INCOME: HarvestCape(p, v); break;
                case ProtoIndexes.C2S_GET_OCCUPY_INFO: p.Send(MessageType.S2C_BASE_OCCUPY_INFO, Occupy(p)); break;
                case ProtoIndexes.C2S_BEACH_HEAD_GET_TARGETS: BaseTargets(p); break;
                case ProtoIndexes.C2S_BEACH_HEAD_ATTACK: BaseAttack(p, (int)vv.value); break;
                case ProtoIndexes.C2S_BEACH_HEAD_RESIST_ONE_TOKEN: Resist(p, 1); break;
                case ProtoIndexes.C2S_BEACH_HEAD_RESIST_THREE_TOKEN: Resist(p, 3); break;
                case ProtoIndexes.C2S_GETSINGLEBILL:
                    p.Send(MessageType.S2C_VIP_DATA, new VipProto { level = 0, exp = 0 }); // billing is not rebuilt: nothing was paid
                    break;
                default:
                    p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver));
                    break;
            }
        }

        public void Disconnect(Session s)
        {
            Player p = s.Player;
            Sessions.Remove(s);
            if (p != null)
            {
                p.Session = null;
                ToFriends(p, MessageType.S2C_FRIEND_OFF, Int(p.Id));
            }
        }

        // ---------------------------------------------------------------- login and character

        void Login(Session s, LoginProto login)
        {
            string id = login != null && login.loginsession != null ? login.loginsession : "";
            if (!logins.ContainsKey(id) || loginExpire[id] < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) { s.Send(MessageType.S2C_LOGIN_FAIL); return; }
            s.Account = logins[id];
            if (s.Account.Player == null)
                s.Send(MessageType.S2C_NO_CHARACTER);
            else
                EnterGame(s, s.Account.Player);
        }

        void NewCharacter(Session s, CreateCharProto create)
        {
            if (s.Account == null) { s.Send(MessageType.S2C_LOGIN_FAIL); return; }
            if (s.Account.Player != null) { EnterGame(s, s.Account.Player); return; }
            string name = create != null && create.name != null ? create.name.Trim() : "";
            if (name == "" || players.Any(x => x.Name == name)) { s.Send(MessageType.S2C_NAME_CONFLICT); return; }
            // job is the chosen starting card; two of the plainest cards fill out the team.
            List<CardDataConfig> pool = Config.BaseCards;
            int job = create.job;
            int cardId = Config.Card(job) != null && job < 100000 ? job : pool[((job - 1) % pool.Count + pool.Count) % pool.Count].id;
            Player p = NewPlayer(name, 1);
            p.GuideStep = GuideStart;
            p.Silver = 10000;
            p.Gold2 = 100;
            p.Slots[0] = p.AddCard(cardId, 1).InstId;
            int plain = pool.OrderBy(c => c.starLvl).First().id;
            p.Slots[1] = p.AddCard(plain, 1).InstId;
            p.Slots[2] = p.AddCard(plain, 1).InstId;
            p.MaxPower = p.Power;
            RewardProto gift = new RewardProto { silver = 1000 };
            CardDataConfig feed = Config.Cards.FirstOrDefault(c => c.id > 100000); // a feed card (CardManager: ids above 100000)
            if (feed != null)
                gift.items.Add(new RewardItemProto { type = 0, id = feed.id, num = 1 });
            AddMail(p, "Welcome", "Welcome, " + name + "! A gift to start with.", gift);
            s.Account.Player = p;
            EnterGame(s, p);
        }

        Player NewPlayer(string name, int level)
        {
            Player p = new Player { Id = nextPlayer++, Name = name, Level = level, EnergyTime = Player.Now, MineStart = Player.Now };
            p.Energy = Player.MaxEnergy(level);
            foreach (QuestDataConfig q in Config.Quests)
                p.Quests[q.questID] = false;
            players.Add(p);
            return p;
        }

        Player Find(int id)
        {
            return players.Find(x => x.Id == id);
        }

        void EnterGame(Session s, Player p)
        {
            if (p.Session != null && p.Session != s)
                p.Session.Close();
            p.Session = s;
            int today = Player.Today;
            if (p.LastLoginDay != today)
            {
                // consecutive days restart after a gap or after loginGiftConfig's last day; the accumulated count runs to adduploginGiftConfig's end
                bool next = p.LastLoginDay == today - 1 && p.ConsNum < Config.LoginGifts.Count;
                p.ConsNum = next ? p.ConsNum + 1 : 1;
                p.ConsFlag = next ? p.ConsFlag : 0;
                if (p.CumNum < Config.AccuGifts.Count)
                {
                    p.CumNum++;
                    p.CumReward++;
                }
                p.LastLoginDay = today;
            }
            p.TickEnergy();
            if (p.TargetIds.Count == 0)
                NewTargets(p);
            s.Send(MessageType.S2C_MAIL_NUM, MailNum(p)); // before the info bar is made, which reads it then
            s.Send(MessageType.S2C_ENTER_GAME, new EnterGameRetProto { result = 0, errmsg = "", enterGameChar = CharProto(p) });
            s.Send(MessageType.S2C_SYNC_SERVER_TIME_2_CLIENT, new LongValueProto { value = Player.Now });
            s.Send(MessageType.S2C_BASE_OCCUPY_INFO, Occupy(p)); // the beach-head page shows the capes held
            s.Send(MessageType.S2C_FRIEND_INIT, Briefs(p, p.Concerns.Select(Find).Where(q => q != null)));
            foreach (Player q in players.Where(q => q.Session != null && q != p && q.Concerns.Contains(p.Id) && p.Concerns.Contains(q.Id)))
                s.Send(MessageType.S2C_FRIEND_ON, Int(q.Id)); // friends already online
            s.Send(MessageType.S2C_STRANGERS_INIT, Briefs(p, players.Where(q => q != p && !p.Concerns.Contains(q.Id)).OrderBy(q => Math.Abs(q.Level - p.Level)).Take(10)));
            foreach (NoteProto note in p.Notes)
                s.Send(MessageType.S2C_COMMON_NOTE_MSG, note);
            p.Notes.Clear();
            ToFriends(p, MessageType.S2C_FRIEND_ON, Int(p.Id));
        }

        EnterGameCharProto CharProto(Player p)
        {
            EnterGameCharProto e = new EnterGameCharProto
            {
                cid = p.Id, name = p.Name, gold1 = p.Gold1, gold2 = p.Gold2, silver = p.Silver, energy = p.Energy, token = p.Token, lv = p.Level, exp = p.Exp,
                rankLv = p.RankLv, rankExp = p.RankExp, maxPower = p.MaxPower, guideStep = p.GuideStep, vipGift = p.VipGift,
                buyEnergyCount = p.BuyEnergyCount, lastBuyEnergyDay = p.BuyEnergyDay, currentTime = Player.Now, refreshHegemonyCount = p.RefreshCount,
                lastRefreshHegemonyDay = p.RefreshDay, lastHegemonyPayDay = p.PayDay, cards = new CardsProto(), items = new ItemsProto(),
                stages = p.StagesProto(), stageState = p.Stage != null ? State(p, p.Stage) : null, sandbox = p.SandboxProto(), quests = p.QuestsProto(),
                contSign = p.ContSign(), vip = new VipProto { level = 0, exp = 0 }, hegemonyTargets = Targets(p),
                training = Player.Ints(p.Training), mine = Player.Ints(p.Mine), barrack = Player.Ints(p.Barrack), ordnance = Player.Ints(p.Ordnance), council = Player.Ints(p.Council),
            };
            e.cards.cards.AddRange(p.Cards.Select(c => c.ToProto()));
            e.items.items.AddRange(p.Items.Where(i => i.Value > 0).Select(i => new ItemProto { id = i.Key, num = i.Value }));
            return e;
        }

        // ---------------------------------------------------------------- money, exp, cards, items, rewards

        static IntValueProto Int(int v) => new IntValueProto { value = v };

        static void Silver(Player p, long delta)
        {
            p.Silver += delta;
            p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver));
        }

        // Gift gold (gold2) goes first, then gold1.
        static bool SpendGold(Player p, int n)
        {
            if (n <= 0)
                return true;
            if (p.Gold < n)
                return false;
            int fromGift = Math.Min(n, p.Gold2);
            p.Gold2 -= fromGift;
            p.Gold1 -= n - fromGift;
            if (fromGift > 0)
                p.Send(MessageType.S2C_GOLD2_CHANGE, Int(p.Gold2));
            if (n > fromGift)
                p.Send(MessageType.S2C_GOLD1_CHANGE, Int(p.Gold1));
            return true;
        }

        void AddExp(Player p, int exp)
        {
            p.Exp += exp;
            int level = p.Level;
            while (p.Exp >= Player.NeedExp(p.Level))
            {
                p.Exp -= Player.NeedExp(p.Level);
                p.Level++;
            }
            p.Send(MessageType.S2C_EXPERIENCE_CHANGE, Int(p.Exp));
            if (p.Level > level)
            {
                p.Send(MessageType.S2C_LEVELUP, Int(p.Level));
                p.Energy = Math.Max(p.Energy, Player.MaxEnergy(p.Level));
                p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy));
                ToFriends(p, MessageType.S2C_FRIEND_LEVEL_CHANGE, new VariableValueProto { id = p.Id, value = p.Level });
            }
        }

        static Card GiveCard(Player p, int id, int level)
        {
            Card c = p.AddCard(id, level);
            p.Send(MessageType.S2C_ADD_CARD, c.ToProto());
            return c;
        }

        static void GiveItem(Player p, int id, int n)
        {
            p.Items[id] = p.ItemNum(id) + n;
            p.Send(MessageType.S2C_ITEM_NUM_CHANGE, new VariableValueProto { id = id, value = p.Items[id] });
        }

        static void RemoveCard(Player p, Card c)
        {
            p.Cards.Remove(c);
            foreach (List<int> building in new[] { p.Training, p.Mine, p.Barrack, p.Ordnance, p.Council })
                building.Remove(c.InstId);
            p.Send(MessageType.S2C_REMOVE_CARD, Int(c.InstId));
        }

        // A config reward: silver, gold, energy, exp and "type:id:level:num" lines (type 0 card, 1 item).
        static RewardProto Reward(int silver, int gold, int energy, int exp, string lines)
        {
            RewardProto r = new RewardProto { silver = silver, gold = gold, energy = energy, experience = exp };
            foreach (string line in (lines ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = line.Split(':');
                if (f.Length == 4)
                    r.items.Add(new RewardItemProto { type = int.Parse(f[0]), id = int.Parse(f[1]), num = int.Parse(f[3]) });
            }
            return r;
        }

        void Give(Player p, RewardProto r)
        {
            if (r.silver != 0)
                Silver(p, r.silver);
            if (r.gold != 0)
            {
                p.Gold2 += r.gold;
                p.Send(MessageType.S2C_GOLD2_CHANGE, Int(p.Gold2));
            }
            if (r.energy != 0)
            {
                p.Energy += r.energy;
                p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy));
            }
            if (r.experience != 0)
                AddExp(p, r.experience);
            foreach (RewardItemProto item in r.items)
            {
                if (item.type == 0 && Config.Card(item.id) != null)
                    for (int i = 0; i < item.num; i++)
                        GiveCard(p, item.id, 1);
                else if (item.type == 1)
                    GiveItem(p, item.id, item.num);
            }
        }

        void FinishQuest(Player p, int questId)
        {
            if (p.Quests.TryGetValue(questId, out bool done) && !done)
            {
                p.Quests[questId] = true;
                p.Send(MessageType.S2C_QUEST_FINISH, Int(questId));
            }
        }

        void QuestSubmit(Player p, int questId)
        {
            QuestDataConfig q = Config.Quests.Find(x => x.questID == questId);
            if (q == null || !p.Quests.TryGetValue(questId, out bool done) || !done) { p.Send(MessageType.S2C_QUEST, p.QuestsProto()); return; }
            p.Quests.Remove(questId);
            p.Send(MessageType.S2C_QUEST_SUBMIT, Int(questId));
            Give(p, Reward(q.rewardSilver, q.rewardGold, q.rewardEnergy, q.rewardExp, q.rewardCard));
        }

        // ---------------------------------------------------------------- cards

        void Sandbox(Player p, SandboxProto sb)
        {
            Dictionary<int, int> slots = new Dictionary<int, int>();
            bool ok = sb != null && sb.slots != null;
            foreach (VariableValueProto v in ok ? sb.slots.values : new List<VariableValueProto>())
            {
                if (v.id < 0 || v.id > 5 || p.GetCard((int)v.value) == null || slots.ContainsKey(v.id) || slots.ContainsValue((int)v.value))
                    ok = false;
                else
                    slots[v.id] = (int)v.value;
            }
            if (ok && slots.ContainsKey(sb.leader) && sb.helper >= 0 && sb.helper <= 5)
            {
                Card leader = p.LeaderCard;
                p.Slots = slots;
                p.Leader = sb.leader;
                p.HelperSlot = sb.helper;
                p.MaxPower = Math.Max(p.MaxPower, p.Power);
                if (p.LeaderCard != leader)
                    ToFriends(p, MessageType.S2C_FRIEND_LEADER_CHANGE, new FriendLeaderCardChangeProto { friendId = p.Id, leaderCardId = p.LeaderCard.Id, leaderCardLevel = p.LeaderCard.Level });
            }
            p.Send(MessageType.S2C_SANDBOX_CHANGE, p.SandboxProto());
        }

        // Cards that can be fed, sold or exploded: owned, not the kept card, not in the team or a building.
        static List<Card> Spare(Player p, IEnumerable<int> ids, Card keep)
        {
            List<Card> cards = ids.Distinct().Select(p.GetCard).ToList();
            return cards.All(c => c != null && c != keep && !p.Slots.ContainsValue(c.InstId) && !p.InBuilding(c.InstId)) ? cards : null;
        }

        static CardLevelExperienceProto LevelExp(Card c) => new CardLevelExperienceProto { cardInstId = c.InstId, level = c.Level, experience = c.Exp };

        // As CardLevelupUI shows it: silver ((1+star)*star/2 + zhuanVal) * othersConfig[9] a card, exp 25% of the card's total exp.
        void Strength(Player p, CardFoodsProto req)
        {
            Card target = p.GetCard(req.cardInstId);
            List<Card> food = Spare(p, req.foodCardInstIds, target);
            if (target == null || food == null || food.Count == 0) { p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver)); return; }
            int factor = (int)Config.Others[9].Value;
            long cost = food.Sum(c => (long)((1 + c.Data.starLvl) * c.Data.starLvl / 2 + c.Data.zhuanVal) * factor);
            int exp = food.Sum(c => (int)(((Config.CardExp.Find(e => e.level == c.Level)?.totalExp ?? 0) + c.Exp) * 0.25f));
            if (p.Silver < cost) { p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver)); return; }
            foreach (Card c in food)
                RemoveCard(p, c);
            target.Exp += exp;
            for (CardExpConfig row; target.Level < target.Data.maxLvl && (row = Config.CardExp.Find(e => e.level == target.Level)) != null && target.Exp >= row.levelupExp; )
            {
                target.Exp -= row.levelupExp;
                target.Level++;
            }
            if (target.Level >= target.Data.maxLvl)
                target.Exp = 0;
            p.Send(MessageType.S2C_CARD_LEVEL_EXPERIENCE_CHANGE, LevelExp(target));
            Silver(p, -cost);
            FinishQuest(p, 2);
        }

        // A max-level card turns into its zhuanTarget, using the cards of needCard and the items of needItem ("id:count").
        void Transform(Player p, CardFoodsProto req)
        {
            Card c = p.GetCard(req.cardInstId);
            List<Card> mats = Spare(p, req.foodCardInstIds, c);
            if (c == null || mats == null || c.Level < c.Data.maxLvl || Config.Card(c.Data.zhuanTarget) == null) { p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver)); return; }
            string[] needCard = (c.Data.needCard ?? "").Split(':');
            string[] needItem = (c.Data.needItem ?? "").Split(':');
            // CardZhuanUI names one card of each kind; the rest of the count comes from the other spare cards of that kind
            List<Card> used = needCard.Length == 2 ? p.Cards.Where(x => x.Id == int.Parse(needCard[0]) && x != c && !p.Slots.ContainsValue(x.InstId) && !p.InBuilding(x.InstId))
                .OrderBy(x => mats.Contains(x) ? 0 : 1).Take(int.Parse(needCard[1])).ToList() : new List<Card>();
            if ((needCard.Length == 2 && used.Count < int.Parse(needCard[1])) || (needItem.Length == 2 && p.ItemNum(int.Parse(needItem[0])) < int.Parse(needItem[1]))) { p.Send(MessageType.S2C_CARD_LEVEL_EXPERIENCE_CHANGE, LevelExp(c)); return; }
            foreach (Card m in used)
                RemoveCard(p, m);
            if (needItem.Length == 2)
                GiveItem(p, int.Parse(needItem[0]), -int.Parse(needItem[1]));
            c.Id = c.Data.zhuanTarget;
            p.Send(MessageType.S2C_CARD_TRANSFORM, new VariableValueProto { id = c.InstId, value = c.Id });
        }

        // Sell: silver at the price the bag shows. Explode: fragments 1000..1003 by star (1..4+), star of them a card.
        void Sell(Player p, List<int> ids, bool explode)
        {
            List<Card> cards = Spare(p, ids, null) ?? new List<Card>();
            Dictionary<int, int> fragments = new Dictionary<int, int>();
            foreach (Card c in cards)
            {
                int item = 1000 + Math.Min(c.Data.starLvl, 4) - 1;
                fragments[item] = (fragments.TryGetValue(item, out int n) ? n : 0) + c.Data.starLvl;
                RemoveCard(p, c);
            }
            if (!explode || cards.Count == 0)
                Silver(p, explode ? 0 : cards.Sum(c => c.Price));
            else
                foreach (KeyValuePair<int, int> f in fragments)
                    GiveItem(p, f.Key, f.Value);
        }

        // An item made of others: ItemConfig.needItem "id:count" (seals 2001..2004 of 5 shards 1000..1003).
        void Compose(Player p, int itemId)
        {
            string[] need = (Config.Items.Find(i => i.id == itemId)?.needItem ?? "").Split(':');
            if (need.Length != 2 || p.ItemNum(int.Parse(need[0])) < int.Parse(need[1]))
            {
                p.Send(MessageType.S2C_ITEM_NUM_CHANGE, new VariableValueProto { id = itemId, value = p.ItemNum(itemId) });
                return;
            }
            GiveItem(p, int.Parse(need[0]), -int.Parse(need[1]));
            GiveItem(p, itemId, 1);
        }

        // CardbagConfig: type 0/1 one card for silver/gold, 2/3 six for continusSilver/continusGold; stars from the pack's "a-b star".
        void Draw(Player p, int bagId, int type)
        {
            CardbagConfig bag = Config.Bags.Find(b => b.id == bagId);
            int price = bag == null ? 0 : new[] { bag.silver, bag.gold, bag.continusSilver, bag.continusGold }[Math.Clamp(type, 0, 3)];
            bool silver = type % 2 == 0;
            if (bag == null || price <= 0 || (silver ? p.Silver < price : p.Gold < price)) { p.Send(silver ? MessageType.S2C_SILVER_CHANGE : MessageType.S2C_GOLD2_CHANGE, Int(silver ? (int)p.Silver : p.Gold2)); return; }
            System.Text.RegularExpressions.Match stars = System.Text.RegularExpressions.Regex.Match(bag.desc ?? "", @"(\d)-(\d) star");
            int low = stars.Success ? int.Parse(stars.Groups[1].Value) : 1, high = stars.Success ? int.Parse(stars.Groups[2].Value) : 5;
            List<CardDataConfig> pool = Config.BaseCards.Where(c => c.starLvl >= low && c.starLvl <= high).ToList();
            CardDrawedProto drawn = new CardDrawedProto();
            List<Card> cards = new List<Card>();
            for (int i = 0; i < (type >= 2 ? 6 : 1); i++)
            {
                Card c = p.AddCard(pool[random.Next(pool.Count)].id, 1);
                cards.Add(c);
                drawn.cards.Add(new VariableValueProto { id = c.Id, value = c.Level }); // SingleCardUI shows value as the level
            }
            p.Send(MessageType.S2C_CARD_DRAWED, drawn);
            foreach (Card c in cards)
                p.Send(MessageType.S2C_ADD_CARD, c.ToProto());
            if (silver)
                Silver(p, -price);
            else
                SpendGold(p, price);
            FinishQuest(p, 3);
        }

        // ---------------------------------------------------------------- stages

        void EnterStage(Player p, int type, int stageId, int activityId, int helperId)
        {
            string icon = null;
            int energy = 0, levelLimit = 0, item = stageId;
            bool open = false;
            if (type == 0)
            {
                StageDataConfig row = Config.Stages.Find(s => s.StageID == stageId);
                open = row != null && stageId <= p.NormalStage;
                if (row != null) { icon = row.StageIcon; energy = row.NeedEnergy; levelLimit = row.levelLimit; }
            }
            else if (type == 1)
            {
                hardStageConfig row = Config.HardStages.Find(s => s.StageID == stageId);
                open = row != null && stageId <= p.BigStage && row.preStageID < p.NormalStage && p.BigLeftTimes(stageId) > 0;
                if (row != null) { icon = row.StageIcon; energy = row.NeedEnergy; levelLimit = row.levelLimit; }
            }
            else
            {
                actStageConfig row = stageId >= 0 && stageId < Config.ActStages.Count ? Config.ActStages[stageId] : null;
                open = row != null && p.ActTriesLeft(item) > 0;
                if (row != null) { icon = row.StageIcon; energy = row.NeedEnergy; levelLimit = row.levelLimit; stageId = row.StageID; }
            }
            if (!open || p.Level < levelLimit || p.Energy < energy) { p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy)); return; }
            p.Energy -= energy;
            p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy));
            if (type == 1)
            {
                p.BigLeft[stageId] = p.BigLeftTimes(stageId) - 1;
                p.Send(MessageType.S2C_BIG_STAGE_STATUS_CHANGE, new BigStageStatusChangeProto { stageId = stageId, leftTimes = p.BigLeft[stageId] });
            }
            if (type == 2)
                p.ActTries[item] = p.ActTriesLeft(item) - 1;
            Player helper = helperId != 0 && helperId != p.Id ? Find(helperId) : null;
            p.Stage = new StageRun { StageId = stageId, StageType = type, ActivityId = activityId, ActItem = item, NeedEnergy = energy, BossCard = Config.IconCard(icon), Helper = helper };
            NewWave(p.Stage);
            p.Send(MessageType.S2C_ENTER_STAGE, State(p, p.Stage));
        }

        // Waves 0..2 of 1..3 enemies (slots 6..); the last wave is led by the stage icon's card as boss.
        static void NewWave(StageRun run)
        {
            run.Enemies.Clear();
            if (run.BattleId >= 3)
                return;
            List<CardDataConfig> pool = Config.BaseCards.Where(c => c.starLvl <= 2).ToList();
            int level = (run.StageType == 0 ? 1 : run.StageType == 1 ? 6 : 5 + 3 * run.StageId) + run.StageId + run.BattleId;
            for (int i = 0; i <= run.BattleId; i++)
            {
                bool boss = run.BattleId == 2 && i == 0;
                int id = boss ? run.BossCard : pool[(run.StageId + run.BattleId + i) % pool.Count].id;
                run.Enemies.Add(new StageBattleEnemyProto { slotId = 6 + i, cardId = id, level = Math.Min(level + (boss ? 2 : 0), Config.Card(id).maxLvl), isBoss = boss });
            }
        }

        static StageStateProto State(Player p, StageRun run)
        {
            StageStateProto s = new StageStateProto
            {
                stageId = run.StageId, stageType = run.StageType, currentBattleId = run.BattleId, needRevive = run.NeedRevive,
                helper = run.Helper != null ? run.Helper.Brief(p) : null, box = run.Box,
            };
            s.currentBattleEnemies.AddRange(run.Enemies);
            return s;
        }

        // An activity stage leaves back to its activity (LeaveStage re-requests the activity's items by stageId).
        static StageLeaveProto Leave(StageRun run) => run == null ? new StageLeaveProto() : new StageLeaveProto { stageId = run.StageType == 2 ? run.ActivityId : run.StageId, stageType = run.StageType };

        void StageBattle(Player p)
        {
            StageRun run = p.Stage;
            if (run == null || run.NeedRevive || run.BattleId >= 3)
            {
                if (run == null)
                    p.Send(MessageType.S2C_LEAVE_STAGE, Leave(null));
                else
                    p.Send(MessageType.S2C_ENTER_STAGE, State(p, run));
                return;
            }
            List<Fighter> enemies = Battle.Enemies(run.Enemies);
            BattleResultProto result = Battle.Fight(Battle.Team(p, 0, run.Helper, 1), enemies);
            if (result.winner == 0)
            {
                run.Box.items.AddRange(enemies.Where(e => e.Drop != null).Select(e => e.Drop));
                run.BattleId++;
                NewWave(run);
            }
            else
                run.NeedRevive = true;
            p.Send(MessageType.S2C_STAGE_RESULT, result);
        }

        // After a won wave: the next wave, or (after the third) the cleared stage, its box and the rewards.
        void StageContinue(Player p)
        {
            StageRun run = p.Stage;
            if (run == null || run.NeedRevive || run.BattleId < 3)
            {
                if (run == null)
                    p.Send(MessageType.S2C_LEAVE_STAGE, Leave(null));
                else
                    p.Send(MessageType.S2C_ENTER_STAGE, State(p, run));
                return;
            }
            run.Box.silver = 100 * run.NeedEnergy;
            run.Box.experience = 20 * run.NeedEnergy;
            p.Send(MessageType.S2C_ENTER_STAGE, State(p, run));
            p.Send(MessageType.S2C_LEAVE_STAGE, Leave(run));
            p.Stage = null;
            Give(p, run.Box);
            if (run.StageType == 0 && run.StageId == p.NormalStage && Config.Stages.Any(s => s.StageID == run.StageId + 1))
                p.Send(MessageType.S2C_NORMAL_STAGE_ID_CHANGE, Int(++p.NormalStage));
            if (run.StageType == 1 && run.StageId == p.BigStage && Config.HardStages.Any(s => s.StageID == run.StageId + 1))
                p.Send(MessageType.S2C_CURRENT_BIG_STAGE_CHANGE, Int(++p.BigStage));
            if (run.StageType == 2)
                p.ActCleared.Add(run.ActivityId + ":" + run.ActItem);
            if (run.StageType == 0 && run.StageId == 0)
                FinishQuest(p, 1);
            if (run.Helper != null && run.Helper.Concerns.Contains(p.Id) && p.Concerns.Contains(run.Helper.Id))
            {
                p.HelperCooldown[run.Helper.Id] = Player.Now + 3600000;
                p.Send(MessageType.BS2C_FRIEND_COOLDOWN_CHANGE, new VariableValueProto { id = run.Helper.Id, value = p.HelperCooldown[run.Helper.Id] });
            }
        }

        // Revive for silver as BattleSceneUI counts it: othersConfig[8] * (basePrice + level * priceFactor) over the team and helper.
        void StageRevive(Player p)
        {
            StageRun run = p.Stage;
            Card helper = run != null && run.Helper != null ? run.Helper.LeaderCard : null;
            long cost = (long)(Config.Others[8].Value * (p.Team.Sum(c => c.Price) + (helper != null ? helper.Price : 0)));
            if (run == null || !run.NeedRevive || p.Silver < cost) { p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver)); return; }
            run.NeedRevive = false;
            p.Send(MessageType.S2C_STAGE_REVIVE);
            Silver(p, -cost);
        }

        // tpcostsConfig: the row of the VIP level gives the free purchases a day, later ones cost the first row whose buyTimes reaches them.
        void BuyEnergy(Player p)
        {
            if (p.BuyEnergyDay != Player.Today)
                p.BuyEnergyCount = 0;
            tpcostsConfig free = Config.EnergyCosts.LastOrDefault(c => c.vipLevel <= 0);
            tpcostsConfig cost = Config.EnergyCosts.FirstOrDefault(c => c.buyTimes >= p.BuyEnergyCount + 1);
            int price = free != null && free.buyTimes > p.BuyEnergyCount ? 0 : cost != null ? cost.buyPrice : int.MaxValue;
            if (p.BuyEnergyCount >= 20 || !SpendGold(p, price))
            {
                p.Send(MessageType.S2C_BUY_ENERGY_NUM, new CountChangeProto { count = p.BuyEnergyCount, lastday = p.BuyEnergyDay });
                return;
            }
            p.BuyEnergyCount++;
            p.BuyEnergyDay = Player.Today;
            p.Send(MessageType.S2C_BUY_ENERGY_NUM, new CountChangeProto { count = p.BuyEnergyCount, lastday = p.BuyEnergyDay });
            p.Energy += Player.MaxEnergy(p.Level);
            p.Send(MessageType.S2C_ENERGY_CHANGE, Int(p.Energy));
        }

        // ---------------------------------------------------------------- sign-in, VIP gift, accumulated login, activities

        void SignIn(Player p, int day)
        {
            if (day < 0 || day >= p.ConsNum || day >= Config.LoginGifts.Count || ((p.ConsFlag >> day) & 1) != 0) { p.Send(MessageType.S2C_CONT_SIGN_DATA, p.ContSign()); return; }
            p.ConsFlag |= 1 << day;
            p.Send(MessageType.S2C_CONT_SIGN_REWARD, Int(day));
            loginGiftConfig g = Config.LoginGifts[day];
            Give(p, Reward(g.rewardSilver, g.rewardGold, g.rewardEnergy, g.rewardExp, g.rewardCard));
        }

        // Gift index is 1-based (ActiveUI passes slot + 1); it needs the VIP level in vipGiftConfig.money. Nothing pays, so VIP stays 0.
        void VipGiftReceive(Player p, int index)
        {
            int i = index - 1;
            const int vipLevel = 0;
            if (i < 0 || i >= Config.VipGifts.Count || vipLevel < Config.VipGifts[i].money || ((p.VipGift >> i) & 1) != 0) { p.Send(MessageType.S2C_VIPGIFT_RECEIVE, Int(p.VipGift)); return; }
            p.VipGift |= 1 << i;
            p.Send(MessageType.S2C_VIPGIFT_RECEIVE, Int(p.VipGift));
            vipGiftConfig g = Config.VipGifts[i];
            Give(p, Reward(g.rewardSilver, g.rewardGold, g.rewardEnergy, g.rewardExp, g.rewardCard));
        }

        void AccumulateReward(Player p)
        {
            int from = p.CumNum - p.CumReward;
            p.CumReward = 0;
            p.Send(MessageType.S2C_ACCUMULATE_LOGIN_REWARD);
            for (int day = from; day < p.CumNum && day < Config.AccuGifts.Count; day++)
            {
                adduploginGiftConfig g = Config.AccuGifts[day];
                Give(p, Reward(g.rewardSilver, g.rewardGold, 0, 0, g.rewardCard));
            }
        }

        void Activities(Player p)
        {
            NormalActivitiesProto list = new NormalActivitiesProto();
            list.activities.Add(new NormalActivityProto { id = BossActivity, recommend = 1, title = "Boss Raid", icon = Config.ActStages.Count > 0 ? Config.ActStages[0].StageIcon : "" });
            list.activities.Add(new NormalActivityProto { id = LevelActivity, recommend = 0, title = "Level Rewards", icon = "Item_silver" });
            p.Send(MessageType.S2C_NORMAL_ACTIVITY_LIST, list);
        }

        // Boss Raid: one item a actStageConfig row (type 0: value1 tries left today, value2 the act stage; its card once cleared).
        // Level Rewards: type 1 items (value1 the level to reach, value2 the player's level).
        NormalActivityItemsProto ActivityItemList(Player p, int activityId)
        {
            NormalActivityItemsProto items = new NormalActivityItemsProto { id = activityId };
            if (activityId == BossActivity)
            {
                for (int i = 0; i < Config.ActStages.Count; i++)
                {
                    actStageConfig row = Config.ActStages[i];
                    string key = activityId + ":" + i;
                    RewardProto reward = null;
                    if (p.ActCleared.Contains(key))
                    {
                        reward = new RewardProto();
                        reward.items.Add(new RewardItemProto { type = 0, id = Config.IconCard(row.StageIcon), num = 1 });
                    }
                    items.items.Add(new NormalActivityItemProto { id = i, type = 0, title = row.StageName, icon = row.StageIcon, value1 = p.ActTriesLeft(i), value2 = row.StageID, reward = reward, gotten = p.ActGotten.Contains(key) });
                }
            }
            else if (activityId == LevelActivity)
            {
                for (int i = 0; i < LevelGoals.Length; i++)
                {
                    items.items.Add(new NormalActivityItemProto
                    {
                        id = i, type = 1, title = "Level " + LevelGoals[i], icon = "Item_silver", reward = new RewardProto { silver = 500 * LevelGoals[i], gold = LevelGoals[i] },
                        value1 = LevelGoals[i], value2 = p.Level, gotten = p.ActGotten.Contains(activityId + ":" + i),
                    });
                }
            }
            return items;
        }

        void ActivityItems(Player p, int activityId)
        {
            p.Send(MessageType.S2C_NORMAL_ACTIVITY_ITEM_LIST, ActivityItemList(p, activityId));
            p.Send(MessageType.S2C_NORMAL_ACTIVITY_OPERATE_TIME, new LongValueProto { value = (Player.Today + 1) * 86400000L - 8 * 3600000L }); // next daily reset
        }

        void ActivityReward(Player p, int activityId, int itemId)
        {
            NormalActivityItemProto item = ActivityItemList(p, activityId).items.Find(x => x.id == itemId);
            bool ready = item != null && !item.gotten && item.reward != null && (item.type == 0 || item.value2 >= item.value1);
            if (!ready) { ActivityItems(p, activityId); return; }
            p.ActGotten.Add(activityId + ":" + itemId);
            p.Send(MessageType.S2C_NORMAL_ACTIVITY_GOTTEN, new VariableValueProto { id = activityId, value = itemId });
            Give(p, item.reward);
        }

        // ---------------------------------------------------------------- mail

        void AddMail(Player p, string title, string text, RewardProto reward)
        {
            p.Mails.Add(new Mail { Id = nextMail++, Title = title, Text = text, Reward = reward });
            p.Send(MessageType.S2C_MAIL_NUM, MailNum(p));
        }

        static MailNumProto MailNum(Player p) => new MailNumProto { totalNum = p.Mails.Count, unreadNum = p.Mails.Count(x => x.Status == 0) };

        static MailListProto MailList(Player p)
        {
            MailListProto list = new MailListProto();
            list.mailBriefs.AddRange(p.Mails.Select(x => new MailBriefProto { mailId = x.Id, title = x.Title, status = x.Status, hasReward = x.Reward != null }));
            return list;
        }

        void MailRead(Player p, long id)
        {
            Mail mail = p.Mails.Find(x => x.Id == id);
            if (mail == null) { p.Send(MessageType.S2C_MAIL_LIST, MailList(p)); return; }
            mail.Status = Math.Max(mail.Status, 1);
            p.Send(MessageType.S2C_MAIL, new MailProto { mailId = id, status = mail.Status, content = new MailContentProto { title = mail.Title, description = mail.Text, reward = mail.Reward } });
            p.Send(MessageType.S2C_MAIL_NUM, MailNum(p));
        }

        void MailReward(Player p, long id)
        {
            Mail mail = p.Mails.Find(x => x.Id == id);
            if (mail == null || mail.Reward == null || mail.Status == 2) { p.Send(MessageType.S2C_MAIL_LIST, MailList(p)); return; }
            mail.Status = 2;
            p.Send(MessageType.S2C_MAIL_GOTTEN, new LongValueProto { value = id });
            Give(p, mail.Reward);
        }

        void MailRemove(Player p, long id)
        {
            if (p.Mails.RemoveAll(x => x.Id == id) == 0) { p.Send(MessageType.S2C_MAIL_LIST, MailList(p)); return; }
            p.Send(MessageType.S2C_MAIL_REMOVE, new LongValueProto { value = id });
            p.Send(MessageType.S2C_MAIL_NUM, MailNum(p));
        }

        // ---------------------------------------------------------------- social (concerns are follows; mutual ones are friends)

        static BriefPlayersProto Briefs(Player viewer, IEnumerable<Player> list)
        {
            BriefPlayersProto proto = new BriefPlayersProto();
            proto.concerns.AddRange(list.Select(q => q.Brief(viewer)));
            return proto;
        }

        void ToFriends(Player p, MessageType type, ProtoBuf.IExtensible data)
        {
            foreach (Player q in players.Where(q => q.Session != null && q.Concerns.Contains(p.Id) && p.Concerns.Contains(q.Id)))
                q.Send(type, data);
        }

        void AddConcern(Player p, int id)
        {
            Player q = Find(id);
            if (q == null || q == p || p.Concerns.Contains(id)) { p.Send(MessageType.S2C_CONCERN_FAIL, Int(id)); return; }
            p.Concerns.Add(id);
            p.Send(MessageType.S2C_CONCERN_SUCCESS, Int(id));
            if (q.Concerns.Contains(p.Id))
            {
                p.Send(MessageType.S2C_CONCERN_TO_FRIEND, q.Brief(p));
                q.Send(MessageType.S2C_CONCERN_TO_FRIEND, p.Brief(q));
                if (q.Session != null) // each is told the other is online, as at login
                {
                    p.Send(MessageType.S2C_FRIEND_ON, Int(q.Id));
                    q.Send(MessageType.S2C_FRIEND_ON, Int(p.Id));
                }
            }
            else
            {
                p.Send(MessageType.S2C_CONCERN_INIT, Briefs(p, new[] { q }));
                SendNote(p, id); // "followed you", so q can follow back
            }
        }

        void RemoveConcern(Player p, int id)
        {
            Player q = Find(id);
            if (q == null || !p.Concerns.Remove(id)) { p.Send(MessageType.S2C_CONCERN_FAIL, Int(id)); return; }
            p.Send(MessageType.S2C_CONCERN_REMOVE, Int(id));
            if (q.Concerns.Contains(p.Id))
                q.Send(MessageType.S2C_FRIEND_TO_CONCERN, Int(p.Id));
        }

        // A "followed you" note (type 11, BeAddFriendNoteProto) to the followed player, now or at their next login.
        void SendNote(Player p, int id)
        {
            Player q = Find(id);
            if (q == null || q == p)
                return;
            Card leader = p.LeaderCard;
            MemoryStream body = new MemoryStream();
            new MySerializer().Serialize(body, new BeAddFriendNoteProto { id = p.Id, name = p.Name, leaderCardID = leader != null ? leader.Id : 0, leaderCardLv = leader != null ? leader.Level : 0 });
            NoteProto note = new NoteProto { type = 11, data = body.ToArray() };
            if (q.Session != null)
                q.Send(MessageType.S2C_COMMON_NOTE_MSG, note);
            else
                q.Notes.Add(note);
        }

        // ---------------------------------------------------------------- PVP ("hegemony"): up to 9 targets, status 1 = beaten

        void NewTargets(Player p)
        {
            p.TargetIds = players.Where(q => q != p && q.Team.Count > 0).OrderBy(q => Math.Abs(q.Level - p.Level)).Take(9).Select(q => q.Id).ToList();
            p.TargetStatus = p.TargetIds.Select(_ => 0).ToList();
        }

        HegemonyTargetsProto Targets(Player p)
        {
            HegemonyTargetsProto proto = new HegemonyTargetsProto();
            for (int i = 0; i < p.TargetIds.Count; i++)
            {
                Player q = Find(p.TargetIds[i]);
                proto.targets.Add(new HegemonyTargetProto { name = q.Name, id = q.Id, level = q.Level, rank = q.RankLv, status = p.TargetStatus[i], sandbox = q.TargetSandbox(), power = q.Power });
            }
            return proto;
        }

        bool SpendTokens(Player p, int n)
        {
            if (p.Token < n) { p.Send(MessageType.S2C_TOKEN_CHANGE, Int(p.Token)); return false; }
            p.Token -= n;
            return true;
        }

        // Own team against the target's; the three-token fight is "stimulated": own attack x1.5.
        BattleResultProto Fight(Player p, Player q, bool stimulated)
        {
            return Battle.Fight(Battle.Team(p, 0, null, stimulated ? 1.5 : 1), Battle.Team(q, 6, null, 1));
        }

        void PvpFight(Player p, int slot, int tokens)
        {
            Player q = slot >= 0 && slot < p.TargetIds.Count && p.TargetStatus[slot] != 1 ? Find(p.TargetIds[slot]) : null;
            if (q == null) { p.Send(MessageType.S2C_PVP_GET_TARGETS, Targets(p)); return; }
            if (!SpendTokens(p, tokens))
                return;
            BattleResultProto result = Fight(p, q, tokens == 3);
            bool win = result.winner == 0;
            Card box = win && tokens == 3 ? q.LeaderCard : null;
            HegemonyBattleResultProto reply = new HegemonyBattleResultProto
            {
                // as PVPUI shows a foe: its team's power times its rank's factor (rank exp) and silverFactor
                battleResult = result, stimulated = tokens == 3, silver = win ? (int)(q.Power * Config.Rank(q.RankLv).silverFactor) : 0,
                rankExp = win ? (int)(q.Power * Config.Rank(q.RankLv).factor) : 0,
                box = box != null ? new HegemonyBattleBoxProto { cardId = box.Id, cardLevel = 1, isBig = true } : null,
            };
            p.Send(MessageType.S2C_PVP_RESULT, reply);
            p.Send(MessageType.S2C_TOKEN_CHANGE, Int(p.Token));
            if (!win)
                return;
            p.TargetStatus[slot] = 1;
            p.Send(MessageType.S2C_PVP_TARGET_STATUS_CHANGE, new VariableValueProto { id = slot, value = 1 });
            Silver(p, reply.silver);
            p.RankExp += reply.rankExp;
            int rank = p.RankLv;
            if (p.RankLv < Config.Ranks.Count && p.RankExp >= Config.Rank(p.RankLv).exp)
            {
                p.RankExp -= Config.Rank(p.RankLv).exp;
                p.RankLv++;
            }
            p.Send(MessageType.S2C_RANK_EXP_CHANGE, Int(p.RankExp));
            if (p.RankLv != rank)
                p.Send(MessageType.S2C_RANK_LEVEL_CHANGE, Int(p.RankLv)); // a rank-up (PVPUI shares it)
            if (box != null)
                GiveCard(p, box.Id, 1);
        }

        // count -1: the ranking. Otherwise new targets: free when all are beaten or within the VIP row's free refreshes, else pvpcostsConfig gold.
        void PvpRefresh(Player p, int count)
        {
            if (count == -1)
            {
                List<Player> ranked = players.OrderByDescending(q => q.RankLv).ThenByDescending(q => q.RankExp).ThenBy(q => q.Id).ToList();
                BriefPlayersProto ranking = new BriefPlayersProto();
                ranking.concerns.Add(new BriefPlayerProto { id = p.Id, name = p.Name, level = ranked.IndexOf(p) + 1 }); // first entry: own place
                foreach (Player q in ranked.Take(20))
                {
                    BriefPlayerProto b = q.Brief(p);
                    b.leaderCardLevel = q.RankLv; // RankUI shows it as the PVP rank
                    ranking.concerns.Add(b);
                }
                p.Send(MessageType.S2C_PVP_GET_RANKING, ranking);
                return;
            }
            if (p.RefreshDay != Player.Today)
                p.RefreshCount = 0;
            bool allBeaten = p.TargetStatus.All(st => st == 1);
            pvpcostsConfig free = Config.PvpCosts.LastOrDefault(c => c.vipLevel <= 0);
            pvpcostsConfig cost = Config.PvpCosts.FirstOrDefault(c => c.buyTimes >= p.RefreshCount + 1);
            int price = allBeaten || (free != null && free.buyTimes > p.RefreshCount) ? 0 : cost != null ? cost.buyPrice : int.MaxValue;
            if ((!allBeaten && p.RefreshCount >= 20) || !SpendGold(p, price))
            {
                p.Send(MessageType.S2C_PVP_REFRESH_COUNT_CHANGE, new CountChangeProto { count = p.RefreshCount, lastday = p.RefreshDay });
                return;
            }
            if (!allBeaten)
                p.RefreshCount++;
            p.RefreshDay = Player.Today;
            NewTargets(p);
            p.Send(MessageType.S2C_PVP_GET_TARGETS, Targets(p));
            p.Send(MessageType.S2C_PVP_REFRESH_COUNT_CHANGE, new CountChangeProto { count = p.RefreshCount, lastday = p.RefreshDay });
        }

        // Daily pay: the rank's silver (PvpConfig), once a day; PvpGetpay adds it and shows it.
        void PvpPay(Player p)
        {
            if (p.PayDay >= Player.Today) { p.Send(MessageType.S2C_SILVER_CHANGE, Int((int)p.Silver)); return; }
            p.PayDay = Player.Today;
            p.Silver += Config.Rank(p.RankLv).silver;
            p.Send(MessageType.S2C_PVP_PAY, new HegemonyGetPayProto { lastHegemonyPayDay = p.PayDay, silver = Config.Rank(p.RankLv).silver, gold = 0 });
        }

        // Tokens up to num at 20 gold each (PVPUI.DoConfirm).
        void BuyToken(Player p, int num)
        {
            int need = num - p.Token;
            if (need > 0 && SpendGold(p, need * TokenPrice))
                p.Token = num;
            p.Send(MessageType.S2C_TOKEN_CHANGE, Int(p.Token));
        }

        // ---------------------------------------------------------------- beach-head

        // Cards into a building: owned, not feed cards, not in the team or another building, no more than the level's slots; else it stays as it was.
        List<int> Deploy(Player p, List<int> old, List<int> ids, Func<LevelConfig, int> slots, MessageType reply)
        {
            bool ok = ids.Count <= p.BuildingSlots(slots) && ids.All(id => p.GetCard(id) != null && p.GetCard(id).Id < 100000 && !p.Slots.ContainsValue(id) && (old.Contains(id) || !p.InBuilding(id)));
            List<int> now = ok ? ids : old;
            p.Send(reply, Player.Ints(now));
            return now;
        }

        static MineIncomeProto MineIncome(Player p) => new MineIncomeProto { silver = p.MineIncome, startTime = p.MineStart };

        void HarvestMine(Player p)
        {
            int income = p.MineIncome;
            if (income > 0)
            {
                p.MineStart = Player.Now;
                Silver(p, income);
            }
            p.Send(MessageType.S2C_BASE_MINE_INCOME_INFO, MineIncome(p));
        }

        // A cape is held 48 hours; its silver is counted in 10-minute slots, 0.3 of its production a slot (BeachHeadOccupyUI).
        const long CapeTime = 48 * 3600000L, CapeSlot = 600000;

        // The lord's cape on q while it holds q: not freed, not past its time.
        static Cape HeldCape(Player q) => q.King != null ? q.King.Capes.Find(c => c.Who == q && c.Free == 0 && Player.Now < c.Start + CapeTime) : null;

        OccupyProto Occupy(Player p)
        {
            OccupyProto proto = new OccupyProto();
            Cape held = HeldCape(p);
            if (held != null)
                proto.king = p.OccupyItem(new Cape { Who = p.King, Start = held.Start, Free = held.Free, Production = held.Production });
            proto.capes.AddRange(p.Capes.Select(p.OccupyItem));
            return proto;
        }

        // The held player got away (resisted, or another lord took him): the cape stays with its lord, freed, until harvested.
        void Release(Cape cape)
        {
            Player lord = cape.Who.King;
            cape.Free = Player.Now;
            cape.Who.King = null;
            lord.Send(MessageType.S2C_BASE_ADD_CAPECOLLINSON, lord.OccupyItem(cape));
        }

        // Harvesting a cape (at any time) pays its silver so far and ends it; a player still held is free.
        void HarvestCape(Player p, int id)
        {
            Cape cape = p.Capes.Find(c => c.Who.Id == id);
            if (cape == null) { p.Send(MessageType.S2C_BASE_OCCUPY_INFO, Occupy(p)); return; }
            long slots = Math.Min(CapeTime, (cape.Free != 0 ? cape.Free : Player.Now) - cape.Start) / CapeSlot;
            Silver(p, (int)(cape.Production * slots * 0.3));
            if (HeldCape(cape.Who) == cape)
            {
                cape.Who.King = null;
                cape.Who.Send(MessageType.S2C_BASE_FREE);
            }
            p.Capes.Remove(cape);
            p.Send(MessageType.S2C_BASE_FREE_CAPECOLLINSON, Int(id));
        }

        void BaseTargets(Player p)
        {
            BaseTargetsProto proto = new BaseTargetsProto { targetsCreateTime = Player.Now };
            Cape held = HeldCape(p);
            foreach (Player q in players.Where(q => q != p && !(held != null && q == p.King) && q.Team.Count > 0 && !p.Capes.Any(c => c.Who == q)).OrderBy(q => Math.Abs(q.Level - p.Level)).Take(10))
            {
                Card leader = q.LeaderCard;
                proto.targets.Add(new BaseTargetProto { name = q.Name, id = q.Id, level = q.Level, rank = q.RankLv, hasKing = HeldCape(q) != null, leaderCardId = leader.Id, leaderCardLevel = leader.Level });
            }
            p.Send(MessageType.S2C_BASE_TARGET_INFO, proto);
        }

        // Conquest (1 token; two capes at most, as the occupation page shows): a win takes the target as a cape, from whoever held it.
        void BaseAttack(Player p, int targetId)
        {
            Player q = Find(targetId);
            Cape held = HeldCape(p);
            if (q == null || q == p || held != null && q == p.King || p.Capes.Count >= 2 || p.Capes.Any(c => c.Who == q) || q.Team.Count == 0) { p.Send(MessageType.S2C_BASE_OCCUPY_INFO, Occupy(p)); return; }
            if (!SpendTokens(p, 1))
                return;
            BattleResultProto result = Fight(p, q, false);
            p.Send(MessageType.S2C_TOKEN_CHANGE, Int(p.Token));
            p.Send(MessageType.S2C_BASE_RESIATANCE_RESULT, result);
            if (result.winner != 0)
                return;
            Cape old = HeldCape(q);
            if (old != null)
                Release(old);
            Cape cape = new Cape { Who = q, Start = Player.Now, Production = 20 * q.Level };
            p.Capes.Add(cape);
            q.King = p;
            p.Send(MessageType.S2C_BASE_ADD_CAPECOLLINSON, p.OccupyItem(cape));
            AddMail(q, "Captured", p.Name + " has taken your beach-head. Resist to win it back.", null);
        }

        // Resist the lord (1 or 3 tokens, 3 = stimulated); a win frees the player.
        void Resist(Player p, int tokens)
        {
            Cape held = HeldCape(p);
            if (held == null) { p.Send(MessageType.S2C_BASE_OCCUPY_INFO, Occupy(p)); return; }
            if (!SpendTokens(p, tokens))
                return;
            BattleResultProto result = Fight(p, p.King, tokens == 3);
            p.Send(MessageType.S2C_TOKEN_CHANGE, Int(p.Token));
            p.Send(MessageType.S2C_BASE_RESIATANCE_START, new BaseResistanceBattleResultProto { battleResult = result, stimulated = tokens == 3 });
            if (result.winner != 0)
                return;
            Release(held);
            p.Send(MessageType.S2C_BASE_FREE);
        }
    }
}
