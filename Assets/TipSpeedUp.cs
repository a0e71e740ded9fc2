using UnityEngine;

// The battle speed-up tip (GUI/TipSpeedUp): says what the chosen speed needs, and closes on its button.
public class TipSpeedUp : MonoBehaviour
{
    // The values are the tips' string indexes (the same texts TipsUI shows for these cases).
    public enum TipSpeedupType
    {
        SpeedupNeedUsrLv30 = 203,
        SpeedupNeedVip1 = 204,
        SpeedupNeedVip6 = 205,
    }

    public UILabel DescLabel;

    void Start()
    {
        // Stretches only the x axis by the global width scale, as TipsUI does.
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
    }

    public void init(TipSpeedupType type)
    {
        DescLabel.text = Globals.Instance.LangManager.GetString((int)type);
    }

    public void OnReturnBtnClick()
    {
        Destroy(gameObject);
    }
}
