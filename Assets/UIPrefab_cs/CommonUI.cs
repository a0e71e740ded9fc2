/*
 * Base for panels: a caller sets m_OnCommonUIClose, and OnClose invokes it with true when set.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{
    public delegate void OnCommonUIClose(bool bFinish);
    public OnCommonUIClose m_OnCommonUIClose = null;

    void Start()
    {
    }

    void Update()
    {        
    }

    public virtual void OnClose()
    {
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }
}
