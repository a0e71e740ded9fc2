/*
 * Holds the auto-battle switch and the battle state flags, and performs the section, stage and
 * friend clicks during automatic play. Each select method calls OnClick on its item only when that
 * item reference is set. Turning auto battle off also destroys any "BattleBalanceUI" object in the
 * scene.
 */
using UnityEngine;

public class AutoBattleManager : MonoBehaviour
{
    public bool m_bOpenAutoBattle  = false;
    public ItemMu              itemmu;
    public ItemBattle          itembattle;
    public ItemSelectFriend    itemfriend;
    public BattleBalanceUI     battleBalanceUI;
    public bool m_bInBattle        = false;
    public bool m_bPVPBattle       = false;

    public int sectionID               = -1;
    public int battleStageID           = -1;
    public int friendID                = -1;

    public void enableAutoBattle(bool bflag)
    {
        m_bOpenAutoBattle = bflag;
        if (m_bOpenAutoBattle)
        {
            Utility.DebugLog(">>>>>> Auto Battle turn on", this);
        }
        else
        {
            Utility.DebugLog(">>>>>> Auto Battle turn off", this);
            // Only the off path closes the balance UI; turning auto battle on leaves it alone.
            showoffBattleBalanceUI();
        }
    }

    public bool isEnableAutoBattle()
    {
        return m_bOpenAutoBattle;
    }

    public void selectSection()
    {
        if (itemmu != null)
        {
            itemmu.OnClick();
        }
    }

    public void selectStage()
    {
        if (itembattle != null)
        {
            itembattle.OnClick();
        }
    }

    public void selectFriend()
    {
        if (itemfriend != null)
        {
            itemfriend.OnClick();
        }
    }

    public void showoffBattleBalanceUI()
    {
        // GameObject.Find returns only the first active object with exactly this name, so any
        // other copies remain.
        GameObject bbUI = GameObject.Find("BattleBalanceUI");
        if (bbUI != null)
        {
            GameObject.Destroy(bbUI);
        }
    }
}
