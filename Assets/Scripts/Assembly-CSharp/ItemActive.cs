/*
 * Drives one row of a list that shows either an activity or a mail. SetData or SetMailData fills
 * the labels and icons and records the row's kind and id. EnabelBackground switches between normal
 * and gray backgrounds and turns clicking on or off. OnClick then reports the activity id or mail
 * id through the callback that matches the row's kind.
 */
using UnityEngine;

public class ItemActive : MonoBehaviour
{
    public enum ItemType
    {
        IT_Active = 0,
        IT_Mail = 1,
    }

    #region UIs
    public UILabel NameLabel;
    public UILabel DescLabel;
    public GameObject IconSlot;
    public GameObject MailSlot;

    public GameObject Background;
    public UISprite m_NormalBackground;
    public UISprite m_GrayBackground;

    #endregion
    /// <summary>
    /// Stays -1 until SetData runs.
    /// </summary>
    int m_ActID = -1;
    ItemType m_ItemType;
    long m_MailID;
    /// <summary>
    /// Set only through EnabelBackground; while false, OnClick does nothing.
    /// </summary>
    bool m_IsEnable = true;

    public UIAtlas MailAtlas;
    public UIAtlas CommonAtlas;

    #region Events
    public delegate void OnItemActiveEnter(int actID);
    public delegate void OnItemMailClick(long mailID);
    public OnItemActiveEnter m_OnItemActiveEnter;
    public OnItemMailClick m_OnItemMailClick;
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(int activeID, string name, string desc, string icon, bool bEnable)
    {
        m_ActID = activeID;
        // The [fff900] prefix is an NGUI color tag that tints the name.
        NameLabel.text = "[fff900]" + name;
        DescLabel.text = desc;

        // The icon is reparented into IconSlot and resized pixel-perfect. A null icon leaves the
        // slot empty, but the row still becomes an activity row.
        GameObject sprite = Globals.Instance.IconManager.GetHeadIcon(icon, -1);
        if (sprite != null)
        {
            sprite.transform.parent = IconSlot.transform;
            sprite.transform.localPosition = new Vector3(0, 0, -1);

            UISprite script = sprite.GetComponent<UISprite>();
            if (script != null)
            {
                script.MakePixelPerfect();
            }
        }
        m_ItemType = ItemType.IT_Active;
        EnabelBackground(bEnable);
    }

    public void SetMailData(MailBriefInfo mail)
    {
        NameLabel.text = mail.m_title;
        DescLabel.text = string.Empty;

		UISprite sp = null;
        // Icons depend on status: unsent and RMB mail get the same icon, and read mail adds an
        // icon plus two sprites in MailSlot. Any other status adds no sprites and leaves the
        // enabled state as it was.
        if (mail.m_status == (int)MailStatusType.MS_GeZiZhaunUnSend)
        {
			sp = NGUITools.AddSprite (IconSlot, MailAtlas, MailAtlas.spriteList[1].name);
			if(sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(0, 0, -1);
			}

            EnabelBackground(true);
        }
		else if (mail.m_status == (int)MailStatusType.MS_RMB)
		{
			sp = NGUITools.AddSprite (IconSlot, MailAtlas, MailAtlas.spriteList[1].name);
			if(sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(0, 0, -1);
			}
			
			EnabelBackground(true);
		}
		else if (mail.m_status == (int)MailStatusType.MS_Read)
        {
			sp = NGUITools.AddSprite (IconSlot, MailAtlas, MailAtlas.spriteList[4].name);
			if (sp) 
			{
				sp.MakePixelPerfect ();
				sp.transform.localPosition = new Vector3 (0, 0, -1);
			}

			sp = NGUITools.AddSprite(MailSlot, CommonAtlas, CommonAtlas.spriteList[8].name);
			if(sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(0, 0, 0);
			}

			sp = NGUITools.AddSprite(MailSlot, MailAtlas, MailAtlas.spriteList[5].name);
			if(sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(0, 0, -1);
			}
			
			EnabelBackground(true);			
        }

        // A mail id of 0 makes OnClick ignore the row.
        m_MailID = mail.m_mailID;
        m_ItemType = ItemType.IT_Mail;
    }

	public void EnabelBackground(bool isEnable)
	{
        m_IsEnable = isEnable;

		// Disabling turns off the Background collider so the row stops receiving clicks, and shows
		// the gray sprite instead of the normal one.
		if(isEnable)
		{
			BoxCollider collider1 = Background.GetComponent<BoxCollider>();
			if(collider1)
			{
				collider1.enabled = true;
			}
			
			m_NormalBackground.gameObject.SetActiveRecursively(true);
			m_GrayBackground.gameObject.SetActiveRecursively(false);
		}
		else
		{
			BoxCollider collider1 = Background.GetComponent<BoxCollider>();
			if(collider1)
			{
				collider1.enabled = false;
			}
			
			m_NormalBackground.gameObject.SetActiveRecursively(false);
			m_GrayBackground.gameObject.SetActiveRecursively(true);
		}
	}

    public void OnClick()
    {
        if (!m_IsEnable)
        {
            return;
        }

        if (m_ItemType == ItemType.IT_Active)
        {
            if (m_OnItemActiveEnter != null)
            {
                m_OnItemActiveEnter(m_ActID);
            }
        }
        else if (m_ItemType == ItemType.IT_Mail)
        {
            // Mail clicks need both a listener and a non-zero mail id.
            if (m_OnItemMailClick != null && m_MailID != 0)
            {
                m_OnItemMailClick(m_MailID);
            }
        }
    }
}
