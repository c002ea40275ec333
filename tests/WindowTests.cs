/*
 * Drives the shared window manager through showing, closing, ordering, dragging, resizing,
 * localisation, shading, 3D and curve windows and the edit-mode path, using the test window
 * classes from Host.cs. xUnit makes a new instance per test and disposes it afterwards. Dispose
 * closes every open window and runs a frame, so each test starts with an empty root. Several tests
 * change manager or Screen settings and set them back before returning, because all tests share
 * one manager, GRoot and Screen.
 */
using System;
using QuariNex;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6 and 11 to 20: the window manager and its windows, each test closing all.</summary>
public class WindowTests : IDisposable
{
    readonly WindowManager m_manager;

    public WindowTests()
    {
        Host.Init();
        m_manager = Host.Manager;
    }

    public void Dispose()
    {
        // Objects destroyed by the close go at the end of a frame, so one frame runs before
        // checking that the root is empty and the layer index is back at zero.
        m_manager.CloseAllOpenWindow();
        Host.Frames();
        Assert.Equal(0, GRoot.inst.numChildren);
        Assert.Equal(0, WindowManager.uiContainerLayerIndex);
    }

    [Fact]
    public void LanguageSwitchRetranslatesOpenWindowsAndLoadsTheStringTable()
    {
        // DlgRightBottomItem is shown to check that its text is translated while its
        // OnTranslateThisUI is not called.
        TestWin win = Host.Show<TestWin>(9001);
        DlgRightBottomItem skipped = Host.Show<DlgRightBottomItem>(9004);
        GTextField title = win.GetThisUI().GetChild("title").asTextField;
        Assert.Equal("Hello", title.text);
        // The key joins the component name and the child name, TestWin.title, and open windows
        // change at once.
        QuariNexLocale.SetLocaleData("<resources><string name='TestWin.title'>关闭</string></resources>", "zh_cn");
        Assert.Equal("关闭", title.text);
        Assert.Equal("关闭", skipped.GetThisUI().GetChild("title").asTextField.text);
        Assert.Equal("zh_cn", win.Translated);
        Assert.Null(skipped.Translated);
        // A window built after the switch starts with the translated text. The switch also loads
        // the zh_cn string table, as GetStr(2) shows.
        Assert.Equal("关闭", Host.Show<MultiWin>(9005).GetThisUI().GetChild("title").asTextField.text);
        Assert.Equal("取消", UIStringData.Instance.GetStr(2));
        // Loads an empty source before returning, because the locale is shared by all tests.
        m_manager.SetLanguageSource("<resources/>");
    }

    [Fact]
    public void RegistryFindsAttributedWindowsAndTakesLuaTypes()
    {
        // The registry holds attributed types from the program itself, such as DlgMask at 8011, as
        // well as the test classes.
        Assert.Equal(typeof(DlgMask), m_manager.m_dicWindowTypes[8011].GetTypeClass());
        Assert.Equal(typeof(TestWin), m_manager.m_dicWindowTypes[9001].GetTypeClass());
        Assert.NotEqual(0, TestWin.Registered);
        WindowAttribute lua = new WindowAttribute(9101);
        lua.SetTypeClass(typeof(LuaWin));
        Assert.True(m_manager.AddLuaWindowType(lua));
        // A Lua type whose id is already taken is refused and does not replace the registered
        // class.
        Assert.False(m_manager.AddLuaWindowType(new WindowAttribute(9001)));
        Assert.Equal(typeof(TestWin), m_manager.m_dicWindowTypes[9001].GetTypeClass());
        TestWin win = Host.Show<TestWin>(9001);
        Assert.Same(win, m_manager.GetWindow(9001));
        // 9003 is registered but has not been shown, so there is no window for it.
        Assert.Null(m_manager.GetWindow(9003));
    }

    [Fact]
    public void UnknownWindowTypesAreOnlyLogged()
    {
        // An unknown id gives null from both ShowWindow and GetWindow, and CloseWindow returns
        // without effect.
        Assert.Null(m_manager.ShowWindow(12345));
        Assert.Null(m_manager.GetWindow(12345));
        m_manager.CloseWindow(12345);
        Assert.Equal(0, GRoot.inst.numChildren);
    }

