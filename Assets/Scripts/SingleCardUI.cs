/*
 * Shows the details of one card, in one of two layouts: a swipeable set of freshly drawn cards
 * with a draw-again button, or a single card looked up by ID or by icon. Each Init overload picks
 * a window through UpdateLayout, then FillData or OnShow fill the labels, star row, group flag and
 * transform-level sprites from CardManager data. Start caches the clipping panel and wires the
 * drag callback. When a swipe ends, OnDragFinish turns the page through OnDrawCardShow. Each
 * refill first stops the twinkle coroutine and clears the previous sprites.
 */
using UnityEngine;
using System.Collections;
using myth;

public class SingleCardUI : MonoBehaviour {
	
	/// <summary>
	/// Carries both the UIDraggablePanel used for swiping between drawn cards and the UIPanel whose
	/// clip range OnDragFinish reads.
	/// </summary>
	public GameObject DraggablePanel;
	public GameObject ParentWnd;
	public GameObject ScrollListWnd;
	
	public UILabel		m_NameVal;
	public UILabel		m_MaxLevel;
	public UILabel		m_MaxZhuan;
	public UILabel		m_Wu;
	public UILabel		m_Int;
	public UILabel		m_Ti;
	public UILabel		m_AttackFactor;
	public UILabel		m_LifeFactor;
	public UILabel		m_LeaderShip;
	public UILabel		m_Title1;
	public UILabel		m_Desc1;
	public UILabel		m_Title2;
	public UILabel		m_Desc2;
	public UILabel		m_Title3;
	public UILabel		m_Desc3;
	public UILabel		m_Title4;
	public UILabel		m_Desc4;
	public UILabel		m_Title5;
	public UILabel		m_Desc5;
	
	/// <summary>
	/// Bullet sprites beside the description blocks; OnShow hides index 3 when the card has no main
	/// skill description, so at least four entries are needed.
	/// </summary>
	public UISprite[] m_point;
	
	public UIButton GetCardBtn;
	public UIButton m_GachaAgainBtn;
	
	public UILabel m_StrAttack;
	public UILabel m_StrGradup;
	public UILabel m_StrInteligence;
	public UILabel m_StrLeaderShip;
	public UILabel m_StrLevel;
	public UILabel m_StrLife;
	public UILabel m_StrStrength;
	public UILabel m_StrTili;
	
	public GameObject m_Icon;
	
	/// <summary>
	/// ClearStarIcon always visits the first seven slots, so at least seven are needed;
	/// OnStarLevelShow also needs one slot per maximum star.
	/// </summary>
	public GameObject[] StarSlots;
	
	public GameObject FlagSlot;
	
	public GameObject TransformSlot;
	
	public GameObject DrawCardWnd;
	public GameObject SingleCardWnd;
	
	public GameObject ArrowWnd;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	
	/// <summary>
	/// Cached in Start; OnDragFinish reads its clip x offset to measure how far the list was
	/// dragged.
	/// </summary>
	UIPanel m_Panel = null;
	
	public UIAtlas	m_Atlas;
	public UIAtlas	AllCardAtlas;
	public UIAtlas  m_MainPageAtlas;
		
	/// <summary>
	/// Count of drawn cards from the last draw-info Init, used as the modulus when paging wraps.
	/// </summary>
	private int m_TotalPage = 1;
		
    private CardDrawedProto m_CardDrawInfo = null;
	
	private int m_Page;
	
	/// <summary>
	/// Loop conditions for the two arrow fade coroutines; Init sets both to true.
	/// </summary>
	private bool m_bLeftArrowTwinkle = false;
	private bool m_bRightArrowTwinkle = false;	
	
	/// <summary>
	/// Last card successfully looked up, read by OnGetCardBtnClick; stays null until a lookup
	/// succeeds.
	/// </summary>
	private CardData m_CardData = null;
	
	public enum ShowCardType
	{
	    SCT_PvP,
		SCT_NewGuide,
		SCT_None
	}
	
