/*
 * Drives the card level-up screen. Init shows the chosen main card and its stats, and ShowMaterial
 * fills up to eight material slots while previewing gained experience, silver cost and the level
 * reached. Sending a level-up goes through NetSender. NotifyLevelExpChange then animates the
 * experience bar in the ShowExp coroutine, which ends by calling Init(m_InstID, null) to reload
 * from player data. While m_ShowExp is true, the button handlers only skip the animation through
 * OnClick. Update moves the shared m_Alpha value that every DoSpriteTwinkle coroutine copies, so
 * all blinking labels and "+" markers pulse together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardLevelupUI : CommonUI
{
    // 等级
    public UILabel LevelLabel;
    // 攻击力
    public UILabel AttackLabel;
    // 生命力
    public UILabel LifeLabel;
    // 升级消耗
    public UILabel CostSilverLabel;
    // 经验
    public UILabel ExpLabel;

    /// <summary>
    /// Caption labels; Init fills them from LangManager strings each time it runs.
    /// </summary>
    public UILabel StrLevelLabel;
    public UILabel StrAttackLabel;
    public UILabel StrLifeLabel;
    public UILabel StrCostSilverLabel;
    public UILabel StrExpLabel;

    // 升级提升
    public UILabel LevelupLabel;
    /// <summary>
    /// Green preview labels that ShowMaterial fills and that Init and NotifyLevelExpChange blank.
    /// </summary>
    public UILabel LevelAttackLabel;
    public UILabel LevelLifeLabel;

    // 主卡位置
    public GameObject MainCardSlot;

    // 可用卡选中框
    public GameObject SelectCardSprite;

    // 升级材料位置
    public GameObject[] CardFoodSlots;

    // 变身位置
    public GameObject[] TransformSlots;

    // 升级进度条
    public UISlider m_LevelSlider;

    // 升级进度条底图
    public UISprite m_LevelSliderBase;

    // MainPage解析文件
    public UIAtlas m_MainPageAtlas;

    // 当前的卡牌ID
    private int m_InstID = -1;

    // 当前选中的卡片实例ID
    private List<int> m_CardFoodList = new List<int>();

    // 需要提示
    private bool m_NeedTip = false;

    // 当前卡片等级
    private int m_CardCurLvl = -1;

    // 是否显示经验值
    private bool m_ShowExp = false;

    // 升级花费银币
    private int m_CostSilver = 0;

    // 呼吸标志
    private bool m_bFlag = true;

    // 透明度
    private float m_Alpha = 1.0f;

    // 是否闪烁
    private bool m_bTwinkle = false;

    void Start()
    {
        // Only the x axis follows the global width scale; y and z stay at 1.
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
    }

    /// <summary>
    /// m_Alpha ramps at one unit per second: down while m_bFlag is true, up while it is false,
    /// turning at 0 and 1. Starting at 1.0, it reaches about 0 after one second and climbs back
    /// over the next. It can overshoot the bound by one frame's delta before the flag flips.
    /// </summary>
    void Update()
    {
        if (m_bFlag == false)
        {
            m_Alpha += Time.deltaTime;
        }
        else
        {
            m_Alpha -= Time.deltaTime;
        }

        if (m_bFlag == false)
        {
            if (m_Alpha >= 1.0f)
            {
                m_bFlag = true;
            }
        }
        else
        {
            if (m_Alpha <= 0.0f)
            {
                m_bFlag = false;
            }
        }
    }

    // 清除主卡位置
    private void ClearMainCardSlot()
    {
        // 删除主卡卡片
        Transform mainCardTransform = MainCardSlot.transform.Find("MainCard");
        if (mainCardTransform)
        {
            // Removed at once rather than at frame end, so the old "MainCard" child is gone before
            // Init creates a new one with the same name in the same call.
            DestroyImmediate(mainCardTransform.gameObject);
        }

        // 清除消耗卡片
        for (int i = 0; i < 8; ++i)
        {
            // Walks a fixed eight slots, so CardFoodSlots needs at least eight entries. Each slot
            // gets its index, an empty instance ID (-1) and a handler routed to OnSlotClick.
            // ShowMaterial later writes the IDs of filled slots.
            CardLevelupSlotInfo _cardInfo = CardFoodSlots[i].GetComponent<CardLevelupSlotInfo>();
            if (_cardInfo != null)
            {
                _cardInfo.m_Slot = i;
                _cardInfo.m_InstID = -1;
                _cardInfo.m_OnSlotClick = delegate(int instID1, int slot)
                {
                    OnSlotClick(instID1, slot);
                };
            }
        }
    }
    /// <summary>
    /// Rebuilds the whole screen for card instID. cardList is the material selection to preview,
    /// and null means none. m_CardFoodList is cleared first and refilled only by ShowMaterial from
    /// cardList.
    /// </summary>
    public void Init(int instID, List<int> cardList)
    {
        m_CardFoodList.Clear();

        LevelupLabel.text = string.Empty;
        LevelAttackLabel.text = string.Empty;
        LevelLifeLabel.text = string.Empty;

        ExpLabel.text = string.Empty;
        CostSilverLabel.text = string.Empty;

        // Undoes the centred layout at x 110 that DoAttackAndLifeChange applies after a level-up,
        // returning both stat labels to right alignment at x 142.
        AttackLabel.pivot = UIWidget.Pivot.Right;
        LifeLabel.pivot = UIWidget.Pivot.Right;
        AttackLabel.transform.localPosition = new Vector3(142, 135, -1);
        LifeLabel.transform.localPosition = new Vector3(142, 97, -1);

        StrLevelLabel.text = Globals.Instance.LangManager.GetString(150);
        StrAttackLabel.text = Globals.Instance.LangManager.GetString(88);
        StrLifeLabel.text = Globals.Instance.LangManager.GetString(87);
        StrCostSilverLabel.text = Globals.Instance.LangManager.GetString(151);
        StrExpLabel.text = Globals.Instance.LangManager.GetString(152);

        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;

        // Only a null list resets the collected material list. Calls that pass a list, including
        // an empty one, keep what was collected.
        if (cardList == null)
        {
            // 清除数据收集
            Globals.Instance.DataAnalysisManager.ClearCardLevelupMaterialList();
        }

        m_InstID = instID;
        ClearMainCardSlot();

        CardInfo _cardInfo = _cardPro.GetCard(instID);
        if (_cardInfo != null)
        {
            Globals.Instance.DataAnalysisManager.CollectCardLevelupMain(_cardInfo.id);

            CardData _cd = Globals.Instance.CardManager.GetCardData(_cardInfo.id);
            if (_cd != null)
            {
                m_LevelSliderBase.gameObject.SetActiveRecursively(true);

                // 实例化卡片
                Globals.Instance.GUIListener.InstantiateRoleCard(_cd.m_CardIcon, _cd.m_StarLevel, _cd.m_CardTypeName, "MainCard", MainCardSlot.transform, new Vector3(-3, 6, -1), Vector3.one, true);
                // Stat = base + level × factor. For example, base attack 100, level 5 and factor
                // 10 give 150.
                AttackLabel.text = (_cd.m_BaseAttack + _cardInfo.level * _cd.m_AttackFactor).ToString();
                LifeLabel.text = (_cd.m_BaseLife + _cardInfo.level * _cd.m_LifeFactor).ToString();

                LevelLabel.text = _cardInfo.level + "/" + _cd.m_MaxLevel;

                m_CardCurLvl = _cardInfo.level;

                // 显示等级
                CardExpData _CardExpData = Globals.Instance.CardExpManager.GetCardExpData(_cardInfo.level);
                if (_CardExpData != null)
                {
                    // Floats avoid integer division. For example, 30 exp toward a 120-exp level
                    // gives a bar of 0.25.
                    m_LevelSlider.sliderValue = ((float)_cardInfo.exp) / ((float)_CardExpData.m_LevelupExp);
                }

                // Material slots are refreshed only when both the card instance and its data
                // resolve.
                ShowMaterial(instID, cardList, _cd, _cardInfo);
            }
        }
        else
        {
            // With no card for instID, the bar's base sprite is hidden.
            m_LevelSliderBase.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Only places an icon in slot 0 for the guide. m_CardFoodList, the slot's instance ID and the
    /// cost and exp labels are untouched. The "MatIcon" name lets ClearMaterial remove it later.
    /// </summary>
    public void ShowMaterialByNewGuide(int cardID)
    {
        CardData _cardData = Globals.Instance.CardManager.GetCardData(cardID);
        if (_cardData != null)
        {
            // 实例化头像
            GameObject _cardHead = Globals.Instance.IconManager.GetHeadIcon(_cardData.m_CardIcon, _cardData.m_StarLevel);
            if (_cardHead != null)
            {
                _cardHead.name = "MatIcon";
                _cardHead.transform.parent = CardFoodSlots[0].transform;
                _cardHead.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
    }

    // 升级材料卡片
    private void ShowMaterial(int instID, List<int> cardList, CardData cardData, CardInfo cardInfo)
    {
        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;

        // 清除位置
        ClearMaterial();
        // Recomputed per selection. It becomes true if any material has 4 or more stars, and
        // OnStartLevelupClick then shows a confirmation tip instead of sending.
        m_NeedTip = false;

        if (cardList != null && cardList.Count > 0)
        {
            CardExpManager _cardExpManager = Globals.Instance.CardExpManager;

            CardManager _cardManager = Globals.Instance.CardManager;

            // 经验
            int _totalExp = 0;

            // 花费银币
            int _costSilver = 0;

            int _listCount = cardList.Count;
            // i and j advance together, so at most the first eight list entries are used. Slots
            // are indexed by list position, so an entry whose card lookup fails leaves its slot
            // empty rather than shifting later cards up.
            for (int i = 0, j = 0; i < _listCount && j < 8; ++i, ++j)
            {
                CardInfo _cardInfo2 = _cardPro.GetCard(cardList[i]);
                if (_cardInfo2 != null)
                {
                    CardData _CardData2 = Globals.Instance.CardManager.GetCardData(_cardInfo2.id);
                    if (_CardData2 != null)
                    {
                        // 实例化头像
                        GameObject _cardHead = Globals.Instance.IconManager.GetHeadIcon(_CardData2.m_CardIcon, _CardData2.m_StarLevel);
                        if (_cardHead != null)
                        {
                            _cardHead.name = "MatIcon";
                            _cardHead.transform.parent = CardFoodSlots[i].transform;
                            _cardHead.transform.localPosition = new Vector3(0, 0, -1);
                        }

                        // 4星及以上弹对话框
                        if (_CardData2.m_StarLevel >= 4)
                        {
                            m_NeedTip = true;
                        }

                        // 计算吃卡银币
                        // 每张吃进去的卡片的银币价格是:((n+1)*n/2+每张卡片的转生值)*系数
                        // (n + 1) * n / 2所有从1至n的卡片的加总值
                        int _eatSilverIndex = (int)Globals.Instance.OtherDataManager.GetOtherData(9).m_Value;
                        // For example, with 3 stars, m_ZhuanVal 2 and a coefficient of 10 from
                        // other-data entry 9: ((1+3)·3/2 + 2)·10 = (6+2)·10 = 80 silver for that
                        // card.
                        _costSilver += ((1 + _CardData2.m_StarLevel) * _CardData2.m_StarLevel / 2 + _CardData2.m_ZhuanVal) * _eatSilverIndex;
                    }

                    CardExpData _CardExpData2 = _cardExpManager.GetCardExpData(_cardInfo2.level);
                    if (_CardExpData2 != null)
                    {
                        // 25%进行加成
                        _totalExp += (int)((_CardExpData2.m_TotalExp + _cardInfo2.exp) * 0.25f);
                    }

                    // Only cards that resolve are added. This list is what gets sent to the
                    // server.
                    m_CardFoodList.Add(cardList[i]);

                    // 收集数据
                    Globals.Instance.DataAnalysisManager.CollectCardLevelupMaterial(_cardInfo2.id, true);

                    CardLevelupSlotInfo _cardSlotInfo = CardFoodSlots[i].GetComponent<CardLevelupSlotInfo>();
                    if (_cardSlotInfo)
                    {
                        // Lets a later click on this slot identify and remove the card through
                        // OnSlotClick.
                        _cardSlotInfo.m_InstID = cardList[i];
                    }
                }
            }

            m_CostSilver = _costSilver;
            ExpLabel.text = _totalExp.ToString();
            CostSilverLabel.text = _costSilver.ToString();

            // 经验表
            int _level = _cardExpManager.GetLevelByExp(cardInfo.level, cardInfo.exp, _totalExp);
            if (_level > cardData.m_MaxLevel)
            {
                _level = cardData.m_MaxLevel;
            }

            // "[00ff00]" is an NGUI colour tag (green). For example, from level 5 to a predicted 8
            // the label reads "+3(8)", and attack gains 3 × m_AttackFactor.
            LevelupLabel.text = "[00ff00]+" + (_level - cardInfo.level) + "(" + _level + ")";
            LevelAttackLabel.text = "[00ff00]+" + ((_level - cardInfo.level) * cardData.m_AttackFactor).ToString();
            LevelLifeLabel.text = "[00ff00]+" + ((_level - cardInfo.level) * cardData.m_LifeFactor).ToString();

            // Each coroutine copies m_Alpha every frame until m_bTwinkle is set false.
            m_bTwinkle = true;
            StartCoroutine(DoSpriteTwinkle(LevelupLabel.gameObject, false));
            StartCoroutine(DoSpriteTwinkle(LevelAttackLabel.gameObject, false));
            StartCoroutine(DoSpriteTwinkle(LevelLifeLabel.gameObject, false));

            // 收集数据，升级花费银币
            Globals.Instance.DataAnalysisManager.CollectCardLevelupPrice_UpLevel(_costSilver, _level);

            // 显示加号
            if (cardList.Count < 8)
            {
                // Counts from cardList.Count, not from how many cards resolved. A slot left empty
                // by a failed lookup inside the list gets no "+" marker.
                for (int i = cardList.Count; i < 8; ++i)
                {
                    OnShowAddPlus(i);
                }
            }
        }
        else
        {
            // With no materials, all eight slots show the blinking "+".
            for (int i = 0; i < 8; ++i)
            {
                OnShowAddPlus(i);
            }
        }
        
    }

    IEnumerator DoSpriteTwinkle(GameObject go, bool bSprite)
    {
        UISprite _sprite = null;
        UILabel _label = null;

        // bSprite chooses which component receives the shared alpha. The other one stays null and
        // is never touched.
        if (bSprite == true)
        {
            _sprite = go.GetComponent<UISprite>();
        }
        else
        {
            _label = go.GetComponent<UILabel>();
        }

        while (m_bTwinkle)
        {
            if (bSprite == true)
            {
                _sprite.alpha = m_Alpha;
            }
            else
            {
                _label.alpha = m_Alpha;
            }

            // Waits one frame, so the alpha follows Update each frame.
            yield return 0;
        }
    }

    // 更改等级和经验
    public void NotifyLevelExpChange(int instID, int level, int exp)
    {
        // 升级后的等级是level，经验值是exp
        if (m_InstID != instID)
        {
            // Level and exp reports for any card other than the one on screen are ignored.
            return;
        }

        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;

        LevelupLabel.text = string.Empty;
        LevelAttackLabel.text = string.Empty;
        LevelLifeLabel.text = string.Empty;

        CardInfo _cardInfo = _cardPro.GetCard(instID);
        if (_cardInfo != null)
        {
            // 计算需要提升的经验值
            int _curLevel = _cardInfo.level;
            int _curExp = _cardInfo.exp;

            Utility.DebugLog("before origin Level:" + _curLevel + " exp:" + _curExp, this);

            // The experience between the card's stored level/exp and the reported level/exp.
            // ShowExp animates this amount, starting from the stored values.
            int _expBalance = Globals.Instance.CardExpManager.GetExpBalance(_curLevel, _curExp, level, exp);

            Utility.DebugLog("expBalance:" + _expBalance, this);

            CardData _cardData = Globals.Instance.CardManager.GetCardData(_cardInfo.id);

            // 模拟经验值增加
            m_ShowExp = true;
            // Set before starting the coroutine. It keeps ShowExp's loops running and makes button
            // handlers skip the animation instead of acting.
            StartCoroutine(ShowExp(_cardInfo.id, _curLevel, _curExp, _expBalance, _cardData.m_MaxLevel));
        }

        // 清除材料车
        ClearMaterial();
    }

    // 清除材料卡位置
    private void ClearMaterial()
    {
        // Covers every entry in CardFoodSlots, not a fixed eight. It removes only "MatIcon"
        // children: "+" markers and slot instance IDs are left alone. Destroy takes effect at
        // frame end.
        for (int i = CardFoodSlots.Length, j = 0; j < i; ++j)
        {
            Transform _matTransform = CardFoodSlots[j].transform.Find("MatIcon");
            if (_matTransform)
            {
                Destroy(_matTransform.gameObject);
            }
        }
    }

    IEnumerator ShowExp(int cardID, int originLvl, int originExp, int experience, int maxLvl)
    {
        // 经验值
        int _exp = 0;

        int _curExp = originExp;
        int _curLvl = originLvl;

        // The effect is spawned only when some experience is gained. It is found again by its
        // "LevelupEffect" name to be removed.
        if(experience > 0)
        {
            //播放升级特效
            GameObject _gdLevelupEffect = Instantiate(Resources.Load("Common/UI_KP_up")) as GameObject;
            if (_gdLevelupEffect != null)
            {
                _gdLevelupEffect.name = "LevelupEffect";
                _gdLevelupEffect.transform.parent = MainCardSlot.transform;
                _gdLevelupEffect.transform.localPosition = new Vector3(0, 0, -1);
            }
        }



        while (experience > 0 && m_ShowExp)
        {
            // A level with no exp data ends the animation early.
            CardExpData _levedata = Globals.Instance.CardExpManager.GetCardExpData(_curLvl);
            if (_levedata == null)
            {
                break;
            }

            float _sliderVal = (float)_curExp / _levedata.m_LevelupExp;
            float _targetVal = 0;

            LevelLabel.text = _curLvl + "/" + maxLvl;
            m_CardCurLvl = _curLvl;

            // Splits the gain one level at a time. For example, with LevelupExp 100, current 70
            // and 50 to add, 30 fills the bar (target 1) and the level rises. The next pass starts
            // from 0 with 20 left, giving a target of 0.2.
            if (_levedata.m_LevelupExp - _curExp < experience)
            {
                _exp = _levedata.m_LevelupExp - _curExp;
                _targetVal = 1;

                // 升一级
                _curLvl++;
            }
            else
            {
                _exp = experience;
                _targetVal = (float)(_curExp + _exp) / _levedata.m_LevelupExp;
            }

            _curExp += _exp;
            experience -= _exp;

            while (m_ShowExp)
            {
                // The bar fills at 2 units per second, so a full level takes about half a second.
                _sliderVal += Time.deltaTime * 2;
                if (_sliderVal >= _targetVal)
                {
                    // On a full bar, the bar and exp restart from zero and the new level's stats
                    // pop in DoAttackAndLifeChange.
                    if (_targetVal == 1)
                    {
                        m_LevelSlider.sliderValue = 0;
                        _curExp = 0;

                        StartCoroutine(DoAttackAndLifeChange(cardID, _curLvl));
                    }

                    break;
                }

                m_LevelSlider.sliderValue = _sliderVal;

                yield return 0;
            }

            yield return 0;
        }

        // Reached when the gain is used up, exp data runs out, or OnClick cleared m_ShowExp.
        // Clearing m_bTwinkle ends the blinking coroutines before Init rebuilds the screen with no
        // materials.
        m_ShowExp = false;
        m_bTwinkle = false;

        // 删除升级特效
        Transform _effect = MainCardSlot.transform.Find("LevelupEffect");
        if (_effect)
        {
            Destroy(_effect.gameObject);
        }

        // 初始化卡片UI
        Init(m_InstID, null);

        yield return 0;
    }

    IEnumerator DoAttackAndLifeChange(int cardid, int level)
    {
        CardData _cd = Globals.Instance.CardManager.GetCardData(cardid);
        if (_cd == null)
        {
            yield break;
        }
        // Shows the stats for the level just reached. The labels are centred at x 110 and grow to
        // 40 over 0.1 s, then settle to 30 over 0.3 s. The next Init restores right alignment.
        AttackLabel.text = (_cd.m_BaseAttack + level * _cd.m_AttackFactor).ToString();
        LifeLabel.text = (_cd.m_BaseLife + level * _cd.m_LifeFactor).ToString();

        AttackLabel.pivot = UIWidget.Pivot.Center;
        LifeLabel.pivot = UIWidget.Pivot.Center;
        AttackLabel.transform.localPosition = new Vector3(110, 135, -1);
        LifeLabel.transform.localPosition = new Vector3(110, 97, -1);

        iTween.ScaleTo(AttackLabel.gameObject, new Vector3(40, 40, 1), 0.1f);
        iTween.ScaleTo(LifeLabel.gameObject, new Vector3(40, 40, 1), 0.1f);

        yield return new WaitForSeconds(0.1f);

        iTween.ScaleTo(AttackLabel.gameObject, new Vector3(30, 30, 1), 0.3f);
        iTween.ScaleTo(LifeLabel.gameObject, new Vector3(30, 30, 1), 0.3f);

    }

    // 自动选择
    private void OnAutoSelectCard()
    {
        // 如果当前处于隐藏，先点击
        if (m_ShowExp)
        {
            // During the exp animation, the button only skips it.
            OnClick();
            return;
        }

        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain _mainPro = _player.m_property.m_mainPro;
        PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;
        PlayerPropertyBeachHead _beachHeadPro = _player.m_property.m_BeachHeadPro;

        m_NeedTip = false;
        List<CardInfo> _cardList = new List<CardInfo>();
        foreach (KeyValuePair<int, CardInfo> _cardInfoPair in _cardPro.m_CardList)
        {
            // Cards the main property reports through HasCard, the card being upgraded, and cards
            // reported by HasCardInBuild are never offered as material.
            if (_mainPro.HasCard(_cardInfoPair.Key) || _cardInfoPair.Key == m_InstID || _beachHeadPro.HasCardInBuild(_cardInfoPair.Key))
            {
                continue;
            }

            string _key = _cardInfoPair.Value.id.ToString();
            CardData _cardData = Globals.Instance.CardManager.GetCardData(int.Parse(_key));
            // Cards with id below 100000 and more than 4 stars are excluded from automatic
            // selection.
            if (_cardInfoPair.Value.id < 100000 && _cardData.m_StarLevel > 4)
            {
                continue;
            }

            _cardList.Add(_cardInfoPair.Value);
        }


        if (_cardList.Count > 0)
        {
            // After sorting with CompareCardByScariface, the first eight cards are taken.
            _cardList.Sort((new CompareCardByScariface()));

            List<int> _auto_cardList = new List<int>();

            int _listCount = _cardList.Count;
            for (int i = 0, j = 0; i < _listCount && j < 8; ++i, ++j)
            {
                _auto_cardList.Add(_cardList[i].instId);
                // Removes the "+" marker from each slot about to be filled, so it does not sit
                // over the icon.
                ClearPlus(i);
            }

            // If no card qualifies, nothing is rebuilt and the current selection stays.
            Init(m_InstID, _auto_cardList);
        }
    }

    public void OnSelectMainCardBtnClick()
    {
        // While animating, the button only skips the animation instead of opening card selection.
        if (m_ShowExp)
        {
            OnClick();
            return;
        }
        Globals.Instance.GUIListener.OnSelectCardLevelupUIShow(-1, m_InstID, SelectCardLevelupUI.SelectCardFromType.CardLevelup, false);
    }

    // 选择被升级卡
    public void OnSlotClick(int instID, int slot)
    {
        if (m_ShowExp)
        {
            OnClick();
            return;
        }
        
        // A filled slot drops that card: Remove takes its first occurrence, and the screen is
        // rebuilt without it. An empty slot opens sacrifice selection, but only once a main card
        // is set (m_InstID not -1).
        if (instID != -1)
        {
            // 点击卡片,去除指定卡片
            m_CardFoodList.Remove(instID);

            Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
            PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;
            int _cardID = _cardPro.GetCard(instID).id;

            // 收集数据
            Globals.Instance.DataAnalysisManager.CollectCardLevelupMaterial(_cardID, false);

            // 界面重绘
            List<int> _cardList = new List<int>();
            // A copy is needed because Init clears m_CardFoodList before ShowMaterial reads the
            // list it was given. Passing the field itself would show no materials.
            _cardList.AddRange(m_CardFoodList);

            m_bTwinkle = false;
            Init(m_InstID, _cardList);
        }
        else if (m_InstID != -1)
        {
            // 点击空位进入选择卡
            Globals.Instance.GUIListener.OnSelectSacrificeUIShow(m_InstID, m_CardFoodList);
        }
    }

    // 自动选择
    public void OnAutoSelectCardClick()
    {
        // The max-level check runs first and shows its own tip when it blocks.
        if (IsNeedLevelUpChk() == false)
        {
            return;
        }

        if (m_InstID != -1)
        {
            OnAutoSelectCard();
        }
        else
        {
            // No main card is chosen yet.
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectLevelupCard, null);
        }
    }

    public void OnReturnBtnClick()
    {
        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
    }

    // 开始升级
    public void OnStartLevelupClick()
    {
        if (IsNeedLevelUpChk() == false)
        {
            return;
        }

        // While the exp animation runs, starting is refused with the same warning as having no
        // materials.
        if (m_ShowExp || m_CardFoodList.Count <= 0)
        {
            // 请选择升级材料
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectConsumeCards, null);
            return;
        }

        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain _mainPro = _player.m_property.m_mainPro;
        // 检查银币是否充足
        if (_mainPro.CheckSilver(m_CostSilver, true) == false)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.SilverNotEnough, null);
            return;
        }

        // With a material of 4 or more stars, only the tip is shown and no command is sent here.
        if (m_NeedTip)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardLevelup, null);
        }
        else
        {
            // Sends the main card's instance ID with the selected material IDs. The resulting
            // level/exp update goes through NotifyLevelExpChange.
            NetSender.Instance.SendCardStrengthCmd(m_InstID, m_CardFoodList);

            // 收集数据
            Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.LevelupCard, null);
        }
    }

    // 从tipsUI中开始升级
    public void OnStartLevelupFromTipUI()
    {
        // Sends the same command as OnStartLevelupClick without its silver, material or star
        // checks.
        NetSender.Instance.SendCardStrengthCmd(m_InstID, m_CardFoodList);

        // 收集数据
        Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.LevelupCard, null);
    }

    public void OnClick()
    {
        // Skips the running exp animation. Clearing m_ShowExp ends ShowExp's loops, and ShowExp
        // then runs its own cleanup and calls Init once more after this one.
        if (m_ShowExp)
        {
            m_ShowExp = false;
            m_bTwinkle = false;

            Transform _effect = MainCardSlot.transform.Find("LevelupEffect");
            if (_effect)
            {
                Destroy(_effect.gameObject);
            }

            Init(m_InstID, null);
        }
    }

    public override void OnClose()
    {
        // Tells the close listener, if any, with true.
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    // 检查是否需要升级
    private bool IsNeedLevelUpChk()
    {
        bool bRet = true;
        // -1 means no card has loaded yet, so the check passes.
        if (m_CardCurLvl == -1)
        {
            return true;
        }

        Actor _player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard _cardPro = _player.m_property.m_CardPro;

        CardInfo _cardInfo = _cardPro.GetCard(m_InstID);
        CardData _cd = Globals.Instance.CardManager.GetCardData(_cardInfo.id);
        // At the card's maximum level it blocks. With no m_ZhuanTargetID (-1) it only shows a tip.
        // Otherwise it shows a tip whose confirm button opens the card Zhuan screen for this card.
        if ( m_CardCurLvl == _cd.m_MaxLevel)
        {
            if (_cd.m_ZhuanTargetID == -1)
            {
                // 已经到达最大等级，且不能转生
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardMaxTransform, null);
                bRet = false;
            }
            else
            {
                // 可以去转生
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardMaxLevelToTransform, null);
                Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () =>
                {
                    Globals.Instance.GUIListener.OnCardZhuanUIShow(m_InstID);
                };
                bRet = false;
            }
        }

        return bRet;
    }

    // 显示有指定值的时候，开始显示动态效果
    private void OnShowAddPlus(int index)
    {
        // Turns on twinkling even when the marker already exists.
        m_bTwinkle = true;

        // Skips slots that already have a "+", so repeated Init calls do not stack markers or
        // coroutines.
        Transform _type = CardFoodSlots[index].transform.FindChild("+");
        if (_type != null)
        {
            // 已经显示则跳过
            return;
        }

        // Uses the sprite at index 10 of the atlas's sprite list. It is named "+" so FindChild and
        // ClearPlus can locate it.
        UISprite _sprite = NGUITools.AddSprite(CardFoodSlots[index], m_MainPageAtlas, m_MainPageAtlas.spriteList[10].name);
        if(_sprite)
        {
            _sprite.name = "+";
            _sprite.MakePixelPerfect();
            _sprite.transform.localPosition = new Vector3(30, -30, -1);
        }

        // Each new marker gets its own twinkle coroutine that follows m_Alpha.
        StartCoroutine(DoSpriteTwinkle(_sprite.gameObject, true));
    }

    // 清除指定下标的闪烁
    private void ClearPlus(int index)
    {
        // Destroy takes effect at frame end. Only the "+" marker is removed, not the slot's
        // material icon.
        Transform _plus = CardFoodSlots[index].transform.FindChild("+");
        if (_plus != null)
        {
            // 已经显示则删除
            Destroy(_plus.gameObject);
        }
    }

    void OnDestroy()
    {
        // Frees assets no longer referenced once the screen is destroyed, such as loaded effects
        // and icons.
        Resources.UnloadUnusedAssets();
    }
}
