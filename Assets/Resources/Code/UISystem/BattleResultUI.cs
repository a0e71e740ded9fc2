/*
 * Shows the battle result screen for a win or a loss. One OnShow overload shows reward labels and
 * the PvP panel; the other takes a cost and hides that panel. OnShow fades in the background, then
 * plays either the win effect and sound or the loss animation, each ending in a rotating glare
 * sprite. DoAlpha sets m_bFinish after a fade, and OnClick waits for that flag before asking the
 * owner, through m_BattleResultShow(false), to close the screen. After a win, Update also asks the
 * owner to close it every five seconds.
 */
using UnityEngine;
using System.Collections;
/// <summary> 延迟显示battleresult并且等待淡出的UI界面 </summary>
public class BattleResultUI : MonoBehaviour 
{
    public GameObject  WinWnd;
    public GameObject  LoseWnd;
    public GameObject Background;
    public GameObject PvPWnd;
	
    public UILabel SilverRewardLabel;
    public UILabel ExpRewardLabel;
	
    public UILabel m_StrCoinLabel;
    public UILabel m_StrExpLabel;
    
    /// <summary>
    /// Only ever called here with false, as a request to hide the result screen.
    /// </summary>
    public delegate void BattleResultShow(bool bShow);
    public BattleResultShow m_BattleResultShow;
    /// <summary>
    /// Starts true, so Update's auto-hide timer runs from the first frame, even before OnShow is
    /// called.
    /// </summary>
    public bool m_bWin = true;

    /// <summary>
    /// Seconds counted while m_bWin is true; reset to 0 each time the hide request fires.
    /// </summary>
    private float m_timeFlash = 0;
    /// <summary>
    /// Set only by the cost overload of OnShow on a loss; OnAgainBtnClick passes it to the revive
    /// tip.
    /// </summary>
    public int m_TotalCostSilver = 0;
    public GameObject LoseSprite1;
    public GameObject LoseSprite2;
	