	/// <summary>
	/// Decides what OnCloseClick does after hiding this UI; within this class only Init assigns it,
	/// and only to SCT_NewGuide.
	/// </summary>
	public ShowCardType m_ShowCardType = ShowCardType.SCT_None;
	
	void Awake()
    {			
		// Swiping stays off and the arrows stay hidden until a draw-info Init finds more than one
		// card.
		UIDraggablePanel panel = DraggablePanel.GetComponent<UIDraggablePanel>();
		if( panel != null )
		    panel.enabled = false;
		
		ArrowWnd.SetActiveRecursively(false);
    }

    // Use this for initialization
    void Start () 
	{
	    // Stretches horizontally by the screen width factor. The clip width is scaled the same way
	    // so the visible area matches the stretched content.
	    ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		ScrollListWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
				
		m_Panel = DraggablePanel.GetComponent<UIPanel>();
		Vector4 cr = m_Panel.clipRange;
		// Only the clip width (z) is scaled, e.g. a width of 640 with WidthScale 1.2 becomes 768.
		cr.z *= Globals.Instance.WidthScale;
		m_Panel.clipRange = cr;
		
		UIDraggablePanel drag = DraggablePanel.GetComponent<UIDraggablePanel>();
		drag.onDragFinished = delegate() { OnDragFinish(); };
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnDragFinish()
	{		
		// A clip offset beyond 150 either way turns the page, and shorter drags leave it. Forward
		// wraps with a modulus, e.g. page 2 of 3 goes to (2 + 1) % 3 = 0.
		if( m_Panel.clipRange.x > 150.0f )
		{
			OnDrawCardShow((m_Page + 1) % m_TotalPage);
			// Resets the position and the clip offset so the next drag is measured from zero.
			DraggablePanel.transform.localPosition = Vector3.zero;
			m_Panel.clipRange = new Vector4(0.0f, 0.0f, m_Panel.clipRange.z, m_Panel.clipRange.w);
		}
		else if( m_Panel.clipRange.x < -150.0f )
		{
			// Wraps backwards: on page 0 with three cards m_Page becomes 3, so page 2 is shown.
			if( m_Page <= 0 )
			{
			    m_Page = m_TotalPage;
			}
			
			if( m_Page > 0)
			{
			    OnDrawCardShow(m_Page - 1);
				DraggablePanel.transform.localPosition = Vector3.zero;
				m_Panel.clipRange = new Vector4(0.0f, 0.0f, m_Panel.clipRange.z, m_Panel.clipRange.w);
			}
		}
	}
	
	void UpdateLayout(bool bDrawShow, bool bSingleShow)
	{
		DrawCardWnd.SetActiveRecursively(bDrawShow);
		SingleCardWnd.SetActiveRecursively(bSingleShow);
		
		if( bDrawShow )
		{
		    // The draw-again button lives only in the draw window, so its cost is checked only
		    // when that window is shown.
		    GachaAgainBtnMoneyCheck();
		}
	}
	
	/// <summary>
	/// Greys out the draw-again button when a CheckSilver or CheckGold call fails for the last
	/// draw's type. For types 1 and 3, the gold amount also depends on whether the bag ID is from 1
	/// to 4. A bag or type of -1 skips the check. This method only disables the button and never
	/// re-enables it, and it passes false to the checks, whereas OnAgainBtnClick passes true.
	/// </summary>
	void GachaAgainBtnMoneyCheck()
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;       
		if( cardPro.m_CardBagID != -1 && cardPro.m_CardType != -1 )
		{
			bool bFlag = true;
		    if( cardPro.m_CardType == 0 && !mainPro.CheckSilver(20000, false) )
                bFlag = false; 	
			
			if( cardPro.m_CardType == 1 )
			{
			    // Bags 1 to 4 are checked against 298 gold here, and other bags against 248.
			    if( cardPro.m_CardBagID >= 1 && cardPro.m_CardBagID <= 4 )
				{
				    if( !mainPro.CheckGold(298, false) )
					    bFlag = false;
				}
				else if( !mainPro.CheckGold(248, false) )
					    bFlag = false;
			}
			
			if( cardPro.m_CardType == 2  && !mainPro.CheckSilver(100000, false) )
			    bFlag = false;
            
			if( cardPro.m_CardType == 3 )
			{
			    if( cardPro.m_CardBagID >= 1 && cardPro.m_CardBagID <= 4 )
				{
				    if( !mainPro.CheckGold(1488, false) )
					    bFlag = false;
				}
				else if( !mainPro.CheckGold(1288, false) )
					    bFlag = false;
			}			
			
			if( !bFlag )
			{
			    SetBtnEnable(m_GachaAgainBtn, false);
			}
		}
	}

