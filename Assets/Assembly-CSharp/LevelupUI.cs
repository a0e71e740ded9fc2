/*
 * Shows the level-up window. Init compares the player's stats before and after the new level:
 * energy, slots including the VIP bonus, and leadership. Old values go in the left column, and new
 * values go in green in the right column. A glare sprite then fades in and keeps spinning behind
 * the window until a click destroys the whole object.
 */
using System.Collections;
using UnityEngine;

public class LevelupUI : CommonUI
{
	public UILabel DescLabel;

	public UILabel LeftLabel;

	public UILabel RightLabel;

	public GameObject m_Slot;

	public GameObject m_Slot2;

	public UIAtlas m_Atlas;

	public UILabel m_StrLabel;

	public UILabel m_StrActivity;

	private bool isNeedShare;

	private void Start()
	{
		isNeedShare = false;
		base.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
	}

	private void Update()
	{
	}

	public void Init(int curLevel, int level, int energy)
	{
		m_Slot2.SetActiveRecursively(state: false);
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		// Every tenth level, for example 10, 20 or 30, sets isNeedShare.
		if (level % 10 == 0)
		{
			isNeedShare = true;
		}
		// Only the first argument, the new level, is filled for text 49.
		string[] args = new string[7];
		args[0] = level.ToString();
		DescLabel.text = Globals.Instance.LangManager.GetStringWithArgs(49, args);
		m_StrLabel.text = Globals.Instance.LangManager.GetString(25) + "\n" + Globals.Instance.LangManager.GetString(160) + "\n" + Globals.Instance.LangManager.GetString(148);
		string text = energy.ToString();
		VipData vipData = Globals.Instance.OtherDataManager.GetVipData(mainPro.m_VipInfo.level);
		// Level tables are indexed from zero, so level n is read at n - 1. For example, going from
		// level 9 to level 10 reads rows 8 and 9.
		LevelData levelData = Globals.Instance.LevelManager.GetLevelData(curLevel - 1);
		if (levelData != null)
		{
			// Slots are the level's base slots plus the VIP level's extra slots. If the level row
			// is missing, the left column shows only the energy.
			text = text + "\n" + (levelData.baseSlots + vipData.m_MaxSlot).ToString();
			text = text + "\n" + levelData.leaderShip;
		}
		LeftLabel.text = text;
		string text2 = "[00ff00]";
		LevelData levelData2 = Globals.Instance.LevelManager.GetLevelData(level - 1);
		if (levelData2 != null)
		{
			// The new values start with the green colour tag. If the new level row is missing,
			// only the tag remains.
			text2 = text2 + levelData2.maxEnergy.ToString() + "\n" + (levelData2.baseSlots + vipData.m_MaxSlot);
			text2 = text2 + "\n" + levelData2.leaderShip;
		}
		RightLabel.text = text2;
		StartCoroutine(DoGlareSpriteShow());
	}

	private IEnumerator DoGlareSpriteShow()
	{
		yield return new WaitForSeconds(0.3f);
		// After a 0.3 s delay, the first sprite in m_Atlas is added and scaled to 500 by 500.
		UISprite sp = NGUITools.AddSprite(m_Slot.gameObject, m_Atlas, m_Atlas.spriteList[0].name);
		if ((bool)sp)
		{
			sp.MakePixelPerfect();
			sp.transform.localScale = new Vector3(500f, 500f, 0f);
			sp.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		float alpha = 0f;
		while (true)
		{
			// Alpha rises at 2 per second, so the glare is fully opaque after 0.5 s and clamped at
			// 1 from then on. It rotates 100 degrees per second about the z axis for as long as
			// the object exists.
			alpha += Time.deltaTime * 2f;
			if (alpha > 1f)
			{
				alpha = 1f;
			}
			sp.alpha = alpha;
			sp.transform.Rotate(-Vector3.forward * (Time.deltaTime * 100f));
			yield return 0;
		}
	}

	public override void OnClose()
	{
		if (m_OnCommonUIClose != null)
		{
			m_OnCommonUIClose(true);
		}
	}

	public void OnClick()
	{
		// Destroying the object also ends the glare coroutine.
		Object.Destroy(base.gameObject);
	}
}
