/*
 * Applies server messages to the client. Most public methods take one message payload and write it
 * into a section of the main player's properties (main, card, friend, quest, mail, pvp or
 * beach-head), which is reached through Globals.Instance.PlayerManager.GetMainPlayer(). They then
 * refresh the screen, either by calling GUIListener directly or by flagging an observer type
 * through actor.SetNotifyInfo. ParseCharDetailInfo is the login path: it fills every section from
 * one EnterGameCharProto, loads sound settings, then chooses between the main UI, a stage and the
 * guide overlay. Several handlers skip their UI work when the target screen is null, while others
 * dereference a screen and assume it is already open.
 */
namespace ProjectM
{
	/// <summary>
	/// Holds no instance state; the private constructor keeps outside code from creating instances,
	/// so Instance is the only way in.
	/// </summary>
	public class NetReceiver
	{
		/// <summary>
		/// Assigned once by the static constructor and never changed afterwards, since it is
		/// readonly.
		/// </summary>
		private static readonly NetReceiver instance;

		private NetReceiver()
		{

		}

		/// <summary>
		/// The runtime runs this exactly once, before the type is first used, so Instance is
		/// non-null whenever it is read.
		/// </summary>
		static NetReceiver()
		{
			instance = new NetReceiver();
		}

		public static NetReceiver Instance
		{
			get
			{
				return instance;
			}
		}


		public void CreateCharError()
		{
		}

		/// <summary>
		/// Leaves the login screen for the role-selection screen: the login object is deactivated,
		/// its loading panel is hidden, and its whole hierarchy is switched off, while the
		/// reconnect screen is hidden.
		/// </summary>
		public void LGWNoCharRet()
		{
			Utility.DebugLog("LGWNoCharRet");
			
			Globals.Instance.GUIListener.loginUI.gameObject.active = false;
			Globals.Instance.GUIListener.loginUI.showOffPanelLoading();
			Globals.Instance.GUIListener.loginUI.gameObject.SetActiveRecursively(false);

			Globals.Instance.GUIListener.OnSelectRoleUIShow(true);
			Globals.Instance.GUIListener.OnReconnectUIShow(false);
			
			// Sets the connection state to 2, the same value ParseCharDetailInfo sets as its final
			// step.
			Globals.Instance.ServerIsConnect = 2;
		}
		

		/// <summary>
		/// Only logs and forwards; any teardown on disconnect happens inside
		/// Globals.ServerDisconnect.
		/// </summary>
		public void ServerDisconnect()
		{
			Utility.DebugLog("Server Disconnect");
			
			Globals.Instance.ServerDisconnect();
		}

		public void SysEnterStage(myth.StageStateProto stageState)
		{
		}
		
		/// <summary>
		/// Closes the login and role-selection screens and loads the icon manager first, then hands
		/// the payload to ParseCharDetailInfo, which is where the next screen gets built.
		/// </summary>
		public void SysEnterGameCharInfo(myth.EnterGameCharProto info)
		{
			Globals.Instance.GUIListener.loginUI.loginSuccessRemovePanelLogin();
			Globals.Instance.GUIListener.loginUI.showOffPanelLoading();
			Globals.Instance.GUIListener.loginUI.gameObject.active = false;
			Globals.Instance.GUIListener.loginUI.gameObject.SetActiveRecursively(false);
					
			Globals.Instance.LoadIconManager();
			
			Globals.Instance.GUIListener.OnSelectRoleUIShow(false);
			Globals.Instance.GUIListener.OnReconnectUIShow(false);
			
			Utility.DebugLog("################# EnterGameCharInfo");
			ParseCharDetailInfo(info);
		}
			
		/// <summary>
		/// Unlike most handlers here, this calls GUIListener directly to redraw VIP views instead
		/// of flagging an observer.
		/// </summary>
		public void SetVipData(myth.VipProto data)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
            pp.SetVipData(data);
			
			Globals.Instance.GUIListener.OnUpdateVipData();
		}
		


