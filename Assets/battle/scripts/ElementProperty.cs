using UnityEngine;

// One popup text of PopupNumberManager: the label, the object it follows, where beside it, how far it has risen and how long it lives.
public class ElementProperty
{
    public enum ElePos
    {
        EP_Left,
        EP_Middle,
        EP_Right,
    }

    /// <summary>
    /// Middle unless set; the other fields start at zero or null.
    /// </summary>
    public ElePos ePosType = ElePos.EP_Middle;
    public GameObject goAttach;
    public GameObject goElement;
    public float fLivingTime;
    public float fHeight;
    public float fDeltaY;
}