    /// <summary>
    /// Sets the button state and tints each child sprite with the button's default or disabled
    /// color. Sprites named Background are skipped, so they keep their color.
    /// </summary>
    void SetBtnEnable(UIButton btn, bool flag)
    {
		Color defaultColor = btn.defaultColor;
		Color disabledColor = btn.disabledColor;
		UISprite[] sprites = btn.GetComponentsInChildren<UISprite>();
		
    	btn.isEnabled = flag;
    	
		foreach( UISprite sp in sprites )
		{
		    if( sp.name == "Background" )
			    continue;
				
		    if( flag )
			{
			    sp.color = defaultColor;
			}
			else
			{
			    sp.color = disabledColor;
			}
		}
    }
	
	/// <summary>
	/// Entry point for a draw result. Null info leaves everything untouched. Otherwise it switches
	/// to the draw layout, records the card count, and enables swiping and blinking arrows only
	/// when there are two or more cards. It then shows the card at index, which must be a valid
	/// position in info.cards.
	/// </summary>
	public void Init(CardDrawedProto info, bool bNewGuide, int index = 0)
	{
		if( info == null )
		    return;
		
         UpdateLayout(true, false);
		
		m_CardDrawInfo = info;
		m_TotalPage = info.cards.Count;
		if( m_TotalPage == 1 )
		{
			UIDraggablePanel drag = DraggablePanel.GetComponent<UIDraggablePanel>();
		    if( drag != null )
			    drag.enabled = false;
		}
		else
		{
			UIDraggablePanel drag = DraggablePanel.GetComponent<UIDraggablePanel>();
		    if( drag != null )
			    drag.enabled = true;
			
		    ArrowWnd.SetActiveRecursively(true);
		    
		    m_bLeftArrowTwinkle = true;
			m_bRightArrowTwinkle = true;
			StartCoroutine(DoLeftArrowTwinkle());
		    StartCoroutine(DoRightArrowTwinkle());
		}
		
		OnDrawCardShow(index);
					
		// In guided mode the draw-again button is hidden, and the return button's message is
		// retargeted to OnCloseClick so that closing advances the guide.
		if( bNewGuide )
		{
		    m_ShowCardType = ShowCardType.SCT_NewGuide;
			Transform t = DrawCardWnd.transform.Find("DrawCardAgainBtn");
		    if(t)
		        t.gameObject.SetActiveRecursively(false);
				
			t = DrawCardWnd.transform.Find("ReturnBtn");
			if(t)
			{
			    UIButtonMessage msg = t.GetComponent<UIButtonMessage>();
		    	if(msg != null)
		    	     msg.functionName = "OnCloseClick";
			}
		}
	}
	
	/// <summary>
	/// Shows one drawn card, using its value field as the level, and records the page for later
	/// swipes. It does nothing before Init has stored draw info.
	/// </summary>
	void OnDrawCardShow(int page)
	{
		if( m_CardDrawInfo == null )
		    return;
        
		FillData(m_CardDrawInfo.cards[page].id, (int)m_CardDrawInfo.cards[page].value);
		
		m_Page = page;
	}
	
