/*
 * Shows the player's sandbox lineup: the leader card and up to four others, each with a head icon,
 * a transform badge and a level, plus total leadership and a combined power figure. It registers
 * with the main player as an observer in Start and unregisters in OnDestroy. Each Refresh rebuilds
 * the whole display through FillData. FillData clears the five slots, gives each a click component
 * and collider, puts the leader in slot 0 and the others after it, and starts per-slot coroutines
 * that draw transform badges after a short delay. A looping coroutine then fades the badges and
 * the level labels in turn, and unused assets are unloaded shortly after.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowSandBoxUI : CommonUI, IObserver
{
    public UILabel m_Power;
    public UILabel m_Leadership;

    /// <summary>
    /// m_Slots, LevelSlots and TransformSlots are parallel arrays indexed by slot. ClearSlots and
    /// AttachComponent expect at least five entries in each, and the fade loop indexes
    /// TransformSlots with LevelSlots' index.
    /// </summary>
    public GameObject[] m_Slots;
    public GameObject[] LevelSlots;
    public GameObject[] TransformSlots;

    public UIAtlas m_Atlas;
    public UIAtlas m_ItemAtlas;

    void Start()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        // Registering lets the player call Refresh when its data changes; OnDestroy removes the
        // registration.
        player.Register(this);

        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
    }

    void Update()
    {
    }

    /// <summary>
    /// Tells the observable which kind of observer this is.
    /// </summary>
    public ObserverType GetType()
    {
        return ObserverType.OT_MainPage;
    }

    public void Refresh(IObservable obs, int id)
    {
        FillData();
    }

    /// <summary>
    /// Resets all five slots so FillData can draw the new lineup from scratch.
    /// </summary>
    private void ClearSlots()
    {
        for (int i = 0; i < 5; ++i )
        {
            Transform child = m_Slots[i].transform.Find("HeadIcon");
            if (child)
            {
                // DestroyImmediate removes the old head icon at once, so no old "HeadIcon" child
                // remains beside the new one in the same frame.
                Object.DestroyImmediate(child.gameObject);
            }

            child = LevelSlots[i].transform.Find("Level");
            if (child)
            {
                child.gameObject.active = false;
            }

            child = LevelSlots[i].transform.Find("SpriteLevel");
            if (child)
            {
                child.gameObject.active = false;
            }

            // Destroy is deferred to the end of the frame, so the child count and indexes stay
            // valid while this loop runs.
            int count = TransformSlots[i].transform.GetChildCount();
            for (int j = 0; j < count; ++j)
            {
                child = TransformSlots[i].transform.GetChild(j);
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
        }
    }

    public void FillData()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain playerPro = player.m_property.m_mainPro;
        PlayerPropertyCard playerCardPro = player.m_property.m_CardPro;
        PlayerPropertyQuest playerQuestPro = player.m_property.m_QuestPro;
        PlayerPropertyPvp playerPvpPro = player.m_property.m_PvpPro;

        // This energy value is shown only until the power total replaces it later in the same
        // call.
        m_Power.text = playerPro.m_energy.ToString();

        ClearSlots();
        AttachComponent();

        int all_force = 0;
        int all_leadership = 0;
        // slots maps slot keys to card IDs, and leader is the key of the leader's entry.
        Dictionary<int, long> slots = playerPro.m_SandboxInfo.slots;
        int leader = playerPro.m_SandboxInfo.leader;
        if (slots.Count > 0)
        {
            // The leader is always drawn in display slot 0, whatever its key.
            CardInfo leaderCard = playerCardPro.GetCard((int)slots[leader]);
            if (null != leaderCard)
            {
                CardData med = Globals.Instance.CardManager.GetCardData(leaderCard.id);
                if (null != med)
                {
                    GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(med.m_CardIcon, med.m_StarLevel);
                    if (headIcon)
                    {
                        headIcon.name = "HeadIcon";
                        headIcon.transform.parent = m_Slots[0].transform;
                        headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);

                        UISprite sp = headIcon.GetComponent<UISprite>();
                        if (null != sp)
                        {
                            sp.MakePixelPerfect();
                        }

                        ShowSandboxSlot shows_Slot = m_Slots[0].GetComponent<ShowSandboxSlot>();
                        shows_Slot.m_CardID = med.m_CardID;
                        // The stored level is fixed at 1 for the click-through card view, not the
                        // card's own level.
                        shows_Slot.m_Level = 1;
                    }
                    all_leadership += med.m_LeaderShip;

                    bool bMaxTransform = false;
                    // A card counts as fully transformed when m_ZhuanVal equals m_MaxStarLevel -
                    // 2. With a max star level of 5, a value of 3 shows the max badge.
                    if (med.m_ZhuanVal == med.m_MaxStarLevel - 2)
                    {
                        bMaxTransform = true;
                    }
                    ShowTransformLevel(0, med.m_ZhuanVal, bMaxTransform, leaderCard.level);
                }
            }
        }

        // Non-leader cards fill display slots 1 onward in the dictionary's enumeration order.
        int index = 1;
        bool bLeaderCounted = false;
        foreach (KeyValuePair<int, long> slot in slots)
        {
            CardInfo card = playerCardPro.GetCard((int)slot.Value);
            if (null != card)
            {
                // The PVP table is indexed by rank level minus one; its attack and life bonuses
                // apply to every card.
                PVPData pvpData = Globals.Instance.PVPManager.GetPvpData(playerPvpPro.m_RankLevel - 1);
                CardData med = Globals.Instance.CardManager.GetCardData(card.id);
                if (null != med)
                {
                    // The leader skips drawing here because slot 0 already shows it, but its stats
                    // still go into the force total below.
                    if (slot.Key != leader)
                    {
                        GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(med.m_CardIcon, med.m_StarLevel);
                        if (null != headIcon)
                        {
                            headIcon.name = "HeadIcon";
                            headIcon.transform.parent = m_Slots[index].transform;
                            headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);

                            UISprite sp = headIcon.GetComponent<UISprite>();
                            if (null != sp)
                            {
                                sp.MakePixelPerfect();
                            }

                            ShowSandboxSlot shows_Slot = m_Slots[index].GetComponent<ShowSandboxSlot>();
                            shows_Slot.m_CardID = med.m_CardID;
                            shows_Slot.m_Level = 1;
                        }
                        // Leadership is added here for the other cards and above for the leader,
                        // so each shown card counts once.
                        all_leadership += med.m_LeaderShip;

                        bool bMaxTransform = false;
                        if (med.m_ZhuanVal == med.m_MaxStarLevel - 2)
                        {
                            bMaxTransform = true;
                        }
                        ShowTransformLevel(index, med.m_ZhuanVal, bMaxTransform, card.level);
                        index++;
                    }

                    // Example: base attack 100 at level 10 with attack factor 5 gives normalAtt
                    // 150. With m_Wu 50 and m_LeaderShip 20, att_leadership is 10*50*20*0.00001 =
                    // 0.1. With a 0.05 PVP bonus, att_all is 150*1.15 = 172.5.
                    int normalAtt = med.m_BaseAttack + card.level * med.m_AttackFactor;
                    float att_leadership = card.level * med.m_Wu * med.m_LeaderShip * 0.00001f;
                    float att_pvp = pvpData.m_upAttack;
                    float att_all = normalAtt * (1 + att_leadership + att_pvp);
                    // Hit and dodge share one bonus from m_Ti, and crit and tenacity share one
                    // from m_Int. Each is level times stat times leadership times 0.000003.
                    float hit_leadership = card.level * med.m_Ti * med.m_LeaderShip * 0.003f * 0.001f;
                    float hit = med.m_Hit + hit_leadership;
                    float dod = med.m_Dod + hit_leadership;
                    float cri_leadership = card.level * med.m_Int * med.m_LeaderShip * 0.003f * 0.001f;
                    float cri = med.m_Cri + cri_leadership;
                    float ten = med.m_Ten + cri_leadership;
                    int normalLife = med.m_BaseLife + card.level * med.m_LifeFactor;
                    float life_leadership = card.level * med.m_Ti * med.m_LeaderShip * 0.00001f;
                    float life_all = normalLife * (1f + life_leadership + pvpData.m_upLife);
                    // Each card's force adds attack, weighted by its stats and by hit plus crit,
                    // to a third of its life, weighted by its stats and by dodge plus tenacity.
                    // The sum is truncated to int per card.
                    all_force += (int)(att_all * (1f + 0.005f * med.m_Wu + 0.005f * med.m_Int) * (1f + hit + cri) +
                        (life_all / 3f) * (1 + 0.005 * med.m_Ti + 0.0025 * med.m_Wu + 0.0025 * med.m_Int) * (1f + dod + ten));
                }
            }
            // The loop stops once slots 1 to 4 are filled and the leader has been seen, so the
            // leader's force still counts when it comes late in the enumeration.
            if (slot.Key == leader)
                bLeaderCounted = true;
            if (index > 4 && bLeaderCounted)
                break;
        }
       
        // Power shows a fifth of the total force, truncated, so a total of 12345 shows 2469.
        m_Power.text = ((int)(all_force * 0.2f)).ToString();

        // The level table is zero-based, hence player level minus one. The label reads current
        // over max, such as "45/60".
        LevelData levelData = Globals.Instance.LevelManager.GetLevelData(playerPro.m_level - 1);
        int leadershipMax = levelData.leaderShip;
        m_Leadership.text = all_leadership + "/" + leadershipMax;

        // Because the loop is started by name, StopCoroutine with the same string ends the
        // previous one, so only one fade loop runs after repeated refreshes.
        StopCoroutine("DoTransformAndLevelTwinkle");
        StartCoroutine("DoTransformAndLevelTwinkle");
        StartCoroutine(UnLoadUnUsedAsset());
    }

    private void AttachComponent()
    {
        // Slots without these components get them on the first fill; the 100 by 100 collider lets
        // a slot receive clicks for ShowSandboxSlot.
        for (int i = 0; i < 5; ++i)
        {
            if (!m_Slots[i].GetComponent<ShowSandboxSlot>())
            {
                ShowSandboxSlot shows_Slot = m_Slots[i].AddComponent<ShowSandboxSlot>();
            }

            if (!m_Slots[i].GetComponent<BoxCollider>())
            {
                BoxCollider col = m_Slots[i].AddComponent<BoxCollider>();
                col.size = new Vector3(100f, 100f, 0f);
            }
        }
    }

    private IEnumerator UnLoadUnUsedAsset()
    {
        // The 0.4 s wait lets the icons destroyed in ClearSlots go before unused assets are
        // released.
        yield return new WaitForSeconds(0.4f);

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Endless fade loop. After 2 s it alternates between fading the transform badges and fading
    /// the level sprites and labels, changing alpha by one unit per second, with a 0.5 s pause
    /// between phases.
    /// </summary>
    private IEnumerator DoTransformAndLevelTwinkle()
    {
        yield return new WaitForSeconds(2f);

        float alpha = 1f;
        bool bFlag = true;
        while (true)
        {
            while(true)
            {
                // The first pass fades the badges from 1 down to 0. Later passes start at 0, rise
                // to 1 and fall back to 0, with bFlag reversing direction at each end.
                if (bFlag)
                    alpha -= Time.deltaTime;
                else
                    alpha += Time.deltaTime;

                for (int i = 0; i < TransformSlots.Length; ++i)
                {
                    int count = TransformSlots[i].transform.GetChildCount();
                    for (int j = 0; j < count; ++j)
                    {
                        UISprite sp = TransformSlots[i].transform.GetChild(j).GetComponent<UISprite>();
                        if (sp)
                        {
                            sp.alpha = alpha;
                        }
                    }
                }

                if(bFlag)
                {
                    if(alpha <= 0f)
                    {
                        bFlag = true;
                        break;
                    }
                }
                else
                {
                    if(alpha >= 1f)
                    {
                        bFlag = true;
                    }
                }
                yield return 0;
            }

            yield return new WaitForSeconds(0.5f);

            // The level phase rises from 0 to 1 and falls back to 0 before the badges fade again.
            while (true)
            {
                if (bFlag)
                    alpha += Time.deltaTime;
                else
                    alpha -= Time.deltaTime;

                for (int i = 0; i < LevelSlots.Length; ++i)
                {
                    float tempAlpha = alpha;
                    // Slots without a transform badge keep their level fully visible instead of
                    // fading.
                    if(0 == TransformSlots[i].transform.childCount)
                    {
                        tempAlpha = 1f;
                    }
                    // Each level slot must have "SpriteLevel" and "Level" children, since the
                    // result of Find is used directly.
                    UISprite sp = LevelSlots[i].transform.Find("SpriteLevel").GetComponent<UISprite>();
                    if (sp)
                    {
                        sp.alpha = tempAlpha;
                    }

                    UILabel lvlLabe = LevelSlots[i].transform.Find("Level").GetComponent<UILabel>();
                    if(lvlLabe)
                    {
                        lvlLabe.alpha = tempAlpha;
                    }
                }

                if (!bFlag)
                {
                    if (alpha <= 0f)
                    {
                        bFlag = false;
                        break;
                    }
                }
                else
                {
                    if (alpha >= 1f)
                    {
                        bFlag = false;
                    }
                }
                yield return 0;
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Shows a slot's level label and sprite. They are made nearly invisible when the slot has a
    /// transform badge, so the fade loop brings them in, and fully visible otherwise.
    /// </summary>
    private void ShowLevel(int slot, int level)
    {
        int childCount = 0;
        childCount = TransformSlots[slot].transform.childCount;

        Transform child = LevelSlots[slot].transform.Find("Level");
        if (child)
        {
            child.gameObject.active = true;
            UILabel lvlLabel = child.GetComponent<UILabel>();
            if (lvlLabel)
            {
                lvlLabel.text = level.ToString();
                if (childCount > 0)
                    lvlLabel.alpha = 0.001f;
                else
                    lvlLabel.alpha = 1f;
            }
        }

        child = LevelSlots[slot].transform.Find("SpriteLevel");
        if (child)
        {
            child.gameObject.active = true;
            UISprite lvlSprite = child.GetComponent<UISprite>();
            if (lvlSprite)
            {
                if (childCount > 0)
                    lvlSprite.alpha = 0.001f;
                else
                    lvlSprite.alpha = 1f;
            }
        }
    }

    private void ClearTransformSlot(int slot)
    {
        // Children are destroyed at the end of the frame, so indexes stay valid during the loop.
        int childCount = TransformSlots[slot].transform.GetChildCount();
        for (int i = 0; i < childCount; ++i)
        {
            Transform child = TransformSlots[slot].transform.GetChild(i);
            GameObject.Destroy(child.gameObject);
        }
    }

    private IEnumerator DoShowTransformLevel(int slot, int zhuanVal, bool bMaxTransform, int cardLevel)
    {
        // The 0.1 s wait lets ClearTransformSlot's deferred destruction finish, so ShowLevel's
        // child count sees only the new badge sprites.
        yield return new WaitForSeconds(0.1f);

        // With no transform, only the level is shown and the badge slot stays empty.
        if(0 == zhuanVal)
        {
            ShowLevel(slot, cardLevel);
            yield break;
        }

        // Maps the transform value to a sprite index in m_Atlas. A max transform uses 8, and
        // values 1 to 5 use 7, 12, 11, 9 and 8; any other value keeps 0.
        int index = 0;
        if (bMaxTransform)
        {
            index = 8;
        }
        else
        {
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
        }

        // A max transform draws one centered "max" sprite. Otherwise an "add" sprite at x -10 sits
        // to the left of a "number" sprite at x 10.
        if (bMaxTransform)
        {
            UISprite sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[index].name);
            if (sprite)
            {
                sprite.name = "max";
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            UISprite sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[10].name);
            if (sprite)
            {
                sprite.name = "add";
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = new Vector3(-10f, 0f, 0f);
            }

            sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[index].name);
            if (sprite)
            {
                sprite.name = "number";
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = new Vector3(10f, 0f, 0f);
            }
        }
        ShowLevel(slot, cardLevel);
    }

    private void ShowTransformLevel(int slot, int zhuanVal, bool bMaxTransform, int cardLevel)
    {
        // Old badge sprites are removed before the delayed coroutine draws new ones.
        ClearTransformSlot(slot);

        StartCoroutine(DoShowTransformLevel(slot, zhuanVal, bMaxTransform, cardLevel));
    }

    public void OnDestroy()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        player.Unregister(this);
    }

    public void OnCloseBtnClick()
    {
        // Destroying the object also triggers OnDestroy, which unregisters from the player.
        Object.Destroy(this.gameObject);
    }
}
