/*
 * Fills one card-bag draw entry: name, description, and single and six-draw prices, discounted
 * while a discount window is open. It places the bag icon in slot 0 and, during a card activity,
 * featured card icons in later slots; these start invisible and are cycled by DoTwinkle. The draw
 * buttons check currency and show a confirmation tip. Its confirm callback notifies m_OnDrawCard
 * and then sends the draw command with type 0 to 3 (single silver, single gold, six silver, six
 * gold). The button handlers need m_CardBagData, which SetData stores.
 */
using UnityEngine;
using System.Collections;

public class ItemDrawCard : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel DescLabel;
	public UILabel CardLabel;
	public UILabel ContCardLabel;
	
	public GameObject[] IconSlots;
	public GameObject ItemSlot;

	public UIAtlas DrawCardBagAtlas;

	private CardBagData m_CardBagData =null;

	/// <summary>
	/// Receives the bag ID and the same draw type (0 to 3) that is sent to the server.
	/// </summary>
	public delegate void OnDrawCard(int id, int type);
	public OnDrawCard m_OnDrawCard = null;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetData(CardBagData data, CardDrawActivityInfo actInfo)
	{
		LangManager lm = Globals.Instance.LangManager;

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		NameLabel.text = "[fff600]" + data.m_Name;
		DescLabel.text = "[9aff0a]" + data.m_Desc;
		// One-element argument array, reused for each localized price string.
		string[] strs = new string[1];

        float disCountFactor = 1f;
		// The discount applies only while the current time lies within the start and end times,
		// both inclusive. A badge sprite is then added at z -3.
		if (actInfo != null && actInfo.discountInfo != null 
			&& actInfo.discountInfo.startTime <= pm.CurTimeMillisecond 
            && actInfo.discountInfo.endTime >= pm.CurTimeMillisecond)
		{
			UISprite spr = NGUITools.AddSprite(gameObject, DrawCardBagAtlas, DrawCardBagAtlas.spriteList[14].name);
			if(spr)
			{
				spr.MakePixelPerfect();
				spr.transform.localPosition = new Vector3(0, 0, -3);
			}

            // The factor is 0.88 minus 0.1 per discountID step, so discountID 1 gives about 0.78.
            // The int casts below truncate the discounted prices.
            disCountFactor = 0.88f - actInfo.discountInfo.discountID * 0.1f;
		}

		// A silver price takes precedence over a gold one; if neither is positive, the label keeps
		// its old text.
		if (data.m_Silver > 0)
		{
			strs[0] =  ((int)(data.m_Silver * disCountFactor)).ToString();
			CardLabel.text = lm.GetStringWithArgs(29, strs);
		}
		else if (data.m_Gold > 0)
		{
			strs[0] =  ((int)(data.m_Gold * disCountFactor)).ToString();
			CardLabel.text = lm.GetStringWithArgs(31, strs);
		}

		if (data.m_SixContSilver > 0)
		{
			strs[0] = ((int)(data.m_SixContSilver * disCountFactor)).ToString();
			ContCardLabel.text = lm.GetStringWithArgs(30, strs);
		}
		else if (data.m_SixContGold > 0)
		{
			strs[0] = ((int)(data.m_SixContGold * disCountFactor)).ToString();
			ContCardLabel.text = lm.GetStringWithArgs(32, strs);
		}

		// The bag icon goes into IconSlots[0], named "card0" and scaled to 0.8.
		GameObject go = Globals.Instance.IconManager.GetCardBagIcon(data.m_Icon);
		if (go)
		{
			go.name = "card0";
			go.transform.parent = IconSlots[0].transform;
			go.transform.localPosition = new Vector3(0, 0, 0);
			UISprite spr = go.GetComponent<UISprite>();
			if (spr)
				spr.transform.localScale *= 0.8f;
		}

		// Featured card j goes into IconSlots[j + 1]. The time window is tested inside the loop,
		// so outside it no icons are added, but DoTwinkle still starts whenever the list is
		// non-empty.
		if (actInfo != null && actInfo.cardInfo != null)
		{
			string cardIconPath = "Common/CardIcon/";
			int len = actInfo.cardInfo.items.Count;			
			for (int j = 0; j < len; ++j)
			{
				CardDrawAddCardItemInfo item = actInfo.cardInfo.items[j];

				if (actInfo.cardInfo.startTime > pm.CurTimeMillisecond || actInfo.cardInfo.endTime < pm.CurTimeMillisecond)
				{
					continue;
				}

				CardData cardData = Globals.Instance.CardManager.GetCardData(item.cardID);
				if (cardData != null)
				{
                    // The card image is loaded from Resources under "Common/CardIcon/" and scaled
                    // to 0.7, and InstantiateCardFresh adds into the same slot. Items of type 0
                    // get an extra marker sprite. These sprites start at alpha 0 and appear only
                    // when DoTwinkle fades them in.
                    GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(cardIconPath + cardData.m_CardIcon)) as GameObject;
					if (obj != null)
					{
						obj.name = "card"+j;
						obj.transform.parent = IconSlots[j+1].transform;
						obj.transform.localPosition = new Vector3(0, 0, 0);
						obj.transform.localScale *= 0.7f;
						Globals.Instance.GUIListener.InstantiateCardFresh(cardData.m_CardIcon, cardData.m_StarLevel, IconSlots[j+1].transform, Vector3.zero, new Vector3(0.7f, 0.7f, 1f));
						UISprite spr = null;
						if (item.type == 0)
						{
							spr = NGUITools.AddSprite(IconSlots[j+1], DrawCardBagAtlas, DrawCardBagAtlas.spriteList[15].name);
							if(spr)
							{
								spr.MakePixelPerfect();
								spr.transform.localPosition = new Vector3(0, 0, -1);
								spr.alpha = 0f;
							}
						}

                        {
                            spr = obj.GetComponentInChildren<UISprite>();
                            if (spr)
                            {
                                spr.alpha = 0f;
                            }
                        }
					}
				}
			}

			if (len > 0)
			{
				m_bTwinke = true;
				StartCoroutine(DoTwinkle());
			}
		}

		m_CardBagData = data;

		// Bag ID 6 gets an extra "Item3" icon in ItemSlot, scaled to 0.7, and makes the draw
		// buttons use the item-specific tip types.
		if(data.m_ID==6)
		{
			GameObject itemObj = Globals.Instance.IconManager.GetHeadIcon("Item3",-1);
			itemObj.name="ItemIcon";
			itemObj.transform.parent = ItemSlot.transform;
			itemObj.transform.localPosition = new Vector3(0, 0, -1);
			ItemSlot.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		}
	}

	bool m_bTwinke = false;

	/// <summary>
	/// After 1 s, the first pass fades slot 0 from 1 down to 0.4 at half speed. Then each of
	/// IconSlots[1] to [4] that has children fades in over about a second while the slot before it
	/// takes 1 - alpha, and holds for 2 s. Later passes fade slot 0 back in while IconSlots[index]
	/// fades out; index counts the populated featured slots, so this is the last of them when they
	/// fill from slot 1 up. The loop reads indices 1 to 4, so IconSlots needs five entries.
	/// </summary>
	IEnumerator DoTwinkle()
	{
		yield return new WaitForSeconds(1f);
		float alpha = 1f;
		bool bFlag = true;
		int index = 0;
		while (m_bTwinke)
		{
			while (true)
			{
				if (bFlag)
					alpha -= Time.deltaTime * 0.5f;
				else
					alpha += Time.deltaTime;

				{
					int count = IconSlots[0].transform.GetChildCount();
		            for (int i = 0; i < count; ++i)
			        {
						UISprite sp = IconSlots[0].transform.GetChild(i).GetComponentInChildren<UISprite>();
				        if (sp)
					        sp.alpha = alpha;
					}
				}

				if (!bFlag)
				{
					int count = IconSlots[index].transform.GetChildCount();
					for (int i = 0; i < count; ++i)
					{
						UISprite sp = IconSlots[index].transform.GetChild(i).GetComponentInChildren<UISprite>();
						if (sp)
							sp.alpha = 1f - alpha;
					}
				}

				if (!bFlag)
				{
					if (alpha >= 1f)
					{
						bFlag = true;
						yield return new WaitForSeconds(2f);
						break;
					}
				}
				else if (alpha <= 0.4f)
				{
					break;
				}
				yield return 0;
			}

			index = 0;
			for (int j = 1; j < 5; ++j)
			{
				bFlag = true;
				alpha = 0f;
				int count = IconSlots[j].transform.GetChildCount();
				if (count > 0)
				{
					while (true)
					{
						if (bFlag)
							alpha += Time.deltaTime;
						else
							alpha -= Time.deltaTime * 0.5f;

						{
							for (int i = 0; i < count; ++i)
							{
								UISprite sp = IconSlots[j].transform.GetChild(i).GetComponentInChildren<UISprite>();
								if (sp)
									sp.alpha = alpha;
							}
						}

						{
							int count1 = IconSlots[j-1].transform.GetChildCount();
							for (int i = 0; i < count1; ++i)
							{
								UISprite sp = IconSlots[j-1].transform.GetChild(i).GetComponentInChildren<UISprite>();
								if (sp)
									sp.alpha = 1f - alpha;
							}
						}

						if (alpha >= 1f)
						{
							bFlag = false;
							yield return new WaitForSeconds(2f);
							break;
						}
						yield return 0;
					}
					index++;
				}
			}

			bFlag = false;
			alpha = 0f;
			yield return 0;
		}
	}
	
	/// <summary>
	/// Silver is tried before gold, using the bag's listed prices. The confirm callback is assigned
	/// after the tip is shown and replaces any callback already on tipsUI. On confirm, the listener
	/// is notified before the network command is sent.
	/// </summary>
	public void OnDrawCardBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		
		if (m_CardBagData.m_Silver > 0 && pm.CheckSilver(m_CardBagData.m_Silver, true))
		{
			if(m_CardBagData.m_ID ==6)
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCardItem);
			else
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCard);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
			{
				if (m_OnDrawCard != null)
				{
					m_OnDrawCard(m_CardBagData.m_ID, 0);
				}
				NetSender.Instance.SendDrawCardCmd(m_CardBagData.m_ID, 0);
			};
		}
		else if (m_CardBagData.m_Gold > 0 && pm.CheckGold(m_CardBagData.m_Gold, true))
		{
			if(m_CardBagData.m_ID ==6)
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCardItem);
			else
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCard);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
			{
				if (m_OnDrawCard != null)
				{
					m_OnDrawCard(m_CardBagData.m_ID, 1);
				}
				NetSender.Instance.SendDrawCardCmd(m_CardBagData.m_ID, 1);
			};
		}
	}
	
	/// <summary>
	/// Same flow as the single draw, with draw types 2 (silver) and 3 (gold). Bags other than ID 6
	/// reuse the plain DrawCard tip type.
	/// </summary>
	public void OnDrawCardContBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		
		if (m_CardBagData.m_SixContSilver > 0 && pm.CheckSilver(m_CardBagData.m_SixContSilver, true))
		{
			if(m_CardBagData.m_ID ==6)
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCardContItem);
			else
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCard);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
			{
				if (m_OnDrawCard != null)
				{
					m_OnDrawCard(m_CardBagData.m_ID, 2);
				}
				NetSender.Instance.SendDrawCardCmd(m_CardBagData.m_ID, 2);
			};
		}
		else if (m_CardBagData.m_SixContGold > 0 && pm.CheckGold(m_CardBagData.m_SixContGold, true))
		{
			if(m_CardBagData.m_ID ==6)
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCardContItem);
			else
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.DrawCard);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
			{
				if (m_OnDrawCard != null)
				{
					m_OnDrawCard(m_CardBagData.m_ID, 3);
				}
				NetSender.Instance.SendDrawCardCmd(m_CardBagData.m_ID, 3);
			};
		}
	}
}