	/// <summary>
	/// Clears the old transform sprites, the old icon and the twinkle before looking up the ID.
	/// With an unknown ID those stay cleared, while the labels and m_CardData keep their previous
	/// values.
	/// </summary>
	void FillData(int cardID, int level)
	{
		ClearTransformSlot();
		
		CardManager mgr = Globals.Instance.CardManager;
		CardData cd = mgr.GetCardData(cardID);
		if( cd != null )
        {
		    m_CardData = cd;
		    OnShow(cd, level);
		    Globals.Instance.GUIListener.InstantiateRoleCard(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName, cd.m_CardIcon, m_Icon.transform, new Vector3(0.0f, 0.0f, 0.0f), Vector3.one, true);
			ShowTransformLevel(cd.m_ZhuanVal);
			    	
			// Started by name because StopCoroutine with a string, as used in ClearTransformSlot,
			// only stops coroutines that were started by that string.
			if( cd.m_ZhuanVal > 0 )
			    StartCoroutine("DoTransformLevelTwinkle");
        }
	}
	
	/// <summary>
	/// After 0.3 s, moves the left arrow's alpha down and up by the frame time, so each half-cycle
	/// lasts about one second. Alpha can overshoot slightly past 0 or 1 before the direction flips.
	/// </summary>
	IEnumerator DoLeftArrowTwinkle()
	{
		yield return new WaitForSeconds(0.3f);
		
		float alpha = 1.0f;
		bool bFlag = true;
		
		UISprite sp = LeftArrow.GetComponent<UISprite>();
		while( m_bLeftArrowTwinkle )
		{
			if( bFlag )
			    alpha -= Time.deltaTime;
			else
			    alpha += Time.deltaTime;
			
			if( sp )
			{
			    sp.alpha = alpha;
			}
			
			if( !bFlag )
			{
			    if( alpha >= 1.0f )
			        bFlag = true;
			}
			else
			{
			    if( alpha <= 0.0f )
			        bFlag = false;
			}
			
			yield return 0;
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Same fade cycle as DoLeftArrowTwinkle, applied to the right arrow and controlled by its own
	/// flag.
	/// </summary>
	IEnumerator DoRightArrowTwinkle()
	{
		yield return new WaitForSeconds(0.3f);
		
		float alpha = 1.0f;
		bool bFlag = true;
		
		UISprite sp = RightArrow.GetComponent<UISprite>();
		while( m_bRightArrowTwinkle )
		{
			if( bFlag )
			    alpha -= Time.deltaTime;
			else
			    alpha += Time.deltaTime;
			
			if( sp )
			{
			    sp.alpha = alpha;
			}
			
			if( !bFlag )
			{
			    if( alpha >= 1.0f )
			        bFlag = true;
			}
			else
			{
			    if( alpha <= 0.0f )
			        bFlag = false;
			}
			
			yield return 0;
		}
		
		yield return 0;
	}

	
	public void Init(int cardID, int level)
	{
        UpdateLayout(false, true);
		FillData(cardID, level);
	}
	
	/// <summary>
	/// Shows a single card found by icon name, always at level 1. Unlike FillData, it neither
	/// clears the old sprites nor shows the transform level.
	/// </summary>
	public void Init(string icon)
	{
        UpdateLayout(false, true);
		CardManager mgr = Globals.Instance.CardManager;
		CardData cd = mgr.GetCardData(icon);
		if( cd != null )
        {
			m_CardData = cd;
		    OnShow(cd, 1);
		    Globals.Instance.GUIListener.InstantiateRoleCard(icon, cd.m_StarLevel, cd.m_CardTypeName, icon, m_Icon.transform, new Vector3(0.0f, 0.0f, 0.0f), Vector3.one, true);
        }

	}
	
	/// <summary>
	/// Derived values: the m_MaxZhuan label shows star level minus 2, floored at 0, so 5 stars
	/// gives 3 and 1 star gives 0. Attack and life are base plus level times factor, e.g. base 100,
	/// factor 5, level 10 shows 150. Null cd changes nothing.
	/// </summary>
	void OnShow(CardData cd, int level)
	{
		LangManager lmgr = Globals.Instance.LangManager;
		if( cd != null )
		{
			// NGUI color prefix put before each section title.
			string buffStr = "[FFFF33]";
		    m_NameVal.text = cd.m_CardName;
			m_MaxLevel.text = level + "/" + cd.m_MaxLevel.ToString();
			int maxZhuanValue = (cd.m_StarLevel - 2) < 0 ? 0 : (cd.m_StarLevel - 2);
			m_MaxZhuan.text = cd.m_ZhuanVal + "/" + maxZhuanValue.ToString();
			// The m_Wu label shows the sum of m_Wu, m_Int and m_Ti, and the other two labels are
			// blanked.
			int totalWuIntTi = cd.m_Wu + cd.m_Int + cd.m_Ti;
			m_Wu.text = totalWuIntTi.ToString();
			m_Int.text = string.Empty;
			m_Ti.text = string.Empty;
			m_AttackFactor.text = (cd.m_BaseAttack + (level * cd.m_AttackFactor)).ToString();
			m_LifeFactor.text = (cd.m_BaseLife + (level * cd.m_LifeFactor)).ToString();
			m_LeaderShip.text = cd.m_LeaderShip.ToString();
			m_Title1.text = buffStr + lmgr.GetString(0);
			m_Desc1.text = cd.m_CardTypeDesc;
			m_Title2.text = buffStr + lmgr.GetString(1) + " " + cd.m_ZhanName;
			m_Desc2.text = cd.m_ZhanDesc;
			m_Title3.text = buffStr + lmgr.GetString(206) + " " + cd.m_Title;
			m_Desc3.text = cd.m_PersonSkillDesc;	
			m_Title4.text = buffStr + lmgr.GetString(2) + " " + cd.m_MainSkillName;
			m_Desc4.text = cd.m_MainSkillDesc;
			m_Title5.text = buffStr + lmgr.GetString(194);
			m_Desc5.text = cd.m_CardExplain;
			
			// With no main skill description, the fourth title and its bullet are removed; m_Desc4
			// is already empty.
			if( cd.m_MainSkillDesc == string.Empty )
			{
			    m_Title4.text = string.Empty;
				m_point[3].gameObject.SetActiveRecursively(false);
			}	
				
			m_StrAttack.text = lmgr.GetString(146);
			m_StrGradup.text = lmgr.GetString(142);
			m_StrInteligence.text = lmgr.GetString(144);
			m_StrLeaderShip.text = lmgr.GetString(148);
			m_StrLevel.text = lmgr.GetString(141);
			m_StrLife.text = lmgr.GetString(147);
			m_StrStrength.text = lmgr.GetString(143);
			m_StrTili.text = lmgr.GetString(145);
			
			OnStarLevelShow(cd.m_StarLevel, cd.m_MaxStarLevel);
			OnFlagIconShow(cd.m_GroupID);
		}
	}
	
    /// <summary>
    /// Removes the frame and star sprites from the first seven slots, found by the names that
    /// OnStarLevelShow gives them.
    /// </summary>
    void ClearStarIcon()
	{
		for( int i = 0; i < 7; ++i )
		{
		     Transform t = StarSlots[i].transform.Find("frame");
			if(t)
			    GameObject.Destroy(t.gameObject);

		     t = StarSlots[i].transform.Find("star");
			if(t)
			    GameObject.Destroy(t.gameObject);
		}
	}
	
	/// <summary>
	/// Centres maxLvl frames 42 units apart and fills the first level of them with stars. The
	/// starting x is 30 for an odd count or 20 for an even one, minus 37 per pair. For example,
	/// maxLvl 5 gives 30 - 2*37 = -44, placing slots at -44, -2, 40, 82 and 124; maxLvl 4 gives 20
	/// - 37 = -17.
	/// </summary>
	void OnStarLevelShow(int level, int maxLvl)
	{
		ClearStarIcon();
		
		int xPos = 30;
		if( maxLvl % 2 == 0 )
		    xPos = 20;
		
		xPos -= ((maxLvl - 1) / 2) * 37;
		
		for( int i = 0; i < maxLvl; ++i )
		{
		    UISprite sp = null;
			sp = NGUITools.AddSprite(StarSlots[i], AllCardAtlas, AllCardAtlas.spriteList[8].name);
			if( sp )
			{
			    sp.name = "frame";
				sp.MakePixelPerfect();
			}
			
			if( i < level )
			{
			    sp = NGUITools.AddSprite(StarSlots[i], m_Atlas, m_Atlas.spriteList[3].name);
				if( sp )
				{
			        sp.name = "star";
				    sp.MakePixelPerfect();
				    // A z of -1 keeps the star in front of its frame.
				    sp.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
				}
			}
			
			StarSlots[i].transform.localPosition = new Vector3((float)xPos, 285.0f, -1.0f);
		    xPos += 42;	
		}
	}
	
	/// <summary>
	/// Group IDs 0 to 3 each get a flag sprite from AllCardAtlas; any other ID only clears the old
	/// flag.
	/// </summary>
	void OnFlagIconShow(int id)
	{
		int iconIndex = -1;
		
		if(id == 0)
		{
		     iconIndex = 3;
		}
		else if(id == 1)
		{
		     iconIndex = 2;
		}
		else if(id == 2)
		{
		     iconIndex = 4;
		}
		else if(id == 3)
		{
		     iconIndex = 7;
		}
		
		// Destroy takes effect at the end of the frame, so the child count and indices stay stable
		// through this loop.
		int flagCount = FlagSlot.transform.GetChildCount();
		for( int i = 0; i < flagCount; ++i )
		    GameObject.Destroy(FlagSlot.transform.GetChild(i).gameObject);
		
		if( iconIndex != -1 )
		{
		    UISprite sp = NGUITools.AddSprite(FlagSlot, AllCardAtlas, AllCardAtlas.spriteList[iconIndex].name);
		    sp.MakePixelPerfect();
		    sp.depth = 3;
		}
	}
    
	/// <summary>
	/// Stops the twinkle first so it no longer touches sprites being removed. Then it destroys
	/// every transform-level sprite and every child of the icon slot, which is where
	/// InstantiateRoleCard builds the card art.
	/// </summary>
	void ClearTransformSlot()
	{
		StopCoroutine("DoTransformLevelTwinkle");
	    int count = TransformSlot.transform.GetChildCount();
	    for(int i = 0; i < count; ++i)
	    {
            Transform t = TransformSlot.transform.GetChild(i);
            if( t )
              GameObject.Destroy(t.gameObject);
	    }
		
		count = m_Icon.transform.GetChildCount();
		for(int i = 0; i < count; ++i)
	    {
            Transform t = m_Icon.transform.GetChild(i);
            if( t )
              GameObject.Destroy(t.gameObject);
	    }
	}
	
	/// <summary>
	/// A value of 0 draws nothing and 5 draws one sprite alone. Values 1 to 4 draw a shared base
	/// sprite plus a per-value sprite 20 units to its right. Values above 5 keep index 0.
	/// </summary>
	void ShowTransformLevel(int zhuanVal)
	{
	    if( zhuanVal == 0 )
	        return;
	
        int index = 0;
		
		switch( zhuanVal )
		{
		    case 1:
			    index = 7;
			    break;
			case 2:
			    index = 12;
			    break;
			case 3: 
			    index = 11;
			    break;
			case 4:
			    index = 9;
			    break;
			case 5:
			    index = 8;
			    break;
		    default:
			    break;
		}      
					
		if( zhuanVal == 5 )
		{
		    UISprite sp = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[index].name);
		    if(sp)
		    {
			    sp.MakePixelPerfect();
		        sp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		    }        		
		}
		else
		{
		    UISprite sp = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[10].name);
		    if(sp)
		    {
			    sp.MakePixelPerfect();
		        sp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		    }
		
		    sp = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[index].name);
		    if(sp)
		    {
			    sp.MakePixelPerfect();
		        sp.transform.localPosition = new Vector3(20.0f, 0.0f, 0.0f);
		    }
		}      		     
	}
	
	/// <summary>
	/// After 2 s, fades every sprite in TransformSlot together, about one second down and one
	/// second up, pausing 0.5 s each time alpha is back at full. It runs until ClearTransformSlot
	/// stops it.
	/// </summary>
	IEnumerator DoTransformLevelTwinkle()
	{
		yield return new WaitForSeconds(2.0f);
        
		float alpha = 1.0f;
		bool bFlag = true;
		
		while( true ) 
		{
            if( bFlag )
			    alpha -= Time.deltaTime;
			else
			    alpha += Time.deltaTime;
				
			int count = TransformSlot.transform.GetChildCount();
			for( int i = 0; i < count; ++i )
		    {
			    UISprite sp = TransformSlot.transform.GetChild(i).GetComponent<UISprite>();
			    if(sp)
			    {
				    sp.alpha = alpha;
			    }
		    }
				
		    if( !bFlag )
			{
			    if( alpha >= 1.0f )
			    {
			        bFlag = true;
					yield return new WaitForSeconds(0.5f);
			    }
			}
			else
			{
			    if( alpha <= 0.0f )
			        bFlag = false;
			}	
			
			yield return 0;
		}
	}
	
	public void HideGetCardBtn()
	{
        Transform t = SingleCardWnd.transform.Find("GetCardBtn");
	    if(t)
		{
		    t.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Hides this UI through the listener. Then PvP mode hides the pay window, guided mode reopens
	/// the guide and advances its step, and SCT_None does nothing more.
	/// </summary>
	public void OnCloseClick()
	{		
		Globals.Instance.GUIListener.OnSingleCardUIShow(false);
		
		if( m_ShowCardType == ShowCardType.SCT_PvP )
		{
		    Globals.Instance.GUIListener.pvpUI.HideGetPayWnd();
		}
		else if( m_ShowCardType == ShowCardType.SCT_NewGuide )
		{
		    Globals.Instance.GUIListener.OnNewGuideUIShow(true);
		    Globals.Instance.GUIListener.newGuideUI.OnStep();
		}
	}
    
    /// <summary>
    /// Opens the get-card tip first, then passes it the shown card; with no card loaded the tip
    /// opens without data.
    /// </summary>
    public void OnGetCardBtnClick()
	{
	    Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GetCard, null);
		if( m_CardData != null )
		{
		    Globals.Instance.GUIListener.tipsUI.SetGetCardData(m_CardData.m_CardID, m_CardData.m_StarLevel, m_CardData.m_MaxStarLevel);
		}
	}
	
	/// <summary>
	/// Repeats the last draw with the stored bag and type once the cost check for that type passes.
	/// A type outside 0 to 3 is sent without any cost check.
	/// </summary>
	public void OnAgainBtnClick()
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;       
		if( cardPro.m_CardBagID != -1 && cardPro.m_CardType != -1 )
		{
		    if( cardPro.m_CardType == 0 && !mainPro.CheckSilver(20000, true) )
                return; 
			if( cardPro.m_CardType == 1 && !mainPro.CheckGold(248, true) )
                return;		
			if( cardPro.m_CardType == 2  && !mainPro.CheckSilver(100000, true) )
                return;	
			if( cardPro.m_CardType == 3 && !mainPro.CheckGold(1288, true) )
                return;
                
		    NetSender.Instance.SendDrawCardCmd(cardPro.m_CardBagID, cardPro.m_CardType);
		}
	}
	
	public void OnReturnBtnClick()
	{
	    // Destroy is deferred to the end of the frame, so the calls below still run.
	    Destroy(gameObject);
		DrawCardScene tem = Globals.Instance.GUIListener.drawCardScene;
		if( tem != null)
		    Destroy(tem.gameObject);

		NetSender.Instance.SendCardDrawActivityListCmd();
	}
	
	public void OnDestroy()
	{
        // Frees assets that are no longer referenced once this UI is gone.
        Resources.UnloadUnusedAssets();
	}
}
