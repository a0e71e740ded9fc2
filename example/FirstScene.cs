// The host's part (what Unity does when it opens the game): the first scene's root objects, built in code since engine scenes
// are not files here, then woken in the order the game needs (Globals first: every other Awake asks it for a manager).
using System;
using System.IO;
using UnityEngine;

public static class FirstScene
{
    // Builds the first scene; loginUrl ("host:port" of the login service) replaces LoginUI's url setting when given.
    public static void Load(string loginUrl = null)
    {
        GameObject globals = Root("Globals");
        foreach (Type t in new[] { typeof(Globals), typeof(GUIListener), typeof(BattleManager), typeof(SoundManager), typeof(PopupNumberManager),
            typeof(AutoBattleManager), typeof(DataAnalysisManager) })
            globals.AddComponent(t);
        SoundManager sound = globals.GetComponent<SoundManager>();
        string[] clips = { "BackgroundMusic", "BattleMusic", "BattleWin", "DrawCard", "GetCoins", "Levelup", "ComicBattle", "ComicLose" };
        sound.musicClips = Array.ConvertAll(clips, n => new AudioClip { name = n });

        GameObject net = Root("NetManager");
        net.AddComponent<NetManager>();
        GameObject skills = Root("SkillDataManager");
        skills.AddComponent<SkillDataManager>();
        GameObject background = Root("MainBackground");
        background.AddComponent<UISprite>().spriteName = "MainBackground";

        GameObject camera = Root("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        GameObject anchor = Child(camera, "Anchor");
        LoginUI login = BuildLoginUI(anchor);
        if (!string.IsNullOrEmpty(loginUrl))
            login.url = loginUrl;

        GUIListener gui = globals.GetComponent<GUIListener>();
        gui.loginUI = login;
        gui.MainBackground = background;

        globals.SetActive(true);
        Globals.Instance.PlayerManager.GetMainPlayer();
        foreach (GameObject root in new[] { net, skills, background, camera })
            root.SetActive(true);
    }

    // The login screen: server button, account name, the four buttons, and the PanelLogin child (account and password).
    static LoginUI BuildLoginUI(GameObject anchor)
    {
        GameObject go = Child(anchor, "LoginUI");
        LoginUI ui = go.AddComponent<LoginUI>();
        ui.serviceBtnLabel = Button(go, "ServiceBtn", go, "onShowServicesListBtnClick", null);
        ui.nameLabel = Child(go, "NameLabel").AddComponent<UILabel>();
        ui.enterGameLabel = Button(go, "EnterGameBtn", go, "onEnterGameBtnClick", "Label");
        ui.quickGameLabel = Button(go, "QuickStartBtn", go, "onQuickStarBtnClick", "Label");
        ui.loginSiglLabel = Button(go, "LoginBtn", go, "onLoginBtnClick", "Label");
        ui.logoutLabel = Button(go, "LogoutBtn", go, "onLogoutClick", "Label");
        ui.enterGameBtn = ui.enterGameLabel.transform.parent.gameObject.AddComponent<UIButton>();
        ui.fasterGameBtn = ui.quickGameLabel.transform.parent.gameObject.AddComponent<UIButton>();
        ui.loginBtn = ui.loginSiglLabel.transform.parent.gameObject.AddComponent<UIButton>();
        ui.logoutBtn = ui.logoutLabel.transform.parent.gameObject.AddComponent<UIButton>();

        GameObject panel = Child(go, "PanelLogin");
        PanelLogin pl = panel.AddComponent<PanelLogin>();
        pl.loginui = ui;
        pl.IDStr = Child(panel, "IDStr").AddComponent<UILabel>();
        pl.IDLabel = Input(panel, "ID");
        pl.PWStr = Child(panel, "PWStr").AddComponent<UILabel>();
        pl.PWLabel = Input(panel, "Password");
        Button(panel, "LoginBtn", panel, "OnLoginBtnClick", null).text = "Log in";
        Button(panel, "SignInBtn", panel, "OnSignInBtnClick", null).text = "Register";
        Button(panel, "RecentBtn", panel, "OnReacentLoginClick", null).text = "Recent";
        Button(panel, "ForgetPWBtn", panel, "OnForgetPWBtnClick", null).text = "Remember";
        Button(panel, "CloseBtn", panel, "OnCloseBtnClick", null).text = "Close";
        return ui;
    }

    // A button sending function to target on click; its label on the button itself, or on a child when labelChild is given.
    static UILabel Button(GameObject parent, string name, GameObject target, string function, string labelChild)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function;
        return (labelChild == null ? go : Child(go, labelChild)).AddComponent<UILabel>();
    }

    static UILabel Input(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        UILabel label = go.AddComponent<UILabel>();
        go.AddComponent<UIInput>().label = label;
        return label;
    }

    // A root made inactive at once, so that nothing under it wakes before the whole scene is built.
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // The game is still at work: the login spinner shows, or an answer of the server is awaited (the one-request gate is shut).
    public static bool Busy()
    {
        if (GameObject.Find("panelLoading") != null)
            return true;
        Globals g = Globals.Instance;
        if (!g)
            return false;
        if (!g.WaitFromServer())
            return true;
        g.MsgFromServer(); // the gate was open: leave it so
        return false;
    }

    // Runs one command, then frames until the game is no longer busy (a chain of requests may follow one click); false for quit.
    public static bool Run(Player player, string line)
    {
        if (!player.Execute(line))
            return false;
        for (int i = 0; i < 3 && Busy(); i++)
            player.Settle();
        return true;
    }

    // The player as the host runs it: after each command, frames go on until the 0.5 s polls of the login requests have seen their answers.
    public static Player NewPlayer()
    {
        return new Player { Busy = Busy, FramesAfterCommand = 20 };
    }

    // Unity's quit: NetManager closes the connection.
    public static void Quit()
    {
        GameObject net = GameObject.Find("NetManager");
        if (net != null)
            net.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
    }

    // The player's frames: commands from input until its end or quit.
    public static void Run(Player player, TextReader input)
    {
        player.Settle();
        string line;
        while ((line = input.ReadLine()) != null && Run(player, line))
        {
        }
    }
}