    [Fact]
    public void ShowWindowBuildsPlacesAndStagesASingleWindow()
    {
        // The MultiWin shown first makes the TestWin the second entry, at index 1.
        Host.Show<MultiWin>(9005);
        TestWin win = Host.Show<TestWin>(9001, "first");
        Assert.Equal("TestWin", win.GetThisUI().name);
        Assert.Same(win.GetThisWindow(), win.GetThisUI().parent);
        // The UI is wrapped in a window named after the component with "_base" added. The window
        // is placed from the config at (10, 20) and sized from the package at 400 by 300.
        Assert.Equal("TestWin_base", win.GetThisWindow().gameObjectName);
        Assert.Equal(1, win.GetIndex());
        Assert.True(win.IsVisible() && win.IsFront() && win.IsWindow);
        Assert.Equal(new Vector3(10f, 20f, 0f), win.GetThisWindow().position);
        Assert.Equal(new Vector2(400f, 300f), win.GetThisWindow().size);
        Assert.True(win.DragArea.draggable);
        Assert.Same(win.frame.GetChild("closeButton"), win.CloseButton);
        Assert.Equal(1, win.Enabled);
        Assert.Equal(1, win.Shown);
        // Showing a single window again returns the same instance without a second OnEnable. Each
        // non-null payload is delivered; the null one is not.
        Assert.Same(win, m_manager.ShowWindow(9001, "again"));
        Assert.Same(win, m_manager.ShowWindow(9001));
        Assert.Equal(1, win.Enabled);
        Assert.Equal(new object[] { "first", "again" }, win.Delivered);
    }

    [Fact]
    public void ManagerScaleAppliesOnlyWithoutAZeroComponent()
    {
        // A scale of (2, 2, 1) is copied to the UI. With any zero component the UI scale stays at
        // (1, 1).
        m_manager.scale = new Vector3(2f, 2f, 1f);
        Assert.Equal(new Vector2(2f, 2f), Host.Show<MultiWin>(9005).GetThisUI().scale);
        m_manager.scale = new Vector3(0f, 2f, 1f);
        Assert.Equal(new Vector2(1f, 1f), Host.Show<MultiWin>(9005).GetThisUI().scale);
        m_manager.scale = Vector3.one;
    }

    [Fact]
    public void PreLoadCreatesWithoutShowing()
    {
        // Built directly, not through the manager. PreLoad creates the UI hidden and without
        // OnEnable; Show then makes it visible and calls OnEnable.
        TestWin win = new TestWin();
        win.PreLoad();
        Assert.NotNull(win.GetThisUI());
        Assert.False(win.IsVisible());
        Assert.Equal(0, win.Enabled);
        win.Show();
        Assert.True(win.IsVisible());
        Assert.Equal(1, win.Enabled);
        // Hides the window before Dispose checks the root.
        win.Hide();
    }

    [Fact]
    public void ClosingDestroysWindowsButKeepsResidentOnes()
    {
        TestWin win = Host.Show<TestWin>(9001);
        GameObject view = win.GetThisUI().displayObject.gameObject;
        // The close button acts at once: the UI is released and the manager forgets the window.
        // Its GameObject goes at the end of the next frame.
        win.CloseButton.onClick.Call();
        Assert.False(win.IsVisible());
        Assert.Null(win.GetThisUI());
        Assert.Null(m_manager.GetWindow(9001));
        Host.Frames();
        // After that frame the view no longer counts as a live object.
        Assert.False(view);

        ResidentWin resident = Host.Show<ResidentWin>(9003);
        // A resident window is only hidden on close. Its index becomes -1, GetWindow still returns
        // it, and the next show reuses the same instance, so OnShow has run twice.
        m_manager.CloseWindow(9003);
        Assert.False(resident.IsVisible());
        Assert.Equal(-1, resident.GetIndex());
        Assert.Same(resident, m_manager.GetWindow(9003));
        Assert.Same(resident, m_manager.ShowWindow(9003));
        Assert.True(resident.IsVisible());
        Assert.Equal(2, resident.Shown);
    }

    [Fact]
    public void CloseAllVariantsKeepOnlyWhatTheyShould()
    {
        TestWin kept = Host.Show<TestWin>(9001);
        MultiWin other = Host.Show<MultiWin>(9005);
        // The Lua type Host registered; CloseAllLuaWindow closes it and leaves the other windows
        // open.
        WindowBase<GComponent> lua = m_manager.ShowWindow(9100);
        Assert.Equal(9100, lua.WindowType);
        m_manager.CloseAllLuaWindow();
        Assert.False(lua.IsVisible());
        Assert.True(other.IsVisible());
        // Keeps only the given type open.
        m_manager.CloseAllOpenWindowExcept(9001);
        Assert.True(kept.IsVisible());
        Assert.False(other.IsVisible());
        m_manager.CloseAllOpenWindow();
        Assert.False(kept.IsVisible());
    }

