/*
 * Shows one battle stage entry and starts it on click. SetData records the stage's energy cost,
 * name, icon and id, and tags the cost when energy is short. For big stages it either locks the
 * entry behind its prerequisite or shows the remaining tries via SetTimes. OnClick rechecks energy
 * against live player values, then tries, the lock and card bag space. On success it opens friend
 * selection and saves the stage for sharing, analytics and auto battle. Each of those checks that
 * stops the click also turns auto battle off.
 */
using UnityEngine;
using System.Collections;

public class ItemBattle : MonoBehaviour
{
    public UILabel CostLabel;
    public UILabel NameLabel;
    public UILabel TimesLabel;
    public GameObject IconSlot;
    public GameObject StateSlot;
    /// <summary>
    /// Passed to friend selection on click; SetData does not assign it, unlike m_BattleStageID,
    /// which comes from the stage data.
    /// </summary>
    public int m_StageID;
    public int m_BattleStageID;

    public UIAtlas BattleAtlas;

    private bool m_bLessEnergy = false;
    private int m_NeedEnergy = 0;
    private bool m_bDisable = false;
    private bool m_bBigStage = false;
    private int m_LeftTimes = 0;

    public delegate void OnNewGuideClick();
    
    /// <summary>
    /// When set, it is invoked at the end of any click that gets past the energy and tries checks,
    /// and auto battle is then turned off.
    /// </summary>
    public OnNewGuideClick m_OnNewGuideClick;
    
    private string StrStageName = string.Empty;
    private string StrStageBoss = string.Empty;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(StageData sd, bool bFinish, int times, bool bBigStage)
    {
        LangManager lm = Globals.Instance.LangManager;
        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = actor.m_property.m_mainPro;
        string str = string.Empty;
        m_NeedEnergy = sd.needEnergy;
        // Energy is compared here only for the colour tag. OnClick recomputes m_bLessEnergy
        // because energy can change after the row is built.
        if (pm.m_energy < sd.needEnergy) {
            str = "[ff0000]";
            m_bLessEnergy = true;
        }
        
        string[] args = new string[1];
        args[0] = sd.needEnergy.ToString();
        CostLabel.text = str + Globals.Instance.LangManager.GetStringWithArgs(3, args);
        NameLabel.text = sd.StageName;
        
        StrStageName = sd.StageName;
        m_BattleStageID = sd.StageID;

        m_bBigStage = bBigStage;
        m_LeftTimes = times;
        if (bBigStage) {
            // A prerequisite id at or beyond the current normal stage id means it is not cleared
            // yet. The row is then locked and the label names the prerequisite stage. Negative
            // times leave the tries label untouched.
            if (sd.preStageID >= pm.m_StageInfo.currentNormalStageID) {//前置关没开
                m_bDisable = true;
                bool bBig = false;
                StageData psd = Globals.Instance.StageManager.GetStageData(sd.preStageID, out bBig);
                string[] strArr = new string[1];
                strArr[0] = psd.StageName;
                TimesLabel.text = "[ff0000]" + lm.GetStringWithArgs(57, strArr);
            } else {
                if (times >= 0) {
                    SetTimes(times);
                }      
            }    
        }
            
        //icon
        GameObject icon_obj;
        icon_obj = Globals.Instance.IconManager.GetHeadIcon(sd.StageIcon, -1);
        if (icon_obj != null) {
            icon_obj.transform.parent = IconSlot.transform;
            icon_obj.transform.localPosition = new Vector3(0, 0, -5);

            UISprite sprite = icon_obj.GetComponent<UISprite>();
            if (sprite != null) {
                sprite.MakePixelPerfect();
            }

            StrStageBoss = sd.StageIcon;
        }

        if (bFinish) {
            // Finished stages get a badge in StateSlot, drawn at depth 1.
            UISprite pSprite = NGUITools.AddSprite(StateSlot, BattleAtlas, BattleAtlas.spriteList[14].name);
            if (pSprite) {
                pSprite.transform.localPosition = new Vector3(0, 0, -2);
                pSprite.MakePixelPerfect();
                pSprite.depth = 1;
            }
        }
    }

    /// <summary>
    /// Builds the prefix text, adds a colour tag when no tries remain, then shows times over a
    /// fixed 2. For example, 1 gives the prefix followed by "1/2".
    /// </summary>
    public void SetTimes(int times)
    {
        string str = Globals.Instance.LangManager.GetString(16);
        if (times == 0) {
            str += "[ff0000]";
        }
        TimesLabel.text = str + times + "/" + 2;
    }
    
    IEnumerator CheckBuyEnergyCost (int cost)
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		// Same gold check as the activity rows: the price must not exceed both balances combined,
		// otherwise the gold tip appears after 0.1 s.
		if (cost > (pm.m_gold1 + pm.m_gold2)) {
			yield return new WaitForSeconds (0.1f);
			Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.GoldNotEnough, null);
		} else {
			NetSender.Instance.SendBuyEnergyCmd ();
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyCost (cost);
			
		}
        
	}
    public void OnClick()
    {
        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = actor.m_property.m_mainPro;

        //体力不够
        m_bLessEnergy = pm.m_energy < m_NeedEnergy;
        if (m_bLessEnergy) {       
            // Same purchase choice as the activity rows. Below 20 purchases it is free if the VIP
            // entry allows more buys than made; otherwise it is priced by the entry for purchase
            // count + 1.
            if (pm.m_EnergyInfo.count < 20) {
                VipInfo vip = pm.m_VipInfo;
                OtherDataManager odm = Globals.Instance.OtherDataManager;
                AddValueData d = Globals.Instance.OtherDataManager.GetEnergyCostData (vip.level);
				if (d != null && d.m_BuyTimes > pm.m_EnergyInfo.count) {
					Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyFree, null);
					Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () => {
						NetSender.Instance.SendBuyEnergyCmd ();
					};
				} else {
					d = Globals.Instance.OtherDataManager.GetEnergyCostDataByTimes (pm.m_EnergyInfo.count + 1);
					Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyCost, null);
					Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () => {
						StartCoroutine (CheckBuyEnergyCost (d.m_BuyPrice));       
					};
				}
			} else {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyNoTimes, null);
            }
            // Whenever the click stops here, auto battle is turned off.
            Globals.Instance.AutoBattleManager.enableAutoBattle(false);
            return;
        }

        //挑战大关剩余次数为0
        if (m_bBigStage && m_LeftTimes <= 0) {
            Globals.Instance.AutoBattleManager.enableAutoBattle(false);
            return;
        }
        
        // A locked stage skips this block but still reaches the guide callback below.
        if (!m_bDisable) {
            //卡牌背包已满
            if (pm.HasCardBagFull()) {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardSlotFull, null);
                Globals.Instance.AutoBattleManager.enableAutoBattle(false);
            } else {
                Globals.Instance.GUIListener.battleUI.OnSelectFriendShow(m_StageID, false,false);
                Globals.Instance.ShareManager.SaveBossStageInfo(StrStageName, StrStageBoss);
                Globals.Instance.DataAnalysisManager.CollectBattleID(m_BattleStageID);
                
                // The id saved is m_BattleStageID from the stage data, not m_StageID used for
                // friend selection.
                Globals.Instance.AutoBattleManager.battleStageID = m_BattleStageID;
                Utility.DebugLog(">>>>auto battle save stageid:" + m_BattleStageID,this);
            }

        }

        if (m_OnNewGuideClick != null) {
            m_OnNewGuideClick();
            Globals.Instance.AutoBattleManager.enableAutoBattle(false);
        }
    }

}
