/*
 * Drives one row of an activity list. SetData fills the labels and icon, adds a state badge from
 * m_Atlas, greys or enables the background, and stores the state, slot and activity id. OnClick
 * reads those stored values and picks an action by activity id, or by m_ActType for other ids. It
 * either sends a claim or reward command, or, for stage activities, checks energy and card space
 * before opening the battle. When energy is short, OnEnergyLessTipShow chooses a free or paid
 * energy tip and installs the confirm callback; paid purchases go through CheckBuyEnergyCost.
 */
using UnityEngine;
using System.Collections;

public class ItemActiveChild : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel RewardLabel;
	public UILabel NumLabel;
	public GameObject IconSlot;
	public UIImageButton Background;

	public int m_ActID = -1;
	public int m_Index = -1;
	/// <summary>
	/// Stays -1 until SetData runs; OnClick only acts on 0 or 1.
	/// </summary>
	private int m_State = -1;
	public int m_ActType = -1;
	public int m_ActStage = -1;

	public UISprite m_NormalBackground;
	public UISprite m_GrayBackground;

	public UIAtlas m_Atlas;
	public UIAtlas m_Atlas1;
	public UIAtlas m_CommonAtlas;
	private int m_NeedEnergy;
	/// <summary>
	/// Starts false, so OnClick ignores every click until DisableBackground(true) has run.
	/// </summary>
	private bool m_IsEnable;
	public UISprite stateSprite;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void SetData (string name, int needEnergy, string reward, string icon, int cardID, string numstr, int state, int slot, int actID)
	{
		Utility.DebugLogWarning ("state:" + state, this);
		// Removes the previous badge so a reused row called again keeps only one badge.
		if (stateSprite != null) {
			Destroy (stateSprite.gameObject);
		}
		NameLabel.text = "[fff900]" + name;
		RewardLabel.text = " [00ff00]" + reward;
		NumLabel.text = "[00ff00]" + numstr;
		m_NeedEnergy = needEnergy;
		// States -1 and 2 grey the row, while 0 and 1 enable it. For 0 and 1 a badge is added only
		// when actID is 0, 1 or 2. State 2 gets no badge, and any other state leaves the
		// background as it was.
		if (state == -1) {
			DisableBackground (false);
			
			stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [3].name);
			if (stateSprite) {
				stateSprite.MakePixelPerfect ();
							
				stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
			}
				
		} else if (state == 0) {
			DisableBackground (true);
				
			if (actID == 0 || actID == 1) {
				stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [2].name);
				if (stateSprite) {
					stateSprite.MakePixelPerfect ();
										
					stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
				}
			} else if (actID == 2) {
				stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [2].name);
				if (stateSprite) {
					stateSprite.MakePixelPerfect ();
										
					stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
				}
			}
		} else if (state == 1) {
			DisableBackground (true);
				
			if (actID == 0 || actID == 1) {
				stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [1].name);
				if (stateSprite) {
					stateSprite.MakePixelPerfect ();
										
					stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
				}
			} else if (actID == 2) {
				stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [1].name);
				if (stateSprite) {
					stateSprite.MakePixelPerfect ();
										
					stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
				}
			}
		} else if (state == 2) {
			DisableBackground (false);
		}
		
		GameObject icon_obj;
		
		icon_obj = Globals.Instance.IconManager.GetHeadIcon (icon, -1);
		if (icon_obj != null) {
			icon_obj.transform.parent = IconSlot.transform;
			icon_obj.transform.localPosition = new Vector3 (0, 0, -1);
				
			UISprite sprite = icon_obj.GetComponent<UISprite> ();
			if (sprite != null) {
				sprite.MakePixelPerfect ();
			}
					
			// A non-zero cardID turns the icon into a card head: a collider lets it take input,
			// and CardHeadInfo carries the card id at level 1, reusing an existing component if
			// there is one.
			if (cardID != 0) {
				BoxCollider bc = icon_obj.AddComponent<BoxCollider> ();
				if (bc) {
					bc.size = new Vector3 (1, 1, 1);
				}
					
				CardHeadInfo chi = icon_obj.GetComponent<CardHeadInfo> ();
				if (chi == null) {
					chi = icon_obj.AddComponent<CardHeadInfo> ();
				}
				chi.m_CardID = cardID;
				chi.m_Level = 1;
			}
		}
			
		// OnClick reads these; m_Index is the slot passed to the send commands.
		m_State = state;
		m_Index = slot;
		m_ActID = actID;
	}

	/// <summary>
	/// True enables the background collider, shows the normal sprite and hides the grey one; false
	/// does the reverse. m_IsEnable follows the argument either way and gates OnClick.
	/// </summary>
	public void DisableBackground (bool bEnable)
	{
		m_IsEnable = bEnable;
		if (bEnable) {
			BoxCollider box = Background.GetComponent<BoxCollider> ();
			if (box) {
				box.enabled = true;
			}
		    
			if (m_NormalBackground != null) {
				m_NormalBackground.gameObject.SetActiveRecursively (true);
			}
			if (m_GrayBackground != null) {
				m_GrayBackground.gameObject.SetActiveRecursively (false);
			}
		} else {
			BoxCollider box = Background.GetComponent<BoxCollider> ();
			if (box) {
				box.enabled = false;
			}
		    
			if (m_NormalBackground != null) {
				m_NormalBackground.gameObject.SetActiveRecursively (false);
			}
			if (m_GrayBackground != null) {
				m_GrayBackground.gameObject.SetActiveRecursively (true);
			}
		}
	}
	
	/// <summary>
	/// Swaps in the same badge SetData uses for state -1, without changing m_State or the
	/// background.
	/// </summary>
	public void SetStateTokenFinish ()
	{
		if (stateSprite != null) {
			Destroy (stateSprite.gameObject);
		}
		stateSprite = NGUITools.AddSprite (gameObject, m_Atlas, m_Atlas.spriteList [3].name);
		if (stateSprite) {
			stateSprite.MakePixelPerfect ();
			
			stateSprite.transform.localPosition = new Vector3 (185, -14, -2);
		}
		
	}
	/// <summary>
	/// Compares the price with both gold balances added together. For example, cost 50 against 30
	/// and 10 gold gives 40, so the gold tip appears after 0.1 s. Otherwise the buy command is sent
	/// and the cost is logged.
	/// </summary>
	IEnumerator CheckBuyEnergyCost (int cost)
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		if (cost > (pm.m_gold1 + pm.m_gold2)) {
			yield return new WaitForSeconds (0.1f);
			Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.GoldNotEnough, null);
		} else {
			NetSender.Instance.SendBuyEnergyCmd ();
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyCost (cost);
		}

	}

	private void OnEnergyLessTipShow ()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		
		// Purchases are offered only while the count is below 20. If the VIP level's entry allows
		// more buys than already made (m_BuyTimes 3, count 2), the free tip is shown. Otherwise
		// the price comes from the entry for the next purchase, count + 1.
		if (pm.m_EnergyInfo.count < 20) {
			VipInfo vip = pm.m_VipInfo;
			OtherDataManager odm = Globals.Instance.OtherDataManager;
			AddValueData d = odm.GetEnergyCostData (vip.level);
			if (d != null && d.m_BuyTimes > pm.m_EnergyInfo.count) {
				Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyFree, null);
				// The callback is set after the tip is shown and replaces any earlier one on the
				// shared tips UI.
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () => {
					NetSender.Instance.SendBuyEnergyCmd ();
				};
			} else {
				d = Globals.Instance.OtherDataManager.GetEnergyCostDataByTimes (pm.m_EnergyInfo.count + 1);
				Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyCost, null);
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () => {
					// d is the reassigned entry for purchase count + 1, so its price is the one
					// checked on confirm.
					StartCoroutine (CheckBuyEnergyCost (d.m_BuyPrice));       
				};
			}
		} else {
			Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyNoTimes, null);
		}
	}

	public void OnClick ()
	{
		if (!m_IsEnable) {
			return;
		}
		if (m_ActID == 0) {//每日签到
			// Only slots 0 to 4 are accepted for this activity.
			if (m_Index < 0 || m_Index > 4) {
				return;
			}
		    
			if (m_State == 1) {
				NetSender.Instance.SendContSignReceiveCmd (m_Index);
			}
		} else if (m_ActID == 1) {//VIP分享礼包
			if (m_State == 1) {
				NetSender.Instance.SendVipGiftReceiveCmd (m_Index);
			}
		} else if (m_ActType == (int)NormalActivityManager.ActType.ActType_Stage) {//闯关活动
			// State 0 starts the stage after the energy and card bag checks, each of which shows a
			// tip and stops; state 1 claims the reward.
			if (m_State == 0) {
				Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
				PlayerPropertyMain pm = actor.m_property.m_mainPro;
				if (pm.m_energy < m_NeedEnergy) {//体力不足
					OnEnergyLessTipShow ();
					return;
				}
		        
				//卡牌背包已满
				if (pm.HasCardBagFull ()) {
					Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.CardSlotFull, null);
					return;
				}
		        
				Globals.Instance.GUIListener.OnBattleUIShowFromActive (m_ActID, m_Index);
			} else if (m_State == 1) {
				NetSender.Instance.SendNormalActGetRewardCmd (m_ActID, m_Index);
			}
		} else {
			// Any other activity acts only in state 1.
			if (m_State == 1) {
				NetSender.Instance.SendNormalActGetRewardCmd (m_ActID, m_Index);   
			}
		}
	}
}
