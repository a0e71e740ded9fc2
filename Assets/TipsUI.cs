/*
 * Shows a popup tip that turns on one of eight panel objects and writes a localized message into a
 * shared label, both chosen by a TipType. A caller first runs Init, which uses OnLayoutShow and
 * DoLayout to pick the panel and then sets the label's position and text for that type. For the
 * GetCard, BattleRevive and BeachHeadUnLockSlot tips, the caller then runs SetGetCardData,
 * SetBattleReviveData or SetBeachHeadUnLockSlot to fill in content that Init leaves out.
 * SetBattleReviveData stores the cost in m_ReviveCost, and OnReviveBtnClick reads it. Most button
 * handlers open another screen through GUIListener and then destroy this tip, and destroying the
 * tip unloads unused assets.
 */
using UnityEngine ;

public class TipsUI : MonoBehaviour {
	/// <summary>
	/// Each of the eight panels from here to GlodNotEnoughWnd maps to one DoLayout flag, in the
	/// same order, and OnLayoutShow turns exactly one of them on for every TipType.
	/// </summary>
	public GameObject CardFullWnd ;
	public GameObject ReviveWnd ;
	public GameObject CardLevelupWnd ;
	public GameObject SilverLessWnd ;
	public GameObject EnergyLessWnd ;
	public GameObject GetCardWnd ;
	public GameObject PvPRefreshCostWnd ;
	public GameObject GlodNotEnoughWnd ;
	/// <summary>
	/// A single label holds the text for every tip type. Init rewrites its position and usually its
	/// text, and some branches also widen its lineWidth.
	/// </summary>
	public UILabel DescLabel ;
	/// <summary>
	/// Parent transform under which SetGetCardData instantiates the role card.
	/// </summary>
	public GameObject IconSlot ;
	/// <summary>
	/// SetGetCardData reads StarSlots[i] for each i below maxStarLvl, so the array must hold at
	/// least that many entries.
	/// </summary>
	public GameObject [] StarSlots ;
	/// <summary>
	/// SetGetCardData draws the sprites at index 2 and index 3 of this atlas's sprite list as the
	/// background star and the filled star.
	/// </summary>
	public UIAtlas m_CommonAtlas ;

