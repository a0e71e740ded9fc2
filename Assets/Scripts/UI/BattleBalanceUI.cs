/*
 * Shows the end-of-battle results: gold, silver and experience gained, an animated experience bar
 * and a slot for each reward. InitData fills the labels and buttons, then starts DoInitData, which
 * fades in the background and then runs ShowExp and ShowRewardItem at the same time. ShowExp fills
 * the bar across level-ups and opens the level-up window. ShowRewardItem places reward icons,
 * sends a reward summary to analytics and sets m_bFinish. Quitting notifies m_BattleBalanceShow
 * only after m_bFinish is set; in auto battle, DoInitData calls quit itself after a 3 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using myth;

public class BattleBalanceUI : MonoBehaviour
{
    public delegate void BattleBalanceShow(bool bShow);
    public GameObject[] m_Slots;
    public UILabel m_LevelLabel;
    public UILabel m_GoldLabel;
    public UILabel m_SilverLabel;
    public UILabel m_ExpGetLabel;
    public UILabel m_ExpLabel;
    public UISlider m_Slider;
    public GameObject Background;
    public UIFont m_Font;
    public UILabel m_StrResult;
    public UILabel m_StrExp;
    public UILabel m_StrIncome;
    public UIButton m_ShareBtn;
    public UIButton m_QuitBtn;
    public UILabel m_ShareBtnStr;
    public UILabel m_QuitBtnStr;
    /// <summary>
    /// Running gold and silver totals: they start from the proto values and grow with each gold or
    /// silver reward item.
    /// </summary>
    private int m_GoldVal;
    private int m_SilverVal;
    public BattleBalanceUI.BattleBalanceShow m_BattleBalanceShow;
    /// <summary>
    /// False from InitData until ShowRewardItem has handled every slot; OnQuitBtnClick does nothing
    /// while it is false.
    /// </summary>
    bool m_bFinish;

	// Use this for initialization
	void Start ()
    {
        //Scale Size
        transform.localScale = new Vector3(Globals.Instance.WidthScale , 1, 1);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnClick()
    {
        
    }

    /// <summary>
    /// `level` is 1-based, so level data is read at level - 1. The starting bar fill is exp /
    /// needExp, e.g. 30 / 120 gives 0.25.
    /// </summary>
    public void InitData(RewardProto proto, int level, int exp, int energy, bool isWin)
    {
        m_bFinish = false;
        m_GoldLabel.text = proto.gold.ToString();
        m_SilverLabel.text = proto.silver.ToString();
        m_ExpGetLabel.text = proto.experience.ToString();
        
        m_StrResult.text = Globals.Instance.LangManager.GetString((int)StringIndex.common_text_75);
        m_StrExp.text = Globals.Instance.LangManager.GetString((int)StringIndex.BATTTLE_TEXT_02);
        m_StrIncome.text = Globals.Instance.LangManager.GetString((int)StringIndex.common_text_76);
        m_ShareBtnStr.text = Globals.Instance.LangManager.GetString((int)StringIndex.common_text_84);
        m_QuitBtnStr.text = Globals.Instance.LangManager.GetString((int)StringIndex.common_text_85);
        
        LevelData ld = Globals.Instance.LevelManager.GetLevelData(level - 1);
        float val = (float)exp / (float)ld.needExp;
        m_Slider.sliderValue = val;
        m_GoldVal = proto.gold;
        m_SilverVal = proto.silver;
        m_ShareBtn.gameObject.SetActiveRecursively(isWin);
        StartCoroutine(DoInitData(proto, level, exp, energy));

        //auto battle Win test
        if (Globals.Instance.AutoBattleManager.isEnableAutoBattle())
        {
            m_QuitBtn.gameObject.SetActiveRecursively(false);
            m_ShareBtn.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_QuitBtn.gameObject.SetActiveRecursively(true);
            m_ShareBtn.gameObject.SetActiveRecursively(isWin);
        }
    }

    /// <summary>
    /// Alpha rises by 2 per second, so the background fades in over about half a second. The loop
    /// stops after the frame where alpha passes 1.
    /// </summary>
    IEnumerator DoInitData(RewardProto proto, int level, int exp, int energy)
    {
        UISprite sp = Background.GetComponent<UISprite>();
        float alpha = 0.0f;
        while(true)
        {
            alpha += Time.deltaTime * 2.0f;
            sp.alpha = alpha;
            if (alpha > 1.0f)
            {
                break;
            }
            yield return 0;
        }
        
        StartCoroutine(ShowExp(proto.experience, level, exp, energy));
        StartCoroutine(ShowRewardItem(proto));
        
        //auto battle end wait some second
        if (Globals.Instance.AutoBattleManager.isEnableAutoBattle())
        {
            // Registers this window with the auto battle manager. After 3 seconds it calls quit,
            // which has no effect if the reward slots have not all been shown yet.
            Globals.Instance.AutoBattleManager.battleBalanceUI = this;
            yield return new WaitForSeconds(3);
            Utility.DebugLog(">>>>>>>auto battle show battle balance ok", this);
            OnQuitBtnClick();
        }
    }

    /// <summary>
    /// Consumes the gained experience one level at a time and animates the bar towards each target.
    /// Example: level 3, 100 of 120 exp, 50 gained. The first pass needs 20, so the target is a
    /// full bar, the level becomes 4 and 30 is left. The bar resets to 0, and the next pass fills
    /// toward 30 / needExp of level 4, ending with the label at 30/needExp. With zero gained, the
    /// loop is skipped and neither label is updated here.
    /// </summary>
    IEnumerator ShowExp(int experience, int level, int iexp, int energy)
    {
        int exp = 0;
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = mainPlayer.m_property.m_mainPro;
        int curExp = iexp;
        int curLvl = level;
        int tempLvl = curLvl;
        bool bLevelup = false;
        LevelData ld0 = Globals.Instance.LevelManager.GetLevelData(curLvl - 1);
        float sliderVal = (float)curExp / (float)ld0.needExp;
        while (experience > 0)
        {
            LevelData ld = Globals.Instance.LevelManager.GetLevelData(curLvl - 1);
            float targetVal = 0f;
            m_LevelLabel.text = (curLvl).ToString();
            m_ExpLabel.text = curExp + "/" + ld.needExp;
            if (ld.needExp - curExp <= experience)
            {
                exp = ld.needExp - curExp;
                targetVal = 1;
                curLvl++;
                bLevelup = true;
            }
            else
            {
                exp = experience;
                targetVal = (float)(curExp + exp) / (float)ld.needExp;
            }
            experience -= exp;
            while (true)
            {
                // The bar fills at one full bar per second of frame time.
                sliderVal += Time.deltaTime;
                if (sliderVal >= targetVal)
                {
                    // A full bar means a level-up, so the bar and current experience restart from
                    // 0 for the next level.
                    if (targetVal == 1)
                    {
                        m_Slider.sliderValue = 0f;
                        sliderVal = 0f;
                        exp = 0;
                        curExp = 0;
                    }
                    break;
                }
                m_Slider.sliderValue = sliderVal;
                m_ExpLabel.text = ((int)(sliderVal * ld.needExp)) + "/" + ld.needExp;
                yield return 0;
            }
            if (experience <= 0)
            {
                m_ExpLabel.text = (curExp + exp) + "/" + ld.needExp;
                m_LevelLabel.text = (curLvl).ToString();
                break;
            }
            yield return 0;
        }
        // Only one level-up window and sound, even if several levels were gained; it is given the
        // starting and final levels.
        if (bLevelup)
        {
            Globals.Instance.GUIListener.OnLevelupUIShow(tempLvl, curLvl, energy);
            Globals.Instance.SoundManager.PlayAudio("Levelup");
        }
        yield return 0;
    }

    /// <summary>
    /// Type 2 pulses the gold label, and any other type pulses silver. The label scales up to 30
    /// over 0.1 seconds, then back to 22.
    /// </summary>
    IEnumerator DoAddMoney(int type)
    {
        GameObject go = m_SilverLabel.gameObject;
        if (type == 2)
        {
            go = m_GoldLabel.gameObject;
        }
        iTween.ScaleTo(go, new Vector3(30, 30, 1), 0.1f);
        iTween.ScaleTo(go, new Vector3(30, 30, 1), 0.1f);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(go, new Vector3(22, 22, 1), 0.1f);
        iTween.ScaleTo(go, new Vector3(22, 22, 1), 0.1f);
    }

    /// <summary>
    /// Handles at most 15 rewards, one per slot, so m_Slots needs at least that many entries for
    /// the rewards given. Type 2 is gold and the silver type is silver. Any other id is looked up
    /// first as a card, then as an item. Each shown reward waits 0.2 seconds before the next.
    /// </summary>
    IEnumerator ShowRewardItem(RewardProto proto)
    {
        int rewardSilver = 0;
        int rewardGold = 0;
        string rewardItem = string.Empty;
        string rewardCard = string.Empty;

        int count = proto.items.Count;
        for (int i = 0; i < count && i < 15; ++i)
        {
            RewardItemProto info = proto.items[i];
            if (info.type == 2)
            {
                rewardGold += info.num;
                GameObject goldIcon = Globals.Instance.IconManager.GetHeadIcon("Item_gold", -1);
                if (goldIcon != null)
                {
                    goldIcon.transform.parent = m_Slots[i].transform;
                    goldIcon.transform.localPosition = new Vector3(0, 0, 0);
                    StartCoroutine(DoSpriteFadeIn(goldIcon, 1.0f));
                }
                
                m_GoldVal += info.num;
                UILabel goldVal = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
                if (goldVal != null)
                {
                    goldVal.font = m_Font;
                    goldVal.effectStyle = UILabel.Effect.Outline;
                    goldVal.text = info.num.ToString();
                    goldVal.MakePixelPerfect();
                    goldVal.transform.parent = m_Slots[i].transform;
                    goldVal.transform.localPosition = new Vector3(20, -28, -1);
                }
                StartCoroutine(DoAddMoney(2));
                yield return new WaitForSeconds(0.2f);
            }
            else if (info.type == (int)RewardType.silver)
            {
                rewardSilver += info.num;
                GameObject silverIcon = Globals.Instance.IconManager.GetHeadIcon("Item_silver", -1);
                if (silverIcon != null)
                {
                    silverIcon.transform.parent = m_Slots[i].transform;
                    silverIcon.transform.localPosition = new Vector3(0, 0, 0);
                    StartCoroutine(DoSpriteFadeIn(silverIcon, 1.0f));
                }
                m_SilverVal += info.num;
                StartCoroutine(DoAddMoney(3));
                
                UILabel silverVal = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
                if (silverVal != null)
                {
                    silverVal.font = m_Font;
                    silverVal.effectStyle = UILabel.Effect.Outline;
                    silverVal.text = info.num.ToString();
                    silverVal.MakePixelPerfect();
                    silverVal.transform.parent = m_Slots[i].transform;
                    silverVal.transform.localPosition = new Vector3(20, -28, -1);
                }
                yield return new WaitForSeconds(0.2f);
            }
            else 
            {
                CardData cd = Globals.Instance.CardManager.GetCardData(info.id);
                if (cd != null)
                {
                    // Card rewards are appended to rewardItem as "id:1:", e.g. "1001:1:1002:1:".
                    // Ids that are not cards go into rewardCard the same way, even when no item
                    // data is found.
                    rewardItem += info.id.ToString() + ":" + 1 + ":";
                    GameObject go = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
                    if (go != null)
                    {
                        go.transform.parent = m_Slots[i].transform;
                        go.transform.localPosition = new Vector3(0, 0, 0);
                        StartCoroutine(DoSpriteFadeIn(go, 1.0f));
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    rewardCard += info.id.ToString() + ":" + 1 + ":";
                    ItemData itemData = Globals.Instance.ItemManager.GetItemData(info.id);
                    if (itemData != null)
                    {
                        GameObject go = Globals.Instance.IconManager.GetItemIcon(itemData.m_ItemIcon);
                        if (go != null)
                        {
                            go.transform.parent = m_Slots[i].transform;
                            go.transform.localPosition = new Vector3(0, 0, 0);
                            StartCoroutine(DoSpriteFadeIn(go, 1.0f));
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            }
        }
        // The analytics payload is ordered as silver total, gold total, card-reward string, then
        // item-reward string.
        string[] battleData = new string[4];
        battleData[0] = rewardSilver.ToString();
        battleData[1] = rewardGold.ToString();
        battleData[2] = rewardItem;
        battleData[3] = rewardCard;
        Globals.Instance.DataAnalysisManager.CollectData_BattleData(battleData);
        // Set only after all rewards have been placed; this unlocks OnQuitBtnClick.
        m_bFinish = true;
        yield return 0;
    }

    /// <summary>
    /// Raises the sprite's alpha by speed per second of frame time and stops once it would reach 1;
    /// a speed of 1.0 takes about one second.
    /// </summary>
    IEnumerator DoSpriteFadeIn(GameObject go, float speed)
    {
        UISprite sp = go.GetComponent<UISprite>();
        float alpha = 0.0f;
        while (true)
        {
            alpha += Time.deltaTime * speed;
            if (sp)
            {
                if (alpha >= 1.0f)
                {
                    break;
                }
                sp.alpha = alpha;  
            }
            yield return 0;
        }
        yield return 0;
    }

    #region button click
    public void OnShareBtnClick()
    {
        // Marks that a share is pending, then posts the defeated-boss share message with the stage
        // details from ShareManager.
        string[] strValue = Globals.Instance.ShareManager.GetBossStageInfo();
        Globals.Instance.ShareManager.isNeedShare = true;
        Globals.Instance.ShareManager.ShareMsgwithImg(ShareManager.ShareStage.STAGE_DEFEAT_BOSS, strValue);
    }

    public void OnQuitBtnClick()
    {
        if (m_BattleBalanceShow != null && m_bFinish)
        {
            m_BattleBalanceShow(false);
        }
    }
    #endregion
}