    [Fact]
    public void DelayedCloseHideAllAndShowAll()
    {
        TestWin win = Host.Show<TestWin>(9001);
        // Hiding all takes the window off the root (index -1) and calls OnHide; showing all calls
        // OnShow again.
        m_manager.HideAllOpenWindow();
        Assert.False(win.IsVisible());
        Assert.Equal(-1, win.GetIndex());
        Assert.Equal(1, win.Hidden);
        m_manager.ShowAllOpenWindow();
        Assert.True(win.IsVisible());
        Assert.Equal(2, win.Shown);

        // With a 1 s delay, the window is still shown after 0.6 s and closed after 1.2 s.
        m_manager.SetDelayCloseWin(win, 1f);
        Host.Frames(1, 0.6f);
        Assert.True(win.IsVisible());
        Host.Frames(1, 0.6f);
        Assert.False(win.IsVisible());
    }

    [Fact]
    public void DestroyingTheShellHidesItsWindowUnlessEmptied()
    {
        // Two 3D windows, each with a WindowBaseShell on its container's GameObject.
        Test3DWin gone = Host.Show<Test3DWin>(9010);
        Test3DWin kept = Host.Show<Test3DWin>(9010);
        WindowBaseShell keptShell = kept.GetThisWindow().container.gameObject.GetComponent<WindowBaseShell>();
        // After Empty, destroying the shell alone leaves kept open. Destroying gone's whole
        // container GameObject hides gone, releases its UI and leaves kept at index 0.
        keptShell.Empty();
        UnityEngine.Object.Destroy(keptShell);
        UnityEngine.Object.Destroy(gone.GetThisWindow().container.gameObject);
        Host.Frames();
        Assert.False(gone.IsVisible());
        Assert.Null(gone.GetThisUI());
        Assert.True(kept.IsVisible());
        Assert.Equal(0, kept.GetIndex());
    }

    [Fact]
    public void ShadeSitsUnderTheShadedWindowAndLeavesWithIt()
    {
        TestWin plain = Host.Show<TestWin>(9001);
        ShadedWin shaded = Host.Show<ShadedWin>(9002);
        // The shade is the DlgMask window, type 8011. It is sized to the 1920 by 1080 screen and
        // placed one index below the shaded window.
        WindowBase<GComponent> mask = m_manager.GetWindow(8011);
        Assert.Equal("DlgMask_base", mask.GetThisWindow().gameObjectName);
        Assert.Equal(new Vector2(1920f, 1080f), mask.GetThisUI().size);
        Assert.Equal(shaded.GetIndex() - 1, mask.GetIndex());
        // Closing the shaded window closes the mask with it but leaves the plain window open.
        m_manager.CloseWindow(9002);
        Assert.Null(m_manager.GetWindow(8011));
        Assert.True(plain.IsVisible());
    }

    [Fact]
    public void ShadeFollowsTheTopmostShadedWindowAndClosesWithTheRest()
    {
        ShadedWin first = Host.Show<ShadedWin>(9002);
        ShadedWin second = Host.Show<ShadedWin>(9002);
        WindowBase<GComponent> mask = m_manager.GetWindow(8011);
        // The mask sits under the topmost shaded window, and it moves under the first one when the
        // second hides.
        Assert.Equal(second.GetIndex() - 1, mask.GetIndex());
        second.Hide();
        Assert.Equal(first.GetIndex() - 1, mask.GetIndex());
        m_manager.CloseAllOpenWindow();
        Assert.False(mask.IsVisible() || first.IsVisible());
    }

    [Fact]
    public void WindowsReorderAndDragByTheFrame()
    {
        MultiWin a = Host.Show<MultiWin>(9005);
        MultiWin b = Host.Show<MultiWin>(9005);
        Assert.True(b.IsFront());
        // Both BringToFront and touching any child bring a window to the top. SetIndex(0) puts b
        // at the bottom, so a moves to index 1, and SetIndexBefore(2) lifts b back to the top.
        a.BringToFront();
        Assert.True(a.IsFront());
        b.GetThisUI().GetChild("title").displayObject.onTouchBegin.Call(0);
        Assert.True(b.IsFront());
        b.SetIndex(0);
        Assert.Equal(1, a.GetIndex());
        b.SetIndexBefore(2);
        Assert.True(b.IsFront());

        // Moving the mouse from (500, 500) to (530, 480) drags the window by (+30, +20), because
        // screen y grows upward and UI y grows downward. The window goes from its config place
        // (10, 20) to (40, 40).
        Input.mousePosition = new Vector3(500f, 500f, 0f);
        Assert.True(b.DragArea.onDragStart.Call(0));
        Input.mousePosition = new Vector3(530f, 480f, 0f);
        Host.Frames();
        Assert.Equal(new Vector3(40f, 40f, 0f), b.GetThisWindow().position);
        // After the release frame, further mouse moves no longer drag the window.
        Input.ReleaseMouseButton(0);
        Host.Frames();
        Input.mousePosition = new Vector3(600f, 600f, 0f);
        Host.Frames();
        Assert.Equal(new Vector3(40f, 40f, 0f), b.GetThisWindow().position);
    }

