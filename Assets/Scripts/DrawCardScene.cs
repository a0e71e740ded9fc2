/*
 * Plays the card-draw reveal and routes clicks on its result. OnShow sets the share label and
 * starts DoOnShow, which opens a box, starts the aperture and glare coroutines, then shows each
 * drawn card. Each card grows from a tenth of its size and moves to the centre or to its slot.
 * Every card icon gets a DrawCardInfo whose click reaches OnCardClick, then OnClick, which opens
 * the single-card UI only once m_bFinished is set. Below it are plain holders filled from
 * draw-activity protos and two comparers sorting by priority.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using myth;

public class DrawCardScene : CommonUI 
{
	public UISprite StartGlare = null;
	public UISprite BoxSprite = null;
	public UISprite BoxCoverSprite = null;
	public UISprite BoxOpenSprite = null;
	public UISprite GlareSprite = null;
	public UISprite ApertureSprite = null;
	public UIButton m_ShareBtn;
    public UILabel m_ShareBtnStr;

	/// <summary>
	/// Indexed by card position in DoOnShow, so both arrays need at least as many entries as cards
	/// drawn in a multi-card draw.
	/// </summary>
	public GameObject[] m_Slots = null;
	public GameObject[] root = null;

	private bool m_bFinished = false;
	private bool m_bNewGuide = false;
	private CardDrawedProto m_CardDrawInfo = null;
	private List<string> m_CardBundleNames = new List<string>();

	private int m_Index = 0;

	void Awake()
	{
		// Effects start hidden; DoOnShow and DoApertureShow switch them on.
		StartGlare.gameObject.active = false;
		BoxSprite.gameObject.active = false;
		BoxCoverSprite.gameObject.active = false;
		BoxOpenSprite.gameObject.active = false;
		GlareSprite.gameObject.active = false;
		ApertureSprite.gameObject.active = false;
	}

	// Use this for initialization
	void Start() 
	{
		transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnShow(CardDrawedProto info, bool bNewGuide)
	{
		// Label text comes from the language table; the button stays hidden until DoOnShow decides
		// sharing applies.
		m_ShareBtnStr.text = Globals.Instance.LangManager.GetString(188);
		m_ShareBtn.gameObject.SetActiveRecursively(false);
		StartCoroutine(DoOnShow(info, bNewGuide));
	}

	/// <summary>
	/// Loads an icon bundle, polling each frame until it exists if the first load returns nothing.
	/// It places the instance at (0,-150), shrinks its sprite to a tenth and tweens it back to full
	/// size at (0,100) for a single card, or to 0.8 at m_Slots[index] otherwise.
	/// </summary>
	IEnumerator DoShowCardIcon(string icon, Transform t, int count, int index)
	{
		BundleManager bMgr = Globals.Instance.BundleManager;
		string bundleName = icon;
		Object obj = bMgr.LoadBundle(bundleName);
		if (!obj)
		{
			while (!bMgr.CheckBundleExist(bundleName))
			{
				yield return 0;
			}
			
			obj = bMgr.LoadBundle(bundleName);
		}	
		
		GameObject go = Instantiate(obj) as GameObject;
		if (go != null)
		{
			go.name = "CardIcon";
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0, -150, -1);
			UISprite sp = go.GetComponentInChildren<UISprite>();
			Vector3 vec3 = sp.transform.localScale;
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localScale = vec3 * 0.1f;
			}
			if (count == 1)
			{
				iTween.ScaleTo(sp.gameObject, vec3, 2);
				iTween.MoveTo(go, iTween.Hash("position", new Vector3(0f, 100f, -1f), "time", 1, "islocal", true));
			}
			else
			{
				iTween.ScaleTo(sp.gameObject, vec3 * 0.8f, 2);
				iTween.MoveTo(go, iTween.Hash("position", m_Slots[index].transform.localPosition, "time", 1, "islocal", true));		
			}

			Globals.Instance.SoundManager.PlayAudio("DrawCard");
		}

		// Each bundle name is recorded once.
		if (!m_CardBundleNames.Contains(icon))
		{
			m_CardBundleNames.Add(icon);
		}
	}

	IEnumerator DoOnShow(CardDrawedProto info, bool bNewGuide)
	{
		BoxSprite.gameObject.active = true;
		BoxCoverSprite.gameObject.active = true;
		iTween.MoveTo(BoxCoverSprite.gameObject, new Vector3(0, -150f, 0), 1.0f);

		// Timeline: cover moves, aperture and glare start at 0.3 s, the open box replaces the
		// closed one at 0.8 s, and cards appear from 1.8 s.
		yield return new WaitForSeconds(0.3f);

		StartCoroutine(DoApertureShow());
		StartCoroutine(DoGlareSpriteShow());

		yield return new WaitForSeconds(0.5f);
		
		BoxSprite.gameObject.active = false;
		BoxCoverSprite.gameObject.active = false;
		BoxOpenSprite.gameObject.active = true;

		yield return new WaitForSeconds(1.0f);
		
		// Set true below for any card above 4 stars, except during the new-player guide.
		Globals.Instance.ShareManager.isNeedShare = false;

		string[] logInfo = new string[2];
		// logInfo[1] is "2" for a multi-card draw, else "1"; logInfo[0] starts null, which
		// concatenation treats as empty, so ids 101 and 205 give "101_205_".
		logInfo[1] = (info.cards.Count > 1) ? "2" : "1";
		m_CardDrawInfo = info;
		int cardCount = info.cards.Count;
		string strPath = "Common/CardIcon/";
		for (int i = 0; i < cardCount; ++i)
		{
			logInfo[0] += info.cards[i].id + "_";
			CardData cardData = Globals.Instance.CardManager.GetCardData(info.cards[i].id);
			if (cardData != null)
			{
				if (!bNewGuide && cardData.m_StarLevel > 4)
					Globals.Instance.ShareManager.isNeedShare = true;
				GameObject go = Globals.Instance.CreateCardHelper.CreateCardIcon(cardData.m_CardIcon, cardData.m_StarLevel, cardData.m_CardTypeName) as GameObject;
				if (go != null)
				{
					go.name = "CardIcon";
					go.transform.parent = transform;
					go.transform.localPosition = new Vector3(0, -150, -1);
					root[i].transform.localPosition = new Vector3(0, -150, -1);
					GameObject go1 = Globals.Instance.GUIListener.InstantiateCardFresh(cardData.m_CardIcon, cardData.m_StarLevel, root[i].transform, new Vector3(0, 0, -1), new Vector3(0.1f, 0.1f, 1.0f));
					DrawCardInfo panel = go.AddComponent<DrawCardInfo>();
					if (panel != null)
					{
						panel.index = i;
						panel.m_OnCardClick = OnCardClick;
					}

					Transform printChild = go.transform.Find("Sprite");
					UISprite sp = printChild.Find("card").GetComponent<UISprite>();
					UISprite sp1 = printChild.Find("frame").GetComponent<UISprite>();
					UISprite sp2 = printChild.Find("typeIcon").GetComponent<UISprite>();
					// Read before MakePixelPerfect so the original scale is the tween target: a
					// scale of 200 drops to 20 and grows back to 200 over 2 s.
					Vector3 vec3 = sp.transform.localScale;
					if (sp && sp1 && sp2)
					{
						sp.MakePixelPerfect();
						sp.transform.localScale = vec3 * 0.1f;
						sp1.MakePixelPerfect();
						sp1.transform.localScale = vec3 * 0.1f;
						sp2.MakePixelPerfect();
						sp2.transform.localScale = vec3 * 0.1f;
					}
					BoxCollider bc = go.AddComponent<BoxCollider>();
					// Click area is 0.8 of the card sprite's original scale.
					bc.size = vec3 * 0.8f;
					if (cardCount == 1)
					{
						iTween.ScaleTo(sp.gameObject, vec3, 2);
						iTween.ScaleTo(sp1.gameObject, vec3, 2);
						iTween.ScaleTo(sp2.gameObject, vec3, 2);

						iTween.MoveTo(go, iTween.Hash("position", new Vector3(0f, 100f, -1f), "time", 1, "islocal", true));
						
						if (go1 != null)
						{
							iTween.ScaleTo(go1, Vector3.one, 2.0f);
							iTween.MoveTo(root[i], iTween.Hash("position", new Vector3(0f, 100f, -1f), "time", 1, "islocal", true));
						}
					}
					else
					{
						iTween.ScaleTo(sp.gameObject, vec3 * 0.8f, 2);
						iTween.ScaleTo(sp1.gameObject, vec3 * 0.8f, 2);
						iTween.ScaleTo(sp2.gameObject, vec3 * 0.8f, 2);

						iTween.MoveTo(go, iTween.Hash("position", m_Slots[i].transform.localPosition, "time", 1, "islocal", true));

						if (go1 != null)
						{
							iTween.ScaleTo(go1, new Vector3(0.8f, 0.8f, 1.0f), 2.0f);	
							iTween.MoveTo(root[i], iTween.Hash("position", m_Slots[i].transform.localPosition, "time", 1, "islocal", true));
						}
					}

					Globals.Instance.SoundManager.PlayAudio("DrawCard");
				}

				// The 0.3 s gap between cards only follows a card whose data was found.
				yield return new WaitForSeconds(0.3f);
			}
		}

		// Captured after every card has been placed, then 0.5 s more before the share button may
		// appear.
		Globals.Instance.ShareManager.CaptureScreenshot(ShareManager.ShareStage.STAGE_GACHA);

		yield return new WaitForSeconds(0.5f);

		if (Globals.Instance.ShareManager.isNeedShare)
			m_ShareBtn.gameObject.SetActiveRecursively(true);

		if (!bNewGuide)
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.GACHACard, logInfo);	

		m_bNewGuide = bNewGuide;
		// Set last, so clicks during the reveal do nothing in OnClick.
		m_bFinished = true;
	}

	void OnCardClick(int index)
	{
		// Remembers which card was clicked so OnClick opens the single-card view on it.
		m_Index = index;
		OnClick();
		m_ShareBtn.gameObject.SetActiveRecursively(false);
	}

	void OnShareBtnClick()
	{
		ShareManager shareMgr = Globals.Instance.ShareManager;
		// Shares the gacha-stage screenshot taken in DoOnShow.
		shareMgr.ShareMsgwithImg(ShareManager.ShareStage.STAGE_GACHA, null);
	}

	/// <summary>
	/// Fades the glare in at 2 alpha per second, full after 0.5 s, and spins it about the negative
	/// z axis at 100 degrees per second for as long as the coroutine runs.
	/// </summary>
	IEnumerator DoGlareSpriteShow()
	{
		GlareSprite.gameObject.active = true;
		UISprite sp = GlareSprite.GetComponent<UISprite>();
		float alpha = 0;
		while(true)
		{
			alpha += Time.deltaTime * 2;
			if (alpha > 1)
			{
				alpha = 1;
			}
			sp.alpha = alpha;
			GlareSprite.transform.Rotate(-Vector3.forward *  (Time.deltaTime * 100));
			yield return 0;
		}
	}

	/// <summary>
	/// After 0.3 s the aperture scales to (570,402,1) over 1 s while its alpha rises at 2 per
	/// second until past 1, about 0.5 s, then falls at 3 per second until below 0, about 0.33 s,
	/// before it is hidden.
	/// </summary>
	IEnumerator DoApertureShow()
	{
		yield return new WaitForSeconds(0.3f);

		ApertureSprite.gameObject.active = true;

		iTween.ScaleTo(ApertureSprite.gameObject, iTween.Hash("scale", new Vector3(570, 402, 1), "time", 1, "onupdate", "OnComplete"));

		UISprite sp = ApertureSprite.GetComponent<UISprite>();
		float alpha = 0.0f;
		while(true)
		{
			alpha += Time.deltaTime * 2;
			if (alpha > 1.0f)
				break;
			sp.alpha = alpha;
			yield return 0;
		} 

		while(true)
		{
			alpha -= Time.deltaTime * 3;
			if (alpha < 0.0f)
				break;
			sp.alpha = alpha;
			yield return 0;
		} 

		ApertureSprite.gameObject.active = false;
	}

	public void OnClick()
	{
		// Ignored until DoOnShow ends; in guide mode the scene destroys itself once the
		// single-card UI is open.
		if (m_bFinished)
		{
			Actor curActor = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyCard cardPr = curActor.m_property.m_CardPro;	
			Globals.Instance.GUIListener.OnSingleCardUIShow(true);
			Globals.Instance.GUIListener.singleCardUI.Init(m_CardDrawInfo, m_bNewGuide, m_Index);
					
			if (m_bNewGuide)
			{
				Destroy(gameObject);
			}
		}
	}

	public override void OnClose()
	{
		if (m_OnCommonUIClose != null)
		{
			// Reports closing to whoever subscribed through CommonUI's callback.
			m_OnCommonUIClose(true);
		}
	}

	void OnDestroy()
	{
		// Frees assets left unused once the scene's card objects are gone.
		Resources.UnloadUnusedAssets();
	}
}

public class CardDrawDiscountInfo
{
	public int discountID = 0;
	public long startTime = 0;
	public long endTime = 0;

	public CardDrawDiscountInfo() { }
	public void SetDiscountInfo(myth.CardDrawDiscountProto info)
	{
		discountID = info.discountId;
		startTime = info.startTime;
		endTime = info.endTime;
	}
}

public class CardDrawAddCardItemInfo
{
	public int cardID = 0;
	public int type = 0;
	
	public CardDrawAddCardItemInfo() { }
	public void SetItemInfo(myth.CardDrawAddCardItemProto info)
	{
		cardID = info.cardId;
		type = info.type;
	}
}

public class CardDrawAddCardInfo
{
	public List<CardDrawAddCardItemInfo> items = new List<CardDrawAddCardItemInfo>();
	public long startTime = 0;
	public long endTime = 0;
	
	public CardDrawAddCardInfo() { }
	public void SetCardInfo(myth.CardDrawAddCardProto info)
	{
		// Appends to items without clearing it, so each call adds to entries from earlier calls.
		for (int i = 0, count = info.cardItems.Count; i < count; ++i)
		{
			CardDrawAddCardItemInfo t = new CardDrawAddCardItemInfo();
			t.SetItemInfo(info.cardItems[i]);
			items.Add(t);
		}
		startTime = info.startTime;
		endTime = info.endTime;
	}
}

public class CardDrawActivityInfo
{
	public int cardDrawID = 0;
	public CardDrawDiscountInfo discountInfo = new CardDrawDiscountInfo();
	public CardDrawAddCardInfo cardInfo = new CardDrawAddCardInfo();
	public int priority = 0;
	
	public CardDrawActivityInfo() { }
	/// <summary>
	/// Fills the nested discount and add-card holders from the same proto.
	/// </summary>
	public void SetActivityInfo(myth.CardDrawActivityProto info)
	{
		cardDrawID = info.cardDrawId;
		priority = info.priority;
		discountInfo.SetDiscountInfo(info.discountInfo);
		cardInfo.SetCardInfo(info.addCardInfo);
	}
}

public class CompareDrawCard : IComparer<CardDrawActivityInfo>
{
	/// <summary>
	/// Ascending: priority 3 sorts before 7.
	/// </summary>
	public int Compare(CardDrawActivityInfo info1, CardDrawActivityInfo info2)
	{
		if(info1.priority < info2.priority)
		{
			return -1;
		}
		else if(info1.priority > info2.priority)
		{
			return 1;
		}
		else
			return 0;
	}
}

public class CompareCardBag : IComparer<CardBagData>
{
	/// <summary>
	/// Descending: m_priority 7 sorts before 3.
	/// </summary>
	public int Compare(CardBagData info1, CardBagData info2)
	{
        if(info1.m_priority < info2.m_priority)
        {
            return 1;
        }
        else if(info1.m_priority > info2.m_priority)
        {
            return -1;
        }
        else
            return 0;
	}
}
