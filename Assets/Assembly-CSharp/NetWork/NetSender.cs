/*
 * Sends client-to-server requests through one shared NetSender. Each public Send method builds a
 * single message with ProtoMessageBuilder, tags it with a ProtoIndexes value and hands it to
 * Client.Instance.Send. Before sending, most methods call Globals.Instance.CheckServerConnect and
 * then Globals.Instance.WaitFromServer, and return without sending if either returns false.
 * Because of the early return, WaitFromServer is not called when the connection check fails.
 * Methods taking bIgnore skip WaitFromServer when it is true, and a few methods skip one or both
 * checks. Connect and Close pass straight through to Client.Instance, so the sender keeps no state
 * of its own.
 */
using System.Collections.Generic;


using ProjectM;
using ProjectM.Network;

/// <summary>
/// Singleton
/// Usage: call Instance first.
/// </summary>
public class NetSender
{
	/// <summary>
	/// Assigned once by the static constructor before the class is first used, so Instance never
	/// returns null and all callers share this one object.
	/// </summary>
	private static readonly NetSender instance;
	/// <summary>
	/// The private constructor stops other code from creating more instances; instance is the
	/// class's only field.
	/// </summary>
	private NetSender(){}
	static NetSender(){
		instance = new NetSender();
	}
	
	// Return the singleton instance
	public static NetSender Instance {
		get { return instance; }
	}
	/// <summary>
	/// Closes the connection held by Client.Instance; NetSender itself has nothing to release.
	/// </summary>
	public void Close()
	{
		Client.Instance.Close();
	}
	/// <summary>
	/// Returns the result of Client.Instance.Connect unchanged; none of the send methods call it.
	/// </summary>
	public bool Connect(string host, int port)
	{
		return Client.Instance.Connect(host, port);
	}
	
	/// <summary>
	/// Builds the login message from sessionID. Unlike most senders it skips CheckServerConnect and
	/// only calls WaitFromServer, so a false result from that call alone stops the send.
	/// </summary>
	public void SendCheckSessionID(string sessionID)
    {
        if (!Globals.Instance.WaitFromServer())
            return;

		Client.Instance.Send(ProtoMessageBuilder.buildLogin(sessionID));
    }

