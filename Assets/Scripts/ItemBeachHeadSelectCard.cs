/*
 * Shows one card in a building's card selection list and lets the player tick it. SetData fills
 * the name and level, plus a bonus text computed from the card stats for the building type, and
 * keeps that bonus in upVal. It then uses the given state to either grey the row with a tip or
 * enable it with the checkbox preset. OnClick flips between the normal and selected card states
 * and reports the card instance, new state and bonus through m_OnSlotClick.
 */
using UnityEngine;

public class ItemBeachHeadSelectCard : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel DescLabel;
    public UILabel TipsLabel;
    public GameObject IconSlot;
    public GameObject TransformSlot;
    public UIImageButton Background;

    public UICheckbox checkBox;

    /// <summary>
    /// Members reuse values from two different BeachHeadBuild enums; m_ItemState holds the raw int
    /// passed to SetData.
    /// </summary>
    public enum ItemState { IS_CanSelect = (int)BeachHeadBuild.CardState.CS_Normal, IS_Selected = (int)BeachHeadBuild.CardState.CS_Selected, IS_InTeam = (int)BeachHeadBuild.SlotState.SS_FullBuild, IS_CanNotSelect = (int)BeachHeadBuild.SlotState.SS_NoBuild }
    public int m_ItemState = (-1);
    public int m_CardInstID;

    private bool m_IsEnable = true;

    public delegate void OnSlotClick(int instID, int state, float upVal);
    private BeachHeadBuildUI.BuildType m_BuildType;
    /// <summary>
    /// Computed in SetData and passed unchanged to m_OnSlotClick on every toggle.
    /// </summary>
    private float upVal;
    public OnSlotClick m_OnSlotClick;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(int instID, int level,
                        CardData cd, int state, BeachHeadBuildUI.BuildType type)
    {
        LangManager lm = Globals.Instance.LangManager;
        NameLabel.text = cd.m_CardName;
        LevelLabel.text = level.ToString();

        string descttd = string.Empty;
        int sum1 = cd.m_Wu + cd.m_Int + cd.m_Ti;
        // The label shows the sum of the three stats, then the bonus. The first two types give a
        // percentage, level × stat × leadership × 0.001: level 10, stat 50 and leadership 20 give
        // 10.00%. Council and training round level × stat × leadership × 0.003 up, so the same
        // numbers give 30. Mine shows level × leadership alone. Other types leave the text empty
        // and upVal unchanged.
        if (type == 0) {
            descttd = lm.GetString(83);
            upVal = level * cd.m_Ti * cd.m_LeaderShip * 0.00001f * 100;
            descttd += sum1.ToString() + " +" + string.Format("{0:F2}",upVal) + "%";
        } else if (type == BeachHeadBuildUI.BuildType.BT_Ordnance) {
            descttd = lm.GetString(82);   
            upVal = level * cd.m_Wu * cd.m_LeaderShip * 0.00001f * 100;
            descttd += sum1.ToString() + " +" + string.Format("{0:F2}",upVal) + "%";
        } else if (type == BeachHeadBuildUI.BuildType.BT_Council) {
            descttd = lm.GetString(84);
            upVal = Mathf.Ceil(level * cd.m_Int * cd.m_LeaderShip * 0.003f);
            descttd += sum1.ToString() + " +" + Mathf.CeilToInt(upVal);
        } else if (type == BeachHeadBuildUI.BuildType.BT_Training) {
            descttd = lm.GetString(83);
            upVal = Mathf.Ceil(level * cd.m_Ti * cd.m_LeaderShip * 0.003f);
            descttd += sum1.ToString() + " +" +  Mathf.CeilToInt(upVal);
        } else if (type == BeachHeadBuildUI.BuildType.BT_Mine) {
            descttd = lm.GetString(114);
            upVal = level * cd.m_LeaderShip ;
            descttd += ((int)upVal).ToString();
        }

        DescLabel.text = descttd;

        // Checked in this order, so a slot state sharing a value with a card state takes the slot
        // branch. Values outside all four still enable the row but leave the checkbox as it was.
        if (state == (-1)) {
            EnabelBackground(false);
            TipsLabel.text = string.Empty;
        } else if (state == (int)BeachHeadBuild.SlotState.SS_NoBuild) {
            TipsLabel.text = lm.GetString(85);
            EnabelBackground(false);
        } else if (state == (int)BeachHeadBuild.SlotState.SS_FullBuild) {
            TipsLabel.text = lm.GetString(86);
            EnabelBackground(false);
        } else {
            EnabelBackground(true);
            TipsLabel.text = string.Empty; 
            if (state == (int)BeachHeadBuild.CardState.CS_Normal) {
                checkBox.isChecked = false;
            } else if (state == (int)BeachHeadBuild.CardState.CS_Selected) {
                checkBox.isChecked = true;
            }
        }
        
        GameObject icon_obj;
        icon_obj = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
        if (icon_obj != null) {
            icon_obj.transform.parent = IconSlot.transform;
            icon_obj.transform.localPosition = new Vector3(0, 0, 0);

            // The collider lets the icon take input, and UIDragPanelContents passes drags on it to
            // the scroll panel. CardHeadInfo carries the card id and level with an empty head icon
            // name.
            BoxCollider bc = icon_obj.AddComponent<BoxCollider>();
            if (bc) {
                bc.size = new Vector3(1, 1, 1);
            }
            icon_obj.AddComponent<UIDragPanelContents>();
            
            CardHeadInfo chi = icon_obj.AddComponent<CardHeadInfo>();
            if (chi != null) {
                chi.m_HeadIcon = string.Empty;
                chi.m_CardID = cd.m_CardID;
                chi.m_Level = level;
            }
        }
		
        m_ItemState = state;
        m_CardInstID = instID;
    }

    //启动或关闭背景点击功能
    public void EnabelBackground (bool isEnable)
    {
        // Enabling restores full colour on the child named Background and shows the checkbox.
        // Disabling tints it to half grey and hides the checkbox. If that child is missing, the
        // tint is skipped.
        m_IsEnable = isEnable;
        if (isEnable) {
            BoxCollider box = Background.GetComponent<BoxCollider>();
            if (box) {
                box.enabled = true;
            }
            
            Transform uit = Background.transform.Find("Background");
            if (uit) {
                UISprite s = uit.GetComponent<UISprite>();
                s.color = new Color(1, 1, 1, 1);
            }   
            checkBox.gameObject.SetActiveRecursively(true);
        } else {
            BoxCollider box = Background.GetComponent<BoxCollider>();
            if (box) {
                box.enabled = false;
            }
            
            Transform uit = Background.transform.Find("Background");
            if (uit) {
                UISprite s = uit.GetComponent<UISprite>();
                s.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            
            checkBox.gameObject.SetActiveRecursively(false);
        }
    }

    public void OnClick()
    {
        if (!m_IsEnable)
            return ;
        
        if (m_ItemState == (-1)) {
            return;
        }

        // The checkbox, not m_ItemState, decides the direction, and both are set to agree before
        // the callback. Slot states and -1 never toggle.
        if (m_ItemState == (int)BeachHeadBuild.CardState.CS_Normal || m_ItemState == (int)BeachHeadBuild.CardState.CS_Selected) {
            if (checkBox.isChecked) {
                checkBox.isChecked = false;
                m_ItemState = (int)BeachHeadBuild.CardState.CS_Normal;
            } else {
                checkBox.isChecked = true;
                m_ItemState = (int)BeachHeadBuild.CardState.CS_Selected;
            }

            if (m_OnSlotClick != null) {
                m_OnSlotClick(m_CardInstID, m_ItemState,upVal);
            }
        }
    }
}