		/// <summary>
		/// Runs once per login, after SysEnterGameCharInfo has cleared the login screens. Scalar
		/// fields are copied unconditionally, and each optional section is applied only when it is
		/// present. Once the data is in place, the method picks the screen to show and finally
		/// marks the connection state.
		/// </summary>
		public void ParseCharDetailInfo(myth.EnterGameCharProto info)
		{
			Utility.DebugLogWarning(">>>>>>> ParseCharDetailInfo");
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			pp.m_id = info.cid;
			pp.m_name = info.name;
			pp.m_gold1 = info.gold1;		
			pp.m_gold2 = info.gold2;
			pp.m_silver = info.silver;
			pp.m_energy = info.energy;
			pp.m_level = info.lv;
			pp.m_exp = info.exp;
			pp.m_vipGift = info.vipGift;
			
			// Reports the login to analytics, passing the character id and level as strings
			// together with the platform.
			Globals.Instance.DataAnalysisManager.CollectLoginUser(info.cid.ToString(), info.lv.ToString(), Globals.Instance.platform);
			
			// Carries over the energy-purchase counter and its day; BuyEnergy later overwrites
			// these same two fields.
			pp.m_EnergyInfo.count = info.buyEnergyCount;
			pp.m_EnergyInfo.lastDay = info.lastBuyEnergyDay;
			
			Utility.DebugLog("cid:" + info.cid);
			
			// card init
			if (info.cards != null)
			{
				// A null section is skipped here and in each check below, so the property object
				// keeps whatever data it already held for that section.
				SetCardsData(info.cards);
			}
			
			// item init
			if (info.items != null)
			{
				pp.SetItemData(info.items);
			}		
	
			// mainStage init
			if (info.stages != null)
			{
				pp.SetStageData(info.stages);
			}
			
			// sandbox init
			if (info.sandbox != null)
			{
				pp.SetSandboxData(info.sandbox);
			}
			
			// vip init
			if (info.vip != null)
			{
				pp.SetVipData(info.vip);
			}
						
			// ContSign init
			if (info.contSign != null)
			{
				pp.InitContSign(info.contSign);
			}
				
			// training init
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// Beach-head sections are read through the same null-skip rule, with each section
			// going into PlayerPropertyBeachHead.
			if (info.training != null)
			{
				bp.InitTraining(info.training);
			}
			
			if (info.barrack != null)
			{
				bp.InitBarrackInfo(info.barrack);
			}

			if (info.ordnance != null)
			{
				bp.InitOrdnanceInfo(info.ordnance);
			}

			if (info.council != null)
			{
				bp.InitCouncilInfo(info.council);
			}
			
			if(info.mine!=null)
			{
				bp.InitMineInfo(info.mine);	
			}
			
			// quests init
			PlayerPropertyQuest qp = actor.m_property.m_QuestPro;
			// Quests are loaded before the guide or sign-in UI below is shown.
			if (info.quests != null)
			{
				qp.InitQuest(info.quests);
			}
			
			// PVP Targets init
			PlayerPropertyPvp pvpp = actor.m_property.m_PvpPro;
			if (info.hegemonyTargets != null)
			{
				// Loads the PVP target list; the token and rank fields that follow are copied even
				// if the target list is absent.
				pvpp.Init(info.hegemonyTargets);
			}
			
			pvpp.m_Token = info.token;
			Utility.DebugLog("Token:" + info.token);
			
			pvpp.m_RankExp = info.rankExp;
			pvpp.m_RankLevel = info.rankLv;
			pvpp.m_MaxPower = info.maxPower;
			pvpp.m_RefreshHegemonyCount = info.refreshHegemonyCount;
			pvpp.m_LastRefreshHegemonyDay = info.lastRefreshHegemonyDay;
			Utility.DebugLog("refreshHegemonyCount:" + info.refreshHegemonyCount);
			
			pvpp.m_GetPayInfo.m_LastHegemonyPayDay = info.lastHegemonyPayDay;
			// Server clock in milliseconds; UpdateRealTime overwrites it later.
			pp.CurTimeMillisecond = info.currentTime;			
			
			// Reads the local sound settings before a screen is chosen, so the mute flag and
			// effect volume are already set when EnterStage switches to battle sound.
			ReadSoundData();
			
            // enter game
			
			if (info.stageState == null)
			{
				// With no stage to resume, the battle-scene UI is hidden, and the main UI is
				// entered only when no guide step is pending.
				Globals.Instance.GUIListener.OnBattleSceneUIShow(false);
				
				if (info.guideStep == 0)
				{
					bool bShowBtns = true;
					if (info.guideStep != 0)
					{
						bShowBtns = false;
					}
					
					Globals.Instance.GUIListener.EnterMainUI(bShowBtns);
					
					Globals.Instance.GUIListener.OnFirstMainPageShow(UIMainPage.MainPageType.MPT_MainPage, (info.guideStep == 0) ? false : true);
				}
			}
			else
			{
				// A non-null stageState sends the client straight into the battle scene, and the
				// main UI is never entered on this path.
				Instance.EnterStage(info.stageState);
			}
			
			// top priority
			if (info.guideStep != 0)
			{
				// This runs after the screen choice above, so a pending guide step places the
				// guide overlay on top of whichever screen was entered.
				pp.m_NewGuideStep = (int)info.guideStep;
				
				Globals.Instance.GUIListener.OnNewGuideUIShow(true);
				
				int uiStep = -1;
				// Guide step 18 is shown as UI step 19, and every other step maps to itself:
				// guideStep 18 gives uiStep 19, while guideStep 5 gives 5.
				if (info.guideStep == 18)
				{
					uiStep = (int)info.guideStep + 1;
				}
				else
				{
					uiStep = (int)info.guideStep;
				}
				
				Globals.Instance.GUIListener.newGuideUI.Init(uiStep);
				Globals.Instance.GUIListener.inNewGuide = true;
				
				Utility.DebugLog("EnterGame step:" + info.guideStep);
			}
			else
			{
				// Sign-in popups are checked only when no guide is running.
				Globals.Instance.GUIListener.inNewGuide = false;
				
				// The popups also require that no stage was resumed and that sign-in data was
				// sent.
				if (info.stageState == null && info.contSign != null)
				{
					// A pending cumulative reward shows the accumulate-login screen, and it takes
					// the place of the daily sign check.
					if (info.contSign.cumulativeRewardNum > 0) // have accumulative loginUI
					{
						Utility.DebugLog("days:" + info.contSign.cumulativeNum + " | RewardNum:" + info.contSign.cumulativeRewardNum);
						
						Globals.Instance.GUIListener.OnAccumulateLoginUIShow();
					}
					else // have no accumulative rewards, show sign when have no new guide
					{
						// The loop treats bit i of consecutiveReceiveFlag as day i's reward and
						// stops at the first clear bit. For example, consecutiveNum 3 with flag 3
						// (binary 011) finds bit 2 clear, so the sign panel opens. If
						// consecutiveNum is 0, the loop never runs, bGetRewards stays true and no
						// panel opens.
						int consecutiveNum = info.contSign.consecutiveNum;
						
						bool bGetRewards = true;
						for (int i = 0; i < consecutiveNum; i++)
						{
							if (((info.contSign.consecutiveReceiveFlag >> i) & 1) == 0)
							{
								bGetRewards = false;
								break;
							}
						}
						
						if (!bGetRewards)
						{
							// Opens the sign panel through the sign button's own click handler,
							// which requires funcBtnUI to exist already.
							Globals.Instance.GUIListener.funcBtnUI.OnSignBtnClick();
						}
					}
				}
			}	
			
			// Set last, once all data and UI are in place.
			Globals.Instance.ServerIsConnect = 2;
		}
		
