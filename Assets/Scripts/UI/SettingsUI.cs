/*
 * Shows the settings page as two prefab rows in a draggable list. Init sets the three-button group
 * so only the third is pressed and starts DoInit. DoInit turns off panel restriction, lets
 * FillData create rows 0 and 1 with a short wait between them, then turns restriction back on.
 */
using System.Collections.Generic;
using System.Collections;
using PMProtocol;
using UnityEngine;

public class SettingsUI : CommonUI
{
    void Start()
    {
        // Only x is scaled, and the clip width is widened by the same factor so the visible area
        // matches.
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        UIPanel m_Panel = DraggablePanel.GetComponent<UIPanel>();
        Vector4 clip = m_Panel.clipRange;
        clip.z *= Globals.Instance.WidthScale;
        m_Panel.clipRange = clip;
    }
    void Update()
    {

    }

    #region interface
    public GameObject PanelScrollList;
    public GameObject DraggablePanel;
    public GameObject ItemSettingPrefab;
    public GameObject ParentWnd;
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
    #endregion


    public void Init()
    {
        m_BtnGroup[0].isPressed = false;
        m_BtnGroup[1].isPressed = false;
        m_BtnGroup[2].isPressed = true;

        StartCoroutine(DoInit());
    }

    IEnumerator DoInit()
    {
        UIDraggablePanel panel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (panel != null)
        {
            panel.restrictWithinPanel = false;
        }

        FillData(0);

        yield return new WaitForSeconds(0.03f);

        FillData(1);

        yield return new WaitForSeconds(0.03f);

        if (panel != null)
        {
            panel.restrictWithinPanel = true;
        }
    }

    void FillData(int index)
    {
        GameObject go = (GameObject)Instantiate(ItemSettingPrefab);
        if (go)
        {
            go.transform.parent = PanelScrollList.transform;
            // The row index sets the vertical place, 135 units apart, so index 1 sits at y -135;
            // each row then slides in from x 600 over 0.1 s.
            go.transform.localPosition = new Vector3(0f, -index * 135, 0f);
            go.transform.localScale = new Vector3(1f, 1f, 1f);

            ItemSettings comp = go.GetComponent<ItemSettings>();
            if (comp != null)
            {
                comp.init(index);
            }
			
			iTween.MoveFrom(go,iTween.Hash("x", 600,"time", 0.1f, "islocal", true));
        }
    }

    #region UI interface
    void OnReturnBtnClick()
    {
        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage);
    }

    public void OnHelpBtnClick()
    {
        Globals.Instance.GUIListener.OnHelpUIShow();
    }

    public void OnGalleryBtnClick()
    {
        Globals.Instance.GUIListener.OnAllCardHeadUIShow();
    }

    public void OnSettingBtnClick()
    { }
    #endregion
}
