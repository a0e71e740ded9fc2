/*
 * Fills a compose panel for one item: name, description, held count, and the item icon twice, as
 * source and target. ShowMaterial places each required material in MatSlots, clears m_bEnough if
 * any count falls short, and enables the compose button from it. OnComposeBtnClick then sends the
 * compose request. SetCrackData finds a material by its position in the same order and shows it in
 * the info window passed to SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBox : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel DescLabel;
	public UIButton ComposeBtn;
	public GameObject IconSlot;
    public GameObject IconSlotTarget;
    public GameObject[] MatSlots;

    public UISprite sprite0;

    private ItemCrackInfoUI subWnd;

	private int m_ItemID = -1;
	/// <summary>
	/// Starts true and is only set false in ShowMaterial; it gates both the button and
	/// OnComposeBtnClick.
	/// </summary>
	private bool m_bEnough = true;
	private ItemData m_Data;
    public UILabel curItemNumLabel;
    public UILabel explodeCardLabel;

    public UISprite combinArrow;

    /// <summary>
    /// Holds the need of the last material processed.
    /// </summary>
    int m_CombinNeedItemNum = -1;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

    public void SetData(ItemData data, ItemCrackInfoUI _subWnd)
	{
        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = actor.m_property.m_mainPro;

		m_Data = data;
		m_ItemID = data.m_itemId;
		NameLabel.text = "[ffff00]" + data.m_itemName;
		DescLabel.text = "[00ff00]" + data.m_itemDesc;
		
		GameObject icon_obj;
        icon_obj = Globals.Instance.IconManager.GetItemIcon(data.m_ItemIcon);
		if (icon_obj) {
			icon_obj.transform.parent = IconSlot.transform;
			icon_obj.transform.localPosition = new Vector3 (0, 0, -1);

			UISprite sprite = icon_obj.GetComponent<UISprite> ();
			if (sprite != null) {
				sprite.MakePixelPerfect ();
			}
		}

        int itemID = data.m_itemId;
        int itemNum = pm.GetItemNum(itemID);
        Transform t = IconSlot.transform.Find("num");
        if (t) {
            UILabel l = t.GetComponent<UILabel>();
            if (l) {
                l.text = "[fff900]" + itemNum.ToString();
            }
        }

        subWnd = _subWnd;
		ShowMaterial (data);

        // A second icon object is requested for the target slot rather than moving the first one.
        icon_obj = Globals.Instance.IconManager.GetItemIcon(data.m_ItemIcon);
		if (icon_obj) {
            icon_obj.transform.parent = IconSlotTarget.transform;
			icon_obj.transform.localPosition = new Vector3 (0, 0, -1);
			
			UISprite sprite = icon_obj.GetComponent<UISprite> ();
			if (sprite != null) {
				sprite.MakePixelPerfect ();
			}
		}
        string[] args = new string[1];
        args[0] = "[ffff00]" + itemNum.ToString() + "[ffffff]";
        curItemNumLabel.text = "[ffffff]" + Globals.Instance.LangManager.GetStringWithArgs(221, args);
        
	}
	
	private void ShowMaterial (ItemData data)
	{
		ItemManager m = Globals.Instance.ItemManager;
        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = actor.m_property.m_mainPro;

		int cnt = 0;
		// cnt indexes MatSlots directly, so it needs at least as many slots as the item has
		// materials.
		foreach (KeyValuePair<int,int> kv  in data.m_needItems) {
            
			ItemData d = m.GetItemData (kv.Key);
			if (d != null) {
                GameObject icon_obj = Globals.Instance.IconManager.GetItemIcon(d.m_ItemIcon);
				if (icon_obj) {
					icon_obj.transform.parent = MatSlots [cnt].transform;
					icon_obj.transform.localPosition = new Vector3 (0, 0, -1);
					
					UISprite sprite = icon_obj.GetComponent<UISprite> ();
					if (sprite != null) {
						sprite.MakePixelPerfect ();
					}
				}
			}

            int itemNum = pm.GetItemNum(kv.Key);
            if (itemNum < kv.Value) {
                m_bEnough = false;
            }

            Transform t = MatSlots[cnt].transform.Find("num");
            if (t) {
                UILabel l = t.GetComponent<UILabel>();
                if (l) {
                    // The slot shows the held count when it meets the need, otherwise 0; holding 3
                    // of 5 shows 0.
                    l.text = itemNum >= kv.Value ? "[ffffff]" + itemNum.ToString() : "[ff0000]" + 0.ToString();
                }
            }
            
            m_CombinNeedItemNum = kv.Value;
            // Overwritten on each pass, so the label ends with the last material: holding 3 of 5
            // gives the short-count colour tag, 3, then "/5".
            string mutiColor = itemNum >= kv.Value ? "[ffff00]" + itemNum.ToString() : "[ff0000]" + itemNum.ToString();
            explodeCardLabel.text = mutiColor + "[ffffff]" + "/" + m_CombinNeedItemNum;
			cnt++;
		}

        if (ComposeBtn != null) {
            ComposeBtn.isEnabled = m_bEnough;
            // Items with id 1000 or more and no materials cannot be composed, so the button, first
            // material slot, target icon, arrow, count label and sprite0 are hidden.
            if(data.m_itemId >= 1000 && data.m_needItems.Count ==0)
            {
                ComposeBtn.gameObject.SetActiveRecursively(false);
                MatSlots[0].SetActiveRecursively(false);
                IconSlotTarget.gameObject.SetActiveRecursively(false);
                combinArrow.gameObject.SetActiveRecursively(false);
                explodeCardLabel.gameObject.SetActiveRecursively(false);
                sprite0.gameObject.SetActiveRecursively(false);
            }
        }
	}
	
	public void OnComposeBtnClick ()
	{
		// Does nothing before SetData or when materials fall short; after sending, the button is
		// disabled.
		if (m_ItemID == -1 || !m_bEnough) {
			return;
		}

        NetSender.Instance.SendItemComposeCmd(m_ItemID);

        string[] args = new string[1];
        args[0] = m_ItemID.ToString();
        Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.ComposeTreasure, args);

		ComposeBtn.isEnabled = false;
	}
	
    /// <summary>
    /// id is a position, not an item id. The method walks m_needItems in the order ShowMaterial
    /// used for MatSlots and sends the id-th material to the info window; an out-of-range id does
    /// nothing.
    /// </summary>
    private void SetCrackData (int id)
    {
        ItemManager m = Globals.Instance.ItemManager;
        int cnt = 0;
        foreach (KeyValuePair<int, int> kv  in m_Data.m_needItems) {
            if (cnt == id) {
                ItemData d = m.GetItemData(kv.Key);
                ItemCrackInfo k = new ItemCrackInfo();
                k.m_ItemData = d;
                subWnd.SetData(k);
                return;
            }

            cnt++;
        }
    }

    public void OnSlot0Click()
    {
    }
    
    public void OnSlot1Click()
    {
    }
    
    public void OnSlot2Click()
    {
    }
    
    public void OnSlot3Click()
    {
    }
    
    public void OnSlot4Click()
    {
    }
	
}