		/// <summary>
		/// Replaces the card collection with the proto's data; ParseCharDetailInfo also calls this
		/// at login.
		/// </summary>
		public void SetCardsData(myth.CardsProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
			
			 pp.InitData(info);
		}
		
		public void UpdateRealTime(long time)
		{
			// Overwrites the millisecond clock that ParseCharDetailInfo set from currentTime.
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			pp.CurTimeMillisecond = time;
		}
		
		public void ActBattleStartSkill(myth.StartSkillProto ss)
		{
			// The three battle-action handlers pass straight to battleSceneUI with no null check,
			// so they assume the battle scene is open.
			Globals.Instance.GUIListener.battleSceneUI.ActBattleStartSkill(ss);
		}
		
		public void ActBattleBeAttack(myth.BeEffectProto ss)
		{
			Globals.Instance.GUIListener.battleSceneUI.ActBeAttack(ss);
		}
		
		public void ActBattleBeCure(myth.BeEffectProto ss)
		{
			Globals.Instance.GUIListener.battleSceneUI.ActBeCure(ss);
		}
		
		/// <summary>
		/// Adds the card without any observer notification, whereas CardRemove does refresh the
		/// card bag.
		/// </summary>
		public void CardAdd(myth.CardProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
			
			 pp.AddCard(info);
		}
		
		public void CardRemove(int id)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
			
			pp.RemoveCard(id);
			
