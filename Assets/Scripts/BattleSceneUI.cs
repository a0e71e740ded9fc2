/*
 * Drives the battle screen UI. It lays out the player's six card slots (bottleSlots) and the
 * enemy's six slots (topSlots), plays the walking, banner, round, card-change and death
 * animations, and passes server battle events to the Actor components inside those slots. A PvE
 * stage enters through OnShow, which stores the StageStateProto and runs DoOnShow; PvP and
 * beach-head fights enter through OnPVPBattleShow and OnBeachHeadBattleShow. Battle slot ids run
 * 0–5 for the player and 6–11 for the enemy, mapped to topSlots[id - 6]. Coroutines wait on or
 * stop one another through shared flags such as bMove and bEnemyDie, and results go out through
 * the delegate fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using myth;

public class BattleSceneUI : MonoBehaviour
{
	#region signals
	/// <summary>
	/// Raised with true by BattleOver, either at once when winner is 1 or after the reward boxes
	/// have flown to the counter.
	/// </summary>
	public delegate void OnBattleOver( bool bEnd );
	
	/// <summary>
	/// The matching field is invoked with true at the end of the round banner, the enemy card
	/// change, and the PvP and beach-head entry sequences, so listeners receive it as a general
	/// "sequence finished" signal.
	/// </summary>
	public delegate void OnChangeCardFinish( bool bFinish );

	public delegate void OnNewGuideStep();
	
	/// <summary>
	/// The matching field is invoked with true once DoShowStimulate has removed its floating marks.
	/// </summary>
	public delegate void OnPVPStimulateFinish( bool bFinish );
	#endregion

	#region public
	public UISprite background;

	public int m_CurrrentBattleID = -1;
	public int m_StageID = -1;

	/// <summary>
	/// Shrink applied to ordinary card sprites, shadows and death marks; boss enemy cards keep
	/// their full size.
	/// </summary>
	private const float SCALE_FACTOR = 0.7f;

	/// <summary>
	/// Player's slot objects, indexed 0–5 to match battle slot ids 0–5; the loops over them here
	/// run six times, so six entries are required.
	/// </summary>
	public GameObject[] bottleSlots;

	/// <summary>
	/// Enemy's slot objects; battle slot id n maps to topSlots[n - 6], while PvP sandbox slot ids
	/// index it directly.
	/// </summary>
	public GameObject[] topSlots;

	public UISprite speedupSprite;

	public GameObject BloodProgressBarPrefab;

	public GameObject LongBloodProgressBarPrefab;

	public GameObject BattleSandboxFramePrefab;

	public GameObject CardShadowPrefab;

	public GameObject OnePointFivePrefab;

	public UIButton StartBattleBtn;

	public UIButton LeaveBtn;

	public UIButton SpeedBtn;

	public GameObject InfoPanelWnd;

	public UILabel m_num1;

	public UILabel m_RoundCount;

	public UIButton m_autoBattleBtn;
	
	public UISprite m_autoBattleSprite;

	int m_num1Val = 0;

	public UIAtlas BattleAtlas;
	public UIAtlas PVPAtlas;
	public UIAtlas BattleSceneAtlas;

	/// <summary>
	/// Current vertical texture offset of the scrolling background; BeginMove sets the start and
	/// DoMove advances it.
	/// </summary>
	private float yPos;
	/// <summary>
	/// True while DoMove scrolls the background; DoOnShow polls it so enemies are not placed before
	/// the walk ends.
	/// </summary>
	private bool bMove = false;
	/// <summary>
	/// Loop condition of every DoFrameTwinkle coroutine; clearing it in AjustLayout stops all of
	/// them together.
	/// </summary>
	private bool bSandboxFrameTwinkle = false;

	/// <summary>
	/// Set when any fighter's hp reaches zero and cleared by DoEnemyDie; DoBattleOver waits on it
	/// before collecting reward boxes.
	/// </summary>
	private bool bEnemyDie = false;
	/// <summary>
	/// Set by DoOwnDie; once true, ShowOwnSandbox rebuilds the player's slots instead of only
	/// refilling their bars.
	/// </summary>
	private bool bHasOwnDie = false;
	/// <summary>
	/// Set after ShowOwnSandbox has built the player's cards once; together with bHasOwnDie it
	/// selects the refill-only path.
	/// </summary>
	private bool bOwnSandboxShow = false;
	/// <summary>
	/// Loop condition of DoStartBtnTwinkle.
	/// </summary>
	private bool bStartBtnTwinkle = false;

	public int m_iLeaveStageType = 0;
	/// <summary>
	/// Revive price computed by CalculateReviveCost and handed to the result and balance screens.
	/// </summary>
	public int m_totalPrice = 0;

	/// <summary>
	/// Name of the background atlas prefab chosen in DoOnBattleBackgroundShow from the stage's
	/// scene id.
	/// </summary>
	public string m_BackgroundBundleName;

	/// <summary>
	/// Stage state from the last OnShow call. CalculateReviveCost, ShowRound and initAutoBattle
	/// read it, and the PvP flows never set it.
	/// </summary>
	StageStateProto m_StageStateProto;

	/// <summary>
	/// Per-fighter snapshot from SetFighterInfo, searched by slot id in IsBoss and SetBloodbar for
	/// max hp, boss flag and card id.
	/// </summary>
	List< FighterInfo > m_FighterInfoList = new List< FighterInfo >();

	/// <summary>
	/// Opponent's sandbox kept by OnPVPBattleShow so OnPVPCompareSandboxShow can draw it again
	/// later.
	/// </summary>
	List< TargetSandboxSlotInfo > m_PvpSandbox;

	public OnBattleOver m_OnBattleOver;
	public OnChangeCardFinish m_OnChangeCardFinish;
	public OnNewGuideStep m_OnNewGuideStep;
	public OnPVPStimulateFinish m_OnPVPStimulateFinish;

	public bool isNewGuide = true;
	#endregion

	#region private
	/// <summary>
	/// True after PrepareBattle when auto battle was off, so turning auto battle on in
	/// onAutoBattleClick can start the pending battle at once.
	/// </summary>
	bool m_bqWait2StartBattle = false;
	#endregion

	#region function
	/// <summary>
	/// Hides the start button, HP bars, slot frames and the leave button before anything is shown.
	/// </summary>
	void Awake()
	{
		AjustLayout( false, false, false );

		LeaveBtn.gameObject.SetActiveRecursively( false );
	}

	/// <summary>
	/// Stretches the panel horizontally by the global width scale, then sets up the auto-battle
	/// button.
	/// </summary>
	void Start()
	{
		transform.localScale = new Vector3( Globals.Instance.WidthScale, 1.0f, 1.0f );

		initAutoBattle();
	}

	/// <summary>
	/// Starts the walking animation and the background scroll for battle 1 or 2. times selects both
	/// the starting offset here and the stop point in DoMove; any other value keeps the current
	/// yPos. Layout is hidden during the walk through BattleOnMoving.
	/// </summary>
	public void BeginMove( int times )
	{
		StartCoroutine( DoAnim() );

		if (times == 1)
			yPos = 0.0f;
		else if( times == 2 )
			yPos = 0.23f;

		bMove = true;
		
		BattleOnMoving();

		StartCoroutine( DoMove( times ) );
	}

	/// <summary>
	/// Initialises each player Actor first, then after 0.2 s starts their looping Move animation
	/// one slot at a time, 0.1 s apart, so the cards start walking in a staggered wave.
	/// </summary>
	IEnumerator DoAnim()
	{
		for (int i=0;i<6;++i)
		{
			Actor actor = bottleSlots[i].GetComponentInChildren< Actor >();
			
			if ( actor )
			{
				actor.Init();
			}
		}

		yield return new WaitForSeconds(.2f);

		for( int i = 0; i < 6; ++i )
		{
			Actor actor = bottleSlots[i].GetComponentInChildren< Actor >();
			
			if ( actor )
			{
				actor.m_animController.PlayAnim( "Move", WrapMode.Loop );
			}
			
			yield return new WaitForSeconds(.1f);
		}
	}
	
	/// <summary>
	/// Waits for the background material, since the atlas loads in a coroutine, then scrolls upward
	/// by 0.1 texture units per scaled second until yPos reaches 0.23 * times. Example: times 2
	/// starts at 0.23 from BeginMove and stops at 0.46 after about 2.3 s at speed 1x, the offset
	/// DoOnShow sets directly for battle 3.
	/// </summary>
	IEnumerator DoMove( int times )
	{
		while( background.material == null )
			yield return 0;
		while( true )
		{
			yPos += Time.deltaTime * 0.1f;
			if( yPos >= 0.23f * times )
			{
				OnStop();
				break ;
			}
			background.material.mainTextureOffset = new Vector2( 0, yPos );
			yield return 0;
		}
		yield return 0;
			
	}

	/// <summary>
	/// Ends the walk: stops each player animation, snaps each card icon back to the centre of its
	/// proto, and clears bMove so DoOnShow can continue.
	/// </summary>
	void OnStop()
	{
		for( int i = 0; i < 6; ++i )
		{
			Actor actor = bottleSlots[ i ].GetComponentInChildren< Actor >();

			if( actor ) 
			{
				actor.m_animController.Stop();
			}

			Transform parent = bottleSlots[ i ].transform.Find( "ActorProto" );
			if( parent )
			{
				parent = parent.Find( "CardIcon" );
				if( parent )
				{
					parent.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
				}
			}
		}
		bMove = false;
	}

	/// <summary>
	/// Replaces the fighter snapshot with one FighterInfo per proto, in list order; when bHpCal is
	/// set the revive price is recomputed as well.
	/// </summary>
	public void SetFighterInfo( List< FighterProto > info, bool bHpCal )
	{
		m_FighterInfoList.Clear();

		int iSlot = info.Count;
		for( int i = 0; i < iSlot; ++i )
		{
			FighterInfo item = new FighterInfo();
			item.SetData( info[i] );
			m_FighterInfoList.Add( item );
		}

		if ( bHpCal )
		{
			CalculateReviveCost();
		}
	}
	
	/// <summary>
	/// Sums a price for every card in the player's saved sandbox as BasePrice + level *
	/// PriceFactor, adds the helper's leader card the same way when the stage has a helper, then
	/// scales the total by the value of other-data entry 8, truncating to int. Example: two cards
	/// with base 100 and factor 10 at level 3 give 130 + 130 = 260; a multiplier of 1.5 would give
	/// 390. Cards or card data that are not found add nothing.
	/// </summary>
	private void CalculateReviveCost()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain cMainPro = player.m_property.m_mainPro;
		
		PlayerPropertyCard cCard = player.m_property.m_CardPro;

		m_totalPrice = 0;

		foreach( var element in cMainPro.m_SandboxInfo.slots )
		{
			CardInfo cInfo = cCard.GetCard( (int)element.Value );

			if ( cInfo != null )
			{
				CardData cData = Globals.Instance.CardManager.GetCardData( cInfo.id );
				if ( cData != null )
				{
					m_totalPrice += ( cData.m_BasePrice + cInfo.level * cData.m_PriceFactor );
				}
			}
		}

		if ( m_StageStateProto != null && m_StageStateProto.helper != null )
		{
			CardData cData1 = Globals.Instance.CardManager.GetCardData( m_StageStateProto.helper.leaderCardId );
			if ( cData1 != null )
			{
				m_totalPrice += ( cData1.m_BasePrice + m_StageStateProto.helper.leaderCardLevel * cData1.m_PriceFactor );
			}
		}
		
		OthersData cData2 = Globals.Instance.OtherDataManager.GetOtherData( 8 );
		// The other-data entry is read without a null check, so it must exist.
		m_totalPrice = (int)( cData2.m_Value * m_totalPrice );
	}

	/// <summary>
	/// Removes only the enemy card objects named ActorProto; restraint icons and other slot
	/// children stay.
	/// </summary>
	public void ClearEenemySlots()
	{
		for( int i = 0; i < 6; ++i )
		{
			Transform card = topSlots[ i ].transform.FindChild( "ActorProto" );
			if( card )
			{
				// DestroyImmediate removes the card in this frame, so the next Find for ActorProto
				// in the same frame does not return the old card.
				DestroyImmediate( card.gameObject );
			}
		}
	}

	/// <summary>
	/// Removes the card, any slot-level blood bar and the drop frame from each player slot before
	/// ShowOwnSandbox rebuilds them.
	/// </summary>
	public void ClearOwnSlots()
	{
		for( int i = 0; i < 6; ++i )
		{
			Transform card = bottleSlots[ i ].transform.FindChild( "ActorProto" );
			if( card )
			{
				DestroyImmediate( card.gameObject );
			}
			card = bottleSlots[ i ].transform.FindChild( "BloodBar" );
			if( card )
			{
				DestroyImmediate( card.gameObject );
			}
			card = bottleSlots[ i ].transform.FindChild( "BattleFrame" );
			if( card )
			{
				DestroyImmediate( card.gameObject );
			}
		}
	}

	/// <summary>
	/// Records the revive, closes the result and tips screens, clears needRevive on the stored
	/// stage state and replays OnShow with it. Without a stored state only the screens are closed.
	/// </summary>
	public void StageRevive()
	{
		Globals.Instance.DataAnalysisManager.CollectBattleReviveTimes();

		BattleResultUI result = Globals.Instance.GUIListener.battleResultUI;
		if( result != null )
		{
			Destroy( result.gameObject );
		}
		TipsUI tips = Globals.Instance.GUIListener.tipsUI;
		if( tips != null )
		{
			Destroy( tips.gameObject );
		}
		
		if ( m_StageStateProto != null )
		{
			m_StageStateProto.needRevive = false;
			OnShow( m_StageStateProto, false );
		}
	}

	/// <summary>
	/// Builds the player's six slots from the saved sandbox. Each slot first gets an empty
	/// ActorProto; each occupied slot then gets a card icon with name label, scaled sprite, hidden
	/// HP bar and shadow; last, the helper card goes in the friend slot. With bCheckCard true the
	/// view is read-only: icons get a collider and CardHeadInfo, and no drag handler, frame or HP
	/// bar is added.
	/// </summary>
	void ShowOwnSandbox( UnityEngine.Object obj, StageStateProto info, bool bCheckCard )
	{
		// While a stage battle is in progress, the slots are already built and no own card has
		// died, only the HP bars are refilled to full and the existing cards are kept.
		if( info != null && info.currentBattleId != 0 && bOwnSandboxShow && !bHasOwnDie )
		{
			for( int i = 0; i < 6; ++i )
			{
				UISlider bar = bottleSlots[ i ].GetComponentInChildren< UISlider >();
				if( bar != null )
				{
					bar.sliderValue = 1.0f;
				}	
			}
			return ;
		}
		ClearOwnSlots();

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain cMainPro = player.m_property.m_mainPro;

		PlayerPropertyCard cCard = player.m_property.m_CardPro;

		PlayerPropertyFriend cFriend = player.m_property.m_FriendPro;

		int iFriendSlot = cMainPro.m_SandboxInfo.friend;

		for( int i = 0; i < 6; ++i)
		{
			GameObject card = GameObject.Instantiate( obj ) as GameObject;
			if( card )
			{
				card.name = "ActorProto";
				card.transform.parent = bottleSlots[ i ].transform;
				card.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

				// Every slot gets a slot info. The friend slot is flagged in advance, so an empty
				// friend slot still counts as the friend's.
				BattleSandboxSlotInfo sInfo = card.AddComponent< BattleSandboxSlotInfo >();
				if( i == iFriendSlot )
				{
					sInfo.bFriend = true;
				}

				if ( !bCheckCard )
				{
					card.AddComponent< DragAndDrop >();
					// The collider, 130 by 150 local units, gives the drag-and-drop component
					// something to hit.
					BoxCollider col = card.AddComponent< BoxCollider >();
					col.size = new Vector3( 130.0f, 150.0f, 2.0f );
				}
			}

			if ( !bCheckCard )
			{
				GameObject frame = GameObject.Instantiate( BattleSandboxFramePrefab ) as GameObject;
				frame.name = "BattleFrame";
				frame.transform.parent = bottleSlots[ i ].transform;
				frame.transform.localPosition = new Vector3( 0.0f, -10.0f, 0.0f );
			}
		}
		
		string pathstr = "Common/CardIcon/";

		// Slot keys index bottleSlots directly, so each key must be 0–5; the values are card
		// instance ids looked up in the card property.
		foreach( var element in cMainPro.m_SandboxInfo.slots )
		{
			Transform card = bottleSlots[ element.Key ].transform.Find( "ActorProto" );
			if( card )
			{		
				BattleSandboxSlotInfo sInfo = card.GetComponent< BattleSandboxSlotInfo >();
				if( sInfo == null )
				{
					sInfo = card.gameObject.AddComponent< BattleSandboxSlotInfo >();
				}
				sInfo.m_InstID = (int)element.Value;
				
				// Only the saved leader slot keeps bLeader; any other occupied slot clears both
				// flags, including a slot flagged as friend above.
				if( element.Key == cMainPro.m_SandboxInfo.leader )
				{
					sInfo.bLeader = true;
					sInfo.bFriend = false;
				}
				else
				{
					sInfo.bFriend = false;
					sInfo.bLeader = false;
				}
				
				int CardID = -1;
				CardInfo cCardInfo = cCard.GetCard( (int)element.Value );
				if( cCardInfo != null )
				{
					CardID = cCardInfo.id;
				}
				// A slot whose instance id has no card keeps its empty ActorProto with m_InstID
				// set but gets no icon.
				if(CardID == -1)
				{
					continue;
				}
				CardData cData = Globals.Instance.CardManager.GetCardData( cCardInfo.id );
				
				if( cData != null )
				{					
					sInfo.m_armID = cData.m_CardTypeID;

					GameObject cardIcon = Globals.Instance.CreateCardHelper.CreateCardIcon( cData.m_CardIcon, cData.m_StarLevel, cData.m_CardTypeName ) as GameObject;
					if( cardIcon != null )
					{
						GameObject lbl = GameObject.Instantiate( Resources.Load( "Common/CardNameLabel" ) ) as GameObject;
						lbl.name = "cardname";
						lbl.transform.parent = cardIcon.transform.Find( "Sprite" );
						lbl.transform.localPosition = new Vector3( -115.0f, 0.0f, -2.0f );
					
						UILabel cardNameLabel = lbl.GetComponentInChildren< UILabel >();
						cardNameLabel.text = cData.m_CardName;

						cardIcon.name = "CardIcon";
						cardIcon.transform.parent = card;
						cardIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );

						Transform t = cardIcon.transform.Find( "Sprite" );
						if( t )
						{
							t.transform.localScale = t.transform.localScale * SCALE_FACTOR;
							// In the read-only view the collider is sized from the scaled sprite
							// scale, and CardHeadInfo stores the card id and level on the icon.
							if( bCheckCard )
							{
								BoxCollider col = cardIcon.GetComponent< BoxCollider >();
								if( col == null)
								{
									col = cardIcon.AddComponent< BoxCollider >();
								}
								col.size = t.transform.localScale;
								
								CardHeadInfo headGo = cardIcon.GetComponent< CardHeadInfo >();
								if( headGo == null )
								{
									headGo = cardIcon.AddComponent< CardHeadInfo >();
								}
								headGo.m_CardID = cCardInfo.id;
								headGo.m_Level = cCardInfo.level;
							}
						}

						if ( !bCheckCard )
						{
							GameObject bar = GameObject.Instantiate( BloodProgressBarPrefab ) as GameObject;							
							bar.name = "BloodBar";
							bar.transform.parent = cardIcon.transform;
							bar.transform.localPosition = new Vector3( -52f, -96.0f, 0.0f );
							// Bars start hidden; AjustLayout turns them on when the battle starts.
							bar.active = false;
							bar.SetActiveRecursively( false );
						}

						GameObject shadow = GameObject.Instantiate( Resources.Load( pathstr + "CardShadow" ) ) as GameObject;
						if( shadow != null )
						{
							shadow.name = "CardShadow";
							shadow.transform.parent = cardIcon.transform;
							shadow.transform.localPosition = new Vector3( 8.0f, -8.0f, 1.0f );
							shadow.transform.localScale = shadow.transform.localScale * SCALE_FACTOR;
						}
					}
				}
			}
		}
		
		// Set before the helper is added, so a later call during a running battle takes the early
		// path at the top.
		bOwnSandboxShow = true;
		// The helper card is placed in the saved friend slot and overwrites that slot's info with
		// the helper's id. PvP callers pass null info, so no helper appears there.
		if( info != null && info.helper != null )
		{
			Transform card = bottleSlots[ iFriendSlot ].transform.Find( "ActorProto" );
			if( card )
			{
				BattleSandboxSlotInfo sInfo = card.GetComponent< BattleSandboxSlotInfo >();
				if( sInfo == null )
				{
					sInfo = card.gameObject.AddComponent< BattleSandboxSlotInfo >();
				}
				sInfo.m_InstID = info.helper.id;
				sInfo.bFriend = true;
				sInfo.bLeader = false;

				CardData cData = Globals.Instance.CardManager.GetCardData( info.helper.leaderCardId );
				
				if( cData != null )
				{					
					sInfo.m_armID = cData.m_CardTypeID;
					
					GameObject cardIcon = Globals.Instance.CreateCardHelper.CreateCardIcon( cData.m_CardIcon, cData.m_StarLevel, cData.m_CardTypeName ) as GameObject;
					if( cardIcon != null )
					{
						GameObject lbl = GameObject.Instantiate( Resources.Load( "Common/CardNameLabel" ) ) as GameObject;
						lbl.name = "cardname";
						lbl.transform.parent = cardIcon.transform.Find( "Sprite" );
						lbl.transform.localPosition = new Vector3( -115.0f, 0.0f, -2.0f );
						
						UILabel cardNameLabel = lbl.GetComponentInChildren< UILabel >();
						cardNameLabel.text = cData.m_CardName;

						cardIcon.name = "CardIcon";
						cardIcon.transform.parent = card;
						cardIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );
						
						Transform t = cardIcon.transform.Find( "Sprite" );
						if( t )
						{
							t.transform.localScale = t.transform.localScale * SCALE_FACTOR;
						}

						GameObject bar = GameObject.Instantiate( BloodProgressBarPrefab ) as GameObject;						
						bar.name = "BloodBar";
						bar.transform.parent = cardIcon.transform;
						bar.transform.localPosition = new Vector3( -52f, -96.0f, 0.0f );
						bar.active = false;
						bar.SetActiveRecursively( false );
					}
					
					GameObject shadow = GameObject.Instantiate( Resources.Load( pathstr + "CardShadow" ) ) as GameObject;
					if( shadow != null )
					{
						shadow.name = "CardShadow";
						shadow.transform.parent = cardIcon.transform;
						shadow.transform.localPosition = new Vector3( 8.0f, -8.0f, 1.0f );
						shadow.transform.localScale = shadow.transform.localScale * SCALE_FACTOR;
					}
				}
			}
		}
	}

	void OnBattleBackgroundShow( int stageid, int stageType )
	{
		StartCoroutine( DoOnBattleBackgroundShow( stageid, stageType ) );
	}

	/// <summary>
	/// Looks up stage data by stageType (0, 1 and 2 use GetStageData, GetBigStageData and
	/// GetActStageData; other values find nothing and change nothing), then maps the numeric part
	/// of sceneID to a background atlas. Example: "BG_7" gives 7, and 7 / 3 + 1 = 3 with integer
	/// division, so atlas "BattleBackground3" is loaded and its sprite named by the full sceneID is
	/// shown. A sceneID that does not parse ends the coroutine.
	/// </summary>
	IEnumerator DoOnBattleBackgroundShow( int stageid, int stageType )
	{
		BundleManager bMgr = Globals.Instance.BundleManager;
		bool bEnd = false;
		StageData sd = null;
		if( stageType == 0 )
		{
			sd = Globals.Instance.StageManager.GetStageData( stageid, out bEnd );
		}
		else if( stageType == 1 )
		{
			sd = Globals.Instance.StageManager.GetBigStageData( stageid, out bEnd );
		}
		else if( stageType == 2 )
		{
			sd = Globals.Instance.StageManager.GetActStageData( stageid );
		}
		
		if( sd != null )
		{
			string scenestr = sd.sceneID.Replace( "BG_", string.Empty );
			int sceneID = 0;
			if( !int.TryParse( scenestr, out sceneID ) )
			{
				yield break;
			}

			sceneID = sceneID / 3 + 1;
			
			m_BackgroundBundleName = "BattleBackground" + sceneID;
			
			UnityEngine.Object obj = Resources.Load( "Atlases/" + m_BackgroundBundleName, typeof( GameObject ) );
			
			if( obj )
			{
				GameObject go = GameObject.Instantiate( obj ) as GameObject;
		
				// The atlas instance is parented to this panel, so it is destroyed together with
				// this UI.
				go.transform.parent = this.transform;
				
				UIAtlas backAtlas = go.GetComponent< UIAtlas >();
				if( backAtlas != null )
				{
					Utility.DebugLogWarning( ">>>>>> DoOnBattleBackgroundShow:" + backAtlas.spriteList.Count + " stageid:" + stageid + " sd.sceneID:" + sd.sceneID , this );
					UISprite sp = background.GetComponent< UISprite >();
					if( sp != null )
					{
						sp.atlas = backAtlas;
						sp.spriteName = backAtlas.GetSprite( sd.sceneID ).name;
					}
				}
			}

			obj = null;
		}
	}
	
	/// <summary>
	/// Sets the background's vertical offset once the material exists, polling every frame until
	/// then.
	/// </summary>
	IEnumerator DoSetBackgroundTextureOffest( float offset )
	{
		while( true )
		{
			if( background.material != null )
			{
				background.material.mainTextureOffset = new Vector2( 0, offset );
				break ;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Main PvE sequence. It loads the background and builds the player's cards. Battle 3 jumps to
	/// the final offset with frames shown, other positive ids without a pending revive walk through
	/// BeginMove, and battle 0 resets the offset. After the walk it plays the enemy banner for
	/// battle 2, places the enemies, shows matchups and enters the ready state for battles 0–2; in
	/// the guide only the guide callback runs.
	/// </summary>
	IEnumerator DoOnShow( StageStateProto info, bool bNewGuide )
	{
		// Stored before the first yield, so code that runs right after OnShow already sees the new
		// state.
		m_StageStateProto = info;

		// The background is loaded first because DoMove and the offset coroutine wait on its
		// material.
		yield return StartCoroutine( DoOnBattleBackgroundShow( info.stageId, info.stageType ) );

		UnityEngine.Object obj = Globals.Instance.BundleManager.LoadActorProto();

		ClearEenemySlots();
		ShowOwnSandbox( obj, info, false );

		if( info.currentBattleId > 0 )
		{
			if( info.currentBattleId == 3 )
			{
				StartCoroutine( DoSetBackgroundTextureOffest( 0.46f ) );
				AjustLayout( false, false, true );
			}
			else if( !info.needRevive )
			{
				BeginMove( info.currentBattleId );
			}
		}
		else
		{
			StartCoroutine( DoSetBackgroundTextureOffest( 0.0f ) );
		}

		// A pending revive shows the result screen with the recomputed price instead of walking;
		// the rest of the sequence still runs.
		if ( info.needRevive )
		{
			CalculateReviveCost();
			Globals.Instance.GUIListener.OnBattleResultUIShow(false, m_totalPrice);
		}

		// The round counter resets to zero out of 30 here; SetRoundCound updates it during the
		// fight.
		m_RoundCount.text = "0/30";

		//动画结束才继续做后续的事情
		while( bMove )
		{
			yield return 0;
		}

		if( info.currentBattleId == 2 && !info.needRevive )
		{
			yield return StartCoroutine( DoEnemyComing( false ) );
		}

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		PlayerPropertyCard pc = player.m_property.m_CardPro;
		PlayerPropertyFriend pf = player.m_property.m_FriendPro;

		// Enemy slot ids from the stage arrive as 6–11 and are shifted to 0–5 for topSlots.
		foreach( StageBattleEnemyProto enemy in info.currentBattleEnemies )
		{			
			int slot = enemy.slotId;
			EnemyCardCreate( obj, slot - 6, enemy.cardId, enemy.level, enemy.isBoss, false );
		}

		if( !bNewGuide )
		{
			if( info.currentBattleId != 3 )
			{
				SandboxRestraintShow();
			}

			if( info.currentBattleId == 2 )
			{
				// For battle 2 a screenshot for sharing is taken after 2 s, followed by another
				// 0.5 s pause before the ready state.
				yield return new WaitForSeconds( 2.0f );
				
				Globals.Instance.ShareManager.isNeedShare = true;
				Globals.Instance.ShareManager.CaptureScreenshot( ShareManager.ShareStage.STAGE_DEFEAT_BOSS );
				yield return new WaitForSeconds( 0.5f );
			}
		}
		else if( m_OnNewGuideStep != null )
		{
			m_OnNewGuideStep(); 
		}

		if( !bNewGuide )
		{
			// Only battles 0–2 enter the ready state; for battle 3, OnShow has already opened the
			// balance screen.
			if( info.currentBattleId >= 0 && info.currentBattleId < 3 )
			{
				PrepareBattle();
			}
			SetRewardItem( info.box );
		}
		else
		{
			AjustLayout( false, false, false );
		}
		
		yield return 0;
	}

	/// <summary>
	/// Places one enemy card in topSlots[slot], which expects 0–5. The card gets an ActorProto with
	/// slot info, an icon that fades in over about 2 s, an HP bar (the long bar for bosses) and a
	/// shadow, and then its Actor is initialised. Bosses keep full size and are moved 60 units down
	/// in slots 3–5 and 60 units up in slots 0–2. With bCheckCard true, ordinary cards get a
	/// collider and CardHeadInfo, and no HP bar is added.
	/// </summary>
	void EnemyCardCreate( UnityEngine.Object obj, int slot, int cardID, int level, bool isBoss, bool bCheckCard )
	{
		string pathstr = "Common/CardIcon/";
		GameObject enemyCard = GameObject.Instantiate( obj ) as GameObject;
		if( enemyCard )
		{
			BattleSandboxSlotInfo sInfo = enemyCard.GetComponent< BattleSandboxSlotInfo >();
			if( sInfo == null )
			{
				sInfo = enemyCard.AddComponent< BattleSandboxSlotInfo >();
			}
			enemyCard.name = "ActorProto";
			enemyCard.transform.parent = topSlots[ slot ].transform;
			if( !isBoss )
			{
				enemyCard.transform.localPosition = new Vector3( 0f, 0f, 0f );
			}
			else if( slot > 2 && slot < 6 )
			{
				enemyCard.transform.localPosition = new Vector3( 0f, -60f , 0f );
			}
			else if( slot >= 0 && slot < 3 )
			{
				enemyCard.transform.localPosition = new Vector3( 0f, 60f, 0f );
			}
			
			CardData cData = Globals.Instance.CardManager.GetCardData( cardID );
			if( cData != null )
			{
				sInfo.m_armID = cData.m_CardTypeID;
				Utility.DebugLog( cData.m_CardIcon, this );
				GameObject cardIcon = Globals.Instance.CreateCardHelper.CreateCardIcon( cData.m_CardIcon, cData.m_StarLevel, cData.m_CardTypeName ) as GameObject;
				if( cardIcon != null )
				{
					GameObject lbl = GameObject.Instantiate( Resources.Load( "Common/CardNameLabel" ) ) as GameObject;
					lbl.name = "cardname";
					lbl.transform.parent = cardIcon.transform.Find( "Sprite" );
					lbl.transform.localPosition = new Vector3( -115.0f, 0.0f, -2.0f );
					
					UILabel cardNameLabel = lbl.GetComponentInChildren< UILabel >();
					cardNameLabel.text = cData.m_CardName;

					cardIcon.name = "CardIcon";
					cardIcon.transform.parent = enemyCard.transform;
					cardIcon.transform.localPosition = new Vector3( 0f, 0f, 0f );
					
					UISprite sp = cardIcon.GetComponentInChildren< UISprite >();
					if( sp )
					{
						sp.MakePixelPerfect();
					}
					
					Transform t = cardIcon.transform.Find( "Sprite" );
					
					// The icon must contain Sprite/card, Sprite/frame and Sprite/typeIcon; these
					// lookups are not null-checked.
					Transform tcard = t.transform.Find( "card" );
					Transform tframe = t.transform.Find( "frame" );
					Transform ticon = t.transform.Find( "typeIcon" );

					UISprite spcard = tcard.GetComponent< UISprite >();
					UISprite spframe = tframe.GetComponent< UISprite >();
					UISprite spicon = ticon.GetComponent< UISprite >();
					
					GameObject cardBack = spcard.gameObject;
					GameObject cardFrame = spframe.gameObject;
					GameObject cardIcon1 = spicon.gameObject;
					
					// Each part fades in at 0.5 alpha per second, so the card appears over about
					// two seconds.
					StartCoroutine( DoSpriteFadeInOut( cardBack, 0.5f, true ) );
					StartCoroutine( DoSpriteFadeInOut( cardFrame, 0.5f, true ) );
					StartCoroutine( DoSpriteFadeInOut( cardIcon1, 0.5f, true ) );
					
					if( !isBoss )
					{
						if( t )
						{
							t.transform.localScale = t.transform.localScale * SCALE_FACTOR;

							if( bCheckCard )
							{
								BoxCollider col = cardIcon.GetComponent< BoxCollider >();
								if( col == null)
								{
									col = cardIcon.AddComponent< BoxCollider >();
								}
								col.size = t.transform.localScale;

								CardHeadInfo headGo = cardIcon.GetComponent< CardHeadInfo >();
								if( headGo == null )
								{
									headGo = cardIcon.AddComponent< CardHeadInfo >();
								}
								headGo.m_CardID = cardID;
								headGo.m_Level = level;
							}
						}
					}

					if ( !bCheckCard )
					{
						GameObject bar = null;
						if( !isBoss )
						{
							bar = GameObject.Instantiate( BloodProgressBarPrefab ) as GameObject;
							bar.name = "BloodBar";
							bar.transform.parent = cardIcon.transform;
							bar.transform.localPosition = new Vector3( -52f, -96.0f, 0.0f );
						}
						else
						{
							bar = GameObject.Instantiate( LongBloodProgressBarPrefab ) as GameObject;
							bar.name = "BloodBar";
							bar.transform.parent = cardIcon.transform;
							bar.transform.localPosition = new Vector3( -95f, -125.0f, 0.0f );
						}
						
						Transform bgrd = bar.transform.Find( "Background" );
						StartCoroutine( DoSpriteFadeInOut( bgrd.gameObject, 0.8f , true ) );
						bgrd = bar.transform.Find( "Foreground" );
						StartCoroutine( DoSpriteFadeInOut( bgrd.gameObject, 0.5f, true ) );
					}

					GameObject shadow = GameObject.Instantiate( CardShadowPrefab ) as GameObject; 
					if( shadow != null )
					{
						shadow.name = "CardShadow";
						shadow.transform.parent = cardIcon.transform;
						shadow.transform.localPosition = new Vector3( 8.0f, -8.0f, 2.0f );
						if( !isBoss )
						{
							shadow.transform.localScale = shadow.transform.localScale * SCALE_FACTOR;
						}
						
						StartCoroutine( DoSpriteFadeInOut( shadow, 0.5f, true ) );
					}
					
					Actor a = enemyCard.transform.GetComponent< Actor >();
					if( a != null )
					{
						a.Init();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Plays a two-sprite banner. The first sprite slides in from the left; 0.4 s later the second
	/// fades and scales in over it while the camera shakes. After 1.5 s both slide out in opposite
	/// directions, fade and are destroyed. bChangeCard only changes which atlas sprite the second
	/// image uses.
	/// </summary>
	IEnumerator DoEnemyComing( bool bChangeCard )
	{
		yield return new WaitForSeconds( 0.2f );

		// These are indices into BattleSceneAtlas.spriteList, so the atlas order must stay fixed.
		int index = 2;
		int index1 = 1;

		if( bChangeCard )
		{
			index = 2;
			index1 = 0;
		}

		UISprite sp = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ index ].name );
		UISprite sp1 = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ index1 ].name );

		if( sp != null )
		{
			sp.MakePixelPerfect();
			sp.depth = 1;
			sp.transform.localPosition = new Vector3( -600f, 200f, -3f );
			iTween.MoveTo( sp.gameObject, iTween.Hash( "position", new Vector3( 0.0f, 200f, -3f ), "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.4f ) );
		}

		if( sp1 != null )
		{
			sp1.MakePixelPerfect();
			sp1.depth = 2;
			sp1.alpha = 0.0f;
			sp1.transform.localPosition = new Vector3( 0.0f, 200f, -3f );


			// The 0.4 s and 0.2 s waits are inside this branch, so without the second sprite the
			// banner runs shorter.
			yield return new WaitForSeconds( 0.4f );
			StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 4.0f, true ) );
			iTween.ScaleFrom( sp1.gameObject, iTween.Hash( "scale", new Vector3( 798f, 272f, -3f ), "islocal", true, "easetype", iTween.EaseType.easeInBounce, "time", 0.4f ) );

			yield return new WaitForSeconds( 0.2f );
			
			GameObject camObj = GameObject.Find( "Camera" );
			if( camObj != null )
			{
				iTween.ShakePosition( camObj, new Vector3( 10f, 10f, 1f ), 0.5f );
			}
		}

		yield return new WaitForSeconds( 1.5f );

		iTween.MoveTo( sp.gameObject, iTween.Hash( "position", new Vector3( 550f, 200f, -3f ), "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "time", 0.6f ) );
		iTween.MoveTo( sp1.gameObject, iTween.Hash( "position", new Vector3( -550f, 200f, -3f ), "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "time", 0.6f ) );

		yield return new WaitForSeconds( 0.3f );

		StartCoroutine( DoSpriteFadeInOut( sp.gameObject, 4.0f, false ) );
		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 4.0f, false ) );
		
		yield return new WaitForSeconds( 0.6f );
		
		GameObject.Destroy( sp.gameObject );
		GameObject.Destroy( sp1.gameObject );
	}
	
	/// <summary>
	/// Moves a sprite's alpha from 0 up to 1 (bIn) or from 1 down to 0 at speed per second, using
	/// the first UISprite, UISlicedSprite or UIFilledSprite found under go. Example: speed 4 fades
	/// in about 0.25 s. It stops early when go is null or has no such widget, or when the widget is
	/// destroyed during the fade.
	/// </summary>
	IEnumerator DoSpriteFadeInOut( GameObject go, float speed, bool bIn )
	{
		if( go == null )
		{
			yield break;
		}
		
		UIWidget sp = null;
		if( go.GetComponentInChildren< UISprite >() )
		{
			sp = go.GetComponentInChildren< UISprite >();
		}
		else if( go.GetComponentInChildren< UISlicedSprite >() )
		{
			sp = go.GetComponentInChildren< UISlicedSprite >();
		}
		else if( go.GetComponentInChildren< UIFilledSprite >() )
		{
			sp = go.GetComponentInChildren< UIFilledSprite >();
		}

		float alpha = 1.0f;
		if ( bIn )
		{
			alpha = 0.0f;
		}
		while( true )
		{
			if( bIn )
			{
				alpha += Time.deltaTime * speed;
			}
			else
			{
				alpha -= Time.deltaTime * speed;
			}

			if( sp )
			{
				sp.alpha = alpha;
				if( bIn )
				{
					if( alpha >= 1.0f )
					{
						break ;
					}
				}
				else
				{
					if( alpha <= 0.0f )
					{
						break ;
					}
				}
			}
			else
			{
				yield break;
			}
			
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Removes the matchup icon holders, at most three, created by SandboxRestraintShow.
	/// </summary>
	void ClearSandboxRestraint()
	{
		for( int i = 0; i < 3; ++i )
		{
			Transform t = transform.Find( "RestraintSlot" + i );
			if( t )
			{				
				DestroyImmediate( t.gameObject );
			}
		}
	}

	/// <summary>
	/// Compares only the first three slot pairs, bottleSlots[i] against topSlots[i], by their card
	/// type ids. For each pair where both ids are known and GetRestraintState does not return -1, a
	/// holder is placed at x = -180, 0 or 180. States 0 and 1 each get their own fading icon, and
	/// any other state leaves the holder empty.
	/// </summary>
	public void SandboxRestraintShow()
	{
		ClearSandboxRestraint();
		OtherDataManager cMgr = Globals.Instance.OtherDataManager;
		for( int i = 0; i < 3; ++i )
		{
			BattleSandboxSlotInfo cSelfInfo = bottleSlots[ i ].GetComponentInChildren< BattleSandboxSlotInfo >();
			int iSelfArmID = -1;
			int iOtherArmID = -1;
			if( cSelfInfo != null )
			{
				iSelfArmID = cSelfInfo.m_armID;
			}
			
			BattleSandboxSlotInfo cOtherInfo = topSlots[ i ].GetComponentInChildren< BattleSandboxSlotInfo >();
			if( cOtherInfo != null )
			{
				iOtherArmID = cOtherInfo.m_armID;
			}
			if( iSelfArmID == -1 || iOtherArmID == -1 )
			{
				continue ;
			}
			int iRestraint = cMgr.GetRestraintState( iSelfArmID, iOtherArmID );
			if( iRestraint == -1 )
			{
				continue ;
			}
			
			// Holders are named RestraintSlot plus the index so that ClearSandboxRestraint can
			// find them.
			GameObject slot = new GameObject();
			slot.name = "RestraintSlot" + i;
			slot.transform.parent = transform;
			slot.transform.localPosition = new Vector3( -180 + i * 180, 0f, 0f );

			int iIconIndex = -1;
			
			if( iRestraint == 0 )
			{
				iIconIndex = 39;
			}
			else if( iRestraint == 1 )
			{
				iIconIndex = 38;
			}
			
			if( iIconIndex != -1 )
			{
				UISprite restraint = NGUITools.AddSprite( slot, BattleAtlas, BattleAtlas.spriteList[ iIconIndex ].name );
				// Fades the holder's sprite in over about two seconds.
				StartCoroutine( DoSpriteFadeInOut( slot.gameObject, 0.5f, true ) );
			}
		}
	}

	/// <summary>
	/// Reads the saved speed level for this player id (0 when no value is saved), shows its button
	/// sprite and sets Time.timeScale to level + 1, so levels 0–4 run at 1x to 5x. This also speeds
	/// up every WaitForSeconds and deltaTime-driven animation in this class.
	/// </summary>
	private void OnSpeedupShow()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		int iSpeedup = PlayerPrefs.GetInt( "SAVE_GAME_SPEED" + pm.m_id );
		pm.m_Speedup = iSpeedup;

		switch( pm.m_Speedup )
		{
		case 0:
			speedupSprite.spriteName = BattleAtlas.spriteList[ 42 ].name;
			break ;
		case 1:
			speedupSprite.spriteName = BattleAtlas.spriteList[ 25 ].name;
			break ;
		case 2:
			speedupSprite.spriteName= BattleAtlas.spriteList[ 43 ].name;
			break ;
		case 3:
			speedupSprite.spriteName = BattleAtlas.spriteList[ 61 ].name;
			break;
		case 4:
			speedupSprite.spriteName = BattleAtlas.spriteList[ 62 ].name;
			break;
		default:
			break;
		}

		Time.timeScale = pm.m_Speedup + 1;
	}

#region 卡片更换
	public void BattleChangeCard( List< ChangeCardProto > changeCards )
	{
		StartCoroutine( DoBattleChangeCard( changeCards ) );
	}
	
	/// <summary>
	/// Plays the change banner, then for each change puts the new card's icon into topSlots[slotId
	/// - 6], keeping boss cards at full size and shifted, and animates the swap. Listeners are
	/// notified 0.5 s after the loop. Slots without an ActorProto or CardIcon are skipped.
	/// </summary>
	IEnumerator DoBattleChangeCard( List< ChangeCardProto > changeCards )
	{
		yield return StartCoroutine( DoEnemyComing( true ) );

		string pathstr = "Common/CardIcon/";
		int count = changeCards.Count;
		for( int i = 0; i < count; i++ )
		{
			int slotid = changeCards[i].slotId;
			
			Transform t = topSlots[ slotid - 6 ].transform.FindChild( "ActorProto" );
			if( t )
			{
				Transform t1 = t.Find( "CardIcon" );
				if( t1 )
				{
					CardData cd = Globals.Instance.CardManager.GetCardData( changeCards[i].toCardId );
					if( cd != null )
					{
						GameObject cardIcon = Globals.Instance.CreateCardHelper.CreateCardIcon( cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName ) as GameObject;
						if( cardIcon != null )
						{
							GameObject nameLabel = GameObject.Instantiate( Resources.Load( "Common/CardNameLabel" ) ) as GameObject;
							nameLabel.name = "cardname";
							nameLabel.transform.parent = cardIcon.transform.Find( "Sprite" );
							nameLabel.transform.localPosition = new Vector3( -115.0f, 0.0f, -2.0f );
							
							UILabel label = nameLabel.GetComponentInChildren< UILabel >();
							label.text = cd.m_CardName;
							
							cardIcon.name = "CardIcon";
							cardIcon.transform.parent = t;
							cardIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

							// Boss status comes from the fighter snapshot, so SetFighterInfo must
							// have run with this battle's fighters.
							bool isBoss = IsBoss( slotid );
							Transform tt = cardIcon.transform.Find( "Sprite" );
							if( tt )
							{
								if( !isBoss )
								{
									tt.localScale = tt.localScale * SCALE_FACTOR;
								}
								else if( slotid > 8 && slotid < 12 )
								{
									t.localPosition = new Vector3( 0.0f, -60f, 0.0f );
								}
								else if( slotid >= 6 && slotid < 9 )
								{
									t.localPosition = new Vector3( 0.0f, 60f, 0.0f );
								}
							}
							
							Actor actor = topSlots[ slotid - 6 ].GetComponentInChildren< Actor >();
							if( actor )
							{
								StartCoroutine( DoChangeCardAnim( cardIcon, t1.gameObject, actor, isBoss ) );
							}
						}
					}
				}
			}
		}
		
		yield return new WaitForSeconds( 0.5f );

		if( m_OnChangeCardFinish != null )
		{
		    m_OnChangeCardFinish( true );	
		}
	}

	/// <summary>
	/// Moves the old icon's HP bar onto the new icon so the current HP display carries over,
	/// destroys the old icon, pops the new one in with a fade and a scale from 2, and
	/// re-initialises the Actor after 0.1 s.
	/// </summary>
	IEnumerator DoChangeCardAnim( GameObject tocard, GameObject fromCard, Actor m_Acor, bool isBoss )
	{
		Transform blood = fromCard.transform.Find( "BloodBar" );
		if( blood )
		{
			blood.parent = tocard.transform;
			if( !isBoss )
			{
				blood.transform.localPosition = new Vector3( -52f, -96.0f, 0.0f );
			}
			else
			{
				blood.transform.localPosition = new Vector3( -95f, -125.0f, 0.0f );
			}
		}
		
		DestroyImmediate( fromCard.gameObject );

		UISprite sp = tocard.GetComponentInChildren< UISprite >();

		Vector3 fromVec3 = new Vector3(2,2,0);

		StartCoroutine( DoSpriteFadeInOut( tocard, 4.0f, true ) );

		iTween.ScaleFrom( tocard, iTween.Hash( "scale", fromVec3, "islocal", true, "easetype", iTween.EaseType.easeInBounce, "time", 0.4f ) );
		
		yield return new WaitForSeconds( 0.1f );
		
		m_Acor.Init();
	}
#endregion
#region 战斗回合
	/// <summary>
	/// Shows a three-sprite round banner. With the default -1 the first sprite comes from the
	/// stored battle id (1 gives index 13, 2 gives 15, anything else 12); num 1, 2 and 3 pick 12,
	/// 13 and 15 directly. The middle and last sprites always use indices 14 and 15.
	/// </summary>
	public void ShowRound( int num = -1 )
	{
		UISprite sp = null;
		UISprite sp1 = null;
		UISprite sp2 = null;
		
		int index = 12;
		
		{
			if( num == -1 && m_StageStateProto != null )
			{
				if( m_StageStateProto.currentBattleId == 1 )
				{
					index = 13;
				}
				else if( m_StageStateProto.currentBattleId == 2 )
				{
					index = 15;
				}
			}
			else if( num == 1 )
			{
				index = 12;
			}
			else if( num == 2 )
			{
				index = 13;
			}
			else if( num == 3 )
			{
				index = 15;
			}

			sp = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ index ].name );
			if( sp )
			{
				sp.name = "num1";
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3( -50f, 20f, -1f );
			}
		}

		sp1 = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ 14 ].name );
		if( sp1 )
		{
			sp1.name = "sep";
			sp1.MakePixelPerfect();
			sp1.transform.localPosition = new Vector3( 0f, 0f, -1f );
		}

		sp2 = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ 15 ].name );
		if( sp2 )
		{
			sp2.name = "num2";
			sp2.MakePixelPerfect();
			sp2.transform.localPosition = new Vector3( 30f, -20f, -1f );
		}
		
		// All three sprites are dereferenced here, so the atlas must contain each of these
		// indices.
		StartCoroutine( DoRoundShow( sp.gameObject, sp1.gameObject, sp2.gameObject ) );
	}
	
	/// <summary>
	/// Slides the first and third sprites in from opposite sides and fades the middle one in. After
	/// holding for a second it fades all three out, destroys them and reports through
	/// m_OnChangeCardFinish.
	/// </summary>
	IEnumerator DoRoundShow( GameObject sp1, GameObject sp2, GameObject sp3 )
	{
		iTween.MoveFrom( sp1, iTween.Hash( "position", new Vector3( -600f, 0f, -1f), "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.4f ) );
		iTween.MoveFrom( sp3, iTween.Hash( "position", new Vector3( 600f, 0f, -1f ), "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.4f ) );

		yield return new WaitForSeconds( 0.2f );

		StartCoroutine( DoSpriteFadeInOut( sp2.gameObject, 4.0f, true ) );

		yield return new WaitForSeconds( 1.0f );

		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 4.0f, false ) );
		StartCoroutine( DoSpriteFadeInOut( sp2.gameObject, 4.0f, false ) );
		StartCoroutine( DoSpriteFadeInOut( sp3.gameObject, 4.0f, false ) );

		yield return new WaitForSeconds( 0.4f );

		GameObject.Destroy( sp1.gameObject );
		GameObject.Destroy( sp2.gameObject );
		GameObject.Destroy( sp3.gameObject );

		if( m_OnChangeCardFinish != null )
		{
			m_OnChangeCardFinish( true );
		}
	}
#endregion

	/// <summary>
	/// Entry point for a PvE stage: records the guide flag, applies the saved speed, opens the
	/// balance screen first when the battle id is 3, then runs DoOnShow.
	/// </summary>
	public void OnShow( StageStateProto info, bool bNewGuide )
	{
		Utility.DebugLog("########### myth stage type:" + info.stageType , this);
		
		isNewGuide = bNewGuide;
		
		OnSpeedupShow();
		
		if( info.currentBattleId == 3 )
		{
			Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain pm = player.m_property.m_mainPro;
			PlayerPropertyFriend pf = player.m_property.m_FriendPro;

			BriefPlayersInfo info1 = null;
			if( info.helper != null )
			{
				info1 = pf.GetPlayerInfo( info.helper.id );
			}

			Utility.DebugLog("EnterBattleBalance", this);
			// m_totalPrice holds whatever the last CalculateReviveCost left, or 0 if it never ran.
			Globals.Instance.GUIListener.EnterBattleBalance( info.box, info1, pm.m_level, pm.m_exp, pm.m_energy, m_totalPrice );
		}

		StartCoroutine( DoOnShow( info, bNewGuide ) );
	}

	/// <summary>
	/// Beach-head entry: hides the stage background and uses the PvP backdrop instead, then builds
	/// the player's cards without a stage state. It optionally plays the stimulate effect first,
	/// then creates enemies for fighter ids above 5 and shows the HP bars.
	/// </summary>
	IEnumerator DoOnBeachHeadBattleShow( List< FighterProto > cards, bool stimulated )
	{
		background.gameObject.active = false;

		LoadPvpBackground();

		UnityEngine.Object obj = Globals.Instance.BundleManager.LoadActorProto();

		ClearEenemySlots();
		ShowOwnSandbox( obj, null, false );
		
		if( stimulated )
		{
			yield return StartCoroutine( DoShowStimulate() );
		}

		foreach( FighterProto enemy in cards )
		{			
			int slot = enemy.id;
			
			if( slot <= 5 )
			{
				continue ;
			}
			
			// Fighter ids 6–11 are shifted to topSlots indices; no level is supplied, so 1 is
			// used.
			EnemyCardCreate( obj, slot - 6, enemy.cardId, 1, enemy.isBoss, false );
		}

		AjustLayout( false, true, false );
		m_RoundCount.text = "0/30";

		if( m_OnChangeCardFinish != null )
		{
			m_OnChangeCardFinish( true );
		}
		
		yield return 0;
	}

	public void OnBeachHeadBattleShow( List< FighterProto > cards, bool stimulated )
	{
		OnSpeedupShow();

		StartCoroutine( DoOnBeachHeadBattleShow( cards, stimulated ) );

		Globals.Instance.SoundManager.NotifySoundSwitch( SoundManager.SoundType.BattleSound );
	}

	/// <summary>
	/// Instantiates the PvP background atlas under this panel and adds its first sprite as a
	/// backdrop behind the cards at z 3.
	/// </summary>
	void LoadPvpBackground()
	{
		UnityEngine.Object obj = Resources.Load( "Atlases/PVPBackground", typeof( GameObject ) );

		if( obj != null )
		{
			GameObject go = GameObject.Instantiate( obj ) as GameObject;
			
			go.transform.parent = this.transform;
			
			UIAtlas backAtlas = go.GetComponent< UIAtlas >();
			if( backAtlas != null )
			{
				UISprite sp = NGUITools.AddSprite( gameObject, backAtlas, backAtlas.spriteList[ 0 ].name );
				if( sp != null )
				{
					sp.MakePixelPerfect();
					sp.transform.localPosition = new Vector3( 0.0f, 0.0f, 3.0f );
				}
			}
		}

		obj = null;
	}

	/// <summary>
	/// PvP entry: the same setup as the beach-head view, with the enemy banner played unless
	/// stimulate is set, then enemies placed from the target sandbox.
	/// </summary>
	IEnumerator DoOnPVPBattleShow( List< TargetSandboxSlotInfo > sandbox, bool stimulate )
	{
		background.gameObject.active = false;

		LoadPvpBackground();

		UnityEngine.Object obj = Globals.Instance.BundleManager.LoadActorProto();

		ClearEenemySlots();
		ShowOwnSandbox( obj, null, false );

		AjustLayout( false, true, false );

		m_RoundCount.text = "0/30";

		if( !stimulate )
		{
			yield return StartCoroutine( DoEnemyComing( false ) );
		}

		foreach( TargetSandboxSlotInfo enemy in sandbox )
		{			
			int slot = enemy.slotId;
			// PvP sandbox slot ids are already 0–5, so they are not shifted.
			EnemyCardCreate( obj, slot, enemy.cardID, enemy.cardLevel, false, false );
		}

		yield return new WaitForSeconds( 0.2f );

		if( m_OnChangeCardFinish != null )
		{
			m_OnChangeCardFinish( true );
		}

		yield return 0;
	}

	/// <summary>
	/// Keeps the opponent's sandbox for OnPVPCompareSandboxShow before starting the entry sequence
	/// and the battle music.
	/// </summary>
	public void OnPVPBattleShow( List< TargetSandboxSlotInfo > sandbox, bool stimulate )
	{
		OnSpeedupShow();

		m_PvpSandbox = sandbox;
		
		StartCoroutine( DoOnPVPBattleShow( sandbox, stimulate ) );

		Globals.Instance.SoundManager.NotifySoundSwitch( SoundManager.SoundType.BattleSound );
	}

	/// <summary>
	/// Draws both sides again in read-only mode after a PvP fight, shows the matchups and the leave
	/// button, and hides the info panel. It needs m_PvpSandbox from an earlier OnPVPBattleShow.
	/// </summary>
	public void OnPVPCompareSandboxShow()
	{
		UnityEngine.Object obj = Globals.Instance.BundleManager.LoadActorProto();

		ClearEenemySlots();
		ShowOwnSandbox( obj, null, true );
		
		foreach( TargetSandboxSlotInfo enemy in m_PvpSandbox )
		{			
			int slot = enemy.slotId;
			EnemyCardCreate( obj, slot, enemy.cardID, enemy.cardLevel, false, true );
		}

		SandboxRestraintShow();

		LeaveBtn.gameObject.SetActiveRecursively( true );
		InfoPanelWnd.SetActiveRecursively( false );

	}

#region 激发
	public void ShowStimulate()
	{
		StartCoroutine( DoShowStimulate() );
	}
	
	/// <summary>
	/// Plays the stimulate banner in the same style as DoEnemyComing. It then floats a mark prefab
	/// up over each occupied player slot for 2 s, removes the marks and raises
	/// m_OnPVPStimulateFinish.
	/// </summary>
	IEnumerator DoShowStimulate()
	{
		int index = 2;
		int index1 = 13;

		UISprite sp = NGUITools.AddSprite( gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ index ].name );
		if( sp )
		{
			sp.depth = 0;
			sp.transform.localPosition = new Vector3( 0.0f, 0.0f, -1f );
			sp.MakePixelPerfect();
		}

		UISprite sp1 = NGUITools.AddSprite( gameObject, PVPAtlas, PVPAtlas.spriteList[ index1 ].name );
		if( sp1 )
		{
			sp1.depth = 1;
			sp1.alpha = 0.0f;
			sp1.transform.localPosition = new Vector3( 0.0f, 0.0f, -2f );
			sp1.MakePixelPerfect();
		}

		iTween.MoveFrom( sp.gameObject, iTween.Hash( "position", new Vector3( -620f, 0f, -1f ), "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.4f ) );

		yield return new WaitForSeconds( 0.4f );

		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 4.0f, true ) );

		iTween.ScaleFrom( sp1.gameObject, iTween.Hash( "scale", new Vector3( 560f, 154f, -1.0f ), "islocal", true, "easetype", iTween.EaseType.easeInBounce, "time", 0.4f ) );

		yield return new WaitForSeconds( 0.2f );
		
		GameObject camObj = GameObject.Find( "Camera" );
		if( camObj != null )
		{
			iTween.ShakePosition( camObj, new Vector3( 10f, 10f, 1f ), 0.5f );
		}

		yield return new WaitForSeconds( 0.5f );

		StartCoroutine( DoSpriteFadeInOut( sp.gameObject, 1.0f, false ) );
		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 1.0f, false ) );

		yield return new WaitForSeconds( 1.0f );

		GameObject.Destroy( sp.gameObject.gameObject );
		GameObject.Destroy( sp1.gameObject.gameObject );

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		int i = 0;
		int iSlot = -1;
		foreach( var slot in pm.m_SandboxInfo.slots )
		{
			GameObject go = GameObject.Instantiate( OnePointFivePrefab ) as GameObject;

			go.name = "mark";
			// Slot keys index bottleSlots directly, so they must be 0–5.
			go.transform.parent = bottleSlots[ slot.Key ].transform;
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, -2f );
			
			// Moves the mark to local y 100 at a constant rate over 2 s; the marks are found again
			// by name and removed afterwards.
			iTween.MoveTo( go, iTween.Hash( "y", 100, "time", 2, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}

		yield return new WaitForSeconds( 2.0f );

		for( int i1 = 0; i1 < 6; ++i1 )
		{
			Transform t = bottleSlots[ i1 ].transform.Find( "mark" );
			if( t )
			{
				GameObject.Destroy( t.gameObject );
			}
		}
		if( m_OnPVPStimulateFinish != null )
		{
			m_OnPVPStimulateFinish( true );
		}
	}
#endregion

	public void OnLeaveBtnClick()
	{
		Globals.Instance.GUIListener.EnterMainUI( false );

		Globals.Instance.GUIListener.OnPvpUIShow( false );

		Globals.Instance.SoundManager.NotifySoundSwitch( SoundManager.SoundType.MainPageSound );
	}

	/// <summary>
	/// Resets the reward counter to the number of items in the stage box and shows it.
	/// </summary>
	private void SetRewardItem( RewardProto info )
	{		
		m_num1Val = 0;
		foreach( RewardItemProto proto in info.items )
		{			
			m_num1Val++;
		}
		m_num1.text = m_num1Val.ToString();
	}
	
	/// <summary>
	/// Clears the enemy side and asks the server to continue the stage.
	/// </summary>
	public void BattleContinue()
	{
		ClearEenemySlots();
		NetSender.Instance.SendStageContinueCmd();
	}
	
	/// <summary>
	/// Central visibility switch for the start button and its blinking, the player HP bars, and the
	/// slot frames together with drag-and-drop. Hiding the start button also removes the matchup
	/// icons. Calls in this class use (false, false, false) while hidden or walking, (true, false,
	/// true) when ready, and (false, true, false) while fighting.
	/// </summary>
	private void AjustLayout( bool bStartBtnShow, bool bProgressBarShow, bool bSandboxFrameShow )
	{
		StartBattleBtn.gameObject.active = bStartBtnShow;
		StartBattleBtn.gameObject.SetActiveRecursively( bStartBtnShow );

		if( !bStartBtnShow )
		{
			ClearSandboxRestraint();
			
			bStartBtnTwinkle = false;
		}
		else
		{
			bStartBtnTwinkle = true;
			StartCoroutine( DoStartBtnTwinkle() );
		}

		for( int i = 0; i < 6; ++i )
		{
			// Only HP bars under ActorProto/CardIcon are toggled; bars placed elsewhere keep their
			// state.
			Transform t = bottleSlots[ i ].transform.FindChild( "ActorProto" );
			if( t )
			{
				t = t.Find( "CardIcon" );
				
				if( t )
				{
					t = t.Find( "BloodBar" );
					if( t )
					{
						t.gameObject.active = bProgressBarShow;
						t.gameObject.SetActiveRecursively( bProgressBarShow );
					}
				}
			}
			
			t = bottleSlots[ i ].transform.FindChild( "BattleFrame" );
			if( t )
			{
				t.gameObject.active = bSandboxFrameShow;
				t.gameObject.SetActiveRecursively( bSandboxFrameShow );

				// One DoFrameTwinkle starts for each frame found; they share bSandboxFrameTwinkle
				// and stop together.
				if( bSandboxFrameShow )
				{
					bSandboxFrameTwinkle = true;
					UISprite frame = t.GetComponent< UISprite >();
					StartCoroutine( DoFrameTwinkle( frame.transform ) );
				}
				else
				{
					bSandboxFrameTwinkle = false;
				}				
			}

			DragAndDrop drag = bottleSlots[ i ].GetComponentInChildren< DragAndDrop >();
			if( bSandboxFrameShow )
			{
				if( drag != null )
				{
					drag.enabled = true;
				}
			}
			else
			{
				if( drag != null )
				{
					drag.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Blinks the start button's background and text until bStartBtnTwinkle is cleared. Alpha moves
	/// up or down by deltaTime and turns round above 1 and at or below 0, so one full cycle takes
	/// about two seconds.
	/// </summary>
	IEnumerator DoStartBtnTwinkle()
	{
		Transform t = StartBattleBtn.transform.Find( "Background" );
		UISlicedSprite sp = t.GetComponent< UISlicedSprite>();
		t = StartBattleBtn.transform.Find( "Text" );
		UISlicedSprite sp1 = t.GetComponent< UISlicedSprite>();

		float alpha = 1.0f;
		bool bFlag = true;
		while( bStartBtnTwinkle )
		{
			if( bFlag )
			{
				alpha += Time.deltaTime;
			}
			else
			{
				alpha -= Time.deltaTime;
			}
			if( alpha > 1.0f )
			{
				bFlag = false;
			}
			else if( alpha <= 0.0f )
			{
				bFlag = true;
			}

			if( sp != null )
			{
				sp.alpha = alpha;
			}
			
			if( sp1 != null )
			{
				sp1.alpha = alpha;
			}
			yield return 0;
		}

		yield return 0;
	}

	/// <summary>
	/// Same rising and falling blink for one slot frame, driven by bSandboxFrameTwinkle.
	/// </summary>
	IEnumerator DoFrameTwinkle( Transform t )
	{
		UISprite sp = t.GetComponent< UISprite >();
		sp.alpha = 1.0f;

		float alpha = 1.0f;
		bool bFlag = true;
		while( bSandboxFrameTwinkle )
		{
			if( bFlag )
			{
				alpha += Time.deltaTime;
			}
			else
			{
				alpha -= Time.deltaTime;
			}
			if( alpha > 1.0f )
			{
				bFlag = false;
			}
			else if( alpha <= 0.0f )
			{
				bFlag = true;
			}

			sp.alpha = alpha;
			yield return 0;
		}
		yield return 0;
	}

	public void BattleOnMoving()
	{
		AjustLayout( false, false, false );
	}
	
	/// <summary>
	/// Enters the ready state. With auto battle on, the battle starts at once; otherwise the
	/// pending flag lets a later auto-battle toggle start it.
	/// </summary>
	public void PrepareBattle()
	{
		AjustLayout( true, false, true );
		
		Utility.DebugLog( ">>>>>>>> start battle!!",this );
		
		if( Globals.Instance.AutoBattleManager.isEnableAutoBattle() )
		{
			OnStartBattleClick();
		}
		else
		{
			m_bqWait2StartBattle = true;
		}
	}

	/// <summary>
	/// Hides the button and frames and shows the HP bars for the fight.
	/// </summary>
	public void StartBattle()
	{
		AjustLayout( false, true, false );
	}

	/// <summary>
	/// Sends a skill start to the Actor in the message's slot: 0–5 on the player's side, 6–11 on
	/// the enemy side. Other ids or an empty slot are ignored. A skill already running on that
	/// Actor is notified, otherwise a new one starts; both calls receive whether the actor is on
	/// the player's side.
	/// </summary>
	public void ActBattleStartSkill( StartSkillProto ss )
	{		
		Utility.DebugLogWarning( "ActBattleStartSkill", null );
		int slot = ss.actorId;
		
		Actor m_Actor = null;
		if( slot <= 5 )
		{
			m_Actor = bottleSlots[ slot ].GetComponentInChildren< Actor >();
		}
		else if( slot > 5 && slot < 12 )
		{
			m_Actor = topSlots[ slot - 6 ].GetComponentInChildren< Actor >();			
		}
		
		if( m_Actor == null )
		{
			return ;
		}

		Utility.DebugLog( "SkilliD:" + ss.skillId, this);

        SkillRunner running = m_Actor.FindRunningSkill(ss.skillId);
        if (running != null)
        {
            running.NotifyStartSkill(slot <= 5 ? true : false);
        }
        else
        {
            m_Actor.m_SkillSystem.SkillStart(ss.skillId, slot <= 5 ? true : false);
        }
	}
	
	public void ActBeAttack( BeEffectProto info )
	{		
		BeEffect( info, false );
	}
	
	public void ActBeCure( BeEffectProto info )
	{		
		BeEffect( info, true );
	}
	
	/// <summary>
	/// Builds BattleArgs for a hit or a heal and starts the caster's skill against the target. Both
	/// slot ids map as in ActBattleStartSkill, and both Actors must exist. changeHp stays positive
	/// for heals and is negated for attacks, so a hit of 50 becomes -50.
	/// </summary>
	private void BeEffect( BeEffectProto info, bool bCure )
	{
		Utility.DebugLogWarning( "BeEffect", null );
		int slot = info.actorId;
		int castSlot = info.casterId;
		
		Actor m_Actor = null;
		if( slot <= 5 )
		{
			m_Actor = bottleSlots[ slot ].GetComponentInChildren< Actor >();
		}
		else if( slot > 5 && slot < 12 )
		{
			m_Actor = topSlots[ slot - 6 ].GetComponentInChildren< Actor >();	
		}
		
		Actor m_CastActor = null;

		if( castSlot <= 5 )
		{
			m_CastActor =  bottleSlots[ castSlot ].GetComponentInChildren< Actor >();
		}
		else if( castSlot > 5 && castSlot < 12 )
		{
			m_CastActor = topSlots[ castSlot - 6 ].GetComponentInChildren< Actor >();
		}

		
		if( m_CastActor == null || m_Actor == null )
		{
			return ;
		}
		
		BattleArgs args = new BattleArgs();
		args.changeHp = bCure? (int)info.changeHp : -(int)info.changeHp;
		args.type = info.type;
		args.slot = slot;
		args.hp = (int)info.curHp;
		args.reward = info.reward;
		args.bCure = bCure;
		args.hitPoint = info.hitPoint;
		Utility.DebugLog( "SkilliD:" + info.skillId, this );
		m_CastActor.m_SkillSystem.SkillStart( info.skillId, m_Actor, args );
	}
	
	/// <summary>
	/// Looks up the boss flag for a slot id in the fighter snapshot; ids that are not found count
	/// as not boss.
	/// </summary>
	private bool IsBoss( int slot )
	{
		bool bFlag = false;
		int iSlot = m_FighterInfoList.Count;
		for( int i = 0; i < iSlot; ++i )
		{
			if( slot == m_FighterInfoList[i].id )
			{
				bFlag = m_FighterInfoList[ i ].isBoss;
				break ;
			}
		}

		return bFlag;
	}

	/// <summary>
	/// Sets a slot's HP bar to hp / maxhp from the fighter snapshot, so 300 of 1200 shows a quarter
	/// bar. At zero hp an enemy card fades out, may leave a reward box (gold when the card's star
	/// level is 4 or more), and raises the reward count. A player card at zero hp loses its icon
	/// and gets death marks.
	/// </summary>
	public void SetBloodbar( int slot, int hp, RewardItemProto reward )
	{
		if( hp <= 0 )
		{
			// Raised for a death on either side so that DoBattleOver waits; DoEnemyDie clears it.
			bEnemyDie = true;
		}

		int maxhp = 0;

		bool bGoldBox = false;
		int iSlot = m_FighterInfoList.Count;
		for( int i = 0; i < iSlot; ++i )
		{
			if( slot == m_FighterInfoList[ i ].id )
			{
				maxhp = m_FighterInfoList[ i ].maxhp;
				CardData cd = Globals.Instance.CardManager.GetCardData( m_FighterInfoList[ i ].cardID );
				if( cd != null )
				{
					bGoldBox = cd.m_StarLevel >= 4 ? true : false;
				}
				break ;
			}
		}
		
		GameObject go = null;
		
		if( slot <= 5 )
		{
			go = bottleSlots[ slot ];
		}
		else if( slot > 5 && slot < 12 )
		{
			go = topSlots[ slot - 6 ];
		}
		
		UISlider bar = go.GetComponentInChildren< UISlider >();
		if( bar != null )
		{
			bar.sliderValue = (float)hp / (float)maxhp;
		}
		
		if( hp <= 0 )
		{
			if( slot > 5 && slot < 12 )
			{
				Transform t = go.transform.Find( "ActorProto" );
				if( t )
				{
					StartCoroutine( DoEnemyDie( t, reward, bGoldBox ) );
				}

				SetRewardItem( reward );
			}
			else if( slot <= 5 )
			{
				Transform t =  go.transform.Find( "ActorProto" );
				if( t )
				{
					Transform t1 = t.Find( "CardIcon" );
					if( t1 )
					{
						GameObject.Destroy( t1.gameObject );
					}
					
					StartCoroutine( DoOwnDie( t ) );
				}
				
				t = go.transform.Find( "BloodBar" );
				if( t )
				{
					GameObject.Destroy( t.gameObject );
				}
			}
		}
	}

	/// <summary>
	/// Records that a player card has died, then adds three sprites to the emptied slot. The first
	/// is shrunk at once; the other two pop in after 0.2 s, hold for 1.5 s and fade. The first
	/// sprite stays.
	/// </summary>
	IEnumerator DoOwnDie( Transform t )
	{
		bHasOwnDie = true;
		UISprite sp = NGUITools.AddSprite( t.gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ 11 ].name );
		if( sp )
		{
			sp.name = "sprite0";
			sp.MakePixelPerfect();
			sp.transform.localPosition = new Vector3( 0f, 0f, 0f );
			sp.transform.localScale = sp.transform.localScale * SCALE_FACTOR;

		}
		UISprite sp1 = NGUITools.AddSprite( t.gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ 10 ].name );
		if( sp1 )
		{
			sp1.name = "sprite0";
			sp1.MakePixelPerfect();
			sp1.transform.localPosition = new Vector3( -24f, 54f, 0f );
			sp1.alpha = 0.0f;
		}
		UISprite sp2 = NGUITools.AddSprite( t.gameObject, BattleSceneAtlas, BattleSceneAtlas.spriteList[ 9 ].name );
		if( sp2 )
		{
			sp2.name = "sprite0";
			sp2.MakePixelPerfect();
			sp2.transform.localPosition = new Vector3( 33f, 50f, 0f );
			sp2.alpha = 0.0f;
		}

		yield return new WaitForSeconds( 0.2f );
		
		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 4.0f, true ) );
		
		iTween.ScaleFrom( sp1.gameObject, iTween.Hash( "scale", new Vector3( 144f, 172f, 1f ), "islocal", true, "easetype", iTween.EaseType.easeInBounce, "time", 0.4f ) );
		
		StartCoroutine( DoSpriteFadeInOut( sp2.gameObject, 4.0f, true ) );
		
		iTween.ScaleFrom( sp2.gameObject, iTween.Hash( "scale", new Vector3( 132f, 120f, 1f ), "islocal", true, "easetype", iTween.EaseType.easeInBounce, "time", 0.4f ) );
		
		yield return new WaitForSeconds( 1.5f );
		
		StartCoroutine( DoSpriteFadeInOut( sp1.gameObject, 1.0f, false ) );
		StartCoroutine( DoSpriteFadeInOut( sp2.gameObject, 1.0f, false ) );

		yield return 0;
	}
	
	/// <summary>
	/// Updates the round counter during the fight, with the total fixed at 30 as everywhere else it
	/// is set.
	/// </summary>
	public void SetRoundCound( int round )
	{
		m_RoundCount.text = round + "/30";
	}
	
	/// <summary>
	/// Counts one reward for each dead enemy that dropped one; the label is refreshed later in
	/// DoBattleOver.
	/// </summary>
	private void SetRewardItem( RewardItemProto proto )
	{
		if( proto == null )
		{
			return ;
		}
		
		m_num1Val++;
	}

	/// <summary>
	/// Removes the dead enemy's shadow and fades its card, frame, type icon, name and HP bar
	/// background from 1 to 0 over about one second. When there is a reward, a box sprite (gold or
	/// plain, chosen by goldBox) named BoxReward is added for DoBattleOver to collect. It clears
	/// bEnemyDie at the end.
	/// </summary>
	IEnumerator DoEnemyDie( Transform t, RewardItemProto proto, bool goldBox )
	{
		if( t == null )
		{
			yield break;
		}
		
		Transform t1 = t.Find( "CardIcon" );
		if( t1 )
		{
			Transform t3 = t1.Find( "CardShadow" );
			if( t3 )
			{
				GameObject.Destroy( t3.gameObject );
			}

			t3 = t1.Find( "BloodBar" );
			UISprite bgsp = null;
			if( t3 )
			{
				t3 = t3.Find( "Background" );
				if( t3 )
				{
					bgsp = t3.GetComponent< UISlicedSprite >();
				}
			}

			t3 = t1.Find( "Sprite" );
			if( t3 )
			{
				Transform tcard = t3.Find( "card" );
				Transform tframe = t3.Find( "frame" );
				Transform ticon = t3.Find( "typeIcon" );
				// The name label added when the card was created is found by its name, cardname,
				// under Sprite.
				Transform tname = t3.Find( "cardname" );

				UISprite spcard = tcard.GetComponent< UISprite >();
				UISprite spframe = tframe.GetComponent< UISprite >();
				UISprite spicon = ticon.GetComponent< UISprite >();
				UILabel lbname = tname.GetComponentInChildren< UILabel >();
				UISprite spnamebk = tname.GetComponentInChildren< UISprite >();

				if( spcard != null && spframe != null )
				{
					float alpha = 1.0f;;
					while ( true )
					{
						alpha -= Time.deltaTime;

						if (alpha <= 0.0f)
						{
							spcard.alpha = 0.0f;
							spframe.alpha = 0.0f;
							spicon.alpha = 0.0f;
							lbname.alpha = 0.0f;
							spnamebk.alpha = 0.0f;
							
							if( bgsp )
							{
								bgsp.alpha = 0.0f;
							}
							
							break ;
						}

						spcard.alpha = alpha;
						spframe.alpha = alpha;
						spicon.alpha = alpha;
						lbname.alpha = alpha;
						spnamebk.alpha = alpha;
						
						if( bgsp )
						{
							bgsp.alpha = alpha;
						}
						yield return 0;
					}
				}
			}
		}
		if( proto != null && t != null )
		{
			UISprite box = null;
			
			if( goldBox )
			{
				box = NGUITools.AddSprite( t.gameObject, BattleAtlas, BattleAtlas.spriteList[ 26 ].name );
			}
			else
			{
				box = NGUITools.AddSprite( t.gameObject, BattleAtlas, BattleAtlas.spriteList[ 40 ].name );
			}

			if( box )
			{
				box.name = "BoxReward";
				box.MakePixelPerfect();
			}
		}

		bEnemyDie = false;
		yield return 0;
	}
	
	/// <summary>
	/// A winner of 1 is reported at once; any other value first collects the reward boxes in
	/// DoBattleOver.
	/// </summary>
	public void BattleOver( int winner )
	{
		if( winner == 1 )
		{
			//battle balance
			if( m_OnBattleOver != null )
			{
				m_OnBattleOver( true );
			}
		}
		else
		{
			StartCoroutine( DoBattleOver() );
		}
	}

	/// <summary>
	/// Waits until no enemy death is still fading, then flies every BoxReward to the reward counter
	/// while shrinking it to zero over 1.5 s. It waits 1.2 s if any box moved, writes the final
	/// count and reports the end.
	/// </summary>
	IEnumerator DoBattleOver()
	{
		while( bEnemyDie )
		{
			yield return 0;
		}
		
		int num = 0;
		for( int i = 0; i < 6; ++i )
		{
			Transform t = topSlots[ i ].transform.Find( "ActorProto" );
			if( t )
			{
				t = t.Find( "BoxReward" );
				
				if( t )
				{
					num++;
					// The target is the counter label's world position.
					iTween.MoveTo( t.gameObject, this.m_num1.transform.position, 1.5f );
					iTween.ScaleTo( t.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ), 1.5f );
				}
			}
		}
		
		if( num > 0 )
		{
			yield return new WaitForSeconds( 1.2f );
		}

		m_num1.text = m_num1Val.ToString();

		if( m_OnBattleOver != null )
		{
			m_OnBattleOver( true );
		}
	}

	/// <summary>
	/// Rebuilds the sandbox from the slot infos as the player arranged them and sends it to the
	/// server when something differs from the saved layout. A non-friend card in a new slot or with
	/// a different instance id counts as a change, and so does any slot flagged as friend, so a
	/// layout with a friend slot is always sent. Leader and friend slots start as the saved ones
	/// and follow the flags found.
	/// </summary>
	bool ProcessSandbox()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain cPro = player.m_property.m_mainPro;

		bool bFlag = false;
		
		Dictionary< int, long > sandbox = new Dictionary< int, long >();
		int slotLeader = cPro.m_SandboxInfo.leader;
		int slotFriend = cPro.m_SandboxInfo.friend;
		
		for( int i = 0; i < 6; ++i )
		{
			BattleSandboxSlotInfo t = bottleSlots[ i ].GetComponentInChildren< BattleSandboxSlotInfo >();
			if( t != null )
			{
				if( !t.bFriend && t.m_InstID != -1 )
				{
					// The second ContainsKey only guards the lookup; the test means "slot is empty
					// in the saved sandbox, or holds a different card".
					if( !cPro.m_SandboxInfo.slots.ContainsKey( i ) || ( cPro.m_SandboxInfo.slots.ContainsKey( i ) && cPro.m_SandboxInfo.slots[ i ] != t.m_InstID ) )
					{
						bFlag = true;
					}
				}
				
				if( t.bFriend )
				{
					bFlag = true;
					slotFriend = i;
				}
				else
				{
					if( t.bLeader )
					{
						slotLeader = i;
					}
					if( t.m_InstID != -1 )
					{
						sandbox.Add( i, t.m_InstID );
					}
				}
			}
		}
		
		if( bFlag )
		{
			NetSender.Instance.SendSandboxChangeCmd( sandbox, slotLeader, slotFriend, false );
		}

		return bFlag;
	}

	/// <summary>
	/// Clears the pending start and sends the start request from a coroutine.
	/// </summary>
	public void OnStartBattleClick()
	{
		m_bqWait2StartBattle = false;
		
		StartCoroutine( DoSendStartBattleCmd() );
	}

	/// <summary>
	/// Any sandbox change is sent first, and whether one was sent is passed to the start command as
	/// bIgnore.
	/// </summary>
	IEnumerator DoSendStartBattleCmd()
	{		
		bool bIgnore = false;
		if( ProcessSandbox() )
		{
			bIgnore = true;
		}

		NetSender.Instance.SendStartPveBattleCmd( bIgnore );

		yield return 0;
	}

	/// <summary>
	/// Steps to the next speed level, wrapping 4 back to 0. If the player's level or VIP level does
	/// not allow the new level, it drops to 0 and shows a tip: level 2 needs player level 30 or VIP
	/// 1, level 3 needs VIP 1, and level 4 needs VIP 6. The result is saved for this player id and
	/// applied through Time.timeScale.
	/// </summary>
	public void OnSpeedupBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		int iSpeedup = ( pm.m_Speedup + 1 ) % 5;
		switch( iSpeedup )
		{
		case 1:
			if( pm.m_level < 0 && pm.m_VipInfo.level < 1 )
			{
				iSpeedup = 0;
			}
			break ;
		case 2:
			if( pm.m_level < 30 && pm.m_VipInfo.level < 1 )
			{
				iSpeedup = 0;
				Globals.Instance.GUIListener.OnTipSpeedUpIShow( TipSpeedUp.TipSpeedupType.SpeedupNeedUsrLv30 );
			}
			break ;
		case 3:
			if( pm.m_VipInfo.level < 6 && pm.m_VipInfo.level < 1 )
			{
				iSpeedup = 0;
				Globals.Instance.GUIListener.OnTipSpeedUpIShow( TipSpeedUp.TipSpeedupType.SpeedupNeedVip1 );
			}
			break ;
		case 4:
			if( pm.m_VipInfo.level < 6 )
			{
				iSpeedup = 0;
				Globals.Instance.GUIListener.OnTipSpeedUpIShow( TipSpeedUp.TipSpeedupType.SpeedupNeedVip6 );
			}
			break ;
		default:
			break ;
		}
		
		pm.m_Speedup = iSpeedup;
		PlayerPrefs.SetInt( "SAVE_GAME_SPEED" + pm.m_id, iSpeedup );
		
		Time.timeScale = pm.m_Speedup + 1;

		// OnSpeedupShow reads back the value just saved, updates the sprite and sets timeScale
		// again.
		OnSpeedupShow();
		Utility.DebugLogWarning("pm.m_Speedup:" + pm.m_Speedup, this);
		Utility.DebugLogWarning("time.timescale:" + Time.timeScale, this);
	}

#region newguide
	/// <summary>
	/// Swaps the card objects of two player slots by reparenting them, centres both again, and
	/// marks their sprites as changed so NGUI redraws them. Both slots must hold an ActorProto.
	/// </summary>
	void CardChangeEachother( int srcSlot, int dstSlot )
	{
		Transform src = bottleSlots[ srcSlot ].transform.Find( "ActorProto" );
		Transform dst = bottleSlots[ dstSlot ].transform.Find( "ActorProto" );

		src.parent = bottleSlots[ dstSlot ].transform;
		dst.parent = bottleSlots[ srcSlot ].transform;

		src.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		dst.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

		Transform t = src.transform.Find( "CardIcon" );

		if( t )
		{
			UISprite[] sps = t.GetComponentsInChildren< UISprite >();
			for( int i = 0; i < sps.Length; ++i )
			{
				sps[ i ].MarkAsChanged();
			}
		}

		t = dst.transform.Find( "CardIcon" );
		
		if( t )
		{
			UISprite sp = t.GetComponentInChildren< UISprite >();
			sp.MarkAsChanged();
		}
	}
	
	/// <summary>
	/// Guide step that swaps player slots 4 and 5.
	/// </summary>
	public void NewGuideSandboxChange()
	{
		CardChangeEachother( 4, 5 );
	}
#endregion
#endregion

	#region state
	/// <summary>
	/// Restores normal time scale, which the speed-up setting changes globally, and unloads assets
	/// that are no longer referenced.
	/// </summary>
	public void OnDestroy ()
	{
		Time.timeScale = 1.0f;
		
		Resources.UnloadUnusedAssets ();
	}
	#endregion

	
	#region auto battle
	/// <summary>
	/// Marks the auto-battle manager as in battle and sets the button sprite to the current
	/// auto-battle state. The button is shown only for stage type 0 outside the guide. Because this
	/// runs from Start, it sees m_StageStateProto only if OnShow has already run.
	/// </summary>
	private void initAutoBattle() {
		Globals.Instance.AutoBattleManager.m_bInBattle = true;
		if (Globals.Instance.AutoBattleManager.isEnableAutoBattle()){
			m_autoBattleSprite.spriteName = "QuXiaoTuoGuan";
			m_autoBattleSprite.MakePixelPerfect();
		}else{
			m_autoBattleSprite.spriteName = "TuoGuan";
			m_autoBattleSprite.MakePixelPerfect();
		}
		
		if (m_StageStateProto != null){
			if (m_StageStateProto.stageType == 0){
				m_autoBattleBtn.gameObject.SetActiveRecursively(true);
			}else{
				m_autoBattleBtn.gameObject.SetActiveRecursively(false);
			}
		}else{
			m_autoBattleBtn.gameObject.SetActiveRecursively(false);
		}
		
		if (isNewGuide){
			m_autoBattleBtn.gameObject.SetActiveRecursively(false);
		}
		Globals.Instance.AutoBattleManager.showoffBattleBalanceUI();
	}
	
	/// <summary>
	/// Toggles auto battle for players at level 15 or above and updates the sprite; turning it on
	/// while a battle is waiting to start starts that battle. Players below level 15 get a tip
	/// instead.
	/// </summary>
	public void onAutoBattleClick(){
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pro = player.m_property.m_mainPro;
		
		if (pro.m_level >= 15){
			if (Globals.Instance.AutoBattleManager.isEnableAutoBattle()){
				Globals.Instance.AutoBattleManager.enableAutoBattle(false);
				m_autoBattleSprite.spriteName = "TuoGuan";
				m_autoBattleSprite.MakePixelPerfect();
			}else{
				Globals.Instance.AutoBattleManager.enableAutoBattle(true);
				m_autoBattleSprite.spriteName = "QuXiaoTuoGuan";
				m_autoBattleSprite.MakePixelPerfect();
				if (m_bqWait2StartBattle){
					OnStartBattleClick();
				}
			}
		}else{
			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.AutoBattleNeedVip, null);
		}
	}
	
	#endregion
}
