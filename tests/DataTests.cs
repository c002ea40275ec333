/*
 * Checks the program's data helpers against the shared Host setup: parsing of comma-separated
 * config values, placement entries from the ConfigUi.json that Host writes, smiley lookups,
 * font-name mapping, package search paths and URL forms, and the locale string table. Each test's
 * constructor calls Host.Init, so the one-time boot has run first. Some tests change process-wide
 * state, such as search paths, the string table and the working directory. Later tests see that
 * state, since all tests run one at a time against the same statics.
 */
using System.IO;
using CYBEVIO.Common;
using QuariNex;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5 and 7: config strings, placement config, smileys, fonts, paths, strings.</summary>
public class DataTests
{
    public DataTests()
    {
        // xUnit builds a new instance per test, so this runs before every test. Host.Init does
        // nothing itself, but calling it makes Host's static constructor run on first use.
        Host.Init();
    }

    [Fact]
    public void ConfigStringsBecomeValues()
    {
        // Three comma-separated floats give x, y and z in order: "1,2.5,-3" becomes (1, 2.5, -3).
        Assert.Equal(new Vector3(1f, 2.5f, -3f), CommonHelper.GetVector("1,2.5,-3"));
        // The three numbers are read as Euler angles, so a y of 90 comes back from eulerAngles.y
        // to within three decimal places.
        Assert.Equal(90f, CommonHelper.GetQuaternion("0,90,0").eulerAngles.y, 3);
        Assert.Equal(42, "42".ToSafeInt());
        Assert.Equal("7", 7.ToSafeString());
        Assert.True("TRUE".ToSafeBool());
    }

    [Fact]
    public void ConfigStringsFallBackOnShortEmptyOrBadInput()
    {
        // With only two parts, or an empty string, the vector falls back to zero; a null rotation
        // string gives identity.
        Assert.Equal(Vector3.zero, CommonHelper.GetVector("1,2"));
        Assert.Equal(Vector3.zero, CommonHelper.GetVector(""));
        Assert.Equal(Quaternion.identity, CommonHelper.GetQuaternion(null));
        // "4x" does not parse and null has no value, so both give 0. Null also gives the empty
        // string and false.
        Assert.Equal(0, "4x".ToSafeInt());
        Assert.Equal(0, ((object)null).ToSafeInt());
        Assert.Equal(string.Empty, ((object)null).ToSafeString());
        // "yes" gives false; only the test's "TRUE" is shown parsing as true.
        Assert.False("yes".ToSafeBool());
        Assert.False(((object)null).ToSafeBool());
    }

    [Fact]
    public void PlacementConfigIsLookedUpByUiName()
    {
        // Looks up the entry whose UIName matches in the ConfigUi.json that Host writes into the
        // data folder. Test3D has only a Cfg3Dui block, with one item.
        ConfigUiModel cfg = ConfigController.Inst.GetConfigJsonUiModel("Test3D");
        Assert.Equal("1,2,3", cfg.Cfg3Dui.LocalPosition);
        Assert.Equal("Prefabs/UI/Curve/CurveUI", Assert.Single(cfg.Cfg3Dui.ItemList).ResPath);
        // TestWin uses the 2D block instead. A name with no entry gives null rather than an empty
        // model.
        Assert.Equal("10,20,0", ConfigController.Inst.GetConfigJsonUiModel("TestWin").Cfg2Dui.LocalPosition);
        Assert.Null(ConfigController.Inst.GetConfigJsonUiModel("Nothing"));
    }

    [Fact]
    public void SmileysAreReadFromTheDataPath()
    {
        // InitEmoji reads smiley.xml from the data folder, which holds a copy of the shipped file,
        // and the keys keep that file's order.
        EmojiManager.inst.InitEmoji();
        Assert.Equal(new[] { "smile", "laugh", "cry" }, EmojiManager.inst.GetSmileyDic().Keys);
        Assert.True(EmojiManager.inst.IsGifIdVisible("smile"));
        Assert.False(EmojiManager.inst.IsGifIdVisible("wink"));
        Assert.True(EmojiManager.inst.IsEmojiGif("sys:Smile"));
        Assert.False(EmojiManager.inst.IsEmojiGif("Smile"));
        Assert.Equal("gif://smile", EmojiManager.inst.GetGifItemUrl("sys:Smile"));
        // Resource paths are built from Application.dataPath + "/../data", the repository's data
        // folder, not the temporary folder given to SetDataPath.
        Assert.Equal(Application.dataPath + "/../data/smiley_default/res/smile.gif", EmojiManager.inst.GetSmileyGifResPathById("smile"));
        Assert.Equal(Application.dataPath + "/../data/smiley_default/thumbnail_res/cry_thumb.png", EmojiManager.inst.GetSmileyThumbnaliResPathById("cry"));
    }

    [Fact]
    public void FontNamesComeFromTheDelegate()
    {
        // The delegate alone decides the mapping; here only one name maps, to SimSun.
        QuariNexFontData.Inst.SetFontDelegate(name => name == "宋体" ? "SimSun" : null);
        Assert.Equal("SimSun", QuariNexFontData.Inst.GetSystemName("宋体"));
    }

