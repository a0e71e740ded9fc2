/*
 * Drives the character-creation screen in two steps: picking a starting card, then entering a
 * name. Init switches the visible window through LayoutShow. On the card step it also gives each
 * slot component its index and a callback into OnSelectCard. A tap on a new slot scales it up,
 * stores that slot's ids and, after half a second, OnShowCard builds icons for the chosen card and
 * its final form; a repeat tap on the same slot shows them at once. OnBeginBtnClick checks the
 * typed name and sends it together with the stored m_Id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SelectRoleUI : MonoBehaviour
{
    public GameObject[] CardSlots;

    public GameObject SelectCardWnd;
    public GameObject ShowCardWnd;
    public GameObject InputUserNameWnd;

    public UIInput m_Input;
    

    public GameObject slot0;
    public GameObject slot1;
    public UILabel m_CardTipLabel;
    public UILabel m_RoleTipLabel;

    /// <summary>
    /// Index into CardSlots of the highlighted slot; -1 until the first pick, which DoOnSelectCard
    /// uses to skip shrinking a previous slot and OnSelectCard uses to treat the first tap as a new
    /// slot.
    /// </summary>
    public int m_SelectSlot = -1;

    /// <summary>
    /// Card shown in slot0 and its final form shown in slot1, both read by OnShowCard; m_Id is what
    /// OnBeginBtnClick passes to the battle manager and the create-character request.
    /// </summary>
    public int m_SelectCardID = -1;
    public int m_SelectCardFinalID = -1;
    public int m_Id = -1;

    public enum UIType
    {
        SelectCard = 0,
        InputUserName =1,
    }
    #region GUI Interface

    void Start()
    {
        // Stretches only the x axis by the global width scale, leaving y and z at 1.
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
	}


    void Update()
    {        
    }

    private void LayoutShow(UIType type)
    {       
        if (type == UIType.SelectCard)
        {
            // Both the active flag and SetActiveRecursively are set, so the window root and all
            // its children change together.
            SelectCardWnd.gameObject.active = true;
            SelectCardWnd.SetActiveRecursively(true);
            m_RoleTipLabel.text = Globals.Instance.LangManager.GetString(156);
            InputUserNameWnd.gameObject.active = false;
            InputUserNameWnd.SetActiveRecursively(false);
        }
        else if (type == UIType.InputUserName)
        {
            SelectCardWnd.gameObject.active = false;
            SelectCardWnd.SetActiveRecursively(false);
            InputUserNameWnd.gameObject.active = true;
            InputUserNameWnd.SetActiveRecursively(true);
        }

        // The card detail window is hidden on either layout; only OnShowCard turns it back on.
        ShowCardWnd.SetActiveRecursively(false);
    }


    public void Init(UIType type)
    {
        LayoutShow(type);
        if (type == UIType.SelectCard)
        {
            int count = CardSlots.Length;
            for (int i = 0; i < count; i++)
            {
                // Slots without a SelectCardSlotInfo are skipped and get no index or callback.
                SelectCardSlotInfo comp = CardSlots[i].GetComponent<SelectCardSlotInfo>();
                if (comp)
                {
                    comp.m_Slot = i;
                    // Every slot reports back to this instance, with its own m_Slot arriving as
                    // the slot argument.
                    comp.m_OnSelectCard = delegate(int id, int cardID, int finalID, int slot) { OnSelectCard(id, cardID, finalID, slot); };
                }
            }
        }
    }

    public void OnSelectCard(int id, int cardID, int finalID, int slot)
    {
        Utility.DebugLog(" id:" + id + "cardid:" + cardID + "finalid:" + finalID);
        // A different slot, or the first tap since m_SelectSlot starts at -1, goes through the
        // animated path; tapping the current slot again reopens the detail at once.
        if (m_SelectSlot != slot)
        {
            StartCoroutine(DoOnSelectCard(id, cardID, finalID, slot));
        }
        else
        {
            OnShowCard();
        }
    }

    IEnumerator DoOnSelectCard(int id, int cardID,int finalID, int slot)
    {
        //--------tween动画
        if (m_SelectSlot == -1)
        {
            // Tweens over one second to 105%; in the other branch the previous slot returns to
            // 100% while the new one grows.
            iTween.ScaleTo(CardSlots[slot], new Vector3(1.05f, 1.05f, 1.05f), 1.0f);
        }
        else
        {
            iTween.ScaleTo(CardSlots[m_SelectSlot], new Vector3(1.0f, 1.0f, 1.0f), 1.0f);
            iTween.ScaleTo(CardSlots[slot], new Vector3(1.05f, 1.05f, 1.05f), 1.0f);
        }

        // State is stored before the wait, so OnShowCard reads the ids of this tap.
        m_Id = id;
        m_SelectSlot = slot;
        m_SelectCardID = cardID;
        m_SelectCardFinalID = finalID;


        // The detail window opens when only half of the one-second scale tween has run.
        yield return new WaitForSeconds(0.5f);

        OnShowCard();
    }

    private void OnShowCard()
    {
        ShowCardWnd.SetActiveRecursively(true);
        Transform trs = slot0.transform.Find("CardIcon");
        if (trs)
        {
            // DestroyImmediate removes the old icon before the new one with the same name is
            // parented, so the next Find by "CardIcon" cannot hit a leftover child that a deferred
            // Destroy would keep until the frame ends.
            DestroyImmediate(trs.gameObject);
        }

        trs = slot1.transform.Find("CardIcon");
        if (trs)
        {
            DestroyImmediate(trs.gameObject);
        }


        // If no card record exists the slot stays empty and go remains null.
        CardData cd = Globals.Instance.CardManager.GetCardData(m_SelectCardID);
        GameObject go = null;
        if (cd != null)
        {
            go = Globals.Instance.CreateCardHelper.CreateCardIcon(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName);
            if (go)
            {
                go.name = "CardIcon";
                go.transform.parent = slot0.transform;
                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Globals.Instance.GUIListener.ClearCardFresh(slot0.transform);
				
                Globals.Instance.GUIListener.InstantiateCardFresh(cd.m_CardIcon, cd.m_StarLevel, slot0.transform, Vector3.zero, Vector3.one);

                AttachComponent(go, m_SelectCardID);
            }
        }

        // Same steps for the final-form card, placed into slot1.
        cd = Globals.Instance.CardManager.GetCardData(m_SelectCardFinalID);
        if (cd != null)
        {
            go = Globals.Instance.CreateCardHelper.CreateCardIcon(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName);
            if (go)
            {
                go.name = "CardIcon";
                go.transform.parent = slot1.transform;
                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Globals.Instance.GUIListener.ClearCardFresh(slot1.transform);
				
                Globals.Instance.GUIListener.InstantiateCardFresh(cd.m_CardIcon, cd.m_StarLevel, slot1.transform, Vector3.zero, Vector3.one);

                AttachComponent(go, m_SelectCardFinalID);
            }
        }
        m_CardTipLabel.text = Globals.Instance.LangManager.GetString(155);
    }

    private void AttachComponent(GameObject go,int cardID)
    {
        // The box collider added below is sized from the first child UISprite's local scale, so
        // the tap area follows that sprite.
        UISprite characterSprite = go.GetComponentInChildren<UISprite>();
        Vector3 size = characterSprite.transform.localScale;

        CardHeadInfo ch = go.AddComponent<CardHeadInfo>();

        if (ch != null)
        {
            ch.m_CardID = cardID;
            // Every icon built here gets level 1 and bLogin true.
            ch.m_Level = 1;
            ch.bLogin = true;
        }
        
		
        BoxCollider col = go.AddComponent<BoxCollider>();
        if (col)
        {
            col.size = size;

        }
        
    }
    


    public void OnNextBtnClick()
    {
        Init(UIType.InputUserName);
    }
    
    public void OnReturnBtnClick()
    {
        Init(UIType.SelectCard);
    }

    public void OnBeginBtnClick()
    {
        string strname = m_Input.text.Trim();
        // The name must pass Utility.InputStringChk and be 2 to 8 characters after trimming;
        // otherwise a tip is shown and nothing is sent.
        if (Utility.InputStringChk(strname) == false || strname.Length < 2 || strname.Length > 8)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.InputNameUnLegal);
            return;
        }

        // Both this call and the request use m_Id from the last card tap.
        Globals.Instance.BattleManager.SetTutorialBattleResult(m_Id);
        NetSender.Instance.SendCreateCharInfo(strname, m_Id);
    }

    public void onRandomNameBtnClick()
    {
        string name = createRandomName();
        m_Input.text = name;
    }

    public string createRandomName()
    {
        // Two text resources supply the first and second halves of the name, one entry per line.
        TextAsset targetFile = (TextAsset)Resources.Load("name1", typeof(TextAsset));
        TextAsset targetFile2 = (TextAsset)Resources.Load("name2", typeof(TextAsset));
        string txtName = string.Empty;
        if (targetFile != null || targetFile2 != null)
        {
            string [] stringArray = targetFile.text.Split ('\n');

            string [] stringArray2 = targetFile2.text.Split ('\n');

            // Random.Range with int arguments excludes the upper bound, so indices run from 0 to
            // Length-2 and the last piece after the final '\n' is never picked; with 10 pieces the
            // index is 0 to 8.
            int countstr1 = UnityEngine.Random.Range(0, stringArray.Length - 1);
            int countstr2 = UnityEngine.Random.Range(0, stringArray2.Length - 1);

            string str1 = stringArray[countstr1];
            string str2 = stringArray2[countstr2];
            
            // Each piece is cut at its first '\r', dropping the carriage return left by Windows
            // line endings.
            int n1 = str1.IndexOf('\r');
            int n2 = str2.IndexOf('\r');
            str1 = str1.Remove(n1);
            str2 = str2.Remove(n2);
            txtName = str1 + str2;
            txtName.Trim ();
            Utility.DebugLog ("input name:" + txtName + " " + Utility.InputStringChk (txtName) + " length :" + txtName.Length + " n:" + n1 + " " + n2);
            Utility.DebugLogWarning(str1 + " " + str2);
        }
        return txtName;
    }
    #endregion

    private void OnDestroy()
    {
        // Releases assets that are no longer referenced once the screen is destroyed, including
        // ones loaded through Resources.Load here.
        Resources.UnloadUnusedAssets();
    }
}