			// Flags the card bag observer so the removed card disappears from any open bag view.
			actor.SetNotifyInfo(true, ObserverType.OT_CardBagUI, 0);
		}
		
		/// <summary>
		/// The level-up UI is told about the new level and experience before PlayerPropertyCard is
		/// updated, so at that point the stored card still holds its previous values.
		/// </summary>
		public void CardLevelExpChange(myth.CardLevelExperienceProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
				
			CardLevelupUI ui = Globals.Instance.GUIListener.cardLvlup;
			// A closed level-up screen is skipped, but the card data is still updated.
			if (ui != null)
			{
				ui.NotifyLevelExpChange(info.cardInstId, info.level, info.experience);
			}
			
			pp.CardLevelExpChange(info);
			Utility.DebugLog("after level:" + info.level + " exp:" + info.experience);
		}
		
		public void CardTransform(myth.VariableValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
			
			// The proto's value field is a wider number and is cast to int before being used as
			// the new form.
			pp.CardTransform(info.id, (int)info.value);
			
			string[] dawd = new string[1];
			// Analytics receives a one-element array holding the card id.
			dawd[0] = info.id.ToString();
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.TransCard, dawd);
			 
			actor.SetNotifyInfo(true, ObserverType.OT_CardTransform, 0);
		}
		
		/// <summary>
		/// Builds the battle scene, shows its UI, hands it the stage state with false as the second
		/// argument, then switches to battle sound. ParseCharDetailInfo calls this to resume a
		/// stage.
		/// </summary>
		public void EnterStage(myth.StageStateProto info)
		{		
			
			Globals.Instance.GUIListener.EnterBattleScene();
			Globals.Instance.GUIListener.OnBattleSceneUIShow(true);
			Globals.Instance.GUIListener.battleSceneUI.OnShow(info, false);
			Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.BattleSound);
			
		}
		
		public void LeaveStage(myth.StageLeaveProto info)
		{			
			// Whether a battle result screen exists decides the path. If it does, the client
			// leaves the stage now and main-page sound resumes.
			if (Globals.Instance.GUIListener.battleResultUI != null)
			{
				// Stage type 2 sends NetSender's activity item request for the stage instead of
				// returning to the battle list. Every other type enters the main UI and goes back
				// to the battle list for that stage.
				if(info.stageType == 2) //activity stage
				{
					NetSender.Instance.SendNormalActGetItemCmd(info.stageId, true);
				}
				else
				{
					Globals.Instance.GUIListener.EnterMainUI(false);
			
					Globals.Instance.GUIListener.OnBattleUIShow(false, false, 0);
					Globals.Instance.GUIListener.battleUI.BackToBattleUIFromStage(info.stageId, info.stageType);
				}
				
				Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.MainPageSound);
			}
			else
			{	
				// Without a result screen, the leave type and stage id are stored on the battle
				// scene, if there is one, and the battle music is stopped without switching to
				// main-page sound.
				BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
				if (battleSceneUI != null)
				{
					battleSceneUI.m_iLeaveStageType = info.stageType;
					battleSceneUI.m_StageID = info.stageId;
				}
	
				Globals.Instance.SoundManager.StopBattleMusic();
			}
		}
		
		public void StageRevive()
		{

			// Ignored when no battle scene exists.
			BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
			if (battleSceneUI != null)
			{
				battleSceneUI.StageRevive();
			}
		}
		
		public void NormalStageIDChange(myth.IntValueProto info)
		{
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Stored with no observer flag, so open screens are not refreshed here.
			pp.m_StageInfo.currentNormalStageID = info.value;
		}
		
		public void EnergyChange(int val)
		{
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Only a gain shows a popup, built from localized string 25 followed by "+" and the
			// difference. For example, stored 10 and new 15 show the string then "+5". A drop or
			// no change updates silently.
			if (val - pp.m_energy > 0)
			{
				string str = Globals.Instance.LangManager.GetString(25)+"+"+(val - pp.m_energy);
				Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle, str);
			}

			// Written only after the difference is taken, because the popup needs the old value.
			pp.m_energy = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
			
			// A battle list that is already open is refreshed, likely because energy affects it; a
			// closed list is skipped.
			BattleUI battleUI = Globals.Instance.GUIListener.battleUI;
			if (battleUI != null)
			{
				battleUI.RefreshBattleList();
			}
			
		}
		
		public void TokenChange(int token)
		{
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp ppp = actor.m_property.m_PvpPro;
			
			ppp.m_Token = token;
		
			// Flags the main info bar, and then the PVP screen with argument 2.
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
			actor.SetNotifyInfo(true, ObserverType.OT_PVPUI, 2);
		}
		
		public void ExperienceChange(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Replaces the experience value and refreshes the main info bar; no level check
			// happens here, since LevelupChange handles level separately.
			pp.m_exp = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
		}
		
		public void SilverChange(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Outside PVP, a gain shows a popup from localized string 24's neighbour, string 23,
			// and plays the coin sound.
			if (!Globals.Instance.BattleManager.isInPVP)
			{
				if (val - pp.m_silver > 0)
				{
					string str = Globals.Instance.LangManager.GetString(23) + "+" + (val - pp.m_silver);
					Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle, str);
					
					Globals.Instance.SoundManager.PlayAudio("GetCoins");
				}
			}
			else	// in Battle
			{
				if (val - pp.m_silver > 0)
				{
					// Inside PVP, the gain is stored as the PVP silver income and replaces any
					// earlier value instead of adding to it. For example, old 100 and new 130 set
					// it to 30.
					Globals.Instance.BattleManager.m_PVPSilverIncomes = (int)(val - pp.m_silver);
					
					Globals.Instance.SoundManager.PlayAudio("GetCoins");
				}
			}
						
			// Written after both branches, since each branch compares against the old value.
			pp.m_silver = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
		}
		
		public void Gold1Change(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
						
			// A gain shows a popup from string 24, plays the coin sound, and is reported to
			// analytics as a recharge event with no payload.
			if (val - pp.m_gold1 > 0)
			{
				string str = Globals.Instance.LangManager.GetString(24) + "+" + (val - pp.m_gold1);
				Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle, str);
				
				Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.RechargeGold, null);
				Globals.Instance.SoundManager.PlayAudio("GetCoins");
			}
			
			pp.m_gold1 = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
		}
		
		public void Gold2Change(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Behaves exactly like Gold1Change but on the second gold field, with the same popup
			// string and the same analytics event.
			if (val - pp.m_gold2 > 0)
			{
				string str = Globals.Instance.LangManager.GetString(24) + "+" + (val - pp.m_gold2);
				Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle, str);
				
				Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.RechargeGold, null);
				Globals.Instance.SoundManager.PlayAudio("GetCoins");
			}
			
			pp.m_gold2 = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
		}
		
		public void LevelupChange(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Replaces the level and flags only the main info bar.
			pp.m_level = val;
			
			actor.SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
		}
		
		public void SandboxChange(myth.SandboxProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			pp.SetSandboxData(info);
			
			// Both the main page and the card bag are flagged, since the sandbox data is shown in
			// each.
			actor.SetNotifyInfo(true, ObserverType.OT_MainPage, 0);
			actor.SetNotifyInfo(true, ObserverType.OT_CardBagUI, 0);
			
			UIMainPage mainPageUI = Globals.Instance.GUIListener.mainPageUI;
			// If the main page was in leader-selection mode, the mode is cleared, the card bag is
			// destroyed, and the main page is shown again.
			if (mainPageUI != null && mainPageUI.isSelectLeader)
			{
				mainPageUI.isSelectLeader = false;
				Globals.Instance.GUIListener.OnDestroyCardBagUI();
				Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
			}
		}
		
		public void InitStrangers(myth.BriefPlayersProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			// Both list loaders only store data and flag no observer; the screen reads the lists
			// when it opens.
			pp.InitStrangers(info);
		}
		
		public void InitFriend(myth.BriefPlayersProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.InitRelation(info);
		}
		
		public void AddConcerns(myth.BriefPlayersProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.AddConcern(info);
			// Concern changes flag the social screen with argument 1, the same argument used by
			// RemoveConcerns, BecomeFriend and BecomeConcern.
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 1);
		}
		
		public void RemoveConcerns(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.RemoveConcern(val);
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 1);
			
			// If a friend detail screen is open, the social screen is shown again.
			FriendDetailUI detailUI = Globals.Instance.GUIListener.friendDetailUI;
			if ( detailUI != null)
			{
				Globals.Instance.GUIListener.OnSocialUIShow(true);
			}
			
		}
		
		public void BecomeFriend(myth.BriefPlayerProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.BecomeFriend(info);
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 1);
		}
		
		public void FriendOnLine(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			// Online and offline changes only update stored state and flag no observer.
			pp.FriendOnLine(val);
		}
		
		public void FriendOffLine(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.FriendOffLine(val);
		}
		
		public void BecomeConcern(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.BecomeConcern(val);
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 1);
		}
		
		public void FriendCooldown(myth.VariableValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.FriendCooldown(info);
		}
		
		public void FriendLeaderCardChange(myth.FriendLeaderCardChangeProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.FriendLeaderCardChange(info);
		}
		
		public void FriendLevelChange(myth.VariableValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.FriendLevelChange(info.id, (int)info.value);
		}
		
		public void NotifyMessage(myth.NoteProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pp = actor.m_property.m_FriendPro;
			
			pp.NotifyMessage(info);
		}
		
		/// <summary>
		/// Flags the social screen with argument 2, and AddConcernFail uses 3 instead; the id
		/// parameter is not read by either.
		/// </summary>
		public void AddConcernSuccess(int id)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 2);
		}
		
		public void AddConcernFail(int id)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			actor.SetNotifyInfo(true, ObserverType.OT_SocialUI, 3);
		}
		
		public void BigStageStatusChange(myth.BigStageStatusChangeProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Both stage-map handlers pass straight to PlayerPropertyMain and flag no observer.
			pp.BigStageStatusChange(info);
		}
		
		public void CurrentBigStageChange(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			pp.CurrentBigStageChange(val);
		}
		
		public void QuestFinished(int questid)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyQuest pqp = actor.m_property.m_QuestPro;
			PlayerPropertyMain pmp = actor.m_property.m_mainPro;
			
			// Marks the quest finished, then reports the quest id and the player's current level
			// to analytics.
			pqp.QuestFinished(questid);
			string[] dawd = new string[2];
			dawd[0] = questid.ToString();
			dawd[1] = pmp.m_level.ToString();
			Globals.Instance.DataAnalysisManager.CollectData(
				DataAnalysisManager.DataAnalysisType.FinishQuest, dawd);
			
			actor.SetNotifyInfo(true, ObserverType.OT_QuestUI, 0);
		}
		
		public void QuestSubmit(int questid)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyQuest pp = actor.m_property.m_QuestPro;
			
			// Both handlers refresh the quest screen after the quest data changes.
			pp.QuestSubmit(questid);
			actor.SetNotifyInfo(true, ObserverType.OT_QuestUI, 0);
		}
		
		public void AddQuestList(myth.QuestsProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyQuest pp = actor.m_property.m_QuestPro;
			
			pp.AddQuestList(info);
			actor.SetNotifyInfo(true, ObserverType.OT_QuestUI, 0);
		}
		
		public void ContSignReward(int day)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Records the day's reward as received and refreshes the activity screen with argument
			// 0.
			pp.m_ContSign.ContSignRewardReceive(day);
			actor.SetNotifyInfo(true, ObserverType.OT_ActiveUI, 0);
		}
		
		public void ContSignData(myth.ContSignProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Replaces the sign-in data, the same call ParseCharDetailInfo makes at login.
			pp.InitContSign(info);
		}
		
		public void AccumulateLoginReward()
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Clears the pending cumulative reward count, the value that decides at login whether
			// the accumulate-login screen opens.
			pp.m_ContSign.m_CumulateRewardNum = 0;
			
			AccumulateLoginUI loginUI = Globals.Instance.GUIListener.accumulateLoginUI;
			// The screen is updated only if it is currently open.
			if (loginUI != null)
			{
				loginUI.AccumulateLoginReward();		
			}
		}
		
		public void VipGiftReceive(int val)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			pp.m_vipGift = val;		
			
			string[] dawd = new string[1];
			dawd[0] = val.ToString();
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.GetVIPGift, dawd);
			
			// Refreshes the activity screen with argument 1, while ContSignReward uses 0.
			actor.SetNotifyInfo(true, ObserverType.OT_ActiveUI, 1);
		}
		
		public void NormalActivityList(myth.NormalActivitiesProto info)
		{
			// Records the activity battle type for analytics before opening the activity screen
			// with the list.
			Globals.Instance.DataAnalysisManager.CollectBattleType(DataAnalysisManager.BattleType.Activity);
			Globals.Instance.GUIListener.OnActiveUIShow(info, true);
		}
		
		public void NormalActivityItemList(myth.NormalActivityItemsProto info)
		{
			ActiveUI activeUI = Globals.Instance.GUIListener.activeUI;
			if (activeUI != null)
			{
				activeUI.InitActivityItem(info);
			}
			else
			{
				// If the activity screen is closed, the client enters the main UI and opens the
				// screen with a null list. activeUI is then used at once, so OnActiveUIShow must
				// create it.
				Globals.Instance.GUIListener.EnterMainUI(false);
				
				Globals.Instance.GUIListener.OnActiveUIShow(null, false);
				Globals.Instance.GUIListener.activeUI.InitActivityItem(info);
			}
			
			// Saved in every case, whether or not the screen was already open.
			Globals.Instance.GUIListener.SaveTempNormalActivityItemsProto(info);
		}
		
		public void NormalActivityGotten(myth.VariableValueProto info)
		{
			ActiveUI activeUI = Globals.Instance.GUIListener.activeUI;
			// Both handlers are ignored while the activity screen is closed.
			if (activeUI != null)
			{
				activeUI.NormalActivityGotten(info.id, (int)info.value);
			}
		}
		
		public void NormalActivityOperateTime(long time)
		{
			ActiveUI activeUI = Globals.Instance.GUIListener.activeUI;
			if (activeUI != null)
			{
				activeUI.UpdateOperateTime(time);
			}
		}
		
		public void ItemNumChange(myth.VariableValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Sets the item count from the proto and refreshes the item screen.
			pp.ItemNumChange(info.id, (int)info.value);
			actor.SetNotifyInfo(true, ObserverType.OT_ItemUI, 0);
		}
		
		public void BuyEnergy(myth.CountChangeProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Stores the purchase count and day, and adds one purchase to the analytics count.
			pp.m_EnergyInfo.count = info.count;
			pp.m_EnergyInfo.lastDay = info.lastday;
			
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyTimes();
			
			actor.SetNotifyInfo(true, ObserverType.OT_AddValueServiceUI, 0);
		}
		
		public void BuyBagSlot(int slotnum)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;
			
			// Replaces the slot count with no observer flag.
			pp.m_BagSlotsNum = slotnum;
		}
		
		public void CardDrawed(myth.CardDrawedProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pm = actor.m_property.m_mainPro;
			PlayerPropertyCard pp = actor.m_property.m_CardPro;
			
			// The scene's second argument is true while any guide step is pending.
			if (pm.m_NewGuideStep == 0)
			{
				Globals.Instance.GUIListener.OnDrawCardScene(info, false);
			}
			else
			{
				Globals.Instance.GUIListener.OnDrawCardScene(info, true);
			}
			
			// The main info bar and function buttons stay disabled until CardDrawActivitiesList
			// enables them again.
			Globals.Instance.GUIListener.SetEnableMainInfoUI(false);
			Globals.Instance.GUIListener.SetEnableFuncBtnUI(false);
		}
		
		
		public void CardDrawActivitiesList(myth.CardDrawActivitiesProto info)
		{
			Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
			Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
			Globals.Instance.GUIListener.OnDrawCardUIShow(info, false);
		}
		
		public void MailNumInfo(myth.MailNumProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMail pp = actor.m_property.m_MailPro;
			
			// Stores the mail counts, then re-initialises the function buttons if they exist,
			// which lets the buttons pick up the new unread count.
			pp.SetMailNumInfo(info);
			
			Utility.DebugLog("unread:" + info.unreadNum.ToString());
			FuncBtn funcBtn = Globals.Instance.GUIListener.funcBtnUI;
			if(funcBtn != null)
			{
				funcBtn.Init();	
			}		
		}
		
		public void MailListInfo(myth.MailListProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMail pp = actor.m_property.m_MailPro;
			
			pp.InitData(info);
			Globals.Instance.GUIListener.OnMailUIShow();
		}
		
		public void MailInfo(myth.MailProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMail pp = actor.m_property.m_MailPro;
			
			// Marks the mail as read, then fills the open mail screen; mailUI is used without a
			// null check.
			pp.MailRead(info.mailId);
			Globals.Instance.GUIListener.mailUI.SetContent(info);
		}
		
		public void MailGotten(myth.LongValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMail pp = actor.m_property.m_MailPro;
			// Marks the mail's attachment as taken in data first, then tells the mail screen about
			// the same mail id.
			pp.MailGotten(info);
			
			Globals.Instance.GUIListener.mailUI.MailGotten(info.value);
			
		}
		
		public void MailRemove(myth.LongValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMail pp = actor.m_property.m_MailPro;
			
			pp.MailRemove(info.value);
			
			// Reopens the mail screen so the list is rebuilt without the removed mail.
			Globals.Instance.GUIListener.OnMailUIShow();
		}
		
		public void PvpTargetStatusChange(myth.VariableValueProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			// The status value is cast to int, and no observer is flagged.
			pp.PvpTargetStatusChange(info.id, (int)info.value);
		}
		
		public void PvpRefreshCountChange(myth.CountChangeProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			// Only updates the refresh counter and its day, the same fields ParseCharDetailInfo
			// sets at login.
			pp.m_RefreshHegemonyCount = info.count;
			pp.m_LastRefreshHegemonyDay = info.lastday;
		}	
		
		public void PvpTargetsChange(myth.HegemonyTargetsProto info)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			pp.PvpTargetsChange(info);
			
			// Replaces the target list and refreshes the PVP screen with argument 0.
			actor.SetNotifyInfo(true, ObserverType.OT_PVPUI, 0);
		}	
		
		public void PvpRankChange(myth.BriefPlayersProto info)
		{
			Globals.Instance.GUIListener.OnPVPRankUIShow(info);
		}
		
		public void RankExpChange(int exp)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			// Stores the rank experience without a refresh, while RankLevelChange flags the PVP
			// screen with argument 3.
			pp.m_RankExp = exp;
		}
		
		public void RankLevelChange(int level)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			pp.m_RankLevel = level;
			
			actor.SetNotifyInfo(true, ObserverType.OT_PVPUI, 3);
		}
		
		public void PvpGetpay(myth.HegemonyGetPayProto info)
		{
			Utility.DebugLogWarning("PvpGetpay");
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyPvp pp = actor.m_property.m_PvpPro;
			
			// Silver is credited through SilverChange, so its popup or PVP-income rules apply. For
			// example, 500 silver plus a 120 payout calls SilverChange(620), which sees a gain of
			// 120.
			SilverChange((int)actor.m_property.m_mainPro.m_silver + info.silver);
			
			string[] dawd = new string[3];
			dawd[0] = "1";
			// Gold is only reported to analytics and recorded in the pay info; it is not added to
			// either gold balance here.
			dawd[1] = info.gold.ToString();
			dawd[2] = info.silver.ToString();
			Globals.Instance.DataAnalysisManager.CollectData(
				DataAnalysisManager.DataAnalysisType.GetPVPIncome, dawd);
			
			pp.SetGetPayInfo((int)info.lastHegemonyPayDay, (int)info.silver, (int)info.gold);
			
			actor.SetNotifyInfo(true, ObserverType.OT_PVPUI, 1);
		}

		public void NewGuideStepChange(int step)
		{
			Utility.DebugLogWarning(">>>>> NewGuideStepChange :" + step);
			
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pp = actor.m_property.m_mainPro;

			// The step is stored before any early return, so CardDrawed and others see it even for
			// step 88.
			pp.m_NewGuideStep = step;
			
			// Step 88 changes no guide UI, step 0 hides the guide, and any other step shows the
			// guide at that step. Unlike the login path, step 18 is not mapped to 19 here.
			if(step == 88)
				return;
			
			if (step == 0)
			{
				Globals.Instance.GUIListener.OnNewGuideUIShow(false);
				return;
			}
		
			
			Globals.Instance.GUIListener.OnNewGuideUIShow(true);
			Globals.Instance.GUIListener.newGuideUI.StepChange(step);
		}
		
		public void SetWallInfo(myth.IntValuesProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// Stores the proto with InitTraining and then opens the training build screen. The
			// other building handlers below follow the same pattern with their own data and
			// screen.
			bp.InitTraining(proto);
			
			Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType.BT_Training);
		}
		
		public void SetMineInfo(myth.IntValuesProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// Stores the mine data and opens the mine screen rather than the shared build screen.
			bp.InitMineInfo(proto);
			
			Globals.Instance.GUIListener.OnBeachHeadMineUIShow();
		}
	
		public void SetBarrackInfo(myth.IntValuesProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.InitBarrackInfo(proto);
			
			Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType.BT_Barrack);
		}

		public void SetOrdnanceInfo(myth.IntValuesProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.InitOrdnanceInfo(proto);
			
			Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType.BT_Ordnance);
		}
		
		public void SetCouncilInfo(myth.IntValuesProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.InitCouncilInfo(proto);
			
			Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType.BT_Council);
		}
		
		public void SetMineIncomeInfo(myth.MineIncomeProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// The mine income, occupation and target handlers only store data and flag their own
			// observer; none of them opens a screen.
			bp.SetMineIncomeInfo(proto);
			
			actor.SetNotifyInfo(true, ObserverType.OT_BeachHeadMine, 0);
			
		}
		
		public void SetOccupyInfo(myth.OccupyProto proto)
		{
			Utility.DebugLogWarning(">>>>>SetOccupyInfo");
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.SetOccupyInfo(proto);
			
			actor.SetNotifyInfo(true, ObserverType.OT_BeachHeadOccupy, 0);
		}
		
		public void SetBeachHeadTargets(myth.BaseTargetsProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.SetTargetsInfo(proto);
			
			actor.SetNotifyInfo(true, ObserverType.OT_BeachHeadConquer, 0);
		}

		public void RemoveCapeCollinson(myth.IntValueProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// Removes the entry by id and refreshes the occupation observer, while
			// AddCapeCollinson only stores the entry and flags nothing.
			bp.RemoveCapeCollinson(proto.value);
			
			actor.SetNotifyInfo(true, ObserverType.OT_BeachHeadOccupy, 0);
		}
		
		public void AddCapeCollinson(myth.OccupyItemProto proto)
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			bp.AddCapeCollinson(proto);
		}
		
		public void BeachHeadFree()
		{
			Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyBeachHead bp = actor.m_property.m_BeachHeadPro;
			// Clears the beach-head state, then cancels the PVP battle only while the PVP screen
			// is open and no battle scene exists.
			bp.BeachHeadFree();
			
			PVPUI pvpUI = Globals.Instance.GUIListener.pvpUI;
			BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
			
			if (pvpUI != null && battleSceneUI == null)
			{
				pvpUI.OnCancelBattleClick();
			}
		}
		
		private void ReadSoundData()
		{
			// A missing KDSG_MUSIC key leaves music on. A stored 0 turns it off, and any other
			// integer leaves it on.
			if (UnityEngine.PlayerPrefs.HasKey("KDSG_MUSIC"))
			{
				Globals.Instance.SoundManager.bSoundClosed = (UnityEngine.PlayerPrefs.GetInt("KDSG_MUSIC") == 0);
			}
			else
			{
				Globals.Instance.SoundManager.bSoundClosed = false;
			}	
			
			if (UnityEngine.PlayerPrefs.HasKey("KDSG_SE"))
			{
				// The effect volume is read as a float, and a missing KDSG_SE key falls back to 1.
				NGUITools.soundVolume = UnityEngine.PlayerPrefs.GetFloat("KDSG_SE");
			}
			else
			{
				NGUITools.soundVolume = 1;
			}
				
		}
		
	}
}
