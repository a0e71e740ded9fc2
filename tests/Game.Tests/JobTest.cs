using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Player = UnityEngine.Player;
using Xunit;

// What every job's test shares: the first scene loaded by FirstScene as example/ does, the server stand-in in-process on free
// ports, and the job driven with the player's commands.
[Collection("Client")]
public abstract class JobTest : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick free ports, so several runs don't collide; the scene URL reads
    /// HttpPort back once the server is up.
    /// </summary>
    protected Server server = new Server().Start(0, 0);
    protected Player player;

    protected JobTest()
    {
        Load("127.0.0.1:" + server.HttpPort);
    }

    public void Dispose()
    {
        // The scene quits before the server stops, so the client isn't left talking to a closed
        // server.
        FirstScene.Quit();
        Player.Reset();
        server.Stop();
    }

    // A fresh scene; PlayerPrefs (in memory) are kept for a next start on the same device, else new.
    protected void Load(string url, bool sameDevice = false)
    {
        FirstScene.Quit();
        Player.Reset();
        // Drains replies left from the previous scene, so the new one doesn't handle a stale
        // answer as its own.
        while (ProjectM.Network.Client.Instance.Receive() != null)
        {
        }
        if (!sameDevice)
            PlayerPrefs.FilePath = null;
        Debug.Out = TextWriter.Null;
        FirstScene.Load(url);
        player = FirstScene.NewPlayer();
        player.Out = TextWriter.Null;
        player.Settle();
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            FirstScene.Run(player, line);
    }

    protected static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active " + path);
        return go.GetComponent<UILabel>().text;
    }

    protected static string Lang(int id)
    {
        return Globals.Instance.LangManager.GetString(id);
    }

    protected static PlayerPropertyMain Main()
    {
        return Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_mainPro;
    }

    protected GameServer.Player ServerPlayer()
    {
        // The server handles sessions on its own threads, so this reads them under its lock. First
        // throws if no session has a player yet.
        lock (server.Game)
            return server.Game.Sessions.Select(s => s.Player).First(p => p != null);
    }

    protected void Register(string name, string password)
    {
        Do("click PanelLogin/SignInBtn", "type PanelSignIn/ID " + name, "type PanelSignIn/Password " + password, "click PanelSignIn/OKBtn");
    }

    // J1 by the AnySDK stand-in and the enter button, then J2 with the given starting card and name.
    protected void CreateCharacter(string card, string name)
    {
        Do("click LoginUI/EnterGameBtn", "click " + card, "click NextBtn", "type InputUserNameWnd/Name " + name, "click BeginBtn");
    }

    // A click on the n-th active row (from 0) of a list whose rows the game makes from one prefab, so they share a name.
    protected void ClickRow(string list, int n)
    {
        GameObject row = GameObject.Find(list).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ElementAt(n);
        Collider col = row.GetComponent<Collider>();
        // A disabled collider marks a greyed row, and the click is skipped as the UI would ignore
        // it. A row with no collider is still clicked.
        if (col == null || col.enabled)
            row.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        player.Settle();
    }

    // Half seconds of game time until done holds (a minute at most): battles take game time, and the server's answers real time.
    protected bool Until(Func<bool> done)
    {
        // At most 120 half-second steps. done() is checked once more after the loop, so the last
        // wait still counts.
        for (float t = 0; t < 60 && !done(); t += 0.5f)
            Do("wait 0.5");
        return done();
    }
}