    /// <summary>
    /// Packs name and cardID into one message. Both checks must pass, in order, or nothing is sent,
    /// and because the method returns void the caller gets no sign of it.
    /// </summary>
    public void SendCreateCharInfo(string name, int cardID)
    {
        if (!Globals.Instance.CheckServerConnect())
           return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SCreateChar(name, cardID));
    }

    /// <summary>
    /// When bIgnore is true, WaitFromServer is skipped and only the connection check can stop the
    /// send; when it is false the method behaves like the other senders. The message carries only
    /// the C2S_PVE_BATTLE_START index.
    /// </summary>
    public void SendStartPveBattleCmd(bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_PVE_BATTLE_START));
    }

    public void SendStageContinueCmd()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_PVE_BATTLE_CONTINUE));
    }

    /// <summary>
    /// stageID, isBigStage and helpid go to buildEnterStage together with the C2S_PVE_BATTLE_ENTER
    /// index; bIgnore works as in SendStartPveBattleCmd.
    /// </summary>
    public void SendEnterStageCmd(int stageID, bool isBigStage, int helpid, bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildEnterStage((int)ProtoIndexes.C2S_PVE_BATTLE_ENTER, stageID, isBigStage,helpid));
    }

    public void SendLeaveStageCmd()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_PVE_BATTLE_LEAVE));
	}

    /// <summary>
    /// Uses C2S_PVE_BATTLE_CONTINUE_GO, which is a different index from the C2S_PVE_BATTLE_CONTINUE
    /// used by SendStageContinueCmd, though both send a blank message.
    /// </summary>
    public void SendStageRevive()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_PVE_BATTLE_CONTINUE_GO));
    }

	/// <summary>
	/// The sandbox dictionary, leader and friend are packed into one message by buildSandboxChange;
	/// when bIgnore is true, WaitFromServer is skipped.
	/// </summary>
	public void SendSandboxChangeCmd(Dictionary<int, long> sandbox, int leader,int friend,bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildSandboxChange((int)ProtoIndexes.C2S_SANDBOX_CHANGE, sandbox, leader,friend));
    } 

    public void SendAddConcernCmd(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_ADD_CONCERN, id));
    } 

    /// <summary>
    /// Only the connection check runs here. WaitFromServer is not called, so this send goes out
    /// even when the other senders would be held back by it.
    /// </summary>
    public void SentConcernNoteCmd(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_SEND_NOTE, id));
    }

    public void SendRemoveConcernCmd(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;


        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_REMOVE_CONCERN,id));
    }

    public void SendOtherPlayerInfoCmd(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_OTHER_PLAYER_INFO, id));
    }

    /// <summary>
    /// Sends the target id and the list of item ids through buildCardStrength under the
    /// C2S_STRENGTH_DO index.
    /// </summary>
    public void SendCardStrengthCmd(int id, List<int> items)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildCardStrength((int)ProtoIndexes.C2S_STRENGTH_DO, id, items));
    }

    /// <summary>
    /// Reuses buildCardStrength with the C2S_TRANSFORM_DO index, so transform and strengthen share
    /// one message layout and differ only in their index.
    /// </summary>
    public void SendCardTransformCmd(int id, List<int> items)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildCardStrength((int)ProtoIndexes.C2S_TRANSFORM_DO, id, items));
        // The logging runs after Send, so it records what was passed in, not whether the send got
        // through. For items = [5, 7] it logs the id, then items[0]=5 and items[1]=7. An empty
        // list logs count ==0 and no item lines. items.Count is read here, so items must not be
        // null.
        Utility.DebugLogWarning("SendCardTransformCmd id:" + id);
        if (items.Count == 0)
            Utility.DebugLogWarning("count ==0");
        for (int i = 0; i < items.Count; i++)
        {
            Utility.DebugLogWarning("SendCardTransformCmd items[" + i + "]=" + items[i]);
        }

    }

    public void SendQuestFinishCmd(int questid)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_QUEST_FINISH, questid));
    }    

    public void SendContSignReceiveCmd(int index)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_SIGN_RWA_CONT, index));
    }

    public void SendVipGiftReceiveCmd(int index)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_VIP_GIFT_RECEIVE, index));
    }

    public void SendNormalActGetCmd()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_NORMAL_ACT_GET));
    }

    /// <summary>
    /// bIgnore defaults to false, so a call that passes only id still goes through WaitFromServer.
    /// </summary>
    public void SendNormalActGetItemCmd(int id,bool bIgnore = false)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_NORMAL_ACT_GET_ITEM, id));
    }

    /// <summary>
    /// Like SendEnterStageCmd, but id, itemID and helperid are packed by buildNormalActEnterStage
    /// under C2S_NORMAL_ACT_ENTER.
    /// </summary>
    public void SendNormalActEnterStageCmd(int id, int itemID, int helperid, bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildNormalActEnterStage((int)ProtoIndexes.C2S_NORMAL_ACT_ENTER, id, itemID,helperid));
    }
    /// <summary>
    /// buildC2SVariableValue takes the index followed by two ints, here id and itemID.
    /// SendDrawCardCmd and SendBeachHeadAttack use the same builder with their own pair of values.
    /// </summary>
    public void SendNormalActGetRewardCmd(int id, int itemID)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SVariableValue((int)ProtoIndexes.C2S_NORMAL_ACT_REWARD, id, itemID));
    }

    public void SendItemComposeCmd(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_ITEM_COMPOSE, id));
    }

    //体力
    public void SendBuyEnergyCmd()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_BUY_ENERGY));
    }

    //刷卡
    public void SendDrawCardCmd(int id, int type)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SVariableValue((int)ProtoIndexes.C2S_CARD_DRAW_DO, id, type));
    }

    /// <summary>
    /// The card ids go out as one message of int values. SendExplodeCardCmd and the deploy methods
    /// below use the same builder with other indexes.
    /// </summary>
    public void SendSellCardCmd(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_CARD_SELL, cards));
    } 

    public void SendExplodeCardCmd(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_CARD_EXPLODE, cards));
    } 

    public void SendCardDrawActivityListCmd()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_CARDDRAW_ACTIVITY_LIST));
    }

    public void SendMailGetList()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_MAIL_GETLIST));
    }
    /// <summary>
    /// Mail ids are long, so they go through buildC2SLongProto rather than the int builder;
    /// SendMailGetReward and SendMailRemove do the same.
    /// </summary>
    public void SendMailGetInfo(long mailID)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SLongProto((int)ProtoIndexes.C2S_MAIL_GETINFO, mailID));
    }
    public void SendMailGetReward(long mailID)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SLongProto((int)ProtoIndexes.C2S_MAIL_GETREWARD, mailID));
    }
    public void SendMailRemove(long mailID)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SLongProto((int)ProtoIndexes.C2S_MAIL_REMOVE, mailID));
    }

    /// <summary>
    /// instID is sent as a single int, and bIgnore true skips WaitFromServer.
    /// SendHegemonyThreeTokenFight differs only in its index.
    /// </summary>
    public void SendHegemonyOneTokenFight(int instID,bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_HEGEMONY_ONE_TOKEN_FIGHT, instID));
    }

    public void SendHegemonyThreeTokenFight(int instID, bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_HEGEMONY_THREE_TOKEN_FIGHT, instID));
    }

    /// <summary>
    /// times is sent as given, with no check on its value before the request goes out.
    /// </summary>
    public void SendHegemonyRefresh(int times)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_HEGEMONY_REFRESH, times));
    }

    public void SendHegemonyGetPay()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_HEGEMONY_GET_PAY));
    }
    //支付
    public void SendBuyToken(int num)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_BUY_TOKEN, num));
    }

    //引导
    public void SendGuideNext(int index)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_GUIDE_NEXT, index));
    }


    //兵营配卡
    public void SendBarrackDeploy(List<int> cards)
    {
        // Sends the whole cards list as int values under C2S_BARRACK_DEPLOY. The ordnance,
        // council, wall and mine deploy methods follow the same pattern with their own indexes.
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_BARRACK_DEPLOY, cards));
    }

    //弹药
    public void SendOrdnanceDeploy(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_ORDNANCE_DEPLOY, cards));
    }

    public void SendCouncilDeploy(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_COUNCIL_DEPLOY, cards));
    }   

    public void SendWallDeploy(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_WALL_DEPLOY, cards));
    }  

    public void SendMineDeploy(List<int> cards)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntValuesProto((int)ProtoIndexes.C2S_MINE_DEPLOY, cards));
    }

    public void SendGetMineIncomeInfo()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_MINE_INCOME));
    }

    public void SendHarvestOwnMineIncome()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_HARVEST_MINE_INCOME));
    }

    /// <summary>
    /// Unlike SendHarvestOwnMineIncome, which sends a blank message, this request carries an int
    /// id.
    /// </summary>
    public void SendHarvestCapeMineIncome(int id)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SIntProto((int)ProtoIndexes.C2S_HARVEST_CAPEMINE_INCOME,id));
    }  
    
    public void SendGetOccupyInfo()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_GET_OCCUPY_INFO));
    }

    public void SendBeachHeadGetTargets() 
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_BEACH_HEAD_GET_TARGETS));
    }

    public void SendBeachHeadAttack(int id,int val,bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        // id and val become the two ints of buildC2SVariableValue, in that order.
        Client.Instance.Send(ProtoMessageBuilder.buildC2SVariableValue((int)ProtoIndexes.C2S_BEACH_HEAD_ATTACK, id, val));
    }

    /// <summary>
    /// bIgnore true skips WaitFromServer, as in the other bIgnore senders.
    /// </summary>
    public void SendBeachHeadResistance(int token,bool bIgnore)
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!bIgnore)
        {
            if (!Globals.Instance.WaitFromServer())
                return;
        }

        // token selects one of two blank messages. A value equal to
        // BeachHeadData.BEACH_HEAD_RESIST_ONE_TOKEN sends C2S_BEACH_HEAD_RESIST_ONE_TOKEN, and a
        // value equal to BEACH_HEAD_RESIST_THREE_TOKEN sends the three-token index. Any other
        // value sends nothing, even though WaitFromServer may already have been called.
        if (token == BeachHeadData.BEACH_HEAD_RESIST_ONE_TOKEN)
        {
            Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_BEACH_HEAD_RESIST_ONE_TOKEN));
        }
        else if (token == BeachHeadData.BEACH_HEAD_RESIST_THREE_TOKEN)
        {
            Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_BEACH_HEAD_RESIST_THREE_TOKEN));
        }
    }


    public void SendAccumulateLoginReward()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;

        if (!Globals.Instance.WaitFromServer())
            return;

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_ACCUMULATE_LOGIN_REWARD));
    }

    /// <summary>
    /// Only CheckServerConnect guards this send; WaitFromServer is not called, as in
    /// SentConcernNoteCmd.
    /// </summary>
    public void SendGetBill()
    {
        if (!Globals.Instance.CheckServerConnect())
            return;
        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_GETSINGLEBILL));
    }
}