    [Fact]
    public void CentredWindowsStayCentredAndTakeModels()
    {
        MultiWin win = Host.Show<MultiWin>(9005);
        // Center puts x at half of the root width minus 400. SetCenterRelativeXY then adds the
        // offset and truncates to a whole number.
        win.Center();
        Assert.Equal((GRoot.inst.width - 400f) / 2, win.GetThisWindow().x);
        win.SetCenterRelativeXY(10f, 5f);
        float x = win.GetThisWindow().x;
        Assert.Equal((int)((GRoot.inst.width - 400f) / 2 + 10f), x);
        // Widening the root by 100 moves the window by 50, so the centring holds through resizes.
        // The root size is put back afterwards.
        GRoot.inst.SetSize(GRoot.inst.width + 100f, GRoot.inst.height);
        Assert.Equal(x + 50f, win.GetThisWindow().x);
        GRoot.inst.SetSize(GRoot.inst.width - 100f, GRoot.inst.height);

        GameObject model = new GameObject("Avatar");
        // AddModel puts the model under a wrapper at the holder's place (50, 60), at local z 1000
        // and scale 180.
        win.AddModel(model);
        DisplayObject wrapper = win.GetThisUI().GetChild("holder").displayObject;
        Assert.Same(wrapper.gameObject.transform, model.transform.parent);
        Assert.Equal(new Vector3(50f, 60f, 0f), wrapper.position);
        Assert.Equal(new Vector3(0f, 0f, 1000f), model.transform.localPosition);
        Assert.Equal(new Vector3(180f, 180f, 180f), model.transform.localScale);
        // Adding a second model replaces the first, which is destroyed at the end of the frame.
        win.AddModel(new GameObject("Other"));
        Host.Frames();
        Assert.True(model == null);
    }

    [Fact]
    public void ScreenResizeRescalesAndRefitsOpenWindows()
    {
        TestWin win = Host.Show<TestWin>(9001);
        int layouts = win.Layouts;
        // At 1600 by 1080 the window fills the screen from the origin, and its layout callback
        // runs again.
        Screen.width = 1600;
        Host.Frames(2);
        Assert.Equal(new Vector2(1600f, 1080f), win.GetThisWindow().size);
        Assert.Equal(new Vector2(1600f, 1080f), win.GetThisUI().size);
        Assert.Equal(new Vector3(0f, 0f, 0f), win.GetThisWindow().position);
        Assert.True(win.Layouts > layouts);
        // Halving the height to 540 halves the container scale, so the 1600 by 540 pixels cover
        // 3200 by 1080 UI units.
        Screen.height = 540;
        Host.Frames(2);
        Assert.Equal(new Vector2(3200f, 1080f), win.GetThisWindow().size);
        Assert.Equal(StageCamera.UnitsPerPixel * 0.5f, m_manager.Container.scale.x, 5);
        // Screen values are shared, so they are put back and given two frames.
        Screen.width = 1920;
        Screen.height = 1080;
        Host.Frames(2);
    }

    [Fact]
    public void CentredFitModesKeepTheDesignedHeightOrWidth()
    {
        TestWin win = Host.Show<TestWin>(9001);
        try
        {
            // FitWidthAndSetMiddle at 1200 wide keeps the designed height of 300 and centres the
            // window vertically: (1080 - 300) / 2 = 390.
            m_manager.fitScreen = FitScreen.FitWidthAndSetMiddle;
            Screen.width = 1200;
            Host.Frames(2);
            Assert.Equal(new Vector2(1200f, 300f), win.GetThisWindow().size);
            Assert.Equal(390f, win.GetThisWindow().y);
            // FitHeightAndSetCenter at 1600 wide keeps the width of 400 and centres the window
            // across: (1600 - 400) / 2 = 600.
            m_manager.fitScreen = FitScreen.FitHeightAndSetCenter;
            Screen.width = 1600;
            Host.Frames(2);
            Assert.Equal(new Vector2(400f, 1080f), win.GetThisWindow().size);
            Assert.Equal(600f, win.GetThisWindow().x);
        }
        finally
        {
            // Put back in finally, so a failing check does not leave the shared manager in another
            // fit mode.
            m_manager.fitScreen = FitScreen.FitSize;
            Screen.width = 1920;
            Host.Frames(2);
        }
    }

