/*
 * Boots the program once for every test class. The static constructor pins the working directory
 * and dataPath to the repository and writes placement config, a Test package and a copy of the
 * shipped smiley.xml into a fresh temp folder. It points the program's data path at that folder
 * and adds the repository's ui folder as a search path. It then builds the main camera, manager
 * and model helper, runs WindowCommon's Init, registers a Lua window type and runs two frames. The
 * window classes below build the Test package's components, and most count their callbacks so
 * tests can check them.
 */
using System;
using System.IO;
using System.Reflection;
using QuariNex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the program once, as the example does, with a data folder of the tests' own (placement
/// config, a Test package and the shipped smileys) and the shipped Common package.
/// </summary>
static class Host
{
    public static readonly string Repo = FindRepo();
    /// <summary>
    /// A new folder under the system temp directory for each run, so files from earlier runs never
    /// reach these tests.
    /// </summary>
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "uiwindows-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The singleton as first created; RestoreManager puts it back.
    /// </summary>
    public static readonly WindowManager Manager;

    static Host()
    {
        // From here on, relative paths that the program opens resolve from the repository.
        Directory.SetCurrentDirectory(Repo);
        Application.dataPath = Repo + "/Assets";
        // Single-quoted JSON. TestWin gets a 2D position of (10, 20, 0). Test3D and TestCurve get
        // 3D blocks whose ItemList loads the CurveUI prefab.
        Write(Data + "/config/ConfigUi.json", @"[
            { 'UIName': 'TestWin', 'Cfg2Dui': { 'LocalPosition': '10,20,0', 'LocalScale': '1,1,1' } },
            { 'UIName': 'Test3D', 'Cfg3Dui': { 'LocalPosition': '1,2,3', 'LocalEuler': '0,90,0', 'LocalScale': '2,2,2',
                'ItemList': [ { 'ResPath': 'Prefabs/UI/Curve/CurveUI', 'LocalPosition': '0,0,5', 'LocalScale': '1,1,1' } ] } },
            { 'UIName': 'TestCurve', 'Cfg3Dui': { 'LocalScale': '3,3,3',
                'ItemList': [ { 'ResPath': 'Prefabs/UI/Curve/CurveUI', 'LocalScale': '1,1,1' } ] } } ]");
        // TestWin's frame holds the drag area and close button the tests read through the window,
        // and holder sits at (50, 60) for AddModel. TestCurve's fractional size shows how the
        // curve texture size is rounded.
        Write(Data + "/assets/ui/Test/Test.xml", @"<package>
            <component name='TestWin' width='400' height='300'>
              <component name='frame' width='400' height='300'>
                <graph name='dragArea' width='400' height='40'/>
                <component name='closeButton' type='button' width='40' height='40'/>
              </component>
              <text name='title' text='Hello'/>
              <graph name='holder' x='50' y='60'/>
            </component>
            <component name='Test3D' width='200' height='100'/>
            <component name='TestCurve' width='799.6' height='600.4'/>
          </package>");
        // Only the smiley list is copied; the smiley images stay under the repository, where the
        // emoji paths point.
        Write(Data + "/smiley_default/smiley.xml", File.ReadAllText(Repo + "/data/smiley_default/smiley.xml"));
        QuariNexPath.SetDataPath(Data);
        QuariNexPath.AddFairyGUISearchPath(Repo + "/data/assets/ui/");

        // Tagged MainCamera so that Camera.main finds it for the screen projections in ModelTests.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // The first access to Instance creates the manager that all tests share.
        Manager = WindowManager.Instance;
        new GameObject("Ui3dModelHelper").AddComponent<Ui3dModelHelper>();
        new WindowCommon().Init();
        // Loads the Test package written above, which every test window builds from.
        UIPackage.AddPackage("Test/Test");
        // LuaWin has no Window attribute, so id 9100 exists only through this registration.
        WindowAttribute lua = new WindowAttribute(9100);
        lua.SetTypeClass(typeof(LuaWin));
        Manager.AddLuaWindowType(lua);
        // Two frames let the behaviours created here run Start and Update before any test starts.
        Frames(2);
    }

    /// <summary>
    /// Does nothing. Calling any static member first runs the static constructor, and that
    /// constructor runs only once per process.
    /// </summary>
    public static void Init() { }

    static string FindRepo()
    {
        // Climbs parent directories from the output folder until one holds
        // src/Assembly-CSharp.csproj.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static void Write(string path, string text)
    {
        // Creates any missing folders first, so nested package paths can be written in one call.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    /// <summary>
    /// Each frame advances time by deltaTime (0.1 s by default), counts the mouse releases queued
    /// before it, and removes destroyed objects at its end.
    /// </summary>
    public static void Frames(int count = 1, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Application.RunFrame(deltaTime);
    }

    /// <summary>
    /// A cast of null gives null, so an unknown type returns null; a window of another class throws
    /// instead.
    /// </summary>
    public static T Show<T>(int type, object data = null) where T : WindowBase<GComponent>
    {
        return (T)Manager.ShowWindow(type, data);
    }

    /// <summary>Puts the manager singleton back after a test made another.</summary>
    public static void RestoreManager()
    {
        // Writes the private static field directly, because a test that creates another
        // WindowManager replaces the instance.
        typeof(WindowManager).GetField("m_oInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Manager);
    }
}

public abstract class TestWindow : WindowBase<GComponent>
{
    /// <summary>
    /// Counters the tests read to see how often the manager called each callback.
    /// </summary>
    public int Enabled, Shown, Hidden, Layouts;
    public string Translated;
    public readonly System.Collections.Generic.List<object> Delivered = new System.Collections.Generic.List<object>();

    protected TestWindow()
    {
        // Every subclass builds the TestWin component of the Test package.
        mPackageName = "Test";
        mComponentName = "TestWin";
    }

    public override void Init() { }
    public override void Realse() { }
    /// <summary>
    /// The layout callback counts its runs; the resize test expects it to run again when the screen
    /// changes.
    /// </summary>
    protected override void InitWidget() => SetWindowLayout(() => Layouts++);
    protected override void RealseWidget() { }
    protected override void OnAddListener() { }
    protected override void OnRemoveListener() { }
    public override void OnEnable() => Enabled++;
    public override void OnDisable() { }
    public override void OnShow() => Shown++;
    public override void OnHide() => Hidden++;
    /// <summary>
    /// Keeps the last locale passed in, so tests can see whether a window was told of a switch.
    /// </summary>
    public override void OnTranslateThisUI(string localeStr) => Translated = localeStr;
    /// <summary>
    /// Records every payload in order. ShowWindowBuildsPlacesAndStagesASingleWindow shows that a
    /// null payload is not delivered.
    /// </summary>
    public override void DeliverData(object data) => Delivered.Add(data);
}

[Window(9001)]
public class TestWin : TestWindow
{
    /// <summary>
    /// Bumped by the registry scan; the registry test only checks that it ran at least once.
    /// </summary>
    public static int Registered;
    public static void TypeRegister() => Registered++;
}

[Window(9002)]
public class ShadedWin : TestWindow
{
    /// <summary>
    /// Asks for the screen shade (DlgMask, type 8011) under it. It is not single, so two can be
    /// open at once.
    /// </summary>
    public ShadedWin() { IsTakeScreenShade = true; IsSingle = false; }
}

[Window(9003)]
public class ResidentWin : TestWindow
{
    /// <summary>
    /// Closing keeps this instance, so the next ShowWindow returns it.
    /// </summary>
    public ResidentWin() { mResident = true; }
}

[Window(9004)]
public class DlgRightBottomItem : TestWindow { }

[Window(9005)]
public class MultiWin : TestWindow
{
    /// <summary>
    /// Each ShowWindow call builds a new instance.
    /// </summary>
    public MultiWin() { IsSingle = false; }
}

public class LuaWin : TestWindow
{
    /// <summary>
    /// Reachable only through AddLuaWindowType, and closed by CloseAllLuaWindow.
    /// </summary>
    public LuaWin() { IsLuaWindow = true; }
}

[Window(9010)]
public class Test3DWin : Window3DBase<GComponent>
{
    public Test3DWin()
    {
        mPackageName = "Test";
        mComponentName = "Test3D";
        // Not single, so the depth tests can open two at once.
        IsSingle = false;
    }

    public override void Init() { }
    public override void Realse() { }
    protected override void InitWidget() { }
    protected override void RealseWidget() { }
    protected override void OnAddListener() { }
    protected override void OnRemoveListener() { }
    public override void OnEnable() { }
    public override void OnDisable() { }
    public override void OnShow() { }
    public override void OnHide() { }
}

[Window(9011)]
public class TestCurveWin : WindowCurveBase<GComponent>
{
    public int CurveShown;

    public TestCurveWin()
    {
        mPackageName = "Test";
        mComponentName = "TestCurve";
        // Not single, so the draw-order test can open two curve windows.
        IsSingle = false;
    }

    /// <summary>
    /// The Renderer on the curve prefab instance that the window draws onto.
    /// </summary>
    public Renderer Curve => CurveUi.GetComponent<Renderer>();

    public override void Init() { }
    public override void Realse() { }
    protected override void InitWidget() { }
    protected override void RealseWidget() { }
    protected override void OnAddListener() { }
    protected override void OnRemoveListener() { }
    public override void OnDisable() { }
    public override void OnShow() { }
    public override void OnHide() { }
    /// <summary>
    /// Counted so the curve test can check that the hook ran once on show.
    /// </summary>
    public override void OnCurveUiShow() => CurveShown++;
}
