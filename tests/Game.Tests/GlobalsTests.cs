/*
 * Builds Globals the way the first scene does, then checks what its managers load. NewGlobals
 * resets the engine state and puts Globals and a fixed set of managers on one object. The checks
 * read table values through the managers, the request gate that lets one request wait at a time,
 * and ProtoData's parsing of rows that each carry a length prefix.
 */
using System.IO;
using m_client;
using UnityEngine;
using Xunit;

// Globals as the first scene builds it, the tables its managers read, the request gate and ProtoData.
[Collection("Client")]
public class GlobalsTests
{
    private static Globals NewGlobals()
    {
        // Starts from a reset engine state, so objects from an earlier run in the Client
        // collection do not leak in.
        UnityEngine.Player.Reset();
        GameObject root = new GameObject("Globals");
        root.AddComponent<Globals>();
        foreach (System.Type t in new[] { typeof(GUIListener), typeof(BattleManager), typeof(SoundManager), typeof(PopupNumberManager),
                     typeof(AutoBattleManager), typeof(DataAnalysisManager), typeof(SkillDataManager) })
        {
            root.AddComponent(t);
        }
        return Globals.Instance;
    }

    [Fact]
    public void FirstSceneReadsEveryTable()
    {
        Globals g = NewGlobals();
        Assert.Same(g.GetComponent<SoundManager>(), g.SoundManager);
        Assert.Same(g.GetComponent<SkillDataManager>(), g.SkillDataManager);
        // IconManager stays null until LoadIconManager is called.
        Assert.Null(g.IconManager);
        g.LoadIconManager();
        Assert.Equal("H1001", g.IconManager.GetHeadIcon("H1001", 1).GetComponent<UISprite>().spriteName);

        Assert.Equal(5, g.CardManager.m_CardData1.Count);
        Assert.Equal("Spearman", g.CardManager.GetCardData(1002).m_CardName);
        Assert.Equal(2, g.CardManager.m_CardBagDatas.Count);
        Assert.Equal(50, g.CardExpManager.GetCardExpData(1).m_TotalExp);   // a level-1 card is worth 12 exp as food
        // Card exp data ends before level 51, which is why level-up caps at 50.
        Assert.Null(g.CardExpManager.GetCardExpData(51));
        Assert.Equal(3, g.StageManager.GetStageDataBySectionID(1).Count);
        Assert.Equal("Rebel Chief", g.StageManager.GetActStageData(1).StageName);
        Assert.Equal(1000, g.QuestManager.GetQuestData(1).m_RewardSilver);
        Assert.Equal(5, g.ActiveManager.m_ContSignData.Count);
        Assert.Equal(30, g.ActiveManager.m_AccuLoginGiftData.Length);
        Assert.Equal("Battle", g.HelpManager.GetHelpData(1).m_title);
        Assert.Equal(60, g.OtherDataManager.GetVipData(12).m_MaxSlot);
        Assert.Equal(100f, g.OtherDataManager.GetOtherData(9).m_Value);

        Assert.Equal(100, g.LevelManager.GetLevelData(0).needExp);
        Assert.Equal(52, g.LevelManager.GetLevelData(0).maxEnergy);
        // Level data for player level 50 is absent.
        Assert.Null(g.LevelManager.GetLevelData(50));
        Assert.Equal(4, g.LevelManager.GetLevelData(2, BeachHeadBuildUI.BuildType.BT_Barrack).level);
        Assert.Equal(4, g.ItemManager.GetComposedItemData().Count);
        Assert.Equal(5, g.ItemManager.GetItemData(2001).m_needItems[1000]);
        Assert.Equal(200, g.PVPManager.GetPvpData(1).m_exp);
        Assert.Null(g.PVPManager.GetPvpData(10));

        Assert.Equal("Quick start", g.LangManager.GetString(207));
        Assert.Equal("Rank 3", g.LangManager.GetStringWithArgs(214, "3"));
        Assert.Equal("Life", g.LangManager.GetString((int)StringIndex.STR_Col_LIFE));
        Assert.Contains("\n", g.LangManager.GetString((int)LangTable.LK.Bulletin_Title));
        // Nothing is being paid for on a fresh Globals.
        Assert.False(g.PaymentManager.Paying(1));
        // 3665 s = 1 h + 1 min + 5 s; minutes and seconds are padded to two digits.
        Assert.Equal("1:01:05", g.FormatTime(3665L));
    }

    [Fact]
    public void OneRequestWaitsForItsAnswer()
    {
        Globals g = NewGlobals();
        Assert.True(g.WaitFromServer());
        // The first call takes the gate and returns true; a second call before any answer returns
        // false.
        Assert.False(g.WaitFromServer());
        // An answer reopens the gate.
        g.MsgFromServer();
        Assert.True(g.WaitFromServer());
    }

    [Fact]
    public void ProtoDataReadsLengthPrefixedRows()
    {
        // No bytes gives zero rows, not an error.
        Assert.Equal(0, new ProtoData<ItemConfig>(new byte[0]).Count);
        MemoryStream s = new MemoryStream();
        // Every row carries its own Base128 length prefix, which is the layout ProtoData splits
        // the bytes by.
        ProtoBuf.Serializer.SerializeWithLengthPrefix(s, new ItemConfig { id = 7, name = "A" }, ProtoBuf.PrefixStyle.Base128);
        ProtoBuf.Serializer.SerializeWithLengthPrefix(s, new ItemConfig { id = 8, needItem = "7:2" }, ProtoBuf.PrefixStyle.Base128);
        ProtoData<ItemConfig> rows = new ProtoData<ItemConfig>(s.ToArray());
        Assert.Equal(2, rows.Count);
        Assert.Equal("A", rows[0].name);
        Assert.Equal("7:2", rows[1].needItem);
    }
}