    [Fact]
    public void ThreeDWindowsArePlacedFromConfigAndOrderedByDepth()
    {
        Test3DWin a = Host.Show<Test3DWin>(9010);
        // The container's GameObject sits under nd3DParent and takes the config's position, Euler
        // angles and scale.
        Transform shell = a.GetThisWindow().container.gameObject.transform;
        Assert.Same(m_manager.nd3DParent, shell.parent);
        Assert.Equal(RenderMode.WorldSpace, a.GetThisUI().container.renderMode);
        Assert.Equal(new Vector3(1f, 2f, 3f), a.GetPosition());
        Assert.Equal(90.2f, shell.eulerAngles.y, 2);
        Assert.Equal(new Vector3(2f, 2f, 2f), shell.localScale);
        // A box collider matches the 200 by 100 component, with a depth of 0.1.
        Assert.Equal(new Vector3(200f, 100f, 0.1f), a.GetThisUI().displayObject.gameObject.GetComponent<BoxCollider>().size);
        // The config's ItemList loads the CurveUI prefab as a model under the UI's GameObject.
        GameObject model = Assert.Single(a.Ui3dModelList).Target;
        Assert.Equal("CurveUI", model.name);
        Assert.Same(a.GetThisUI().displayObject.gameObject.transform, model.transform.parent);

        Test3DWin b = Host.Show<Test3DWin>(9010);
        // Farther windows get lower indices. With a at z 10 and b at z 20, b is below a; after
        // moving a to z 30 and a frame, a is below b.
        a.SetPosition(new Vector3(0f, 0f, 10f));
        b.SetPosition(new Vector3(0f, 0f, 20f));
        Host.Frames();
        Assert.True(b.GetIndex() < a.GetIndex());
        a.SetPosition(new Vector3(0f, 0f, 30f));
        Host.Frames();
        Assert.True(a.GetIndex() < b.GetIndex());
    }

    [Fact]
    public void ThreeDWindowsTakeShellsRotationsAndParams()
    {
        Test3DWin win = Host.Show<Test3DWin>(9010);
        GameObject parent = new GameObject("Shell");
        // SetWindow3DShell reparents the container, and the rotation and scale set next go to its
        // transform.
        win.SetWindow3DShell(parent.transform);
        Assert.Same(parent.transform, win.GetThisWindow().container.gameObject.transform.parent);
        win.SetRotation(Quaternion.Euler(new Vector3(0f, 45f, 0f)));
        Assert.Equal(45f, win.GetThisWindow().container.gameObject.transform.eulerAngles.y, 2);
        win.SetScale(Vector3.one);
        Assert.Equal(Vector3.one, win.GetThisWindow().container.gameObject.transform.localScale);

        object[] param = { 5, "text" };
        // GetParamValue gives the type's default for a value of the wrong type, and null for an
        // index past the end or a null array.
        Assert.Equal(5, Window3DBase<GComponent>.GetParamValue<int>(param, 0));
        Assert.Equal(0, Window3DBase<GComponent>.GetParamValue<int>(param, 1));
        Assert.Null(Window3DBase<GComponent>.GetParamValue<string>(param, 2));
        Assert.Null(Window3DBase<GComponent>.GetParamValue<string>(null, 0));
        UnityEngine.Object.Destroy(parent);
    }

