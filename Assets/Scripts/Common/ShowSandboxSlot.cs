/*
 * Click handler for one sandbox slot. When the slot holds a card, it opens the shared single-card
 * view for that card and level, with the view's get-card button hidden.
 */
using UnityEngine;

public class ShowSandboxSlot : MonoBehaviour
{
    public string m_HeadIcon;
    public int m_Level;
    public int m_CardID = -1;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnClick()
    {
        // A card ID of -1 marks an empty slot, so clicks on it do nothing.
        if (m_CardID != -1)
        {
            Globals.Instance.GUIListener.OnSingleCardUIShow(true);
            SingleCardUI singleCardUI = Globals.Instance.GUIListener.singleCardUI;
            singleCardUI.transform.localPosition = new Vector3(0f, 0f, -20f);
            singleCardUI.Init(m_CardID, m_Level);
            singleCardUI.GetCardBtn.gameObject.SetActiveRecursively(false);
        }
    }
}