	/// <summary>
	/// Written only by SetBattleReviveData and read by OnReviveBtnClick. It stays 0 if
	/// SetBattleReviveData is never called, and then any silver amount of 0 or more passes the
	/// check.
	/// </summary>
	private int m_ReviveCost ;
	/// <summary>
	/// Runs from OnConfirmBtnClick, and the window closes only when this is set.
	/// </summary>
	public TipsUI.OnConfirmClick m_OnConfirmClick ;
	/// <summary>
	/// Optional; OnReturnBtnClick destroys the window whether or not this is set.
	/// </summary>
	public TipsUI.OnReturnClick	m_OnReturnClick ;
	/// <summary>
	/// OnLayoutShow maps each value to one panel, and Init maps most values to a message. GetCard,
	/// BattleRevive and BeachHeadUnLockSlot get their text from the separate setter methods.
	/// </summary>
	public enum TipType {
		CardSlotFull ,
		BattleRevive,
		CardLevelup,
		SilverNotEnough,
		GoldNotEnough,
		TokenNotEnough,
		TokenNotEnoughByStimulate,
		EnergyLess,
		MailRemove,
		GetCard,
		InputNameUnLegal,
		CardInBeachHead,
		CardNotToMaxLevel,
		CardInSandbox,
		PvPRefresh,
		PvPRefreshCost,
		PvPRefreshNoTimes,
		PvPRefreshRealTrue,
		BuyEnergyFree,
		BuyEnergyCost,
		BuyEnergyNoTimes,
		PvPEnterLevelLimit,
		GetPVPPay,
		BeachHeadHasLeftTime,
		BeachHeadUnLockSlot,
		BeachHeadRefreshConquers,
		BeachHeadFuncUnlock,
		BeachHeadNoneSilver,
		BeachHeadGetMineReward,
		CardMaxTransform,
		CardMaxLevelToTransform,
		CardTransformMaterialNotEnough,
		AddConcernIDEmpty,
		AddConcernSuccess,
		AddConcernFail,
		AddConcernOrHasFriend,
		MaxLeaderShip,
		DrawCard,
		DrawCardItem,
		DrawCardContItem,
		AddCardSlots,
		SellCards,
		ExplodeCards,
		WarningSelectLevelupCard,
		WarningSelectConsumeCards,
		WarningSelectTransCard,
		WarningSelectSellCards,
		WarningSelectExplodeCards,
		QuitGame,
		LoginError,
		NameOrPwEmpty,
		SignInNameAlreadyExist,
		AutoBattleNeedVip,
		SpeedupNeedUsrLv5,
		SpeedupNeedUsrLv30,
		SpeedupNeedVip1,
		SpeedupNeedVip6,
		LoginNetError,
		WarningSelectService,
	} ;
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
		/** @do 适配屏幕宽度 */
		this.transform.localScale = new Vector3(Globals.Instance.WidthScale , 1 , 1) ;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}

	/// <summary>
	/// The flags follow the order of the panel fields. The first six panels set both
	/// gameObject.active and SetActiveRecursively, while PvPRefreshCostWnd and GlodNotEnoughWnd use
	/// only SetActiveRecursively.
	/// </summary>
	void DoLayout(bool bCardFull , 
				  bool bRevive , 
				  bool bCardLevelup , 
				  bool bSilverLess,
				  bool bEnergyLess,
				  bool bGetCard,
				  bool bPvPRefresh,
				  bool bGoldNotEnough) {
		CardFullWnd.gameObject.active = bCardFull ;	
		CardFullWnd.SetActiveRecursively( bCardFull ) ;

		ReviveWnd.gameObject.active = bRevive ;	
		ReviveWnd.SetActiveRecursively( bRevive ) ;

		CardLevelupWnd.gameObject.active = bCardLevelup ;
		CardLevelupWnd.SetActiveRecursively( bCardLevelup ) ;
		
		SilverLessWnd.gameObject.active = bSilverLess ;
		SilverLessWnd.SetActiveRecursively( bSilverLess ) ;

		EnergyLessWnd.gameObject.active = bEnergyLess ;
		EnergyLessWnd.SetActiveRecursively( bEnergyLess ) ;
		
		GetCardWnd.gameObject.active = bGetCard ;
		GetCardWnd.SetActiveRecursively( bGetCard ) ;
		
		PvPRefreshCostWnd.SetActiveRecursively( bPvPRefresh ) ;

		GlodNotEnoughWnd.SetActiveRecursively( bGoldNotEnough ) ;
	}

	/// <summary>
	/// Every TipType value falls into exactly one branch, so each call leaves exactly one panel
	/// active and the other seven off.
	/// </summary>
	void OnLayoutShow(TipType type)
	{
		if(type == TipType.CardSlotFull)
		{
			DoLayout(true , false , false , false , false , false , false , false) ;
		}
		else if(type == TipType.BattleRevive)
		{
			DoLayout(false , true , false , false , false , false , false , false) ;
		}
		else if(type == TipType.CardLevelup)
		{
			DoLayout(false , false , true , false , false , false , false , false) ;
		}
		else if(type == TipType.SilverNotEnough ||
				type == TipType.InputNameUnLegal ||
				type == TipType.BuyEnergyNoTimes ||
				type == TipType.PvPRefreshNoTimes ||
				type == TipType.PvPEnterLevelLimit ||
				type == TipType.BeachHeadUnLockSlot ||
				type == TipType.BeachHeadRefreshConquers ||
				type == TipType.BeachHeadFuncUnlock ||
				type == TipType.CardInBeachHead ||
				type == TipType.CardInSandbox ||
				type == TipType.CardNotToMaxLevel ||
				type == TipType.CardMaxTransform ||
				type == TipType.CardTransformMaterialNotEnough ||
				type == TipType.AddConcernIDEmpty ||
				type == TipType.AddConcernFail ||
				type == TipType.AddConcernSuccess ||
				type == TipType.MaxLeaderShip ||
				type == TipType.AddConcernOrHasFriend ||
				type == TipType.SellCards ||
				type == TipType.WarningSelectLevelupCard ||
				type == TipType.WarningSelectConsumeCards ||
				type == TipType.WarningSelectTransCard ||
				type == TipType.GetPVPPay ||
				type == TipType.BeachHeadNoneSilver ||
				type == TipType.BeachHeadGetMineReward ||
				type == TipType.WarningSelectSellCards ||
				type == TipType.LoginError ||
				type == TipType.NameOrPwEmpty ||
				type == TipType.SignInNameAlreadyExist ||
				type == TipType.AutoBattleNeedVip ||
				type == TipType.SpeedupNeedUsrLv5 ||
				type == TipType.SpeedupNeedUsrLv30 ||
				type == TipType.SpeedupNeedVip1 ||
				type == TipType.SpeedupNeedVip6 ||
				type == TipType.LoginNetError ||
			    type == TipType.ExplodeCards ||
				type == TipType.WarningSelectExplodeCards ||
				type == TipType.WarningSelectService)
		{
			
			// SilverLessWnd is shared by most plain-message tips, including the login errors, the
			// selection warnings, the BeachHead notices and the VIP or level limits. Init writes
			// the message for each of them.
			DoLayout(false , false , false , true , false , false , false , false) ;
		}
		else if(type == TipType.EnergyLess ||
				type == TipType.MailRemove ||
				type == TipType.PvPRefresh ||
				type == TipType.BuyEnergyFree ||
				type == TipType.TokenNotEnough ||
				type == TipType.TokenNotEnoughByStimulate ||
				type == TipType.BeachHeadHasLeftTime ||
				type == TipType.CardMaxLevelToTransform ||
				type == TipType.DrawCard ||
				type == TipType.PvPRefreshRealTrue ||
				type == TipType.QuitGame ||
				type == TipType.AddCardSlots ||
			    type == TipType.DrawCardItem ||
				type == TipType.DrawCardContItem)
		{
			// EnergyLessWnd is the second shared panel, used for tips such as QuitGame, DrawCard,
			// MailRemove and the token shortages.
			DoLayout(false , false , false , false , true , false , false , false) ;
		}
		else if(type == TipType.GetCard) 
		{
			// Clears any text left from an earlier tip on this instance. The position set on the
			// next line is replaced when Init continues, because Init writes (0, 30, -1) right
			// after calling OnLayoutShow.
			DescLabel.text = string.Empty ;
			DescLabel.gameObject.transform.localPosition = new Vector3(-140 , 40 , -1) ;
			DoLayout(false , false , false , false , false , true , false , false) ;		
		}
		else if(type == TipType.PvPRefreshCost || type == TipType.BuyEnergyCost) 
		{
			// PvPRefreshCost and BuyEnergyCost share this panel, and Init fills the same
			// four-argument message pattern for both.
			DoLayout(false , false , false , false , false , false , true , false) ;
		}
		else if(type == TipsUI.TipType.GoldNotEnough)
		{
			DoLayout(false , false , false , false , false , false , false , true) ;
		}
	}
	
	/// <summary>
	/// args is read only by the SellCards, ExplodeCards, GetPVPPay and BeachHeadGetMineReward
	/// branches and is passed unchanged to GetStringWithArgs. Types with no branch below, and
	/// branches whose condition fails, keep whatever text the label already had.
	/// </summary>
	public void Init(TipType type , string[] args = null)
	{
		// The layout runs first, so the label position reset that follows wins over any position
		// set inside OnLayoutShow.
		OnLayoutShow(type) ;

		LangManager langMgr = Globals.Instance.LangManager ;
		// The main player and its property blocks are read for every type, so Init needs a main
		// player to exist even for tips that never use these values.
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer() ;
		PlayerPropertyMain mainPro = player.m_property.m_mainPro ;
		PlayerPropertyCard cardPro = player.m_property.m_CardPro ;
		PlayerPropertyPvp pvpPro = player.m_property.m_PvpPro ;
		// This is the default label position for every type. Only CardSlotFull, BuyEnergyCost and
		// PvPRefreshCost move the label again below.
		DescLabel.gameObject.transform.localPosition = new Vector3(0 , 30 , -1) ;

		if(type == TipsUI.TipType.CardSlotFull)
		{
			VipInfo vipInfo = mainPro.m_VipInfo ;
			string[] args1 = new string[1] ;
			// Level data is looked up with m_level - 1, and its baseSlots value is added to the
			// VIP slot bonus to get the capacity.
			LevelData levelData = Globals.Instance.LevelManager.GetLevelData(mainPro.m_level - 1) ;
			VipData vipData = Globals.Instance.OtherDataManager.GetVipData(vipInfo.level) ;
			// When no VIP data exists for the level, the text is left unset, but the width and
			// position below still apply.
			if(vipData != null)
			{
				// Builds the count against the capacity, wrapped in NGUI color tags that switch to
				// red and then back to white. For example, 48 cards with m_MaxSlot 10 and
				// baseSlots 40 give "[ff0000]48/50[ffffff]".
				args1[0] = "[ff0000]" + cardPro.m_CardList.Count + "/" + (vipData.m_MaxSlot + levelData.baseSlots) + "[ffffff]" ;
				DescLabel.text = langMgr.GetStringWithArgs(53 , args1) ;
			}
			// The wider line width and the shift to the left give the longer message more room.
			DescLabel.lineWidth = 280 ;
			DescLabel.gameObject.transform.localPosition = new Vector3(-140 , 10 , -1) ;
		}
		else if(type == TipsUI.TipType.CardLevelup)
		{
			DescLabel.text = langMgr.GetString(67) ;
		}
		else if(type == TipsUI.TipType.SilverNotEnough)
		{
			DescLabel.text = langMgr.GetString(68) ;
		}
		else if(type == TipsUI.TipType.GoldNotEnough)
		{
			DescLabel.text = langMgr.GetString(69) ;
		}
		else if(type == TipsUI.TipType.EnergyLess) 
		{
			DescLabel.text = langMgr.GetString(70) ;		
		}
		else if(type == TipsUI.TipType.MailRemove)
		{
			DescLabel.text = langMgr.GetString(74) ;		
		}
		else if(type == TipsUI.TipType.BuyEnergyFree)
		{
			VipInfo vipInfo = mainPro.m_VipInfo ;
			OtherDataManager otherDataMgr = Globals.Instance.OtherDataManager ;
			AddValueData energyData = otherDataMgr.GetEnergyCostData(vipInfo.level) ;
			// Shows how many purchases remain: with m_BuyTimes 5 and count 2 the argument is "3".
			// Once count reaches m_BuyTimes, the label text is not written.
			if(energyData != null && energyData.m_BuyTimes > mainPro.m_EnergyInfo.count)
			{
				string[] args1 = new string[1] ;
				args1[0] = (energyData.m_BuyTimes - mainPro.m_EnergyInfo.count).ToString() ;
				DescLabel.text = langMgr.GetStringWithArgs(118 , args1) ; 
			}
		}
		else if(type == TipsUI.TipType.BuyEnergyCost)
		{
			VipInfo vipInfo = mainPro.m_VipInfo ;
			OtherDataManager otherDataMgr = Globals.Instance.OtherDataManager ;
			// The cost row is looked up for the next purchase, count + 1, not for the VIP level.
			AddValueData energyData = otherDataMgr.GetEnergyCostDataByTimes(mainPro.m_EnergyInfo.count + 1) ;
			string[] args1 = new string[4] ;
			// The four arguments are the next purchase number, the row's VIP level, the row's
			// price, and 20 minus the purchases made. With count 3 they are "4", the two row
			// values, and "17".
			args1[0] = (mainPro.m_EnergyInfo.count + 1).ToString();
			args1[1] = energyData.m_VipLevel.ToString();
			args1[2] = energyData.m_BuyPrice.ToString();
			args1[3] = (20 - mainPro.m_EnergyInfo.count).ToString();
			DescLabel.text = langMgr.GetStringWithArgs(119 , args1) ; 
			DescLabel.lineWidth = 280 ;
			DescLabel.gameObject.transform.localPosition = new Vector3(-140 , 10 , -1) ;
			
		}
		else if(type == TipsUI.TipType.BuyEnergyNoTimes)
		{
			DescLabel.text = langMgr.GetString(120) ;
		}
		else if(type == TipsUI.TipType.PvPRefreshRealTrue)
		{
			DescLabel.text = langMgr.GetString(138) ;
		}
		else if(type == TipsUI.TipType.PvPRefresh)
		{
			VipInfo vipInfo = mainPro.m_VipInfo ;
			OtherDataManager otherDataMgr = Globals.Instance.OtherDataManager ;
			AddValueData cost = otherDataMgr.GetPvpCostData(vipInfo.level) ;
			// Remaining refreshes are m_BuyTimes minus the refreshes already used. For example, 5
			// and 1 give "4", and no text is set once nothing remains.
			if(cost.m_BuyTimes > pvpPro.m_RefreshHegemonyCount)
			{
				string[] args1 = new string[1] ;
				args1[0] = (cost.m_BuyTimes - pvpPro.m_RefreshHegemonyCount).ToString() ;
				DescLabel.text = langMgr.GetStringWithArgs(77 , args1) ; 
			}
		}
		else if(type == TipsUI.TipType.PvPRefreshCost)
		{
			VipInfo vipInfo = mainPro.m_VipInfo ;
			OtherDataManager otherDataMgr = Globals.Instance.OtherDataManager ;
			AddValueData cost = otherDataMgr.GetPvpCostData(vipInfo.level) ;
			// The times-based lookup for the next refresh replaces the cost row fetched on the
			// line above, so only this row feeds the message.
			cost = otherDataMgr.GetPvpCostDataByTimes(pvpPro.m_RefreshHegemonyCount + 1) ;
			string[] args1 = new string[4] ;
			// Uses the same pattern as BuyEnergyCost: the next refresh number, the row's VIP
			// level, the row's price, and 20 minus the refreshes used.
			args1[0] = (pvpPro.m_RefreshHegemonyCount + 1).ToString();
			args1[1] = cost.m_VipLevel.ToString();
			args1[2] = cost.m_BuyPrice.ToString();
			args1[3] = (20 - pvpPro.m_RefreshHegemonyCount).ToString();
			DescLabel.text = langMgr.GetStringWithArgs(78 , args1) ; 
			DescLabel.lineWidth = 280 ;
			DescLabel.gameObject.transform.localPosition = new Vector3(-140 , 10 , -1) ;
		}
		else if(type == TipsUI.TipType.PvPRefreshNoTimes)
		{
			DescLabel.text = langMgr.GetString(80) ;
		}
		else if(type == TipsUI.TipType.InputNameUnLegal)
		{
			DescLabel.text = langMgr.GetString(75) ;
		}
		else if(type == TipsUI.TipType.TokenNotEnough)
		{
			string[] args1 = new string[1] ;
			// TokenNotEnough always passes the fixed argument "20".
			args1 [0] = "20" ;
			DescLabel.text = langMgr.GetStringWithArgs(79 , args1) ;
		}
		else if(type == TipsUI.TipType.TokenNotEnoughByStimulate)
		{
			string[] args1 = new string[1] ;
			// The argument is (3 - m_Token) * 20. For example, m_Token 1 gives "40", m_Token 3
			// gives "0", and values above 3 give negative numbers.
			args1 [0] = ((3 - pvpPro.m_Token) * 20).ToString();
			DescLabel.text = langMgr.GetStringWithArgs(79 , args1) ;
		}
		else if(type == TipsUI.TipType.PvPEnterLevelLimit)
		{
			DescLabel.text = langMgr.GetString(81) ;
		}
		else if(type == TipsUI.TipType.BeachHeadHasLeftTime)
		{
			DescLabel.text = langMgr.GetString(111) ;
		}
		else if(type == TipsUI.TipType.BeachHeadRefreshConquers)
		{
			DescLabel.text = langMgr.GetString(113) ;
		}
		else if(type == TipsUI.TipType.BeachHeadFuncUnlock)
		{
			DescLabel.text = langMgr.GetString(116) ;
		}
		else if(type == TipsUI.TipType.CardInBeachHead)
		{
			DescLabel.text = langMgr.GetString(121) ;
		}
		else if(type == TipsUI.TipType.CardInSandbox)
		{
			DescLabel.text = langMgr.GetString(122) ;
		}
		else if(type == TipsUI.TipType.CardNotToMaxLevel)
		{
			DescLabel.text = langMgr.GetString(123) ;
		}
		else if(type == TipsUI.TipType.CardMaxTransform)
		{
			DescLabel.text = langMgr.GetString(125) ;
		}
		else if(type == TipsUI.TipType.CardMaxLevelToTransform)
		{
			DescLabel.text = langMgr.GetString(124) ;
		}
		else if(type == TipsUI.TipType.CardTransformMaterialNotEnough)
		{
			DescLabel.text = langMgr.GetString(126) ;
		}
		else if(type == TipsUI.TipType.AddConcernIDEmpty)
		{
			DescLabel.text = langMgr.GetString(127) ;
		}
		else if(type == TipsUI.TipType.AddConcernSuccess)
		{
			DescLabel.text = langMgr.GetString(128) ;
		}
		else if(type == TipsUI.TipType.AddConcernFail)
		{
			DescLabel.text = langMgr.GetString(129) ;
		}
		else if(type == TipsUI.TipType.MaxLeaderShip)
		{
			DescLabel.text = langMgr.GetString(131) ;
		}
		else if(type == TipsUI.TipType.AddConcernOrHasFriend)
		{
			DescLabel.text = langMgr.GetString(136) ;
		}
		else if(type == TipsUI.TipType.DrawCard)
		{
			DescLabel.text = langMgr.GetString(137) ;
		}
		else if(type == TipsUI.TipType.DrawCardItem)
		{
			DescLabel.text = langMgr.GetString(218) ;
		}
		else if(type == TipsUI.TipType.DrawCardContItem)
		{
			DescLabel.text = langMgr.GetString(219) ;
		}
		else if(type == TipsUI.TipType.QuitGame)
		{
			DescLabel.text = langMgr.GetString(164) ;
		}
		else if(type == TipsUI.TipType.AddCardSlots)
		{
			DescLabel.text = langMgr.GetString(165) ;
		}
		else if(type == TipsUI.TipType.SellCards)
		{
			DescLabel.text = langMgr.GetStringWithArgs(168 , args) ;
		}
		else if(type == TipsUI.TipType.ExplodeCards)
		{
			DescLabel.text = langMgr.GetStringWithArgs(217 , args) ;
		}	
		else if(type == TipsUI.TipType.WarningSelectLevelupCard)
		{
			DescLabel.text = langMgr.GetString(169) ;
		}
		else if(type == TipsUI.TipType.WarningSelectService)
		{
			DescLabel.text = langMgr.GetString(222) ;
		}
		else if(type == TipsUI.TipType.WarningSelectConsumeCards)
		{
			DescLabel.text = langMgr.GetString(170) ;
		}
		else if(type == TipsUI.TipType.WarningSelectTransCard)
		{
			DescLabel.text = langMgr.GetString(184) ;
		}
		else if(type == TipsUI.TipType.GetPVPPay)
		{
			DescLabel.text = langMgr.GetStringWithArgs(185 , args) ;
		}
		else if(type == TipsUI.TipType.BeachHeadNoneSilver) 
		{
			DescLabel.text = langMgr.GetString(186) ;
		}
		else if(type == TipsUI.TipType.BeachHeadGetMineReward)
		{
			DescLabel.text = langMgr.GetStringWithArgs(187 , args) ;
		}
		else if(type == TipsUI.TipType.WarningSelectSellCards)
		{
			DescLabel.text = langMgr.GetString(191) ;
		}
		else if(type == TipsUI.TipType.WarningSelectExplodeCards)
		{
			DescLabel.text = langMgr.GetString(220) ;
		}		
		else if(type == TipsUI.TipType.LoginError)
		{
			DescLabel.text = langMgr.GetString(195) ;
		}	
		else if(type == TipsUI.TipType.NameOrPwEmpty)
		{
			DescLabel.text = langMgr.GetString(196) ;
		}	
		else if(type == TipsUI.TipType.SignInNameAlreadyExist)
		{
			DescLabel.text = langMgr.GetString(197) ;
		}	
		else if(type == TipsUI.TipType.AutoBattleNeedVip)
		{
			DescLabel.text = langMgr.GetString(202) ;
		}	
		else if(type == TipsUI.TipType.SpeedupNeedUsrLv5)
		{
			// This branch assigns a literal string instead of a LangManager entry.
			DescLabel.text = "speed 2";
		}	
		else if(type == TipsUI.TipType.SpeedupNeedUsrLv30)
		{
			DescLabel.text = langMgr.GetString(203) ;
		}	
		else if(type == TipsUI.TipType.SpeedupNeedVip1)
		{
			DescLabel.text = langMgr.GetString(204) ;
		}
		else if(type == TipsUI.TipType.SpeedupNeedVip6)
		{
			DescLabel.text = langMgr.GetString(205) ;
		}	
		else if(type == TipsUI.TipType.LoginNetError)
		{
			DescLabel.text = Globals.Instance.LangManager.GetString(133) ;
		}
	}

	/// <summary>
	/// Does nothing when the card id has no CardData. Otherwise it spawns the card under IconSlot,
	/// lays out the star sprites, and sets up the two origin buttons.
	/// </summary>
	public void SetGetCardData(int cardid , int starLvl , int maxStarLvl)
	{
		CardData cdata = Globals.Instance.CardManager.GetCardData(cardid) ;
		if(cdata != null)
		{
			Globals.Instance.GUIListener.InstantiateRoleCard(cdata.m_CardIcon , cdata.m_StarLevel , 
			                                                 cdata.m_CardTypeName , cdata.m_CardIcon , 
			                                                 IconSlot.transform , new Vector3(0 , 0 , -1) , 
			                                                 Vector3.one , true) ;

			// The start position depends on whether maxStarLvl is odd or even, and each star is
			// then placed 43 units to the right of the last.
			int startOffset = -290 ;
			// 修正起始位置。
			if(maxStarLvl % 2 == 0)
			{
				startOffset = -300 ;
			}
			// Uses integer division. With maxStarLvl 5 the start is -290 - 2 * 43 = -376, giving
			// -376, -333, -290, -247 and -204. With 4 it is -300 - 43 = -343.
			startOffset -= ((maxStarLvl - 1) / 2)	* 43 ;

			for(int i = 0 ; i < maxStarLvl ; i ++)
			{
				// Each slot gets a background sprite at depth 0. Slots below starLvl also get a
				// filled star at depth 1 on top of it, so starLvl 3 of 5 shows three filled stars.
				UISprite bgStar = NGUITools.AddSprite(StarSlots[i] , m_CommonAtlas , m_CommonAtlas.spriteList[2].name) ;
				if(bgStar) 
				{
					bgStar.MakePixelPerfect();
					bgStar.depth = 0 ;
				}
				
				if(i < starLvl)
				{
					UISprite star = NGUITools.AddSprite(StarSlots[i] , m_CommonAtlas , m_CommonAtlas.spriteList[3].name) ;
					if(star)
					{
						star.MakePixelPerfect() ;
						star.depth = 1 ;
					}
				}

				// Each slot's position is overwritten every call, and all stars sit at y = -250.
				StarSlots[i].transform.localPosition = new Vector3(startOffset , - 250 , -1) ;
				startOffset += 43 ;
			}

			Transform btn = null ;
			// Btn0 shows the first origin: it copies the type and id into GetCardBtnInfo and sets
			// the button's text. An empty origin name hides the whole button instead.
			btn = this.GetCardWnd.transform.Find("Btn0") ;
			if(btn)
			{
				if(cdata.m_OriginName1.Length > 0)
				{
					GetCardBtnInfo btnInfo = btn.GetComponent<GetCardBtnInfo>() ;
					if(btnInfo != null)
					{
						btnInfo.m_Type = cdata.m_OriginType1 ;
						btnInfo.m_ID = cdata.m_OriginID1 ;
					}

					UILabel label = btn.transform.Find("Label").GetComponent<UILabel>() ;
					if(label != null)
					{
						label.text = cdata.m_OriginName1 ;
					}
				}
                else
                {
                    btn.gameObject.SetActiveRecursively(false) ;
                }
			}

			// Btn1 follows the same rules using the second origin fields.
			btn = GetCardWnd.transform.Find("Btn1") ;
            if (btn)
            {
                if (cdata.m_OriginName2.Length > 0)
                {
                    GetCardBtnInfo btnInfo = btn.GetComponent<GetCardBtnInfo>();
                    if (btnInfo != null)
                    {
                        btnInfo.m_Type = cdata.m_OriginType2;
                        btnInfo.m_ID = cdata.m_OriginID2;
                    }

                    UILabel label = btn.transform.Find("Label").GetComponent<UILabel>();
                    if (label != null)
                    {
                        label.text = cdata.m_OriginName2 ;
                    }
                }
                else
                {
                    btn.gameObject.SetActiveRecursively(false) ;
                }
            }
		}
	}
	
	/// <summary>
	/// Writes the revive message with the cost and stores the cost for the silver check in
	/// OnReviveBtnClick.
	/// </summary>
	public void SetBattleReviveData(int cost)
	{
		LangManager langMgr = Globals.Instance.LangManager ;
		string[] args = new string[1] ;
		args[0] = cost.ToString() ;
		DescLabel.text = langMgr.GetStringWithArgs(54 , args) ;
		m_ReviveCost = cost ;
	}

	public void SetBeachHeadUnLockSlot(int slot , BeachHeadBuildUI.BuildType type)
	{
		LangManager langMgr = Globals.Instance.LangManager ;
		// Looks up the level data for slot + 1 under the given build type. When that entry is
		// missing, the label text stays unchanged.
		LevelData levelData = Globals.Instance.LevelManager.GetLevelData(slot + 1 , type) ;
		if(levelData != null)
		{
			string[] args = new string[1] ;
			args[0] = levelData.level.ToString() ;
			DescLabel.text = langMgr.GetStringWithArgs(112 , args) ;
		}
	}

	/// <summary>
	/// Opens the card levelup UI with -1 and null, then closes this tip.
	/// </summary>
	public void OnEatBtnClick()
	{
		Globals.Instance.GUIListener.OnCardLevelupUIShow(-1 , null) ;
		GameObject.Destroy(this.gameObject) ;
	}

	/// <summary>
	/// Opens the card bag in sell mode, then closes this tip.
	/// </summary>
	public void OnSellBtnClick()
	{
		Globals.Instance.GUIListener.OnCardBagUIShow(CardBagUI.BagType.BT_SellCard , false) ;
		GameObject.Destroy(this.gameObject) ;
	}

	public void OnReviveBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer() ;
		PlayerPropertyMain mainPro = player.m_property.m_mainPro ;

		// When silver is short, the same window is switched in place to the SilverNotEnough layout
		// and message instead of being destroyed. Otherwise the revive request is sent and the
		// window stays open.
		if(m_ReviveCost > mainPro.m_silver)
		{
			this.Init(TipsUI.TipType.SilverNotEnough) ;
		}
		else
		{
			NetSender.Instance.SendStageRevive() ;
		}

	}

	/// <summary>
	/// The callback runs before the window is destroyed, so it can still read this object's state.
	/// </summary>
	public void OnReturnBtnClick()
	{
		if(m_OnReturnClick != null)
		{
			m_OnReturnClick() ;
		}
		GameObject.Destroy(this.gameObject) ;
	}
	
	public void OnCardLevelupBtnClick()
	{
        Globals.Instance.GUIListener.cardLvlup.OnStartLevelupFromTipUI();
		GameObject.Destroy(this.gameObject) ;
	}

	/// <summary>
	/// When no callback is set, clicking does nothing and the window stays open.
	/// </summary>
	public void OnConfirmBtnClick()
	{
		if(m_OnConfirmClick != null)
		{
			m_OnConfirmClick() ;
			GameObject.Destroy(this.gameObject) ;
		}
	}

	/// <summary>
	/// Opens the shop UI, then closes this tip.
	/// </summary>
	public void OnConsumeBtnClick()
	{
		Globals.Instance.GUIListener.OnShopUIShow() ;
		GameObject.Destroy(this.gameObject) ;
	}

	/// <summary>
	/// Every time a tip closes, Resources.UnloadUnusedAssets runs, which frees assets that nothing
	/// else still references.
	/// </summary>
	public void OnDestroy()
	{
		Resources.UnloadUnusedAssets() ;
	}

	/// <summary>
	/// Both callback types take no arguments and return nothing, so any data they need must be
	/// captured by the caller.
	/// </summary>
	public delegate void OnConfirmClick() ;
	public delegate void OnReturnClick() ;
}
