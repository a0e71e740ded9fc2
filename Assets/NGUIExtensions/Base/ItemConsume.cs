/*
 * Payment list entry. Clicking it calls PaymentManager.Paying with the inspector-set m_PriceID
 * and, only if that returns true, reports the ID to data analysis. SetData fills the three labels
 * and, through DisableBackground, greys out the background and switches off its collider when
 * state is 1.
 */
using UnityEngine;

public class ItemConsume : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel DescLabel;
	public UILabel DescLabel1;
	public UIImageButton Background;
	public UIButton m_PayBtn;
	public int m_PriceID;
	public UIAtlas m_Atlas;

	private bool m_IsEnable = false;
	private int m_AddValueID = -1;
	private int m_State = -1;

	private string kProductID = "com.galredex.shanghai.KDTY.0";

	void Start()
	{
		if (m_PayBtn != null)
		{
			// Start runs only before the entry's first frame. If Init or SetData was called right
			// after instantiation, Start runs later and resets m_IsEnable to false.
			SetBtnEnable(m_PayBtn, true);
		}
		m_IsEnable = false;
	}

	void Update()
	{
	}

	public void Init()
	{
		if (DescLabel != null)
		{
			DescLabel.text = Globals.Instance.LangManager.GetString(163);
		}
		m_IsEnable = true;
	}

	public void SetData(string name, string desc, string desc1, int id, int state)
	{
		NameLabel.text = name;
		DescLabel.text = desc;
		DescLabel1.text = desc1;
		m_AddValueID = id;
		m_State = state;
		// State 1 disables the entry; any other state enables it.
		if (state == 1)
		{
			DisableBackground(false);
		}
		else
		{
			DisableBackground(true);
		}
	}
	
	public void DisableBackground(bool bEnable)
	{
		m_IsEnable = bEnable;
		if (bEnable)
		{
			BoxCollider bc = Background.GetComponent<BoxCollider>();
			if (bc) bc.enabled = true;
			Transform sprBack = Background.transform.Find("Background");
			if (sprBack)
			{
				UISprite spr = sprBack.GetComponent<UISprite>();
				spr.color = new Color(1f, 1f, 1f, 1f);
			}
		}
		else
		{
			BoxCollider bc = Background.GetComponent<BoxCollider>();
			if (bc) bc.enabled = false;
			Transform sprBack = Background.transform.Find("Background");
			if (sprBack)
			{
				UISprite spr = sprBack.GetComponent<UISprite>();
				spr.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}
	
	public void CallPay(int id)
	{
		if (Globals.Instance.PaymentManager.Paying(id))
		{
			Globals.Instance.DataAnalysisManager.CollectRechangeMoneyID(id);
		}
	}
	
	public void OnClick()
	{
		Utility.DebugLog(">>>>>>>OnClick()");
		CallPay(m_PriceID);
	}

	// 设置button是否可选
	private void SetBtnEnable(UIButton btn, bool flag)
	{
		Color c = btn.defaultColor;
		Color c1 = btn.disabledColor;
		UISprite[] sprites = btn.GetComponentsInChildren<UISprite>();
		btn.isEnabled = flag;
		foreach (UISprite spr in sprites)
		{
			if (spr.name != "Background")
			{
				if (flag)
				{
					spr.color = c;
				}
				else
				{
					spr.color = c1;
				}
			}
		}
	}
}
