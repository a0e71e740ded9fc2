// The game's own Globals (missing from the first commit): the root object of the first scene. It holds the managers and the
// UI router, lets one request to the server wait for its answer at a time, and opens the reconnect window when the connection is gone.
using System;
using UnityEngine;

public class Globals : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if there are several instances the last one to wake wins.
    /// </summary>
    public static Globals Instance;

    public string platform = "standalone";
    public int ServerIsConnect;      // 2 once the server has let the player in (NetReceiver); 0 when the connection is gone
    public float WidthScale = 1f;    // the screen's width against the 640x960 the screens are laid out for

    public BundleManager BundleManager;
    public LangManager LangManager;
    public PlayerManager PlayerManager;
    public CardManager CardManager;
    public CardExpManager CardExpManager;
    public StageManager StageManager;
    public QuestManager QuestManager;
    public ActiveManager ActiveManager;
    public HelpManager HelpManager;
    public OtherDataManager OtherDataManager;
    public LevelManager LevelManager;
    public ItemManager ItemManager;
    public PVPManager PVPManager;
    public CreateCardHelper CreateCardHelper;
    public ShareManager ShareManager;
    public PaymentManager PaymentManager;
    public IconManager IconManager;  // made at enter-game (LoadIconManager)

    private GUIListener m_GUIListener;
    private BattleManager m_BattleManager;
    private SoundManager m_SoundManager;
    private PopupNumberManager m_PopupNumberManager;
    private AutoBattleManager m_AutoBattleManager;
    private DataAnalysisManager m_DataAnalysisManager;
    private SkillDataManager m_SkillDataManager;
    private bool m_WaitingServer;

    // The scene's components: found on this object or in the scene, else added to this object.
    public GUIListener GUIListener { get { return Find(ref m_GUIListener); } }
    public BattleManager BattleManager { get { return Find(ref m_BattleManager); } }
    public SoundManager SoundManager { get { return Find(ref m_SoundManager); } }
    public PopupNumberManager PopupNumberManager { get { return Find(ref m_PopupNumberManager); } }
    public AutoBattleManager AutoBattleManager { get { return Find(ref m_AutoBattleManager); } }
    public DataAnalysisManager DataAnalysisManager { get { return Find(ref m_DataAnalysisManager); } }
    public SkillDataManager SkillDataManager { get { return Find(ref m_SkillDataManager); } }

    void Awake()
    {
        Instance = this;
        // 640x960 gives 1. 768x1024 gives 0.75 / 0.6667 = 1.125.
        WidthScale = (float)Screen.width / Screen.height / (640f / 960f);
        // the config tables come through the BundleManager, which every other constructor uses
        BundleManager = new BundleManager();
        LangManager = new LangManager();
        PlayerManager = new PlayerManager();
        CardManager = new CardManager();
        CardExpManager = new CardExpManager();
        StageManager = new StageManager();
        QuestManager = new QuestManager();
        ActiveManager = new ActiveManager();
        HelpManager = new HelpManager();
        OtherDataManager = new OtherDataManager();
        LevelManager = new LevelManager();
        ItemManager = new ItemManager();
        PVPManager = new PVPManager();
        CreateCardHelper = new CreateCardHelper();
        ShareManager = new ShareManager();
        PaymentManager = new PaymentManager();
    }

    /// <summary>
    /// The component is looked up once and cached. Unity's bool test is false for a destroyed
    /// component, so a destroyed one is looked up again. Lookup order is this object, then the
    /// whole scene, then a new component added here, so the result is never null.
    /// </summary>
    T Find<T>(ref T field) where T : Component
    {
        if (!field)
        {
            field = GetComponent<T>();
            if (!field)
                field = (T)FindObjectOfType(typeof(T));
            if (!field)
                field = gameObject.AddComponent<T>();
        }
        return field;
    }

    public void LoadIconManager()
    {
        // Made at most once; later calls keep the first manager.
        if (IconManager == null)
            IconManager = new IconManager();
    }

    // One request at a time: false (send nothing) while the answer to the last one is awaited.
    public bool WaitFromServer()
    {
        if (m_WaitingServer)
            return false;
        // Every later request is refused until MsgFromServer or a disconnect clears this flag.
        m_WaitingServer = true;
        return true;
    }

    // A message came from the server (ToServer.handleProtoMessages).
    public void MsgFromServer()
    {
        m_WaitingServer = false;
    }

    // True while the player is in; otherwise the reconnect window shows and the session is offered again to the server
    // it came from (the answer, S2C_ENTER_GAME, lets the player in and closes the window).
    public bool CheckServerConnect()
    {
        if (ServerIsConnect == 2)
            return true;
        // Noted before showing, so Init runs only when the window did not exist before this call.
        bool shown = GUIListener.reconnectUI != null;
        GUIListener.OnReconnectUIShow(true);
        if (!shown)
            GUIListener.reconnectUI.Init();
        PlayerPropertyMain pm = PlayerManager.GetMainPlayer().m_property.m_mainPro;
        if (!string.IsNullOrEmpty(pm.m_SessionID) && NetSender.Instance.Connect(pm.m_ServerIP, pm.m_ServerPort))
        {
            // The flag is cleared so a request left waiting on the lost connection cannot block
            // the session check.
            m_WaitingServer = false;
            NetSender.Instance.SendCheckSessionID(pm.m_SessionID);
        }
        else
        {
            // With no session ID, or a failed connect, the window goes straight to its
            // disconnected state.
            GUIListener.reconnectUI.ServerDisconnect();
        }
        // Always false here, even when a reconnect is under way; the caller must not go on now.
        return false;
    }

    // The connection dropped (NetReceiver): no answer will come; the reconnect window offers to try again.
    public void ServerDisconnect()
    {
        ServerIsConnect = 0;
        m_WaitingServer = false;
        GUIListener.OnReconnectUIShow(true);
        GUIListener.reconnectUI.ServerDisconnect();
    }

    // Seconds as h:mm:ss.
    public string FormatTime(double seconds)
    {
        // Negative input is clamped to 0 and fractions are dropped. Hours do not wrap: 90061 gives
        // "25:01:01".
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, (long)seconds));
        return string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }
}
