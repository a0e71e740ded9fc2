/*
 * Drives the client's first scene: choosing a server, registering and logging in, quick start,
 * creating a character, the main page, and reconnecting after the server goes away. The error
 * paths are checked by the language id of the tip each one shows. Two tests stop the shared server
 * and start it again on the same ports. The next-start check reloads the client so that values
 * kept in PlayerPrefs are read back.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The start (example/): jobs J1-J4 from the first scene, and the tips of their error paths.
public class StartTests : JobTest
{
    [Fact]
    public void J1_LogsInWithARegisteredAccountOnTheChosenServer()
    {
        // Before a server is chosen, the service button shows text 222 behind the yellow color
        // tag.
        Assert.StartsWith("[fff000]" + Lang(222), Text("LoginUI/ServiceBtn"));
        Do("click LoginUI/ServiceBtn");
        // The entry named 1 is Server 2, and choosing it stores "2" as LastServiceID.
        Assert.Equal("Server 2", Text("ServiceChoiceUI/List/New Game Object/1/Name"));
        Do("click \"New Game Object/1\"");
        Assert.Null(GameObject.Find("ServiceChoiceUI"));
        Assert.StartsWith("[fff000]Server 2", Text("LoginUI/ServiceBtn"));
        // Registering closes the sign-in panel and fills in the login ID.
        Register("zhaoyun", "spear1");
        Assert.Null(GameObject.Find("PanelSignIn"));
        Assert.Equal("zhaoyun", Text("PanelLogin/ID"));
        Do("click PanelLogin/LoginBtn");
        Assert.NotNull(GameObject.Find("SelectRoleUI(Clone)"));
        // Once role selection opens, the login UI is hidden, not destroyed.
        Assert.False(Globals.Instance.GUIListener.loginUI.gameObject.activeSelf);
        Assert.Equal("2", PlayerPrefs.GetString("LastServiceID"));
        Assert.False(string.IsNullOrEmpty(Main().m_SessionID));

        // next start: the last server is restored and the account is among the recent logins
        Load("127.0.0.1:" + server.HttpPort, true);
        // On the next start, Server 2 is shown again, and the recent list fills in both name and
        // password.
        Assert.StartsWith("[fff000]Server 2", Text("LoginUI/ServiceBtn"));
        Do("click PanelLogin/RecentBtn", "click zhaoyun");
        Assert.Equal("zhaoyun", Text("PanelLogin/ID"));
        Assert.Equal("spear1", Text("PanelLogin/Password"));
    }

    [Fact]
    public void J1_QuickStartNeedsAServerThenLogsInByTheDeviceId()
    {
        // send calls the handler directly; with no server chosen, quick start only shows tip 222.
        Do("send LoginUI onQuickStarBtnClick");
        Assert.Equal(Lang(222), Text("TipsUI(Clone)/Desc"));
        // After choosing the first server, the same call reaches role selection without an
        // account.
        Do("click SilverLessWnd/ReturnBtn", "click LoginUI/ServiceBtn", "click \"New Game Object/0\"", "send LoginUI onQuickStarBtnClick");
        Assert.NotNull(GameObject.Find("SelectRoleUI(Clone)"));
    }

    [Fact]
    public void J1_EmptyNameOrPasswordAndAWrongPasswordShowTheirTips()
    {
        // Empty name and password give tip 196; a wrong password gives tip 195, keeps the login
        // panel and shows no loading panel.
        Do("click PanelLogin/LoginBtn");
        Assert.Equal(Lang(196), Text("TipsUI(Clone)/Desc"));
        Do("click SilverLessWnd/ReturnBtn");
        Register("machao", "horse1");
        Do("type PanelLogin/Password wrong", "click PanelLogin/LoginBtn");
        Assert.Equal(Lang(195), Text("TipsUI(Clone)/Desc"));
        Assert.NotNull(GameObject.Find("LoginUI/PanelLogin"));
        Assert.Null(GameObject.Find("panelLoading"));
    }

    [Fact]
    public void J1_ServerDownShowsTheNetErrorTipAndRetries()
    {
        // The port is saved so the replacement server can listen on it again.
        int port = server.HttpPort;
        server.Stop();
        Load("127.0.0.1:" + port);
        Assert.Equal(Lang(133), Text("TipsUI(Clone)/Desc"));
        // getServices is null while the server list could not be fetched.
        Assert.Null(Globals.Instance.GUIListener.loginUI.getServices());
        // server is replaced by the new instance; closing the tip then fetches the list again.
        server = new Server().Start(port, 0);
        Do("click SilverLessWnd/ReturnBtn");
        Assert.Null(GameObject.Find("TipsUI(Clone)"));
        Assert.NotNull(Globals.Instance.GUIListener.loginUI.getServices());
    }

    [Fact]
    public void J2_CreatesACharacterWithTheChosenCard()
    {
        Do("click LoginUI/EnterGameBtn", "click Card1");
        Assert.NotNull(GameObject.Find("ShowCardWnd/Slot0/CardIcon"));
        // A one-letter name is refused with tip 75.
        Do("click NextBtn", "type InputUserNameWnd/Name x", "click BeginBtn");
        Assert.Equal(Lang(75), Text("TipsUI(Clone)/Desc"));
        Do("click SilverLessWnd/ReturnBtn", "click RandomBtn");
        string random = Text("InputUserNameWnd/Name");
        // The random name must pass Utility.InputStringChk; on failure the name is the assertion
        // message.
        Assert.True(Utility.InputStringChk(random), random);
        Do("type InputUserNameWnd/Name Guanyu", "click BeginBtn");
        Assert.Null(GameObject.Find("SelectRoleUI(Clone)"));
        Assert.Equal("Guanyu", Main().m_name);
        // The chosen card's id is stored under KDSG_LEADER_PARTY and is the card in the team's
        // leader slot.
        Assert.Equal(1004, PlayerPrefs.GetInt("KDSG_LEADER_PARTY"));
        PlayerPropertyCard cards = Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_CardPro;
        // slots is indexed by leader to get the leader's card id.
        Assert.Equal(1004, cards.GetCard((int)Main().m_SandboxInfo.slots[Main().m_SandboxInfo.leader]).id);
    }

    [Fact]
    public void J2_ATakenNameIsRefused()
    {
        CreateCharacter("Card0", "Zhangfei");
        Load("127.0.0.1:" + server.HttpPort);
        Register("other", "pw1234");
        Do("click PanelLogin/LoginBtn", "click Card2", "click NextBtn", "type InputUserNameWnd/Name Zhangfei", "click BeginBtn");
        // A refused name keeps the name window open and leaves the main player's name empty.
        Assert.NotNull(GameObject.Find("InputUserNameWnd/BeginBtn"));
        Assert.Equal("", Main().m_name);
    }

    [Fact]
    public void J3_MainPageShowsTheInfoBarAndTheTeam()
    {
        CreateCharacter("Card1", "Liubei");
        GameServer.Player p = ServerPlayer();
        Assert.Equal("Liubei", Text("Panel-Maininfo/Name"));
        // Energy reads current over the level-0 maximum; exp starts at 0 over the level-0 need.
        Assert.Equal(p.Energy + "/" + Globals.Instance.LevelManager.GetLevelData(0).maxEnergy, Text("Panel-Maininfo/Energy/Label"));
        Assert.Equal("0/" + Globals.Instance.LevelManager.GetLevelData(0).needExp, Text("Panel-Maininfo/Exp/Label"));
        Assert.Equal((p.Gold1 + p.Gold2).ToString(), Text("Panel-Maininfo/Gold"));
        Assert.Equal("1", Text("Panel-Maininfo/MailBtn/Num"));
        // Level 1 shows as the num_1 digit sprite and VIP 0 as vip_0.
        Assert.Equal("num_1", GameObject.Find("Panel-Maininfo/Level/0").GetComponent<UISprite>().spriteName);
        Assert.Equal("vip_0", GameObject.Find("Panel-Maininfo/Vip1").GetComponent<UISprite>().spriteName);
        // One token sprite is drawn for each token the server holds.
        Assert.Equal(p.Token, GameObject.Find("Panel-Maininfo/Tokens").GetComponentsInChildren<UISprite>().Length);
        Assert.NotNull(GameObject.Find("Panel-FuncBtn/Wnd/BattleBtn"));
        Assert.Equal("H1004", GameObject.Find("Team/Slot0/HeadIcon").GetComponent<UISprite>().spriteName);
        // Three of the five team slots hold a head icon after creation.
        Assert.Equal(3, Enumerable.Range(0, 5).Count(i => GameObject.Find("Team/Slot" + i + "/HeadIcon") != null));
        Assert.True(int.Parse(Text("MainPageWnd/Wnd0/Power")) > 0);
        // live change: the accumulated-login gift (asked for by its window half a second after it opens) raises silver, and the bar follows
        Assert.NotNull(GameObject.Find("AccumulateLoginUI(Clone)"));
        // One second covers the half-second delay before the gift request; the bar then shows the
        // server's silver.
        Do("wait 1");
        Assert.Equal(p.Silver, Main().m_silver);
        Assert.True(p.Silver > 10000);
        Assert.Equal(p.Silver.ToString(), Text("Panel-Maininfo/Silver"));
    }

    [Fact]
    public void J4_ReconnectsWhenTheServerIsBack()
    {
        CreateCharacter("Card2", "Sunquan");
        int http = server.HttpPort, tcp = server.TcpPort;
        server.Stop();
        // Running the player for a second after the stop lets the client notice the lost
        // connection.
        player.RunFor(1);
        Assert.Equal(Lang(133), Text("ReconnectUI(Clone)/Tip"));
        Assert.NotNull(GameObject.Find("ReconnectUI(Clone)/TryWnd/TryBtn"));
        // A try while the server is down keeps the reconnect window open.
        Do("click TryBtn");
        Assert.NotNull(GameObject.Find("ReconnectUI(Clone)/TryWnd/TryBtn"));
        // The server restarts on the ports saved above.
        server.Start(http, tcp);
        Do("click TryBtn");
        player.RunFor(1);
        Assert.Null(GameObject.Find("ReconnectUI(Clone)"));
        // After the retry, ServerIsConnect is 2 and the main page returns with the character's
        // name.
        Assert.Equal(2, Globals.Instance.ServerIsConnect);
        Assert.Equal("Sunquan", Text("Panel-Maininfo/Name"));
        Assert.NotNull(GameObject.Find("Panel-FuncBtn/Wnd/MainPageBtn"));
    }
}
