/*
 * Drives the client through the settings window, the help pages and the card draw, and checks the
 * UI tree, PlayerPrefs and server state after each step. Each test starts from CreateCharacter and
 * finds widgets by their hierarchy paths, so the path constants and child indexes tie the tests to
 * the window layout. Restart is shared by two tests. It changes the server player under the game
 * lock, then loads the client again and enters the game, so later checks see a fresh start that
 * reads back the stored preferences.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Settings (J31), help pages (J32) and the share of a drawn 5-star card (J33), from the main page.
public class SettingsTests : JobTest
{
    /// <summary>
    /// Both paths end at the List object whose children are the rows; RowText and Marked index into
    /// them by position, so row 0 is the first child.
    /// </summary>
    const string SettingsList = "SettingsUI(Clone)/Wnd/Draggable/List", HelpList = "HelpListWnd/Panel-ScrollList/List";

    /// <summary>
    /// Reads the label of a named child of row i; if the list, the row or the child is absent, it
    /// throws and the test fails at that step.
    /// </summary>
    static string RowText(string list, int i, string child)
    {
        return GameObject.Find(list).transform.GetChild(i).Find(child).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// A row counts as on when its Mark child is active, so the state is read from the widget, not
    /// from PlayerPrefs.
    /// </summary>
    static bool Marked(int row)
    {
        return GameObject.Find(SettingsList).transform.GetChild(row).Find("Mark").gameObject.activeSelf;
    }

    // The next start on this device, today's login gifts taken (no gift or sign-in window opens).
    void Restart()
    {
        // Player state is changed only while holding the lock on server.Game, the same lock the
        // other tests take before reading server state.
        lock (server.Game)
        {
            ServerPlayer().CumReward = 0;
            ServerPlayer().ConsFlag = 127;
        }
        // Loads the client again at the local HTTP port with true as the second argument, as the
        // other next-start step does, then enters the game from the login window.
        Load("127.0.0.1:" + server.HttpPort, true);
        Do("click LoginUI/EnterGameBtn");
    }

    [Fact]
    public void J31_MusicAndSoundEffectsToggleAndStaySoAtTheNextStart()
    {
        CreateCharacter("Card1", "Liubei");
        Do("click Panel-FuncBtn/Wnd/SettingBtn");
        Assert.Equal(Lang(139), RowText(SettingsList, 0, "Title"));
        Assert.Equal(Lang(140), RowText(SettingsList, 1, "Title"));
        Assert.True(Marked(0) && Marked(1));
        Assert.NotNull(GameObject.Find("MusicOb/BackgroundMusic"));
        // ItemSettings(Clone) finds the first row here, the music row; the second row is clicked
        // through ClickRow.
        Do("click ItemSettings(Clone)");
        Assert.True(Globals.Instance.SoundManager.bSoundClosed);
        Assert.Null(GameObject.Find("MusicOb/BackgroundMusic"));
        Assert.False(Marked(0));
        Assert.True(Marked(1));
        Assert.Equal(0, PlayerPrefs.GetInt("KDSG_MUSIC"));
        ClickRow(SettingsList, 1);
        // Sound effects off means both a zero NGUI volume and a stored 0f under KDSG_SE, while
        // music is stored as an int under KDSG_MUSIC.
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("KDSG_SE"));
        Assert.False(Marked(1));
        Do("click SettingsUI(Clone)/Wnd/ReturnBtn");
        Assert.Null(GameObject.Find("SettingsUI(Clone)"));
        Assert.NotNull(GameObject.Find("MainPageWnd"));

        // next start on this device: both stay off (no music on the main page), and the rows say so; then both on again
        NGUITools.soundVolume = 1f; // what a new process starts with
        // NGUITools.soundVolume is static and outlives the reload, so it is set to 1 first; the 0
        // read after Restart can then come only from the stored preference.
        Restart();
        Assert.True(Globals.Instance.SoundManager.bSoundClosed);
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.Null(GameObject.Find("MusicOb/BackgroundMusic"));
        Do("click Panel-FuncBtn/Wnd/SettingBtn");
        Assert.False(Marked(0) || Marked(1));
        // Clicking both rows again turns music and effects back on, and each stored value returns
        // to 1.
        Do("click ItemSettings(Clone)");
        ClickRow(SettingsList, 1);
        Assert.NotNull(GameObject.Find("MusicOb/BackgroundMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("KDSG_MUSIC"));
        Assert.Equal(1f, NGUITools.soundVolume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("KDSG_SE"));
        Assert.True(Marked(0) && Marked(1));
    }

    [Fact]
    public void J32_HelpListsTheStrategyPagesAndShowsEach()
    {
        CreateCharacter("Card0", "Zhangfei");
        Do("click Panel-FuncBtn/Wnd/HelpBtn", "wait 1");
        // Expected titles and contents come from HelpManager's data, so only the count of three
        // and the order are fixed here.
        HelpData[] pages = Globals.Instance.HelpManager.m_HelpDatas;
        Assert.Equal(3, GameObject.Find(HelpList).transform.childCount);
        for (int i = 0; i < pages.Length; i++)
            Assert.Equal(pages[i].m_title, RowText(HelpList, i, "Name"));
        // The list page has no return button; it appears only on a content page, and returning
        // from there rebuilds the list with the same three rows.
        Assert.Null(GameObject.Find("HelpUI(Clone)/Wnd/ReturnBtn"));
        Do("click ItemHelp(Clone)");
        Assert.Equal(pages[0].m_content, Text("HelpContentWnd/Panel-ScrollList/List/Desc"));
        Assert.Null(GameObject.Find("HelpListWnd"));
        Do("click HelpUI(Clone)/Wnd/ReturnBtn", "wait 1");
        Assert.Null(GameObject.Find("HelpContentWnd"));
        Assert.Equal(3, GameObject.Find(HelpList).transform.childCount);
        // Row 2 must open the third page, so the row index maps to the page at the same index.
        ClickRow(HelpList, 2);
        Assert.Equal(pages[2].m_content, Text("HelpContentWnd/Panel-ScrollList/List/Desc"));
    }

    [Fact]
    public void J31_J32_TheTabsSwitchBetweenHelpAndSettings()
    {
        CreateCharacter("Card2", "Sunquan");
        Do("click Panel-FuncBtn/Wnd/HelpBtn", "wait 1", "click HelpUI(Clone)/Wnd/SettingBtn");
        Assert.Null(GameObject.Find("HelpUI(Clone)"));
        Assert.Equal(2, GameObject.Find(SettingsList).transform.childCount);
        Do("click SettingsUI(Clone)/Wnd/HelpBtn", "wait 1");
        Assert.Null(GameObject.Find("SettingsUI(Clone)"));
        Assert.Equal(3, GameObject.Find(HelpList).transform.childCount);
        // After switching back, the help window is the listener's current global object.
        Assert.Same(Globals.Instance.GUIListener.helpUI, Globals.Instance.GUIListener.GlobalObj);
    }

    [Fact]
    public void J33_OnlyA5StarDrawOffersTheShareAndItIsPostedOnce()
    {
        CreateCharacter("Card1", "Guanyu");
        lock (server.Game)
            ServerPlayer().Gold2 = 5000;
        // The loop ends only when a 5-star draw has been shared and a lower draw has been seen
        // without a share button; 100 rounds is the limit.
        bool shared = false, notOffered = false;
        for (int n = 0; !shared || !notOffered; n++)
        {
            Assert.True(n < 100, "no 5-star card in 100 draws of the gold pack");
            // Each round restarts, so every draw begins from the same main page with no gift
            // window in the way.
            Restart();
            var log = new StringWriter();
            // Debug output goes to a new writer each round, so the share count below covers only
            // this round.
            Debug.Out = log;
            Do("click Panel-FuncBtn/Wnd/DrawCardBtn", "click ItemDrawCard(Clone)/DrawBtn", "click EnergyLessWnd/ConfirmBtn", "wait 3");
            int drawn;
            lock (server.Game)
                drawn = ServerPlayer().Cards.Last().Id;
            bool fiveStar = Globals.Instance.CardManager.GetCardData(drawn).m_StarLevel > 4;
            Assert.Equal("H" + drawn, GameObject.Find("DrawCardScene(Clone)/CardIcon/Sprite/card").GetComponent<UISprite>().spriteName);
            Assert.Equal(fiveStar, GameObject.Find("DrawCardScene(Clone)/ShareBtn") != null);
            if (!fiveStar)
            {
                notOffered = true;
                continue;
            }
            Assert.Equal(Lang(188), Globals.Instance.GUIListener.drawCardScene.m_ShareBtnStr.text);
            // The share button is clicked twice, yet the log may hold only one share line and
            // isNeedShare must end cleared.
            Do("click DrawCardScene(Clone)/ShareBtn", "click DrawCardScene(Clone)/ShareBtn");
            Assert.Single(Regex.Matches(log.ToString(), @"share: I drew a new card! \[screenshot: STAGE_GACHA at "));
            Assert.False(Globals.Instance.ShareManager.isNeedShare);
            shared = true;
        }
    }
}
