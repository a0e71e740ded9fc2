/*
 * Shows one owned card next to the card named by its data's m_ZhuanTargetID, which appears on the
 * right with stats computed at the current card's level. It also lists the required cards and
 * items with owned and needed counts, and collects material instance ids to send. Init fills the
 * panel, ShowMaterial sets bEnough and m_CardMatList, and OnStartZhuanBtnClick checks those plus
 * level, placement and leadership before calling SendCardTransformCmd. Start registers the panel
 * as an observer on the main player, so each Refresh call runs DoTransformEffect. That coroutine
 * clears materials and the left card, then whitens the right card. initTime and isTransformPlaying
 * gate the card-slot and item buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardZhuanUI : CommonUI, IObserver
{
    public UIButton m_ReturnBtn;
    public UILabel LevelLabel;
    public UILabel AttackLabel;
    public UILabel LifeLabel;
    public UILabel SkillLabel;
    public UILabel StrLevelLabel;
    public UILabel StrAttackLabel;
    public UILabel StrLifeLabel;
    public UILabel StrSkillLabel;
    /// <summary>
    /// Star parents for the left card; ShowCardStar indexes them from 0 up to the star level, so
    /// the array needs as many entries as the highest star level shown.
    /// </summary>
    public GameObject[] StarSlots;
    public GameObject CardSlot;
    /// <summary>
    /// Blinks without end through DoSpriteTwinkle when Init finds no card for its id.
    /// </summary>
    public GameObject SelectCardSprite;
    /// <summary>
    /// The labels and star slots ending in 1 are the right-hand target-card side, mirroring the
    /// left group above.
    /// </summary>
    public UILabel LevelLabel1;
    public UILabel AttackLabel1;
    public UILabel LifeLabel1;
    public UILabel SkillLabel1;
    public UILabel StrLevelLabel1;
    public UILabel StrAttackLabel1;
    public UILabel StrLifeLabel1;
    public UILabel StrSkillLabel1;
    public GameObject[] StarSlots1;

    /// <summary>
    /// Init marks entry 0 pressed and entry 1 released, so the list needs at least two entries.
    /// </summary>
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
    public GameObject CardSlot1;
    /// <summary>
    /// Index 0 holds the badge of the current card, index 1 that of the target card, and index 2
    /// onward one badge per card material (num + 2). DoDestroyMatEffect and DoTransformLevelTwinkle
    /// both walk seven entries.
    /// </summary>
    public GameObject[] TransformSlots;//转职方位
    public UIAtlas m_Atlas;

    /// <summary>
    /// Filled in order by ShowMaterial, cards first and then items. Each slot is expected to have a
    /// "num" child with a UILabel. DoTransformEffect walks the first five.
    /// </summary>
    public GameObject[] MatSlots;
    /// <summary>
    /// Badge sprites for the TransformSlots come from this atlas; CardLevelupAtlas supplies the
    /// sprite shown after success.
    /// </summary>
    public UIAtlas m_MainPageAtlas;
    public UIAtlas CardLevelupAtlas;

    /// <summary>
    /// -1 until Init runs. Init stores the id it receives even when no card matches it. The value
    /// is sent with the transform command and passed to the selection UI.
    /// </summary>
    private int m_InstID = -1;
    /// <summary>
    /// Holds one instance id, taken from GetCardNum's out value, for each card material with enough
    /// copies. OnStartZhuanBtnClick checks these ids and sends the list.
    /// </summary>
    private List<int> m_CardMatList = new List<int>();
    private List<string> m_CardBundleNames = new List<string>();
    /// <summary>
    /// Starts true; ShowMaterial sets it false when any shown material count is short, and
    /// OnStartZhuanBtnClick then refuses to send.
    /// </summary>
    private bool bEnough = true;

    /// <summary>
    /// True from the start of DoTransformEffect until two seconds after the success sprite starts;
    /// while set, OnMainCardSlotClick does nothing.
    /// </summary>
    private bool isTransformPlaying = false;
    /// <summary>
    /// The player's CurTimeMillisecond at the end of Init. Taps on the main card within 2000 ms and
    /// on the item button within 1000 ms of it are ignored.
    /// </summary>
    private double initTime = 0;

    /// <summary>
    /// Registration here is paired with Unregister in OnDestroy. The x scale follows
    /// Globals.WidthScale while y and z stay 1.
    /// </summary>
    void Start()
    {
        Actor mainRole = Globals.Instance.PlayerManager.GetMainPlayer();
        mainRole.Register(this);

        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
        isTransformPlaying = false;
    }

    void Update()
    {

    }

    /// <summary>
    /// Reports this observer as the OT_CardTransform kind. This method hides object.GetType, so
    /// calls through an object-typed reference still return the runtime Type.
    /// </summary>
    public ObserverType GetType()
    {
        return ObserverType.OT_CardTransform;
    }

    /// <summary>
    /// Ignores both arguments; each call starts another DoTransformEffect.
    /// </summary>
    public void Refresh(IObservable obs, int id)
    {
        TransformSucced();
    }

    void TransformSucced()
    {
        StartCoroutine(DoTransformEffect());
    }

    /// <summary>
    /// If LoadBundle gives null, the coroutine polls CheckBundleExist once per frame until the
    /// bundle exists, then yields one more frame.
    /// </summary>
    IEnumerator DoLoadTransformEffect(string bundleName)
    {
        BundleManager bMgr = Globals.Instance.BundleManager;
        UnityEngine.Object bundleObj = bMgr.LoadBundle(bundleName);
        if (bundleObj == null)
        {
            //等待bundle下载完成
            while (!bMgr.CheckBundleExist(bundleName))
            {
                yield return 0;
            }
        }
        yield return 0;
    }

    /// <summary>
    /// Runs in sequence: material effects, then the card effect half a second later, then a wait
    /// while the card animation plays, then the right card is whitened with a flash, then a
    /// two-second hold before the flag clears.
    /// </summary>
    IEnumerator DoTransformEffect()
    {
        isTransformPlaying = true;
        BundleManager bMgr = Globals.Instance.BundleManager;
        Object transformEffect = Resources.Load("UIEffect/TransformEffect1");
		Object transformMatEffect = Resources.Load("UIEffect/TransformEffect2");

        GameObject effect = null;
        GameObject effect1 = null;

        // For each of the first five material slots, an existing icon is destroyed after 0.4 s. An
        // effect is spawned at z -1 in the same slot, and the count label is emptied.
        for (int i = 0; i < 5; i++)
        {
            Transform tmp = MatSlots[i].transform.Find("MatIcon");
            if (tmp)
            {
                Destroy(tmp.gameObject, 0.4f);
				effect = (GameObject)Instantiate(transformMatEffect);
				if (effect != null)
				{
                    effect.name = "Effect";
					// Naming it "Effect" lets DoDestroyMatEffect find and remove it by name.
					effect.transform.parent = MatSlots[i].transform;
					effect.transform.localPosition = new Vector3(0, 0, -1);
				}
            }

            tmp = MatSlots[i].transform.Find("num");
            if (tmp)
            {
                UILabel numLabel = tmp.GetComponent<UILabel>();
                if (numLabel)
                {
                    numLabel.text = string.Empty;
                }
            }
        }

        // Passes the same parent transform that ShowCardIcon gave to InstantiateCardFresh.
        Globals.Instance.GUIListener.ClearCardFresh(CardSlot.transform);
        // Runs in parallel; its 1.5 s wait ends about one second after the card effect below
        // starts.
        StartCoroutine(DoDestroyMatEffect());
        yield return new WaitForSeconds(0.5f);

        {
            Transform tmp = CardSlot.transform.Find("CardIcon");
            if (tmp)
            {
                // The icon sits at z -2 and the effect at z -3, so the effect covers the icon
                // until the icon is removed 0.8 s later.
                Destroy(tmp.gameObject, 0.8f);
                effect1 = (GameObject)Instantiate(transformEffect);
                if (effect1 != null)
                {
                    effect1.name = "Effect";
                    effect1.transform.parent = CardSlot.transform;
                    effect1.transform.localPosition = new Vector3(0, 0, -3);
                }
            }
        }

        // Only the left-side stat labels are cleared; the right side keeps the target's values.
        LevelLabel.text = string.Empty;
        AttackLabel.text = string.Empty;
        LifeLabel.text = string.Empty;
        SkillLabel.text = string.Empty;

        //等待动画结束
        UISpriteAnimation anim = effect1.GetComponent<UISpriteAnimation>();
        if (anim != null)
        {
            while (anim.isPlaying == true)
                yield return 0;
        }

        {
            // The card effect is found by its "Effect" name and removed only after its animation
            // has finished.
            Transform tmp = CardSlot.transform.Find("Effect");
            if (tmp)
            {
                Destroy(tmp.gameObject);
            }
        }

        // ShowCardIcon tinted the target card 0.5 grey, and setting white restores full color. A
        // child "panel" with its own UIPanel at (0, -6, -3) then receives atlas sprite 26, which
        // fades in and out.
        UISprite sp = CardSlot1.GetComponentInChildren<UISprite>();
        if (sp)
        {
            sp.color = new Color(1, 1, 1);
            GameObject go = new GameObject("panel");
            go.transform.parent = CardSlot1.transform;
            go.transform.localPosition = new Vector3(0, (float)-6, -3);

            go.AddComponent<UIPanel>();
            sp = NGUITools.AddSprite(go, CardLevelupAtlas, CardLevelupAtlas.spriteList[26].name);

            if (sp != null)
            {
                sp.MakePixelPerfect();
                sp.transform.localPosition = new Vector3(0, 0, 0);

                StartCoroutine(DoSpriteFadeInAndOut(sp));
            }
        }

        transformEffect = null;
        transformMatEffect = null;
        yield return 0;
        // isTransformPlaying stays set for two more seconds, so the card slot stays locked during
        // the flash.
        yield return new WaitForSeconds(2.0f);
        isTransformPlaying = false;
    }

    /// <summary>
    /// After 1.5 s, removes the "Effect" children of the first five material slots and any "add"
    /// and "number" badges in all seven transform slots. A badge named "max" does not match these
    /// names and is left.
    /// </summary>
    IEnumerator DoDestroyMatEffect()
    {
        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < 7; i++)
        {
            Transform tmp = null;
            if (i < 5)
            {
                tmp = MatSlots[i].transform.Find("Effect");
                if (tmp)
                {
                    Destroy(tmp.gameObject);
                }
            }

            tmp = TransformSlots[i].transform.Find("add");
            if (tmp)
            {
                Destroy(tmp.gameObject);
            }

            tmp = TransformSlots[i].transform.Find("number");
            if (tmp)
            {
                Destroy(tmp.gameObject);
            }
        }
    }

    /// <summary>
    /// Alpha rises 6 per second until it reaches at least 1, then falls 5 per second until it
    /// reaches 0 or below, and the sprite's object is then destroyed. A full pass takes about 1/6 +
    /// 1/5 ≈ 0.37 s.
    /// </summary>
    IEnumerator DoSpriteFadeInAndOut(UISprite sp)
    {
        bool bFlag = false;
        float alpha = 0;
        while (true)
        {
            if (bFlag)
            {
                alpha -= Time.deltaTime * 5;
            }
            else
            {
                alpha += Time.deltaTime * 6;
            }

            sp.alpha = alpha;

            if (bFlag == false)
            {
                if (alpha >= 1f)
                {
                    bFlag = true;
                }
            }
            else
            {
                if (alpha <= 0)
                {
                    break;
                }
            }

            yield return 0;
        }

        Destroy(sp.gameObject);
    }

    /// <summary>
    /// Alpha moves between 0 and 1 at one unit per second, so one cycle takes about two seconds.
    /// The loop has no exit and ends only when Unity stops the coroutine, for example when this
    /// object is destroyed.
    /// </summary>
    IEnumerator DoSpriteTwinkle(GameObject go)
    {
        UISprite sp = go.GetComponent<UISprite>();
        bool bFlag = true;
        float alpha = 1.0f;
        while (true)
        {
            if (bFlag)
            {
                alpha -= Time.deltaTime;
            }
            else
            {
                alpha += Time.deltaTime;
            }

            sp.alpha = alpha;

            if (bFlag == false)
            {
                if (alpha >= 1.0f)
                {
                    bFlag = true;
                }
            }
            else
            {
                if (alpha <= 0.0f)
                {
                    bFlag = false;
                }
            }

            yield return 0;
        }
    }

    public void Init(int instID)
    {
        // Frees assets that are no longer referenced before new icons and sprites are created.
        Resources.UnloadUnusedAssets();

        m_BtnGroup[0].isPressed = true;
        m_BtnGroup[1].isPressed = false;
        // The return button stays hidden unless a card is found for the id.
        m_ReturnBtn.gameObject.SetActiveRecursively(false);

        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
        m_InstID = instID;
        CardInfo cardInfo = cardPro.GetCard(instID);
        if (cardInfo != null)
        {
            m_ReturnBtn.gameObject.SetActiveRecursively(true);

            Globals.Instance.DataAnalysisManager.CollectCardTransfromMain(cardInfo.id);
            CardData cardData = Globals.Instance.CardManager.GetCardData(cardInfo.id);
            if (cardData != null)
            {
                // Below max the current level is red and the rest white. For example, level 20 of
                // 30 gives "[ff0000]20[ffffff]/30", while level 30 gives plain "30/30".
                if (cardInfo.level < cardData.m_MaxLevel)
                {
                    LevelLabel.text = "[ff0000]" + cardInfo.level + "[ffffff]/" + cardData.m_MaxLevel;
                }
                else
                {
                    LevelLabel.text =cardInfo.level + "/" + cardData.m_MaxLevel;
                }

                // Stat = base + factor × level. For example, base 100, factor 5 and level 20 give
                // 200.
                AttackLabel.text = (cardData.m_BaseAttack + (cardData.m_AttackFactor * cardInfo.level)) + "";
                LifeLabel.text = (cardData.m_BaseLife + (cardData.m_LifeFactor * cardInfo.level)) + "";

                // Kept to compare with the target card's skill name below.
                string name = cardData.m_ZhanName;
                SkillLabel.text = cardData.m_ZhanName;

                // The left card gets its stars, a normal-color icon, the material list and the
                // badge in TransformSlots[0].
                ShowCardStar(cardData.m_StarLevel, true);
                ShowCardIcon(cardData.m_CardIcon, cardData.m_StarLevel, CardSlot, false, cardData.m_CardTypeName);
                ShowMaterial(cardInfo.id, cardData.m_NeedCards, cardData.m_NeedItems);
                ShowTransformLevel(0, cardData.m_ZhuanVal);

                // cardData now refers to the target card, but cardInfo.level is still the current
                // card's level, so the right side previews the target at that same level.
                cardData = Globals.Instance.CardManager.GetCardData(cardData.m_ZhuanTargetID);
                if (cardData != null)
                {
                    LevelLabel1.text = cardInfo.level + "/[00ff00]" + cardData.m_MaxLevel;
                    AttackLabel1.text = "[00ff00]" + (cardData.m_BaseAttack + (cardData.m_AttackFactor * cardInfo.level));
                    LifeLabel1.text = "[00ff00]" + (cardData.m_BaseLife + (cardData.m_LifeFactor * cardInfo.level));
                    // The skill name is green only when it differs from the current card's.
                    if (!(cardData.m_ZhanName.Equals(name)))
                    {
                        SkillLabel1.text = "[00ff00]" + cardData.m_ZhanName;
                    }
                    else
                    {
                        SkillLabel1.text = cardData.m_ZhanName;
                    }

                    ShowCardStar(cardData.m_StarLevel, false);
                    // The target icon is drawn grey until DoTransformEffect whitens it.
                    ShowCardIcon(cardData.m_CardIcon, cardData.m_StarLevel, CardSlot1, true, cardData.m_CardTypeName);
                    ShowTransformLevel(1, cardData.m_ZhuanVal);
                }
            }

            // Badges begin pulsing two seconds after Init; each Init with a found card starts
            // another pulse coroutine.
            StartCoroutine(DoTransformLevelTwinkle());
        }
        else
        {
            StartCoroutine(DoSpriteTwinkle(SelectCardSprite));
        }

        // initTime is set on both branches, so the click guards count from every Init call.
        initTime = mainPro.CurTimeMillisecond;
    }

    /// <summary>
    /// Fills only the right-hand target side, for the card in the sandbox slot indexed by leader.
    /// The icon is not greyed, and no materials, badges or initTime are set.
    /// </summary>
    public void InitDataByNewGuide()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
        int leader = mainPro.m_SandboxInfo.leader;
        CardInfo cardInfo = cardPro.GetCard((int)mainPro.m_SandboxInfo.slots[leader]);
        if (cardInfo != null)
        {
            CardData cardData = Globals.Instance.CardManager.GetCardData(cardInfo.id);
            if (cardData != null)
            {
                string name = cardData.m_ZhanName;

                cardData = Globals.Instance.CardManager.GetCardData(cardData.m_ZhuanTargetID);
                if (cardData != null)
                {
                    LevelLabel1.text = cardInfo.level + "/[00ff00]" + cardData.m_MaxLevel;
                    AttackLabel1.text = "[00ff00]" + (cardData.m_BaseAttack + (cardData.m_AttackFactor * cardInfo.level));
                    LifeLabel1.text = "[00ff00]" + (cardData.m_BaseLife + (cardData.m_LifeFactor * cardInfo.level));
                    if (!(cardData.m_ZhanName.Equals(name)))
                    {
                        SkillLabel1.text = "[00ff00]" + cardData.m_ZhanName;
                    }
                    else
                    {
                        SkillLabel1.text = cardData.m_ZhanName;
                    }

                    ShowCardStar(cardData.m_StarLevel, false);
                    ShowCardIcon(cardData.m_CardIcon, cardData.m_StarLevel, CardSlot1, false, cardData.m_CardTypeName);
                }
            }            
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the children stay in place while
    /// this loop indexes them. The 0.1 s wait in DoShowTransformLevel places new badges after those
    /// destroys have run.
    /// </summary>
    void ClearTransformSlot(int slot)
    {
        int childNum = TransformSlots[slot].transform.GetChildCount();
        for (int i = 0; i < childNum; i++)
        {
            Transform trans = TransformSlots[slot].transform.GetChild(i);
            Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// zhuanVal 0 adds nothing. Values 1 to 5 select atlas indexes 7, 12, 11, 9 and 8, and any
    /// other value leaves index 0. For 5 a single centered "max" sprite is added. Otherwise an
    /// "add" sprite (index 10) is centered and a "number" sprite is placed 20 units to its right.
    /// </summary>
    IEnumerator DoShowTransformLevel(int slot, int zhuanVal)
    {
        yield return new WaitForSeconds(0.1f);

        if (zhuanVal == 0)
            yield break;

        int index = 0;
        switch (zhuanVal)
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

        if (zhuanVal == 5)
        {
            UISprite sp = NGUITools.AddSprite(TransformSlots[slot], m_MainPageAtlas, m_MainPageAtlas.spriteList[index].name);
            if (sp)
            {
                sp.name = "max";
                sp.MakePixelPerfect();
                sp.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            UISprite sp1 = NGUITools.AddSprite(TransformSlots[slot], m_MainPageAtlas, m_MainPageAtlas.spriteList[10].name);
            if (sp1)
            {
                sp1.name = "add";
                sp1.MakePixelPerfect();
                sp1.transform.localPosition = new Vector3(0, 0, 0);
            }

            UISprite sp2 = NGUITools.AddSprite(TransformSlots[slot], m_MainPageAtlas, m_MainPageAtlas.spriteList[index].name);
            if (sp2)
            {
                sp2.name = "number";
                sp2.MakePixelPerfect();
                sp2.transform.localPosition = new Vector3(20, 0, 0);
            }
        }
    }

    void ShowTransformLevel(int slot, int zhuanVal)
    {
        ClearTransformSlot(slot);
        StartCoroutine(DoShowTransformLevel(slot, zhuanVal));
    }

    /// <summary>
    /// After a two-second wait, every UISprite child of all seven transform slots pulses between 0
    /// and 1 alpha at one unit per second, holding 0.5 s each time alpha reaches 1.
    /// </summary>
    IEnumerator DoTransformLevelTwinkle()
    {
        yield return new WaitForSeconds(2.0f);
        float alpha = 1.0f;
        bool bFlag = true;
        while (true)
        {
            if (bFlag)
            {
                alpha -= Time.deltaTime;
            }
            else
            {
                alpha += Time.deltaTime;
            }
            
            // Children are read again each frame, so badges added after the pulse begins are
            // included.
            for(int i = 0; i < 7; i++)
            {
                int childCount = TransformSlots[i].transform.GetChildCount();
                for (int j = 0; j < childCount; j++)
                {
                    UISprite sp = TransformSlots[i].transform.GetChild(j).GetComponent<UISprite>();
                    if (sp)
                        sp.alpha = alpha;
                }
            }

            if (bFlag == false)
            {
                if (alpha >= 1.0f)
                {
                    bFlag = true;

                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                if (alpha <= 0.0f)
                {
                    bFlag = false;
                }
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Card materials fill MatSlots first, then items, in dictionary enumeration order. Each card
    /// material also gets a badge in TransformSlots[num + 2]. The analytics material list is
    /// cleared first.
    /// </summary>
    void ShowMaterial(int cardID, Dictionary<int, int>cards, Dictionary<int, int>items)
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
        PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;

        Globals.Instance.DataAnalysisManager.ClearCardTransfromMaterialList();

        // num is shared between both loops. For example, two cards and one item fill MatSlots 0, 1
        // and 2, and the card badges go to TransformSlots 2 and 3.
        int num = 0;
        if (cards.Count > 0)
        {
            foreach (KeyValuePair<int, int> it in cards)
            {
                CardData cardData = Globals.Instance.CardManager.GetCardData(it.Key);
                if (cardData != null)
                {
                    GameObject go = Globals.Instance.IconManager.GetHeadIcon(cardData.m_CardIcon, cardData.m_StarLevel);
                    if (go)
                    {
                        go.name = "MatIcon";
                        go.transform.parent = MatSlots[num].transform;
                        go.transform.localPosition = new Vector3(0, 0, -0.5f);
                    }

                    Globals.Instance.DataAnalysisManager.CollectCardTransfromMaterial(it.Key);

                    int outID = 0;
                    // When the material has the same card id as the card being shown, one copy is
                    // taken off the count. For example, owning 3 with 2 needed leaves 2, which is
                    // still enough.
                    int curNum = cardPro.GetCardNum(it.Key, m_InstID, out outID);
                    if (it.Key == cardID)
                    {
                        curNum--;
                    }

                    Transform t = MatSlots[num].transform.Find("num");
                    if (t)
                    {
                        UILabel label = t.GetComponent<UILabel>();
                        if (label != null)
                        {
                            // A short card count shows a red "0/needed" even when some copies are
                            // owned, so 1 of 2 reads "0/2". An enough count shows "have/need" and
                            // adds one outID for the entry, whatever the needed number.
                            if (curNum > 0)
                            {
                                if (curNum < it.Value)
                                {
                                    label.text = "[ff0000]0/" + it.Value;
                                    bEnough = false;
                                }
                                else
                                {
                                    label.text = curNum + "/" + it.Value;
                                    m_CardMatList.Add(outID);
                                }
                                    
                            }
                            else
                            {
                                bEnough = false;
                                label.text = "[ff0000]0/" + it.Value;
                            }
                        }
                    }
                    ShowTransformLevel(num + 2, cardData.m_ZhuanVal);
                    num++;
                }
            }
        }

        if (items.Count > 0)
        {
            foreach (KeyValuePair<int, int> it in items)
            {
                // The item id is collected for analytics even when no item data exists; such an
                // item gets no slot and num does not advance.
                Globals.Instance.DataAnalysisManager.CollectCardTransfromItem(it.Key);

                ItemData itemData = Globals.Instance.ItemManager.GetItemData(it.Key);
                if (itemData != null)
                {
                    GameObject go = Globals.Instance.IconManager.GetHeadIcon(itemData.m_ItemIcon, -1);
                    go.name = "MatIcon";
                    go.transform.parent = MatSlots[num].transform;
                    go.transform.localPosition = new Vector3(0, 0, -0.5f);

                    // Unlike cards, a short item count shows the real amount in red, so 1 of 3
                    // reads "[ff0000]1/3".
                    int curNum = mainPro.GetItemNum(it.Key);

                    Transform t = MatSlots[num].transform.Find("num");
                    if (t)
                    {
                        UILabel label = t.GetComponent<UILabel>();
                        if (label != null)
                        {
                            if (curNum > 0)
                            {
                                if (curNum < it.Value)
                                {
                                    label.text = "[ff0000]" + curNum + "/" + it.Value;
                                    bEnough = false;
                                }
                                else
                                {
                                    label.text = curNum + "/" + it.Value;
                                }

                            }
                            else
                            {
                                label.text = "[ff0000]0/" + it.Value;
                                bEnough = false;
                            }
                        }
                    }
                    num++;
                }                
            }   
        }
    }

    /// <summary>
    /// The icon is named "CardIcon" so DoTransformEffect can find it. It is placed at z -2, and the
    /// fresh effect is created at the same position only when the icon exists. With bGray set, the
    /// first child UISprite is tinted 0.5 grey.
    /// </summary>
    void ShowCardIcon(string icon, int starLv, GameObject parent, bool bGray, string cardType)
    {
        string cardIconPath = "Common/CardIcon/";
        GameObject go = Globals.Instance.CreateCardHelper.CreateCardIcon(icon, starLv, cardType);
        if (go != null)
        {
            go.name = "CardIcon";
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(0, 0, -2);
            Globals.Instance.GUIListener.InstantiateCardFresh(icon, starLv, parent.transform, new Vector3(0, 0, -2), Vector3.one);
            
            if (bGray)
            {
                UISprite sp = go.GetComponentInChildren<UISprite>();
                if (sp)
                {
                    sp.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }            
        }
    }

    /// <summary>
    /// Adds sprite index 3 of m_Atlas to the first starLvl slots of the left or right set; existing
    /// children are not removed.
    /// </summary>
    void ShowCardStar(int starLvl, bool bLeft)
    {
        for (int i = 0; i < starLvl; i++)
        {
            if (bLeft)
            {
                UISprite starSprite = NGUITools.AddSprite(StarSlots[i], m_Atlas, m_Atlas.spriteList[3].name);
                if (starSprite)
                {
                    starSprite.MakePixelPerfect();
                }
            }
            else
            {
                UISprite starSprite = NGUITools.AddSprite(StarSlots1[i], m_Atlas, m_Atlas.spriteList[3].name);
                if (starSprite)
                {
                    starSprite.MakePixelPerfect();
                }
            }
        }
    }
    
    /// <summary>
    /// Ignored within 2000 ms of Init and while the success effect plays. Otherwise the selection
    /// UI opens in CardZhuan mode with the current instance id.
    /// </summary>
    public void OnMainCardSlotClick()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;

        if ((mainPro.CurTimeMillisecond - initTime) < 2000)
            return;

        if (isTransformPlaying == false)        
        {
            Globals.Instance.GUIListener.OnSelectCardLevelupUIShow(-1, m_InstID, SelectCardLevelupUI.SelectCardFromType.CardZhuan, false);
        }
    }

    /// <summary>
    /// When GUIListener flags arrival from the level-up screen, the selection UI reopens in
    /// CardLevelup mode and the flag is cleared. Otherwise it opens in CardZhuan mode.
    /// </summary>
    public void OnReturnBtnClick()
    {
        if (Globals.Instance.GUIListener.isFromLevelup2Transfrom == true)
        {
            Globals.Instance.GUIListener.OnSelectCardLevelupUIShow(-1, m_InstID, SelectCardLevelupUI.SelectCardFromType.CardLevelup, false);
            Globals.Instance.GUIListener.isFromLevelup2Transfrom = false;
        }
        else
        {
            Globals.Instance.GUIListener.OnSelectCardLevelupUIShow(-1, m_InstID, SelectCardLevelupUI.SelectCardFromType.CardZhuan, false);
        }
    }

    /// <summary>
    /// Checks run in order: card exists, level at max, instance id set, bEnough, each material not
    /// in a beachhead build or the sandbox, and leadership not full. The first failure shows its
    /// tip and returns. If the card's data is missing, the level check is skipped.
    /// </summary>
    public void OnStartZhuanBtnClick()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
        PlayerPropertyCard cardPro = mainPlayer.m_property.m_CardPro;
        PlayerPropertyBeachHead beachPro = mainPlayer.m_property.m_BeachHeadPro;

        CardInfo cardInfo = cardPro.GetCard(m_InstID);
        if (cardInfo == null)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectTransCard, null);
            return;
        }

        CardData cardData = Globals.Instance.CardManager.GetCardData(cardInfo.id);
        if (cardData != null)
        {
            if (cardInfo.level < cardData.m_MaxLevel)
            {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardNotToMaxLevel, null);
                return;
            }
        }

        if (m_InstID != -1)
        {
            if (bEnough == true)
            {
                foreach (int it in m_CardMatList)
                {
                    if (beachPro.HasCardInBuild(it))
                    {
                        Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardInBeachHead, null);
                        return;
                    }                    
                    if (mainPro.HasCard(it))
                    {
                        Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardInSandbox, null);
                        return;
                    }
                }

                if (mainPro.IsLeaderShipFull())
                {
                    Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.MaxLeaderShip, null);
                    return;
                }

                // Nothing on the panel changes here; the effect runs only when Refresh is called.
                NetSender.Instance.SendCardTransformCmd(m_InstID, m_CardMatList);
            }
            else
            {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardTransformMaterialNotEnough, null);
            }
        }
    }

    /// <summary>
    /// Stops the main player from calling Refresh on this destroyed panel.
    /// </summary>
    public void OnDestroy()
    {
        Actor mainRole = Globals.Instance.PlayerManager.GetMainPlayer();
        mainRole.Unregister(this);
    }

    /// <summary>
    /// Reports a finished close (true) to the callback when one is set.
    /// </summary>
    public override void OnClose()
    {
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    public void OnTransBtnClick()
    {

    }

    /// <summary>
    /// Taps within 1000 ms of Init are ignored; otherwise the item UI opens.
    /// </summary>
    public void OnTreasureBtnClick()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;

        if ((mainPro.CurTimeMillisecond - initTime) < 1000)
            return;

        Globals.Instance.GUIListener.OnItemUIShow();
    }

    /// <summary>
    /// Opens the card bag in BT_ExplodeCard mode.
    /// </summary>
    public void OnExplodeBtnClick()
    {
        Globals.Instance.GUIListener.OnCardBagUIShow(CardBagUI.BagType.BT_ExplodeCard, false);
    }
}