    [Fact]
    public void CurveWindowDrawsToATextureOnTheCurvePrefab()
    {
        // The curve window instantiates the CurveUI prefab as TestCurve_CurveUI and renders its UI
        // into a texture on it.
        TestCurveWin win = Host.Show<TestCurveWin>(9011);
        GameObject curve = GameObject.Find("TestCurve_CurveUI");
        Texture texture = curve.GetComponent<Renderer>().material.mainTexture;
        // The 799.6 by 600.4 component gives an 800 by 600 texture, so each size is rounded to the
        // nearest whole pixel.
        Assert.Equal(800, texture.width);
        Assert.Equal(600, texture.height);
        Container container = win.GetThisWindow().container;
        // Hits are tested against the curve's mesh collider, and the container sits on the layer
        // the capture camera hides.
        Assert.Same(curve.GetComponent<MeshCollider>(), ((MeshColliderHitTest)container.hitArea).collider);
        Assert.Equal(CaptureCamera.hiddenLayer, container.layer);
        Assert.Equal(RenderMode.WorldSpace, container.renderMode);
        Assert.Equal(new Vector3(3f, 3f, 3f), container.gameObject.transform.localScale);
        Assert.Equal(1, win.CurveShown);
        Assert.NotEmpty(win.Ui3dModelList);

        WindowBase<GComponent> asBase = win;
        // Position and rotation set through the base-class reference still move the container.
        asBase.SetPosition(new Vector3(7f, 7f, 7f));
        asBase.SetRotation(Quaternion.Euler(new Vector3(0f, 45f, 0f)));
        Assert.Equal(new Vector3(7f, 7f, 7f), container.gameObject.transform.position);
        Assert.Equal(45f, container.gameObject.transform.eulerAngles.y, 2);
        // Hiding destroys both the texture and the curve prefab instance at the end of the next
        // frame.
        win.Hide();
        Host.Frames();
        Assert.True(texture == null && curve == null);
    }

    [Fact]
    public void CurveWindowsKeepTheirOwnTextureAndTakeTheirDrawOrderEachFrame()
    {
        TestCurveWin a = Host.Show<TestCurveWin>(9011);
        TestCurveWin b = Host.Show<TestCurveWin>(9011);
        // Each window has its own material and texture, and the material takes render queue 3000
        // from the prefab.
        Assert.NotSame(a.Curve.material, b.Curve.material);
        Assert.NotSame(a.Curve.material.mainTexture, b.Curve.material.mainTexture);
        Assert.Equal(3000, a.Curve.material.renderQueue);

        // Each frame copies the container's rendering order into the renderer's sorting order.
        // After a frame, bringing a to the front raises it above b.
        Host.Frames();
        int order = a.Curve.sortingOrder;
        Assert.Equal(a.GetThisWindow().container.renderingOrder, order);
        Assert.True(b.Curve.sortingOrder > order);
        a.BringToFront();
        Host.Frames();
        Assert.Equal(a.GetThisWindow().container.renderingOrder, a.Curve.sortingOrder);
        Assert.True(a.Curve.sortingOrder > b.Curve.sortingOrder);
        UnityEngine.Object.Destroy(a.Curve.gameObject);
        UnityEngine.Object.Destroy(b.Curve.gameObject);
    }

    [Fact]
    public void CommonItemsAreBuiltAsTheirClasses()
    {
        // CreateObject returns the class bound to each Common item, with its children looked up.
        // btn_bag's icon is inside lb_iconMask, and its new-mark starts hidden.
        GBagItem bag = Assert.IsType<GBagItem>(UIPackage.CreateObject("Common", "btn_bag"));
        Assert.Equal("button", bag.button.name);
        Assert.Same(bag.GetChild("lb_iconMask").asCom.GetChild("icon"), bag.icon);
        Assert.False(bag.GetChild("img_isNew").visible);
        Assert.NotNull(Assert.IsType<GFaceliftItem>(UIPackage.CreateObject("Common", "btn_Facelift")).icon);
        Assert.NotNull(Assert.IsType<GEquipNewItem>(UIPackage.CreateObject("Common", "btn_clothesNew")).originalIcon);
        Assert.IsType<GInventoryItem>(UIPackage.CreateObject("Common", "btn_goods"));
        Assert.NotNull(Assert.IsType<GBoxItem>(UIPackage.CreateObject("Common", "lb_reward")).count);
    }

    [Fact]
    public void EditModeManagerCreatesItsContainerOnTheEditorTick()
    {
        // With isPlaying false, a new WindowManager builds no container until
        // EMRenderSupport.Update runs the editor tick.
        Application.isPlaying = false;
        try
        {
            WindowManager editor = new GameObject("EditorWindowManager").AddComponent<WindowManager>();
            Assert.Null(editor.Container);
            EMRenderSupport.Update();
            Assert.Same(editor.gameObject, editor.Container.gameObject);
            UnityEngine.Object.Destroy(editor.gameObject);
        }
        finally
        {
            Application.isPlaying = true;
            // Creating the editor manager replaced the singleton, so Host's manager is put back
            // for later tests.
            Host.RestoreManager();
        }
    }
}