    [Fact]
    public void SearchPathsFindPackagesAndPathsBecomeUrls()
    {
        // Writes two packages into a folder of the test's own. A package path relative to that
        // folder can be found only while the folder is a search path.
        string dir = Host.Data + "/extra";
        Host.Write(dir + "/Found/Found.xml", "<package><component name='Item'/></package>");
        Host.Write(dir + "/Lost/Lost.xml", "<package/>");
        Assert.True(QuariNexPath.AddFairyGUISearchPath(dir));
        Assert.NotNull(UIPackage.AddPackage("Found/Found"));
        Assert.Equal("ui://Found/Item", UIPackage.GetItemURL("Found", "Item"));
        // Once the folder is removed it serves no packages, so Lost/Lost is not found and
        // AddPackage gives null.
        Assert.True(QuariNexPath.RemoveFairyGUISearchPath(dir));
        Assert.Null(UIPackage.AddPackage("Lost/Lost"));

        Assert.Equal("file:////tmp/a.png", QuariNexPath.GetWWWStreamPath("/tmp/a.png"));
        Assert.Equal("jar:file:///a.apk!/b", QuariNexPath.GetWWWStreamPath("jar:file:///a.apk!/b"));
        Assert.Equal("C:/a.png", QuariNexPath.GetNormalPath("file:///C:/a.png"));
        Assert.Equal("/tmp/a.png", QuariNexPath.GetNormalPath("/tmp/a.png"));
    }

    [Fact]
    public void SearchPathsRefuseRepeatsAndPutFrontOnesFirst()
    {
        // Both folders hold a package with the same name but different components, so the
        // component found shows which folder won.
        string back = Host.Data + "/back", front = Host.Data + "/front";
        Host.Write(back + "/Twin/Twin.xml", "<package><component name='Back'/></package>");
        Host.Write(front + "/Twin/Twin.xml", "<package><component name='Front'/></package>");
        Assert.True(QuariNexPath.AddFairyGUISearchPath(back));
        // Adding a folder that is already present fails even with the front flag, so back keeps
        // its place.
        Assert.False(QuariNexPath.AddFairyGUISearchPath(back, true));
        // The front flag puts this folder ahead of back, so Twin/Twin is read from front: its
        // Front component exists and Back does not.
        Assert.True(QuariNexPath.AddFairyGUISearchPath(front, true));
        UIPackage.AddPackage("Twin/Twin");
        Assert.NotNull(UIPackage.GetItemURL("Twin", "Front"));
        Assert.Null(UIPackage.GetItemURL("Twin", "Back"));
        // Removing a folder that was never added gives false.
        Assert.False(QuariNexPath.RemoveFairyGUISearchPath(Host.Data + "/never"));
    }

    [Fact]
    public void StringTableLoadsTheLocaleIni()
    {
        // Reads Locale/zh_cn/strres.ini under the working directory, which Host set to the
        // repository.
        Assert.True(UIStringData.Instance.Load("zh_cn"));
        Assert.Equal("确定", UIStringData.Instance.GetStr(1));
        // The value for id 4 comes back holding a real line break.
        Assert.Equal("第一行\n第二行", UIStringData.Instance.GetStr(4));
        Assert.Equal(2u, UIStringData.Instance.GetUnit("取消"));
        // An id with no entry gives "SE:" plus the id. After Destroy empties the table, id 1 falls
        // back the same way.
        Assert.Equal("SE:99", UIStringData.Instance.GetStr(99));
        UIStringData.Instance.Destroy();
        Assert.Equal("SE:1", UIStringData.Instance.GetStr(1));

        // Without a custom path, ConfigPath is streamingAssetsPath + "/data/config". The call at
        // the end overwrites "/cfg" so it does not carry into later tests, since the string table
        // is shared.
        Assert.Equal(Application.streamingAssetsPath + "/data/config", UIStringData.ConfigPath);
        UIStringData.Instance.SetStringConfigPath("/cfg");
        Assert.Equal("/cfg", UIStringData.ConfigPath);
        UIStringData.Instance.SetStringConfigPath(string.Empty);
    }

    [Fact]
    public void StringTableKeepsFirstNumericKeysOfStringsAndSurvivesAMissingFile()
    {
        // Only the [Strings] section counts, and keys and values are trimmed. A non-numeric key is
        // left out, and the first of the two entries for 5 wins over the second.
        Host.Write(Host.Data + "/Locale/rules/strres.ini", "; note\n# note\n[Other]\n5=other\n[Strings]\n 5 = five \nname=skipped\n5=again\n6\n");
        // Load resolves Locale/<locale>/strres.ini from the working directory, so the test moves
        // into the data folder. The finally block moves back to the repository, which the other
        // tests resolve paths from.
        Directory.SetCurrentDirectory(Host.Data);
        try
        {
            Assert.True(UIStringData.Instance.Load("rules"));
            Assert.Equal("five", UIStringData.Instance.GetStr(5));
            Assert.Equal(0u, UIStringData.Instance.GetUnit("other"));
            Assert.Equal(0u, UIStringData.Instance.GetUnit("skipped"));
            // A locale with no file still reports success, but it leaves the table empty, so id 5
            // falls back to "SE:5".
            Assert.True(UIStringData.Instance.Load("missing"));
            Assert.Equal("SE:5", UIStringData.Instance.GetStr(5));
        }
        finally
        {
            Directory.SetCurrentDirectory(Host.Repo);
        }
    }
}