    void Start()
    {
        // Stretches only the x axis by the global width scale; y and z stay at 1.
        transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);	
    }
	
    void Update()
    {
        //延迟隐藏

        if (m_bWin)
        {
            m_timeFlash += Time.deltaTime;

            // After more than 5 s the owner is asked to hide the screen and the timer restarts, so
            // the request repeats every 5 s while this stays active after a win.
            if (m_timeFlash > 5.0f)
            {
                m_timeFlash = 0;
                if (m_BattleResultShow != null)
                {
                    m_BattleResultShow(false);
                }
            }
        }
    }
    /// <summary>
    /// Cleared by each OnShow and set by any DoAlpha one second after its fade ends, so whichever
    /// fade finishes first unlocks clicks.
    /// </summary>
    private bool m_bFinish = false;
	
    /// <summary> 战斗结果显示 </summary>
    public void OnShow(bool bWin , int silver, int rankExp)
    {
        // Reward overload: on a loss it hides only the nested "LoseWnd" child and leaves the outer
        // LoseWnd as it was.
        m_bFinish = false;
        WinWnd.active = bWin;
        WinWnd.SetActiveRecursively(bWin);
		
        if (!bWin)
        {	
            Transform LoseWnd2 = LoseWnd.transform.Find("LoseWnd");
		
            if (LoseWnd2)
                LoseWnd2.gameObject.SetActiveRecursively(false);			
        }
        else
        {
            LoseWnd.SetActiveRecursively(false);
        }

        // At speed 1 the background fade takes about one second, so m_bFinish is set about two
        // seconds after OnShow.
        StartCoroutine(DoAlpha(Background, 1.0f));
        //播放音效
        if (bWin)
        {
            string path = "UIEffect/BattleWin2";

            GameObject res2 = Instantiate(Resources.Load(path)) as GameObject;
            if (res2)
            {
                res2.transform.parent = WinWnd.transform;
                res2.transform.localPosition = new Vector3(-24,-86,-1);
            }
            Globals.Instance.SoundManager.PlayAudio("BattleWin");

            StartCoroutine(DoGlareSpriteShow(true));
        }
        else
        {
            StartCoroutine(DoLose());
        }

        m_bWin = bWin;
		
        //银币
        SilverRewardLabel.text = "[00ff00]+" + silver.ToString();
		
        //主角经验
        ExpRewardLabel.text = "[00ff00]+" + rankExp.ToString();

        PvPWnd.SetActiveRecursively(true);
		
		// String 23 is also the prefix OnPVPSilverIncomesShow uses for its popup.
		m_StrCoinLabel.text = Globals.Instance.LangManager.GetString(23);
		m_StrExpLabel.text = Globals.Instance.LangManager.GetString(76);	
    }
    
    /// <summary> 战斗结果显示 </summary>
    public void OnShow(bool bWin , int cost)
    {
        // Cost overload: switches both windows outright and hides the PvP panel. The cost is kept
        // only on a loss, for the revive prompt.
        m_bFinish = false;
        WinWnd.active = bWin;
        WinWnd.SetActiveRecursively(bWin);
        LoseWnd.active = !bWin;
        LoseWnd.SetActiveRecursively(!bWin);

        PvPWnd.SetActiveRecursively(false);

        StartCoroutine(DoAlpha(Background, 1.0f));
        //播放音效
        if (bWin)
        {
            string path = "UIEffect/BattleWin2";

            GameObject res2 = Instantiate(Resources.Load(path)) as GameObject;
            if (res2)
            {
                res2.transform.parent = WinWnd.transform;
                res2.transform.localPosition = new Vector3(-24,-86,-1);
            }
            Globals.Instance.SoundManager.PlayAudio("BattleWin");
          
            StartCoroutine(DoGlareSpriteShow(true));
        }
        else
        {
            m_TotalCostSilver = cost;
            StartCoroutine(DoLose());
        }

        m_bWin = bWin;
    }

    public void OnBeachHeadLayout()
    {
        // Hides the Again button and sends a Leave press to OnBeachHeadConquerShow, so leaving
        // only closes this screen once m_bFinish is set.
        Transform LoseWnd2 = LoseWnd.transform.Find("LoseWnd");

        if (LoseWnd2)
        {
            Transform AgainBtn = LoseWnd2.Find("AgainBtn");
            AgainBtn.gameObject.SetActiveRecursively(false);

            Transform LeaveBtn = LoseWnd2.Find("LeaveBtn");

            if (LeaveBtn)
            {
                UIButtonMessage buttonMsg =LeaveBtn.GetComponent<UIButtonMessage>();
                buttonMsg.functionName = "OnBeachHeadConquerShow";
            }
        }
    }

    IEnumerator DoLose()
    {
        // LoseSprite1 fades in and slides to (0,180) over 2 s. One second later LoseSprite2
        // appears and slides to (0,110), then the glare starts.
        OnPVPSilverIncomesShow();

        //无法战胜标签打开动画
        LoseSprite2.gameObject.active = false;
        // At speed 2 this fade ends in about 0.5 s, before the background fade, so on a loss it is
        // the one that sets m_bFinish.
        StartCoroutine(DoAlpha(LoseSprite1.gameObject, 2.0f));
        iTween.MoveTo(LoseSprite1.gameObject, iTween.Hash("position", new Vector3(0, 180, -1), "time", 2, "islocal", true));
        yield return new WaitForSeconds(1);
        LoseSprite2.gameObject.active = true;
        StartCoroutine(DoAlpha(LoseSprite2.gameObject, 2.0f));
        iTween.MoveTo(LoseSprite2.gameObject, iTween.Hash("position", new Vector3(0, 110, -1), "time", 2, "islocal", true));

        //光效播放
        StartCoroutine(DoGlareSpriteShow(false));
    }

    /// <summary>
    /// Alpha starts at 0 and rises by deltaTime*speed each frame; at speed 2 and 60 fps it gains
    /// about 0.033 a frame and passes 1 after about 31 frames. The last value set is slightly above
    /// 1.
    /// </summary>
    IEnumerator DoAlpha(GameObject go, float speed)
    {
        UISprite sp = go.GetComponent<UISprite>();
        float alpha = 0;
        while(true)
        {
            alpha+=Time.deltaTime * speed;
            sp.alpha = alpha;
            if(alpha > 1)
                break;
            yield return 0;
        }
        yield return new WaitForSeconds(1.0f);
        m_bFinish = true;
    }

    IEnumerator DoGlareSpriteShow(bool bWin)
    {
        yield return new WaitForSeconds(0.3f);
        // On a loss DoLose has already called this; that first call resets the income to -1, so no
        // second popup appears.
        OnPVPSilverIncomesShow();

        UISprite sp = null;
        int speed = 100;
        if (bWin)
        {
            // Instantiates a fresh copy of the atlas prefab under this object on every call.
            Object obj = Resources.Load("Atlases/BattleResult Atlas", typeof(GameObject));
            GameObject go = Instantiate(obj) as GameObject;
            go.transform.parent = transform;
            UIAtlas atlas = go.GetComponent<UIAtlas>();
    
            if (null != atlas)
            {
                sp = NGUITools.AddSprite(WinWnd.gameObject, atlas, atlas.spriteList[0].name);
                if (null != sp)
                {
                    sp.MakePixelPerfect();
                    sp.transform.localPosition = new Vector3(0,0,0);
                    sp.transform.localScale = new Vector3(640, 640, 0);
                }
                // If the atlas is missing on a win, speed stays 100 and sp stays null.
                speed = 200;
            }
        }
        else
        {
            Object obj = Resources.Load("Atlases/BattleResult Atlas", typeof(GameObject));
            GameObject go = Instantiate(obj) as GameObject;
            go.transform.parent = transform;
            UIAtlas atlas = go.GetComponent<UIAtlas>();

            if (null != atlas)
            {
                // A loss uses sprite index 1 at y 130 and keeps the default 100 degrees per
                // second.
                sp = NGUITools.AddSprite(LoseWnd.gameObject, atlas, atlas.spriteList[1].name);
                if (null != sp)
                {
                    sp.MakePixelPerfect();
                    sp.transform.localPosition = new Vector3(0,130,0);
                    sp.transform.localScale = new Vector3(640, 640, 0);
                }
            }
        }
        float alpha = 0;
        // Never exits: alpha reaches 1 in about 0.5 s and is clamped, while the sprite keeps
        // turning about the negative z axis every frame until the object is disabled or destroyed.
        while(true)
        {
            alpha+=Time.deltaTime*2;
            if(alpha > 1)
                alpha = 1;
            sp.alpha = alpha;
            sp.transform.Rotate(-Vector3.forward * (Time.deltaTime*speed));
            yield return 0;
        }

    }

    public void OnClick()
    {
        // Clicks before m_bFinish is set are ignored.
        if (m_BattleResultShow != null && m_bFinish)
        {
            m_BattleResultShow(false);
        }

    }

    public void OnAgainBtnClick()
    {
        // 弹出提示框，继续闯关还是继续战斗
        Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BattleRevive, null);
        // The tip is opened first, then its revive data is set on tipsUI.
        Globals.Instance.GUIListener.tipsUI.SetBattleReviveData(m_TotalCostSilver);	
    }

    public void OnLeaveBtnClick()
    {
        // Auto battle is turned off before the leave-stage command is sent.
        Globals.Instance.AutoBattleManager.enableAutoBattle(false);	
        NetSender.Instance.SendLeaveStageCmd();
    }

    void OnBeachHeadConquerShow()
    {
        if (m_BattleResultShow != null && m_bFinish)
        {
            m_BattleResultShow(false);
        }

    }
    /// <summary>比较按钮响应 </summary>
    public void OnCompareBtnClick()
    {
        Globals.Instance.GUIListener.battleSceneUI.OnPVPCompareSandboxShow();
        Destroy(gameObject);
    }
    /// <summary>离开按钮响应 </summary>
    public void OnPvPLeaveBtnClick()
    {
        //删除战斗界面，显示主界面

        Globals.Instance.GUIListener.EnterMainUI(false);

        // The PvP UI is opened after the main UI is entered; the music switches and this screen
        // destroys itself.
        Globals.Instance.GUIListener.OnPvpUIShow(true);

         Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.MainPageSound);
        Destroy(gameObject);
    }
	/// <summary> 显示PVP收入 </summary>
    void OnPVPSilverIncomesShow()
    {
	    // 竞技获得钱
		if (Globals.Instance.BattleManager.isInPVP && Globals.Instance.BattleManager.m_PVPSilverIncomes > 0)
		{
		    // For example, income 300 gives string 23 followed by "+300".
		    string strStr = Globals.Instance.LangManager.GetString(23)+"+"+Globals.Instance.BattleManager.m_PVPSilverIncomes;
			Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle, strStr);
			
            // Setting -1 makes the > 0 check fail on later calls, so each income pops up only
            // once.
            Globals.Instance.BattleManager.m_PVPSilverIncomes = -1;
		}
    }
}
