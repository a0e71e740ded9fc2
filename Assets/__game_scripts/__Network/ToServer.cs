/*
 * Drains the messages the network client has received and routes each one by type to the game code
 * that applies it, and wraps the client's connect and close calls. handleProtoMessages pulls from
 * Client.Instance until Receive returns null; each case reads msg.Data as the payload type for
 * that message and either passes the whole payload on or unwraps one value. Most go to
 * NetReceiver.Instance, battle results go to Globals.Instance.BattleManager and the PvP ranking to
 * Globals.Instance.GUIListener. After each message whose type is not -1, including unknown ones,
 * Globals.Instance.MsgFromServer is called.
 */
using System;
using System.Net.Sockets;
using myth;
using ProjectM.Network;
using ProjectM;

namespace ProjectM.NetworkAPI
{
    public class ToServer
    {

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ToServer()
        {
        }

        /// <summary>
        /// Handles every message Receive yields before its first null in one call; anything
        /// received afterwards is handled only by a later call. An exception from a handler or a
        /// cast leaves this call before the remaining messages are read.
        /// </summary>
        public static void handleProtoMessages()
        {
            ProtoMessage msg;
            // Receive is called again after each dispatch, so the loop ends on the first null it
            // yields.
            for (msg = ProjectM.Network.Client.Instance.Receive(); msg != null; msg = ProjectM.Network.Client.Instance.Receive())
            {
                // msg.Type is an int, so each case compares against the enum member cast to int; a
                // type with no case falls through to default.
                switch (msg.Type)
                {
                    case (int)MessageType.S2C_LOGIN_FAIL:
                        {
                            // A failed login is only logged; no receiver is notified.
                            Utility.DebugLog("login fail");
                            break;
                        }
                    case (int)MessageType.S2C_NAME_CONFLICT:
                        {
                            Utility.DebugLog("name conflict");
                            // No payload is read for a name conflict.
                            NetReceiver.Instance.CreateCharError();

                            break;
                        }

                    case (int)MessageType.S2C_NO_CHARACTER:
                        {
                            // Carries no payload; only the type matters.
                            NetReceiver.Instance.LGWNoCharRet();
                            break;
                        }
                    case (int)MessageType.S2C_ENTER_GAME:
                        {
                            // This case uses a direct cast, so a payload of another type throws
                            // InvalidCastException instead of yielding null; only the
                            // enterGameChar field is passed on.
                            EnterGameRetProto data = (EnterGameRetProto)msg.Data;
                            NetReceiver.Instance.SysEnterGameCharInfo(data.enterGameChar);
                            break;
                        }

                    case (int)MessageType.S2C_ADD_CARD:
                        {
                            // From here on payloads are read with as, which yields null on a type
                            // mismatch; cases that pass the payload on hand over that null, while
                            // cases that read .value throw NullReferenceException.
                            CardProto data = msg.Data as CardProto;
                            NetReceiver.Instance.CardAdd(data);
                            break;
                        }
                    case (int)MessageType.S2C_REMOVE_CARD:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Only the int inside the payload is passed, not the proto.
                            NetReceiver.Instance.CardRemove(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_CARD_LEVEL_EXPERIENCE_CHANGE:
                        {
                            CardLevelExperienceProto data = msg.Data as CardLevelExperienceProto;
                            // The level and experience payload is forwarded unchanged.
                            NetReceiver.Instance.CardLevelExpChange(data);
                            break;
                        }
                    case (int)MessageType.S2C_CARD_TRANSFORM:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            // VariableValueProto pairs an id with a value; the receiver gets both
                            // in the proto.
                            NetReceiver.Instance.CardTransform(data);
                            break;
                        }
                    //enter stage
                    case (int)MessageType.S2C_ENTER_STAGE:
                        {
                            // Stage entry and exit payloads are forwarded whole, and unpacking
                            // them is left to the receiver.
                            StageStateProto data = msg.Data as StageStateProto;
                            NetReceiver.Instance.EnterStage(data);
                            break;
                        }
                    case (int)MessageType.S2C_LEAVE_STAGE:
                        {
                            StageLeaveProto data = msg.Data as StageLeaveProto;
                            NetReceiver.Instance.LeaveStage(data);
                            break;
                        }
                    case (int)MessageType.S2C_STAGE_REVIVE:
                        {
                            // Revive carries no payload.
                            NetReceiver.Instance.StageRevive();
                            break;
                        }
                    case (int)MessageType.S2C_NORMAL_STAGE_ID_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Unlike most IntValueProto cases, the whole proto is passed here
                            // rather than its value.
                            NetReceiver.Instance.NormalStageIDChange(data);
                            break;
                        }

                    //player state
                    case (int)MessageType.S2C_ENERGY_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // The resource and level changes below each unwrap one int and call
                            // their own receiver method, so a new counter needs both a new case
                            // and a new method.
                            NetReceiver.Instance.EnergyChange(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_TOKEN_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.TokenChange(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_EXPERIENCE_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.ExperienceChange(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_SILVER_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.SilverChange(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_GOLD1_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.Gold1Change(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_GOLD2_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.Gold2Change(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_LEVELUP:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.LevelupChange(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_STAGE_RESULT:
                        {

                            BattleResultProto data = msg.Data as BattleResultProto;
                            // A stage result skips NetReceiver and starts battle playback through
                            // BattleManager, with false as the second argument.
                            Globals.Instance.BattleManager.StartBattle(data, false);
                            break;
                        }

                    //sandbox
                    case (int)MessageType.S2C_SANDBOX_CHANGE:
                        {
                            SandboxProto data = msg.Data as SandboxProto;
                            // The sandbox payload is passed whole; it has the same shape
                            // ProtoMessageBuilder.buildSandboxChange sends.
                            NetReceiver.Instance.SandboxChange(data);
                            break;
                        }

                    //friend
                    case (int)MessageType.S2C_FRIEND_INIT:
                        {
                            BriefPlayersProto data = msg.Data as BriefPlayersProto;
                            // Friend and stranger lists arrive as BriefPlayersProto and are passed
                            // whole.
                            NetReceiver.Instance.InitFriend(data);
                            break;
                        }
                    case (int)MessageType.S2C_CONCERN_INIT:
                        {
                            BriefPlayersProto data = msg.Data as BriefPlayersProto;
                            // The concern list is passed whole to AddConcerns.
                            NetReceiver.Instance.AddConcerns(data);
                            break;
                        }
                    case (int)MessageType.S2C_CONCERN_REMOVE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Concern removal carries only an int.
                            NetReceiver.Instance.RemoveConcerns(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_CONCERN_TO_FRIEND:
                        {
                            BriefPlayerProto data = msg.Data as BriefPlayerProto;
                            // Becoming a friend delivers a single BriefPlayerProto rather than a
                            // list.
                            NetReceiver.Instance.BecomeFriend(data);
                            break;
                        }
                    case (int)MessageType.S2C_FRIEND_ON:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Friend online, offline and friend-to-concern changes each unwrap one
                            // int.
                            NetReceiver.Instance.FriendOnLine(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_FRIEND_OFF:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.FriendOffLine(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_FRIEND_TO_CONCERN:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.BecomeConcern(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_STRANGERS_INIT:
                        {
                            BriefPlayersProto data = msg.Data as BriefPlayersProto;
                            NetReceiver.Instance.InitStrangers(data);
                            break;
                        }
                    case (int)MessageType.BS2C_FRIEND_COOLDOWN_CHANGE:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            // The cooldown payload is a VariableValueProto forwarded whole.
                            NetReceiver.Instance.FriendCooldown(data);
                            break;
                        }
                    case (int)MessageType.S2C_FRIEND_LEADER_CHANGE:
                        {
                            FriendLeaderCardChangeProto data = msg.Data as FriendLeaderCardChangeProto;
                            // Leader card changes have their own proto, while level changes use
                            // VariableValueProto; both are forwarded whole.
                            NetReceiver.Instance.FriendLeaderCardChange(data);
                            break;
                        }
                    case (int)MessageType.S2C_FRIEND_LEVEL_CHANGE:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            NetReceiver.Instance.FriendLevelChange(data);
                            break;
                        }
                    case (int)MessageType.S2C_COMMON_NOTE_MSG:
                        {
                            NoteProto msgProto = msg.Data as NoteProto;
                            // The note payload is forwarded whole.
                            NetReceiver.Instance.NotifyMessage(msgProto);
                            break;
                        }
                    case (int)MessageType.S2C_CONCERN_SUCCESS:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Success and failure of a concern request each carry one int and go
                            // to separate receiver methods.
                            NetReceiver.Instance.AddConcernSuccess(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_CONCERN_FAIL:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.AddConcernFail(data.value);
                            break;
                        }


                    case (int)MessageType.S2C_BIG_STAGE_STATUS_CHANGE:
                        {
                            BigStageStatusChangeProto data = msg.Data as BigStageStatusChangeProto;
                            // Big-stage status changes pass the whole proto, while the current big
                            // stage arrives as a single int.
                            NetReceiver.Instance.BigStageStatusChange(data);
                            break;
                        }

                    case (int)MessageType.S2C_CURRENT_BIG_STAGE_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.CurrentBigStageChange(data.value);
                            break;
                        }

                    //s2c_quest_finish
                    case (int)MessageType.S2C_QUEST_FINISH:
                        {
                            // Quest finish and submit carry one int each, while the full quest
                            // list comes as QuestsProto.
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.QuestFinished(data.value);
                            break;
                        }

                    //s2c_quest_submit
                    case (int)MessageType.S2C_QUEST_SUBMIT:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.QuestSubmit(data.value);
                            break;
                        }

                    //s2c_quest
                    case (int)MessageType.S2C_QUEST:
                        {
                            QuestsProto data = msg.Data as QuestsProto;
                            NetReceiver.Instance.AddQuestList(data);
                            break;
                        }


                    case (int)MessageType.S2C_CONT_SIGN_REWARD:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // The reward case unwraps an int, while the data case forwards the
                            // whole ContSignProto.
                            NetReceiver.Instance.ContSignReward(data.value);
                            break;
                        }
                    case (int)MessageType.S2C_CONT_SIGN_DATA:
                        {
                            ContSignProto data = msg.Data as ContSignProto;
                            NetReceiver.Instance.ContSignData(data);
                            break;
                        }

                    //login
                    case (int)MessageType.S2C_ACCUMULATE_LOGIN_REWARD:
                        {
                            // Carries no payload.
                            NetReceiver.Instance.AccumulateLoginReward();
                            break;
                        }

                    case (int)MessageType.S2C_SYNC_SERVER_TIME_2_CLIENT:
                        {
                            LongValueProto data = msg.Data as LongValueProto;
                            // The server time arrives as a long in LongValueProto and is unwrapped
                            // before forwarding.
                            NetReceiver.Instance.UpdateRealTime(data.value);
                            break;
                        }

                    case (int)MessageType.S2C_VIPGIFT_RECEIVE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.VipGiftReceive(data.value);
                            break;
                        }


                    //活动
                    case (int)MessageType.S2C_NORMAL_ACTIVITY_LIST:
                        {
                            // Activity lists, item lists and the gotten notice are forwarded
                            // whole, while the operate time arrives as a long and is unwrapped.
                            NormalActivitiesProto data = msg.Data as NormalActivitiesProto;
                            NetReceiver.Instance.NormalActivityList(data);
                            break;
                        }
                    case (int)MessageType.S2C_NORMAL_ACTIVITY_ITEM_LIST:
                        {
                            NormalActivityItemsProto data = msg.Data as NormalActivityItemsProto;
                            NetReceiver.Instance.NormalActivityItemList(data);
                            break;
                        }
                    case (int)MessageType.S2C_NORMAL_ACTIVITY_GOTTEN:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            NetReceiver.Instance.NormalActivityGotten(data);
                            break;
                        }

                    case (int)MessageType.S2C_NORMAL_ACTIVITY_OPERATE_TIME:
                        {
                            LongValueProto data = msg.Data as LongValueProto;
                            NetReceiver.Instance.NormalActivityOperateTime(data.value);
                            break;
                        }

                    //item
                    case (int)MessageType.S2C_ITEM_NUM_CHANGE:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            // Item count changes arrive as a VariableValueProto and go to the
                            // receiver whole.
                            NetReceiver.Instance.ItemNumChange(data);
                            break;
                        }

                    case (int)MessageType.S2C_BUY_ENERGY_NUM:
                        {
                            CountChangeProto data = msg.Data as CountChangeProto;
                            // Energy purchases use CountChangeProto, the same payload as the PvP
                            // refresh count change below.
                            NetReceiver.Instance.BuyEnergy(data);
                            break;
                        }

                    //扩展包裹
                    case (int)MessageType.S2C_BUY_BAG_SLOT:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Bag slot purchases pass just the int.
                            NetReceiver.Instance.BuyBagSlot(data.value);
                            break;
                        }

                    //单抽
                    case (int)MessageType.S2C_CARD_DRAWED:
                        {
                            CardDrawedProto data = msg.Data as CardDrawedProto;
                            // The draw result and the draw activity list are each forwarded whole.
                            NetReceiver.Instance.CardDrawed(data);
                            break;
                        }
                    //抽卡活动
                    case (int)MessageType.S2C_CARD_DRAW_ACTIVITIES:
                        {
                            CardDrawActivitiesProto data = msg.Data as CardDrawActivitiesProto;
                            NetReceiver.Instance.CardDrawActivitiesList(data);
                            break;
                        }

                    //邮件
                    case (int)MessageType.S2C_MAIL_NUM:
                        {
                            MailNumProto data = msg.Data as MailNumProto;
                            // Mail count, list and single-mail payloads are forwarded whole; the
                            // gotten and remove cases pass the LongValueProto itself rather than
                            // its value.
                            NetReceiver.Instance.MailNumInfo(data);
                            break;
                        }
                    case (int)MessageType.S2C_MAIL_LIST:
                        {
                            MailListProto data = msg.Data as MailListProto;
                            NetReceiver.Instance.MailListInfo(data);
                            break;
                        }
                    case (int)MessageType.S2C_MAIL:
                        {
                            MailProto data = msg.Data as MailProto;
                            NetReceiver.Instance.MailInfo(data);
                            break;
                        }
                    case (int)MessageType.S2C_MAIL_GOTTEN:
                        {
                            LongValueProto data = msg.Data as LongValueProto;
                            NetReceiver.Instance.MailGotten(data);

                            break;
                        }
                    case (int)MessageType.S2C_MAIL_REMOVE:
                        {
                            LongValueProto data = msg.Data as LongValueProto;
                            NetReceiver.Instance.MailRemove(data);
                            break;
                        }

                    //ServerDisconnect
                    case (int)MessageType.ServerDisconnect:
                        {
                            // A disconnect carries no payload and, if its type is not -1, still
                            // reaches the MsgFromServer call below.
                            NetReceiver.Instance.ServerDisconnect();
                            break;
                        }

                    case (int)MessageType.S2C_PVP_RESULT:
                        {
                            HegemonyBattleResultProto data = msg.Data as HegemonyBattleResultProto;
                            // PvP results skip NetReceiver and go straight to BattleManager, as
                            // stage results do.
                            Globals.Instance.BattleManager.StartPVPBattle(data);
                            break;
                        }
                    case (int)MessageType.S2C_PVP_TARGET_STATUS_CHANGE:
                        {
                            VariableValueProto data = msg.Data as VariableValueProto;
                            // PvP target status, refresh count and target list updates are
                            // forwarded whole.
                            NetReceiver.Instance.PvpTargetStatusChange(data);
                            break;
                        }
                    case (int)MessageType.S2C_PVP_REFRESH_COUNT_CHANGE:
                        {
                            CountChangeProto data = msg.Data as CountChangeProto;
                            NetReceiver.Instance.PvpRefreshCountChange(data);
                            break;
                        }
                    case (int)MessageType.S2C_PVP_GET_TARGETS:
                        {
                            HegemonyTargetsProto data = msg.Data as HegemonyTargetsProto;
                            NetReceiver.Instance.PvpTargetsChange(data);
                            break;
                        }

                    case (int)MessageType.S2C_PVP_GET_RANKING:
                        {
                            BriefPlayersProto data = msg.Data as BriefPlayersProto;

                            // data must not be null here: its count and every entry are logged as
                            // warnings before the UI is told.
                            Utility.DebugLogWarning("MessageTypeDefine.S2C_HEGEMONY_RANKING_CHANGE: count:" + data.concerns.Count);
                            for (int i = 0; i < data.concerns.Count; i++)
                            {
                                BriefPlayerProto b = data.concerns[i];
                                Utility.DebugLogWarning("BriefPlayersProto:id:" + b.id+" isFriend:"+b.isFriend+" leaderCardId:"+b.leaderCardId+
                                    " leaderCardLevel:"+b.leaderCardLevel+ " level:" + b.level+" name"+ b.name);
                            }

                            // The ranking goes to the GUI listener rather than NetReceiver.
                            Globals.Instance.GUIListener.OnPVPRankUIShow(data);
                            break;
                        }
                    case (int)MessageType.S2C_PVP_PAY:
                        {
                            HegemonyGetPayProto data = msg.Data as HegemonyGetPayProto;
                            // The PvP pay payload is forwarded whole.
                            NetReceiver.Instance.PvpGetpay(data);
                            break;
                        }
                    case (int)MessageType.S2C_RANK_EXP_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Rank experience and rank level each unwrap one int.
                            NetReceiver.Instance.RankExpChange(data.value);
                            break;
                        }

                    case (int)MessageType.S2C_RANK_LEVEL_CHANGE:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            NetReceiver.Instance.RankLevelChange(data.value);
                            break;
                        }


                    case (int)MessageType.S2C_NEW_GUIDE_STEP:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // The new guide step is unwrapped to its int.
                            NetReceiver.Instance.NewGuideStepChange(data.value);

                            break;
                        }

                    //占领玩法

                    case (int)MessageType.S2C_BASE_WALL_INFO:
                        {
                            IntValuesProto data = msg.Data as IntValuesProto;
                            // The five base building cases share IntValuesProto and each call
                            // their own setter, so only the message type tells them apart.
                            NetReceiver.Instance.SetWallInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_MINE_INFO:
                        {
                            IntValuesProto data = msg.Data as IntValuesProto;
                            NetReceiver.Instance.SetMineInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_BARRACK_INFO:
                        {
                            IntValuesProto data = msg.Data as IntValuesProto;
                            NetReceiver.Instance.SetBarrackInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_ORDNANCE_INFO:
                        {
                            IntValuesProto data = msg.Data as IntValuesProto;
                            NetReceiver.Instance.SetOrdnanceInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_COUNCIL_INFO:
                        {
                            IntValuesProto data = msg.Data as IntValuesProto;
                            NetReceiver.Instance.SetCouncilInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_MINE_INCOME_INFO:
                        {
                            MineIncomeProto data = msg.Data as MineIncomeProto;
                            // Mine income, occupation and target payloads each have their own
                            // proto type and are forwarded whole.
                            NetReceiver.Instance.SetMineIncomeInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_OCCUPY_INFO:
                        {
                            OccupyProto data = msg.Data as OccupyProto;
                            NetReceiver.Instance.SetOccupyInfo(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_TARGET_INFO:
                        {
                            BaseTargetsProto data = msg.Data as BaseTargetsProto;
                            NetReceiver.Instance.SetBeachHeadTargets(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_FREE_CAPECOLLINSON:
                        {
                            IntValueProto data = msg.Data as IntValueProto;
                            // Unlike the add case, freeing passes a whole IntValueProto rather
                            // than its value.
                            NetReceiver.Instance.RemoveCapeCollinson(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_ADD_CAPECOLLINSON:
                        {
                            OccupyItemProto data = msg.Data as OccupyItemProto;
                            // Adding passes the whole OccupyItemProto.
                            NetReceiver.Instance.AddCapeCollinson(data);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_RESIATANCE_RESULT:
                        {
                            BattleResultProto data = msg.Data as BattleResultProto;
                            // The base resistance result plays through StartBeachHeadBattle with
                            // false, while the resistance start uses its own proto and
                            // StartResistBattle.
                            Globals.Instance.BattleManager.StartBeachHeadBattle(data, false);
                            break;
                        }

                    case (int)MessageType.S2C_BASE_RESIATANCE_START:
                        {
                            BaseResistanceBattleResultProto data = msg.Data as BaseResistanceBattleResultProto;
                            Globals.Instance.BattleManager.StartResistBattle(data);

                            break;
                        }

                    case (int)MessageType.S2C_BASE_FREE:
                        {
                            // Carries no payload.
                            NetReceiver.Instance.BeachHeadFree();
                            break;
                        }


                    case (int)MessageType.S2C_VIP_DATA:
                        {
                            VipProto data = msg.Data as VipProto;
                            // VIP data is forwarded whole.
                            NetReceiver.Instance.SetVipData(data);
                            break;
                        }

                    default:
                        {
                            // Unknown types are only logged, but they still count as a server
                            // message in the check below.
                            Utility.DebugLog("miss cmd id:" + msg.Type);
                            break;
                        }
                }

                // Type -1 is kept out of the MsgFromServer notification; any other message,
                // handled or unknown, triggers it once after its case completes.
                if (msg != null && msg.Type != -1)
                {
                    Globals.Instance.MsgFromServer();
                }
            }
        }

        public static bool connect(string host, int port)
        {
            // Returns whatever Client.Instance.Connect reports for the host and port; no state is
            // kept here.
            return Client.Instance.Connect(host, port);
        }

        public static void close()
        {
            // Closes the shared client, the same Client.Instance that handleProtoMessages reads
            // from.
            Client.Instance.Close();
        }
    }
}
