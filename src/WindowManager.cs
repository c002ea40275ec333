/*
 * Manages the UI windows as a Unity component: it finds window classes that carry WindowAttribute
 * by reflection, opens and closes them by integer type, and runs their per-frame updates. Open
 * windows live in m_listOpenedWindowList, and 3D windows also sit in m_list3DWidnowBase for depth
 * ordering. Instance builds the UIRoot object and attaches the component; Awake then wires the
 * canvases and the render camera, and OnEnable creates the render Container. Screen size changes
 * trigger relayout of every open window, and SetMaskLayer shows or closes the shade window of type
 * 8011 depending on whether any shaded window is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuariNex;
using Utils = QuariNex.Utils;

public class WindowManager : MonoBehaviour, QuariNex.EMRenderTarget
{
    /// <summary>
    /// Awake assigns this too; AddComponent in Instance triggers Awake before the getter stores the
    /// same component.
    /// </summary>
    static WindowManager m_oInstance;
    private QuariNex.Container m_oContainer = null;
    /// <summary>
    /// The last StageCamera.screenSizeVer handled; it starts at 0, and Update relayouts whenever
    /// the two differ.
    /// </summary>
    private int screenSizeVer = 0;

    private QuariNex.GComponent m_gCurUI;
    /// <summary>
    /// UpdateHitArea reads this component's position and size for the collider area.
    /// </summary>
    public QuariNex.GComponent CurUI
    {
        get { return m_gCurUI; }
        set { m_gCurUI = value; }
    }

    //UI类型集合
    public Dictionary<int, WindowAttribute> m_dicWindowTypes = new Dictionary<int, WindowAttribute>();

    //存放已经显示的窗口
    List<WindowBase<GComponent>> m_listOpenedWindowList = new List<WindowBase<GComponent>>();
    /// <summary>
    /// 3D windows are kept in both this list and the open list; Update3DUIZorder orders only these.
    /// </summary>
    List<WindowBase<GComponent>> m_list3DWidnowBase = new List<WindowBase<GComponent>>();

    public static WindowManager Instance
    {
        get
        {
            if (null == m_oInstance)
            {
                // A UIRoot already in the scene is reused; otherwise the prefab is loaded and
                // instantiated, and null is returned if either step fails.
                GameObject g = GameObject.Find("UIRoot");
                if (g == null)
                {
                    GameObject uiRoot = QUARINEXResLoader.Instance.LoadResByName<GameObject>("UIRoot");
                    if (uiRoot == null)
                    {
                        Debug.LogError("cant no load prefab in AssetBundle :" + QUARINEXResLoader.Instance.AB_NAME);
                        return null;
                    }
                    g = GameObject.Instantiate(uiRoot);
                    if (g == null)
                    {
                        Debug.Log("Cant no find 'UIRoot' on Resource/QuariNex/");
                        return null;
                    }
                }

                g.AddComponent<UIDontDestroy>();
                // Needs a GameObject named WindowManager in the scene by now, otherwise winMgr is
                // null and AddComponent throws.
                GameObject winMgr = GameObject.Find("WindowManager");
                // On an active object AddComponent runs Awake and OnEnable right away, so the
                // canvases, camera and Container are set up before this returns.
                m_oInstance = winMgr.AddComponent<WindowManager>();
                
                // Runs only when the instance is first built, so later changes to the static
                // design resolution fields do not reach this call.
                QuariNex.GRoot.inst.SetContentScaleFactor(designResolutionX, designResolutionY , UIContentScaler.ScreenMatchMode.MatchHeight);
            }
            return m_oInstance;
        }
    }

    public static int uiContainerLayerIndex = 0;

    //增加分辨率的测试
    public static int designResolutionX = 1920;

    //增加分辨率的测试
    public static int designResolutionY = 1080;

    /// <summary>
    /// 构造
    /// </summary>
    public WindowManager()
    {
        // Runs whenever Unity constructs this component, scanning every loaded assembly for window
        // classes.
        System.Reflection.Assembly[] ass = AppDomain.CurrentDomain.GetAssemblies();
        foreach (System.Reflection.Assembly arr in ass)
        {
            try
            {
                Type[] arrType = arr.GetTypes();
                foreach (Type type in arrType)
                {
                    // Only the first WindowAttribute on a type is used; passing true also picks up
                    // one declared on a base class.
                    WindowAttribute[] attrs = type.GetCustomAttributes(typeof(WindowAttribute), true) as WindowAttribute[];
                    if (attrs != null && attrs.Length > 0)
                    {
                        WindowAttribute wa = attrs[0];
                        wa.SetTypeClass(type);

                        //以 WindowID.3DTargetLockUI 为key  值为 targetlockwindow类型
                        if (!m_dicWindowTypes.ContainsKey(wa.GetTypeWindow()))
                        {
                            // When two classes share a window id, the first type found keeps the
                            // slot, but the later one still has TypeRegister invoked.
                            m_dicWindowTypes.Add(wa.GetTypeWindow(), wa);
                        }

                        // Looks up a public method named TypeRegister and invokes it with no
                        // target and no arguments.
                        System.Reflection.MethodInfo mi = type.GetMethod("TypeRegister");
                        if (mi != null)
                        {
                            mi.Invoke(null, null);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An assembly whose types cannot be loaded, or a TypeRegister that throws, only
                // logs the assembly name and skips the remaining types of that assembly.
                Debug.Log(arr.FullName);
            }
        }
    }

    /// <summary>
    /// ShowWindow moves this canvas to the end of its siblings, and RemoveWindowFromOpenList moves
    /// it back to the front once no window is open.
    /// </summary>
    [System.NonSerialized] public Transform ndParent = null;
    public Transform nd3DParent = null;

    public QuariNex.Container Container
    {
        get
        {
            return m_oContainer;
        }
    }

    /// <summary>
    /// Stage._parent and the camera lookup expect "QuariNexCanva" and "SRUICamera" to exist in the
    /// scene; only the 3D canvas is created when it is missing.
    /// </summary>
    void Awake()
    {
        m_oInstance = this;
        DontDestroyOnLoad(this.gameObject);
        ndParent = GameObject.Find("QuariNexCanva").transform;      
        GameObject emptyUI = GameObject.Find("QuariNex3dCanvas");
        if(emptyUI == null)
        {
            //如果找不到,创建一个
            emptyUI = new GameObject("QuariNex3dCanvas");
            emptyUI.AddComponent<Canvas>();
        }
        nd3DParent = emptyUI.transform;
        // Kept across scene loads, as this component's own GameObject is.
        DontDestroyOnLoad(nd3DParent.gameObject);
        Stage._parent = ndParent;
        // Awake runs before OnEnable, so CreateContainer copies this mode and the camera found
        // below into the Container.
        renderMode = RenderMode.ScreenSpaceCamera;

        //init render camera
        renderCamera = GameObject.Find("SRUICamera").GetComponent<Camera>();
        // StageCamera is added only when the camera has none yet.
        if (renderCamera.gameObject.GetComponent<QuariNex.StageCamera>() == null)
            renderCamera.gameObject.AddComponent<QuariNex.StageCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        // HandleScreenSizeChanged records the new version, so this branch runs once per screen
        // change.
        if (screenSizeVer != StageCamera.screenSizeVer)
        {
            HandleScreenSizeChanged();
            // ResizeWindowLayout then applies its own threshold of more than 10 pixels.
            ResizeWindowLayout();
        }
        // Each window's exception is logged so one failing window does not stop the rest; opening
        // or closing windows from inside a window's Update changes this list mid-loop, and the
        // enumerator then throws outside the per-window catch.
        foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
        {
            try
            {
                classWin.Update(Time.deltaTime);
            }
            catch (System.Exception exc)
            {
                Debug.LogError(exc.ToString());
            }
        }

        Update3DUIZorder();
    }

    /// <summary>
    /// 使具有index == 0的最先渲染 
    /// </summary>
    protected void Update3DUIZorder()
    {
        // Ordering is skipped when no camera is tagged MainCamera.
        if(null == Camera.main)return;
        List<float> listDist = new List<float>();
        int nCount = m_list3DWidnowBase.Count;
        for (int i = 0; i < nCount; i++)
        {
            WindowBase<GComponent> classWin = m_list3DWidnowBase[i];
            // Windows holding index -1 take no part in the ordering.
            if (classWin.GetIndex() == -1)
                continue;
            Vector3 vScreenPoint = Camera.main.WorldToScreenPoint(classWin.GetPosition());
            // The z of the screen point is the distance in front of the camera.
            float fDist = vScreenPoint.z;
            // listDist stays sorted from farthest to nearest, and each window gets its slot at
            // insertion time: distances 5, 8, 3 give indexes 0, 0 and 2, and earlier windows keep
            // the index they already got.
            if (i == 0)
            {
                classWin.SetIndex(0);
                listDist.Add(fDist);
            }
            else
            {
                int nDistCount = listDist.Count;
                int nInserIndex = 0;
                bool bInsert = false;
                for (nInserIndex = 0; nInserIndex < nDistCount; nInserIndex++)
                {
                    if (fDist > listDist[nInserIndex])
                    {
                        bInsert = true;
                        listDist.Insert(nInserIndex, fDist);
                        classWin.SetIndex(nInserIndex);
                        break;
                    }
                }
                if (!bInsert)
                {
                    listDist.Add(fDist);
                    classWin.SetIndex(nInserIndex);
                }
            }
        }
    }
    /// <summary>
    /// 打开UI界面
    /// </summary>
    /// <param name="winType"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public WindowBase<GComponent> ShowWindow(int winType, System.Object data = null)
    {
        try
        {
            // Every call raises the UI camera depth to 60 and moves the 2D canvas to the end of
            // its siblings.
            renderCamera.depth = 60f;
            ndParent.SetAsLastSibling();
            if (m_dicWindowTypes.ContainsKey(winType))
            {
                Type winClass = m_dicWindowTypes[winType].GetTypeClass();
                if (winClass == null)
                {
                    Debug.LogError("没有为窗口绑定类创建器");
                    return null;
                }

                WindowBase<GComponent> cewindow = null;
                // An open window of the same class is reused only when IsSingle is set; otherwise
                // a further instance is created next to it.
                foreach (WindowBase<GComponent> metaWindow in m_listOpenedWindowList)
                {
                    if (winClass == metaWindow.GetType())
                     {
                         if(metaWindow.IsSingle)
                         {
                            metaWindow.Show(data);
                            return metaWindow;
                         }
                     }
                }
                // Needs a public parameterless constructor; CreateInstance throws otherwise, and
                // the catch returns null.
                cewindow = (WindowBase<GComponent>)Activator.CreateInstance(winClass);
                if (cewindow != null)
                {
                    // Lua-backed windows get their type id through OnInstance before Show.
                    if (cewindow.IsLuaWindow == true)
                    {
                        cewindow.OnInstance(winType);
                    }
                    cewindow.Show(data);

                    //如果是3dUI 那么还需要做特殊处理 但是这个难以在下面Update中Update
                    if(cewindow.Is3DUI())
                    {
                        m_list3DWidnowBase.Add(cewindow);
                    }   
                    // The window is added to the open list before SetMaskLayer runs, so the shade
                    // check counts it.
                    m_listOpenedWindowList.Add(cewindow);
                    if (cewindow.IsTakeScreenShade == true) SetMaskLayer();//!!!!Very important, It will fix depth
                    return cewindow;
                }

            }
            else
            {
                Debug.LogError("还没有注册该窗体");
            }

        }
        catch (Exception exc)
        {
            Debug.LogException(exc);
        }
        // Null means an unregistered type, a type without a class, or an exception along the way.
        return null;
    }
    /// <summary>
    /// 新加接口 为Combat中的主UI的Combat专用
    /// </summary>
    public void HideAllOpenWindow()
    {
        // DisAble leaves windows in the open list, so ShowAllOpenWindow can bring them back by
        // calling Show(null) on each.
        foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
        {
            classWin.DisAble();
        }
    }

    public void ShowAllOpenWindow()
    {
        foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
        {
            classWin.Show(null);
        }
    }

    public void CloseAllOpenWindow()
    {
        // Walks a copy backwards because Hide takes windows off the open list: the window itself
        // and, with the last shaded window, the shade too. Both lists are cleared afterwards.
        WindowBase<GComponent>[] arrWindow = m_listOpenedWindowList.ToArray();
        for (int i = arrWindow.Length - 1; i >= 0; i--)
            arrWindow[i].Hide();
        // Clearing after the loop also drops any window whose Hide left it in the lists.
        m_listOpenedWindowList.Clear();
        m_list3DWidnowBase.Clear();
    }

    public void CloseAllLuaWindow()
    {
        // Walks a copy backwards as CloseAllOpenWindow does, but leaves the lists as Hide leaves
        // them.
        WindowBase<GComponent>[] arrWindow = m_listOpenedWindowList.ToArray();
        for (int i = arrWindow.Length - 1; i >= 0; i--)
        {
            if(arrWindow[i].IsLuaWindow)
                arrWindow[i].Hide();
        }
    }

    float lastWidth = 0f;
    float lastHeight = 0f;
    public void ResizeWindowLayout()   
    {
        //如果第一次就不需要重新布局了
        if (lastWidth == 0 || lastHeight == 0)
        {
            // The first call only records the size, so it never relayouts.
            lastWidth = Screen.width;
            lastHeight = Screen.height;
        }
        //如果比上次分辨率的值 大于10 就意味着分辨率调整了  这时候需要重新布局
        if (Math.Abs(lastWidth - Screen.width) > 10 || Math.Abs(lastHeight - Screen.height) > 10)//新的分辨率 显示的物体显示的大小
        {
            // Going from 1920 to 1925 wide is ignored, while 1920 to 1280 calls
            // SetWindowLayout(false) on every open window.
            lastWidth = Screen.width;
            lastHeight = Screen.height;
            foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
            {
                    classWin.SetWindowLayout(false);
            }
        }
    }
    /// <summary>
    /// 关闭UI界面
    /// </summary>
    /// <param name="winType"></param>
    public void CloseWindow(int winType)
    {
        try
        {
            if (m_dicWindowTypes.ContainsKey(winType))
            {
                Type winClass = m_dicWindowTypes[winType].GetTypeClass();
                // Only the first open instance of the class is hidden; further instances of a
                // non-single window stay open.
                foreach (WindowBase<GComponent> metaWindow in m_listOpenedWindowList)
                {
                    if (winClass == metaWindow.GetType())
                    {
                        metaWindow.Hide();
                        return;
                    }
                }
            }
            else
            {
                Debug.LogError("还没有注册该UI界面");
            }
        }
        catch (Exception exc)
        {
            Debug.LogException(exc);
        }
    }

    /// <summary>
    /// 允许多传几个type值
    /// </summary>
    /// <param name="types"></param>
    public void CloseAllOpenWindowExcept(params int[] types)
    {
        // With no types given nothing is closed, unlike a null list passed to the overload, which
        // closes everything.
        if (types == null || types.Length == 0)
            return;
        CloseAllOpenWindowExcept(new List<int>(types));
    }

    public void CloseAllOpenWindowExcept(List<int> typeList)
    {
        if (typeList == null)
            CloseAllOpenWindow();
        else
        {
            int i, j;
            WindowAttribute tmpw = null;
            List<WindowBase<GComponent>> tmplist = new List<WindowBase<GComponent>>();
            // Collects open windows whose class's first WindowAttribute id is in the list; ids
            // never registered are ignored.
            for (i = 0; i < typeList.Count; i++)
            {
                if (!m_dicWindowTypes.ContainsKey(typeList[i]))
                    continue;
                for (j = 0; j < m_listOpenedWindowList.Count; j++)
                {
                    Type snmethodType = m_listOpenedWindowList[j].GetType();
                    WindowAttribute[] attrs = snmethodType.GetCustomAttributes(typeof(WindowAttribute), true) as WindowAttribute[];
                    if (attrs != null && attrs.Length > 0)
                    {
                        if (typeList[i] == attrs[0].GetTypeWindow())
                            tmplist.Add(m_listOpenedWindowList[j]);
                    }
                }
            }
            // Walks a copy backwards because Hide takes windows off m_listOpenedWindowList, the
            // shade too with the last shaded window.
            WindowBase<GComponent>[] arrWindow = m_listOpenedWindowList.ToArray();
            for (i = arrWindow.Length - 1; i >= 0; i--)
            {
                // An id repeated in typeList can add a window to tmplist twice, which does not
                // change the Contains check.
                if (!tmplist.Contains(arrWindow[i]))
                    arrWindow[i].Hide();
            }
        }

    }

    /// <summary>
    /// 从打开列表中移除
    /// </summary>
    /// <param name="win"></param>
    public bool RemoveWindowFromOpenList(WindowBase<GComponent> win)
    {
        // The window also leaves the 3D list; false is returned if it was not in the open list.
        if(win.Is3DUI())
            m_list3DWidnowBase.Remove(win);
        bool bRemoved = m_listOpenedWindowList.Remove(win);

        // With nothing open, the 2D canvas moves to the front of its siblings, reversing the move
        // made in ShowWindow.
        if(m_listOpenedWindowList.Count == 0)
        {
            ndParent.SetAsFirstSibling();
        }
        return bRemoved;
    }

    public void SetDelayCloseWin(WindowBase<GComponent> win, float fTime)
    {
        // The coroutine runs on this component, so deactivating its GameObject or destroying it
        // drops a pending close.
        StartCoroutine(CloseWin(win, fTime));
    }

    IEnumerator CloseWin(WindowBase<GComponent> win, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        win.Hide();
    }

    /// <summary>
    /// 获取该窗体资源
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public WindowBase<GComponent> GetWindow(int type)
    {
        // Matches by the attribute on each open window's class and returns the first instance;
        // null when no window of that id is open.
        if (m_dicWindowTypes.ContainsKey(type))
        {
            foreach (WindowBase<GComponent> metaWindow in m_listOpenedWindowList)
            {
                WindowAttribute[] attrs = metaWindow.GetType().GetCustomAttributes(typeof(WindowAttribute), true) as WindowAttribute[];
                if (attrs != null && attrs.Length > 0)
                {
                    WindowAttribute wa = attrs[0];
                    if (wa != null && type == wa.GetTypeWindow())
                    {
                        return metaWindow;
                    }
                }
            }
        }
        else
        {
            Debug.Log("没有注册该窗体");
        }
        return null;
    }

    /// <summary>
    /// 设置ui内的字符串
    /// </summary>
    /// <param name="stringContentSource"></param>
    public void SetLanguageSource(string stringContentSource)
    {
        Utils.XML xml = new Utils.XML(stringContentSource);
        UIPackage.SetStringsSource(xml);
    }

    public void SetLocaleAndRefresh(string locale)
    {
        UIPackage.SetLocalFlag(locale);
        UIPackage.ReTranslateComponent();
        //刷新界面
        foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
        {
            // A class named exactly DlgRightBottomItem keeps its current text; every other open
            // window retranslates its component and then gets OnTranslateThisUI.
            if(classWin.GetType().Name.Equals("DlgRightBottomItem"))
            {
                continue;
            }
            classWin.GetThisUI().TranslateComponent();
            classWin.OnTranslateThisUI(locale);
        }
    }

    /// <summary>
    /// renderMode and renderCamera are copied into the Container only when CreateContainer runs;
    /// later changes do not reach it.
    /// </summary>
    public RenderMode renderMode;
    public Camera renderCamera;

    /// <summary>
    /// Applied through SetSortingOrder and reported through EM_sortingOrder.
    /// </summary>
    public int sortingOrder;
    public Vector3 position;
    public Vector3 rotation;

    [System.NonSerialized]
    public Rect uiBounds;

    [SerializeField]
    Vector2 cachedUISize;

    /// <summary>
    /// Raycast makes CreateContainer add a BoxCollider hit area, which UpdateHitArea depends on.
    /// </summary>
    public HitTestMode hitMode = HitTestMode.Default;
    public Vector3 scale = Vector3.one;
    /// <summary>
    /// Selects how HandleScreenSizeChanged sizes and places each open window.
    /// </summary>
    public FitScreen fitScreen = FitScreen.FitSize;

    /// <summary>
    /// Screen size divided by the content scale factor and rounded up, set in
    /// HandleScreenSizeChanged.
    /// </summary>
    public float width;
    public float height;

    public void OnEnable()
    {
        // In play mode the Container is made once; outside play mode the component registers with
        // EMRenderSupport instead.
        if (Application.isPlaying)
        {
            if (m_oContainer == null)
            {
                CreateContainer();
            }
        }
        else
        {
            EMRenderSupport.Add(this);
        }
    }

    public void CreateContainer()
    {
        m_oContainer = new Container(gameObject);
       
        m_oContainer.renderMode = this.renderMode;
        m_oContainer.renderCamera = this.renderCamera;

        if (Application.isPlaying)
        {
            // Sorting order and the hit area are applied only while playing.
            SetSortingOrder(sortingOrder, true);
            if (hitMode == HitTestMode.Raycast)
            {
                // UpdateHitArea casts hitArea to BoxColliderHitTest, which holds only when this
                // branch ran.
                m_oContainer.hitArea = new BoxColliderHitTest((BoxCollider)gameObject.AddComponent(typeof(BoxCollider)));
            }
        }
    }

    public void SetSortingOrder(int value, bool apply)
    {
        sortingOrder = value;
        if (apply)
        {
            Stage.inst.ApplyPanelOrder(m_oContainer);
        }
    }

    /// <summary>
    /// Needs CurUI set and hitMode Raycast when the Container was created, or the cast or the
    /// member access throws.
    /// </summary>
    public void UpdateHitArea()
    {
        ((BoxColliderHitTest)m_oContainer.hitArea).SetArea(m_gCurUI.x, m_gCurUI.y, m_gCurUI.width, m_gCurUI.height);
    }


    UIContentScaler _scaler;
    public void HandleScreenSizeChanged()
    {
        if (!Application.isPlaying)
            DisplayOptions.SetEditModeHideFlags();

        // Recording the version first keeps Update from calling this again until the screen
        // changes.
        screenSizeVer = StageCamera.screenSizeVer;
        if (m_oContainer != null)
        {
            if (m_oContainer.renderMode != RenderMode.WorldSpace)
            {
                // Outside world space the scale is units per pixel times the content factor,
                // divided by the parent's x scale: 0.01 times 2 gives 0.02, and a parent scale of
                // 0.5 makes it 0.04.
                m_oContainer.scale = new Vector2(StageCamera.UnitsPerPixel * UIContentScaler.scaleFactor, StageCamera.UnitsPerPixel * UIContentScaler.scaleFactor);
                if (this.transform.parent != null)
                    m_oContainer.scale /= this.transform.parent.lossyScale.x;
            }
        }

        // A 2560 by 1440 screen with scale factor 1.5 gives 1707 by 960.
        width = Mathf.CeilToInt(Screen.width / UIContentScaler.scaleFactor);
        height = Mathf.CeilToInt(Screen.height / UIContentScaler.scaleFactor);
        //寻找所有的窗口 GRoot会在界面打开和关闭的时候自动的清理与刷新
        foreach (WindowBase<GComponent> classWin in m_listOpenedWindowList)
        {
            classWin.SetWindowLayout(false);
            GComponent ui = classWin.GetThisWindow();
            if (ui != null)
            {
                switch (fitScreen)
                {
                    case FitScreen.FitSize:
                        Debug.Log("ui != null"  + fitScreen);
                        ui.SetSize(width, height);
                        ui.SetXY(0, 0);
                        break;
                    case FitScreen.FitWidthAndSetMiddle:
                        ui.SetSize(width, classWin.GetThisUI().sourceHeight);
                        // Keeps the source height and centers vertically: height 960 with source
                        // height 800 puts y at 80.
                        ui.SetXY(0, (height - classWin.GetThisUI().sourceHeight) / 2);
                        break;
                    case FitScreen.FitHeightAndSetCenter:
                        ui.SetSize(classWin.GetThisUI().sourceWidth, height);
                        // Keeps the source width and centers horizontally by the same halving of
                        // the leftover space.
                        ui.SetXY((width - classWin.GetThisUI().sourceWidth) / 2, 0);
                        break;
                }
            }
        }
    }

    public void EM_BeforeUpdate()
    {
        // Creates the Container on demand for edit-mode rendering when OnEnable has not.
        if (m_oContainer == null)
        {
            CreateContainer();
        }
    }

    public int EM_sortingOrder
    {
        get
        {
            return sortingOrder;
        }
    }

    public void EM_Update(UpdateContext context)
    {
        // Assumes EM_BeforeUpdate has already created the Container.
        DisplayOptions.SetEditModeHideFlags();

        m_oContainer.Update(context);
    }

    public void EM_Reload()
    {

    }

    /// <summary>
    /// 载入配置的语言
    /// </summary>
    /// <param name="localeData"></param>
    internal void setDefault(LocaleData localeData)
    {
        // Order matters: the strings source is set before the locale refresh retranslates open
        // windows, and UIStringData then loads the same language's ini table.
        SetLanguageSource(localeData.fairyGuiLanguageXml);
        SetLocaleAndRefresh(localeData.fairyGuiDefaultLanguage);
        UIStringData.Instance.Load(localeData.fairyGuiDefaultLanguage);
    }

    /// <summary>
    /// 有遮罩的时候 就必须显示遮罩
    /// </summary>
    public void SetMaskLayer()
    {
        // Gathers the visible windows that ask for the screen shade.
        List<WindowBase<GComponent>> visibleWindowsWithShadow = m_listOpenedWindowList.Where(x => x.IsVisible() && x.IsTakeScreenShade).ToList();

        if (visibleWindowsWithShadow.Count > 0)
        {
            // The window of type 8011 is reused if open, otherwise opened; ShowWindow calls back
            // into this method only if that window sets IsTakeScreenShade itself.
            var window = GetWindow(8011);
            if (window == null)
                window = ShowWindow(8011);
            // SetIndexBefore gets the highest index among shaded windows, so indexes 3 and 7 pass
            // 7.
            var maxIndex = visibleWindowsWithShadow.Select(x => x.GetIndex()).Max();
            window.SetIndexBefore(maxIndex);
        }
        else
        {
            // With no shaded window visible, the 8011 window is hidden through CloseWindow.
            this.CloseWindow(8011);
        }
    }
    
    public bool AddLuaWindowType(WindowAttribute attr)
    {
        // Registers a type at runtime; an id already present, from the reflection scan or an
        // earlier call, is left unchanged and false is returned.
        if (!m_dicWindowTypes.ContainsKey(attr.GetTypeWindow()))
        {
            m_dicWindowTypes.Add(attr.GetTypeWindow(), attr);
            return true;
        }
        return false;
    }


}
