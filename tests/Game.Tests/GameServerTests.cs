using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using myth;
using ProjectM;
using ProjectM.Network;
using Xunit;

// The game server stand-in, driven through the client's own network code.
[Collection("Client")]
public class GameServerTests : IDisposable
{
    private readonly GameServer.Server server = new GameServer.Server().Start(0, 0);
    private readonly HttpClient http = new HttpClient();

    public void Dispose()
    {
        Client.Instance.Close();
        server.Stop();
    }

    private JsonElement Post(string path, params string[] fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        HttpResponseMessage reply = http.PostAsync("http://127.0.0.1:" + server.HttpPort + "/" + path, new FormUrlEncodedContent(form)).Result;
        return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement;
    }

    // session/get for the passport, then C2S_LOGIN on a fresh connection.
    private void LogIn(string passport)
    {
        JsonElement session = Post("session/get", "passport", passport, "serverid", "1", "auth", "0");
        Assert.Equal(0, session.GetProperty("result").GetInt32());
        Assert.Equal("127.0.0.1", session.GetProperty("serverip").GetString());
        Assert.True(Client.Instance.Connect("127.0.0.1", session.GetProperty("serverport").GetInt32()));
        Client.Instance.Send(ProtoMessageBuilder.buildLogin(session.GetProperty("sessionid").GetString()));
    }

    // The next message of that type (others are skipped).
    private static T Next<T>(MessageType type) where T : class
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < 5000)
        {
            ProtoMessage msg = Client.Instance.Receive();
            if (msg != null && msg.Type == (int)type)
            {
                return msg.Data as T ?? (T)(object)msg;
            }
            if (msg == null)
            {
                System.Threading.Thread.Sleep(5);
            }
        }
        throw new TimeoutException("no " + type);
    }

    [Fact]
    public void ServiceListPointsAtItself()
    {
        JsonElement services = Post("services", "regionid", "1", "version", "0.8");
        Assert.Equal(0, services.GetProperty("result").GetInt32());
        Assert.Equal(2, services.GetProperty("services").GetArrayLength());
        Assert.Equal("http://127.0.0.1:" + server.HttpPort + "/", services.GetProperty("loginBaseUrl").GetString());
    }

    [Fact]
    public void NewPlayerCreatesCharacterLevelsUpACardAndFightsAStage()
    {
        Assert.Equal(0, Post("register.php", "key", "k", "username", "guan", "password", "pw", "email", "").GetProperty("status").GetInt32());
        JsonElement login = Post("login.php", "key", "k", "username", "guan", "password", "pw");
        Assert.Equal(0, login.GetProperty("status").GetInt32());
        LogIn(login.GetProperty("user").GetProperty("userid").GetString());
        Next<ProtoMessage>(MessageType.S2C_NO_CHARACTER);

        Client.Instance.Send(ProtoMessageBuilder.buildC2SCreateChar("Guan Yu", 1002));
        EnterGameCharProto me = Next<EnterGameRetProto>(MessageType.S2C_ENTER_GAME).enterGameChar;
        Assert.Equal("Guan Yu", me.name);
        Assert.Equal(3, me.sandbox.slots.values.Count);
        int leader = (int)me.sandbox.slots.values.First(v => v.id == me.sandbox.leader).value;
        Assert.Equal(1002, me.cards.cards.First(c => c.instId == leader).id);

        // Take the third card out of the team, then feed it to the leader: 100 silver for a 1-star card.
        Dictionary<int, long> team = me.sandbox.slots.values.Where(v => v.id != 2).ToDictionary(v => v.id, v => v.value);
        int food = (int)me.sandbox.slots.values.First(v => v.id == 2).value;
        Client.Instance.Send(ProtoMessageBuilder.buildSandboxChange((int)ProtoIndexes.C2S_SANDBOX_CHANGE, team, me.sandbox.leader, 5));
        Assert.Equal(2, Next<SandboxProto>(MessageType.S2C_SANDBOX_CHANGE).slots.values.Count);
        Client.Instance.Send(ProtoMessageBuilder.buildCardStrength((int)ProtoIndexes.C2S_STRENGTH_DO, leader, new List<int> { food }));
        Assert.Equal(food, Next<IntValueProto>(MessageType.S2C_REMOVE_CARD).value);
        CardLevelExperienceProto fed = Next<CardLevelExperienceProto>(MessageType.S2C_CARD_LEVEL_EXPERIENCE_CHANGE);
        Assert.Equal(leader, fed.cardInstId);
        Assert.Equal(me.silver - 100, Next<IntValueProto>(MessageType.S2C_SILVER_CHANGE).value);

        Client.Instance.Send(ProtoMessageBuilder.buildEnterStage((int)ProtoIndexes.C2S_PVE_BATTLE_ENTER, 0, false, 0));
        Assert.Equal(me.energy - 2, Next<IntValueProto>(MessageType.S2C_ENERGY_CHANGE).value);
        StageStateProto stage = Next<StageStateProto>(MessageType.S2C_ENTER_STAGE);
        Assert.Equal(0, stage.currentBattleId);
        Assert.NotEmpty(stage.currentBattleEnemies);

        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_PVE_BATTLE_START));
        BattleResultProto battle = Next<BattleResultProto>(MessageType.S2C_STAGE_RESULT);
        Assert.Contains(battle.fighters, f => f.id >= 6);
        BattleMessageProto hit = battle.battleRounds[0].battleActions[0].battleMessages[1];
        Assert.Equal((int)BattleMessageType.HitEffect, hit.type);
        BeEffectProto effect = (BeEffectProto)new MySerializer().Deserialize(new MemoryStream(hit.data), null, typeof(BeEffectProto));
        Assert.True(effect.changeHp > 0);
    }

    [Fact]
    public void WrongPasswordTakenNameAndUnknownSessionAreRefused()
    {
        Assert.Equal(0, Post("register.php", "username", "liu", "password", "pw").GetProperty("status").GetInt32());
        Assert.Equal(-2, Post("register.php", "username", "liu", "password", "other").GetProperty("status").GetInt32());
        Assert.Equal(-2, Post("login.php", "username", "liu", "password", "wrong").GetProperty("status").GetInt32());
        Assert.Equal(-1, Post("session/get", "passport", "nobody", "serverid", "1").GetProperty("result").GetInt32());

        LogIn(Post("login.php", "username", "liu", "password", "pw").GetProperty("user").GetProperty("userid").GetString());
        Next<ProtoMessage>(MessageType.S2C_NO_CHARACTER);
        Client.Instance.Send(ProtoMessageBuilder.buildC2SCreateChar("Liu Bei", 1004));
        Next<EnterGameRetProto>(MessageType.S2C_ENTER_GAME);

        LogIn(Post("fastlogin.php", "deviceid", "device-1").GetProperty("user").GetProperty("userid").GetString());
        Next<ProtoMessage>(MessageType.S2C_NO_CHARACTER);
        Client.Instance.Send(ProtoMessageBuilder.buildC2SCreateChar("Liu Bei", 1006));
        Next<ProtoMessage>(MessageType.S2C_NAME_CONFLICT);

        Assert.True(Client.Instance.Connect("127.0.0.1", server.TcpPort));
        Client.Instance.Send(ProtoMessageBuilder.buildLogin("no-such-session"));
        Next<ProtoMessage>(MessageType.S2C_LOGIN_FAIL);
    }
}
