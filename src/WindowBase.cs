/*
 * Base for UI windows: each instance wraps a package component (ui) inside its own container
 * (thisWindow) that sits under GRoot, and drives it through create, show, hide and destroy. Create
 * builds the component, sizes the container to it, inserts it into GRoot at the shared
 * WindowManager.uiContainerLayerIndex and applies per-component JSON placement. Show and Hide call
 * the subclass enable, disable and listener hooks and keep that shared index in step with what is
 * on stage. Resident windows are only detached on Hide; others are released and disposed, so the
 * next Show creates them again.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using QuariNex;
using CYBEVIO.Common;

public abstract class WindowBase<T> where T : GComponent
{
    protected T ui;
    protected GComponent thisWindow;
    protected string mPackageName;
    protected string mComponentName;
    protected string mPackagePath;
    protected bool mResident;
    protected GComponent _frame;
    protected GObject _closeButton;
    protected GObject _dragArea;
    /// <summary>
    /// Added to the container's GameObject in Create, holding back-references to that GameObject
    /// and to this window.
    /// </summary>
    protected WindowBaseShell m_hMonoShell = null;
	
	protected List<Ui3dModel> m3duiList = null;
    public List<Ui3dModel> Ui3dModelList
    {
        get { return m3duiList; }
        set { m3duiList = value; }
    }

    /// <summary>
    /// 窗口类型
    /// </summary>
    private int windowType;

    /// <summary>
    /// 窗口唯一实例ID
    /// </summary>
    protected int winId;


    /// <summary>
    /// Set by Show and cleared by Hide and DisAble; the layer-index decrements in Hide and DisAble
    /// are guarded by it, so hiding twice does not subtract twice.
    /// </summary>
    protected bool mVisible = false;
    public int WindowType
    {
        get { return windowType; }
    }

    protected bool m_bEnableDrag = false;

    public GComponent frame
    {
        get
        {
            return _frame;
        }
    }

    /// <summary>
    /// 直接使用此属性加载父窗体，或者直接使用UIPackage.CreateObjectFromURL把frame属性设置为父窗体
    /// </summary>
    public bool IsWindow
    {
        get { return m_bIsWindow; }
        set { m_bIsWindow = value; }
    }

    /// <summary>
    /// 用于辨别是否Lua加载的窗口
    /// </summary>
    public bool IsLuaWindow
    {
        get { return m_bIsLuaWindow; }
        set { m_bIsLuaWindow = value; }
    }
    /// <summary>
    /// 直接窗口view
    /// </summary>
    /// <returns></returns>
    public GComponent GetThisWindow()
    {
        return thisWindow;
    }

    /// <summary>
    /// ui界面
    /// </summary>
    /// <returns></returns>
    public GComponent GetThisUI()
    {
        return ui;
    }

    /// <summary>
    /// 是否是单例模式，相同ID是否可以多个实例化
    /// 设置时要在init()方法中设置，否则无效
    /// </summary>
    public bool IsSingle
    {
        get { return m_bIsSingle; }
        set { m_bIsSingle = value; }
    }

    /// <summary>
    /// 是否启用遮罩
    /// 设置时要在init()方法中设置，否则无效
    /// </summary>
    public bool IsTakeScreenShade
    {
        get { return m_bTakeScreenShade; }
        protected set { m_bTakeScreenShade = value; }

    }

    public GObject CloseButton
    {
        get { return _closeButton; }

        set
        {
            // Moves the click handler from the old button to the new one, so a replaced button no
            // longer closes the window; assigning null just unhooks it.
            if (_closeButton != null)
            {
                _closeButton.onClick.Remove(CloseEventHandle);
            }
            _closeButton = value;
            if (_closeButton != null)
            {
                _closeButton.onClick.Add(CloseEventHandle);
            }
        }
    }

    public GObject DragArea
    {
        get { return _dragArea; }

        set
        {
            // Same object: returning early keeps the drag handler from being added a second time.
            if (_dragArea == value)
            {
                return;
            }

            if (_dragArea != null)
            {
                _dragArea.draggable = false;
                _dragArea.onDragStart.Remove(__dragStart);
            }

            _dragArea = value;
            if (_dragArea != null)
            {
                // A GGraph that has drawn nothing has no display object to receive touches, so a
                // transparent rectangle of the graph's size is drawn to give it one.
                if (_dragArea is GGraph && ((GGraph)_dragArea).displayObject == null)
                    ((GGraph)_dragArea).DrawRect(_dragArea.width, _dragArea.height, 0, Color.clear, Color.clear);

                _dragArea.draggable = true;
                _dragArea.onDragStart.Add(__dragStart);
            }
        }
    }
    /// <summary>
    /// 是否是单例
    /// </summary>
    protected bool m_bIsSingle = true;
    /// <summary>
    /// 是否是窗体，修正和body区域有关的小数点坐标，以便某些情况统一处理
    /// 比如:窗体部分用我们的引擎做，窗体主体部分用flash的ui
    /// </summary>
    protected bool m_bIsWindow = false;
    /// <summary>
    /// 用于辨别是否Lua加载的窗口
    /// </summary>
    protected bool m_bIsLuaWindow = false;
    /// <summary>
    /// 是否启用遮罩
    /// </summary>
    protected bool m_bTakeScreenShade = false;

    /// <summary>
    /// 如果为真的话，你可以点击窗口使其置顶
    /// </summary>
    public bool bringToFontOnClick = true;

    /// <summary>
    /// False after the first Show; from then on, re-adding the container in Show increments the
    /// shared layer index, because on the first Show Create has already counted it.
    /// </summary>
    private bool bFirstInstance = true;
    // 走打开窗口时初始化资源
    public WindowBase()
    {
        // The container exists before any UI is loaded, so its stage-added and stage-removed
        // events can call OnShow and OnHide whenever it is attached or detached.
        thisWindow = new GComponent();
        thisWindow.displayObject.onAddedToStage.Add(OnShow);
        thisWindow.displayObject.onRemovedFromStage.Add(OnHide);
        thisWindow.SetHome(GRoot.inst);
        // Reads windowType from the WindowAttribute on the concrete subclass; OnInstance may
        // overwrite it later.
        SetWindowType();
    }

    public abstract void Init();

    public abstract void Realse();
    protected abstract void InitWidget();

    protected abstract void RealseWidget();
    protected abstract void OnAddListener();

    protected abstract void OnRemoveListener();

    public abstract void OnEnable();

    public abstract void OnDisable();

    public abstract void OnShow();
    public abstract void OnHide();
    public virtual void Update(float time) { }

    /// <summary>
    /// 固定窗口坐标
    /// </summary>
    /// <param name="position"></param>
    public virtual void SetPosition(Vector3 position) { }

    /// <summary>
    /// 固定窗口角度
    /// </summary>
    /// <param name="rotation"></param>
    public virtual void SetRotation(Quaternion rotation) { }

    #region 数据传递
    /// <summary>
    /// 上一个窗口的数据
    /// </summary>
    /// <param name="data"></param>
    public virtual void DeliverData(object data) { }

    #endregion
    /// <summary>
    /// Hooked to the frame's close button; it closes by windowType through WindowManager, not by
    /// this instance.
    /// </summary>
    public virtual void CloseEventHandle()
    {
        WindowManager.Instance.CloseWindow(windowType);
    }

    /// <summary>
    /// 用属性的方式设置windowType
    /// </summary>
    private void SetWindowType()
    {
        // Inherited attributes count (second argument true); when several are found only the first
        // is used, and with none windowType keeps its current value, 0 for a fresh instance.
        WindowAttribute[] uiAttibutes = GetType().GetCustomAttributes(typeof(WindowAttribute), true) as WindowAttribute[];
        if (uiAttibutes != null && uiAttibutes.Length > 0)
        {
            WindowAttribute uiAttribute = uiAttibutes[0];
            if (uiAttribute != null)
            {
                windowType = uiAttribute.GetTypeWindow();
            }
        }
    }

    /// <summary>
    /// 是否已经打开显示
    /// </summary>
    /// <returns></returns>
    public bool IsVisible()
    {
        return mVisible;
    }


    /// <summary>
    /// 是否常驻内存
    /// </summary>
    /// <returns></returns>
    public bool IsResident()
    {
        return mResident;
    }
    /// <summary>
    /// 允许拖动
    /// </summary>
    public void EnableDragged()
    {
        // Registers a capture-phase touch handler on the container, so a touch on any child also
        // reaches _touchBegin and raises the window; moving the window is wired separately through
        // DragArea.
        m_bEnableDrag = true;
        if (thisWindow != null)
        {
            thisWindow.displayObject.onTouchBegin.AddCapture(_touchBegin);
        }

    }
    /// <summary>
    /// 不允许拖动
    /// </summary>
    public void UnEnableDragged()
    {
        m_bEnableDrag = false;
        if (thisWindow != null)
        {
            thisWindow.displayObject.onTouchBegin.RemoveCapture(_touchBegin);
        }
    }
    /// <summary>
    /// 是否是最顶层的窗口
    /// </summary>
    /// <returns></returns>
    public bool IsFront()
    {
        // The top of the stage is the last child; an empty GRoot gives false.
        int n = GRoot.inst.numChildren;
        return n > 0 && GRoot.inst.GetChildAt(n - 1) == thisWindow;
    }
    /// <summary>
    /// 往最顶端展示窗口
    /// </summary>
    /// <param name="win"></param>
    public void BringToFront(GComponent win)
    {
        // Scans GRoot from the top down and moves win to the index of the topmost GComponent
        // child, so plain objects above it stay above. Example: children [W, A(component),
        // B(image)] with win = W: i = 2 skips B, i = 1 stops at A, and W moves to index 1, giving
        // [A, W, B]. If ui is met first, or no component is found, nothing moves.
        int numChildren = GRoot.inst.numChildren;
        int i = numChildren - 1;
        while (i >= 0)
        {
            GObject child = GRoot.inst.GetChildAt(i);
            if (child == ui)
                return;

            if (child is GComponent)
                break;

            i--;
        }

        if (i >= 0)
            GRoot.inst.SetChildIndex(win, i);
    }
    /// <summary>
    /// 往最顶端展示窗口
    /// </summary>
    public void BringToFront()
    {
        BringToFront(thisWindow);
    }

    private void _touchBegin(EventContext content)
    {
        if (IsVisible() && bringToFontOnClick)
        {
            BringToFront();
        }
    }

    private void __dragStart(EventContext context)
    {
        // PreventDefault keeps the drag area itself from moving; the whole container is dragged
        // instead, with context.data as the touch id.
        context.PreventDefault();
        thisWindow.StartDrag((int)context.data);
    }

    /// <summary>
    /// 实例化一个窗体
    /// </summary>
    /// <param name="winType"></param>
    public virtual void OnInstance(int winType)
    {
        // The type passed by the caller replaces the one read from the attribute, before the
        // subclass Init runs.
        windowType = winType;
        Init();
    }
    /// <summary>
    /// 显示窗口
    /// </summary>
    public virtual void Show(object data = null)
    {

        // The first Show, or the first after a non-resident Hide, builds the UI; a failed Create
        // leaves ui null and the enable block below is skipped.
        if (ui == null)
        {
            if (Create())
            {
            }
        }

        // Data reaches the subclass before OnEnable, and is delivered even when the window is
        // already visible.
        if (ui != null && data != null)
            DeliverData(data);

        if (ui != null && ui.displayObject.gameObject && !mVisible)
        {
            mVisible =true;
            // Create already inserted the container, so on a first Show it is found here and not
            // counted again; after a resident Hide it is missing and is re-added and counted.
            if (-1 == GRoot.inst.GetChildIndex(thisWindow))
            {
                GRoot.inst.AddChild(thisWindow);
                if (!bFirstInstance)
                    WindowManager.uiContainerLayerIndex++;       //窗体层级累加，用于设置sotingLayer, 实例化进入不加

            }

            OnEnable();
            // Listeners are removed before being added, so a repeated enable never registers them
            // twice.
            OnRemoveListener();
            OnAddListener();
        }

        bFirstInstance = false;
        // Set even when no UI could be created.
        mVisible = true;

        // A mask window's container is named after its component plus "_base" (see Create); after
        // another window appears, the mask is passed to BringToFront unless it is already the top
        // child.
        GObject mask = GRoot.inst.GetChildByGameObjectName("DlgMask_base");

        if (mask != null && mask is GComponent)
        {
            int n = GRoot.inst.numChildren;
            if (n > 0 && GRoot.inst.GetChildAt(n - 1) != mask)
                BringToFront(mask.asCom);
        }

    }

    #region 隐藏界面
    public virtual void DisAble()
    {

        // Detaches without calling OnDisable, removing listeners or releasing anything; the shared
        // index drops only if the window was counted as visible.
        if (-1 != GRoot.inst.GetChildIndex(thisWindow))
        {
            GRoot.inst.RemoveChild(thisWindow, false);
            if (mVisible)
            {
                WindowManager.uiContainerLayerIndex--;
            }
            
        }
        mVisible = false;
    }
    #endregion
    /// <summary>
    /// 当显示状态下隐藏窗口
    /// </summary>
    public virtual void Hide()
    {
        // Unity's object test: a destroyed GameObject reads as false, so a window whose objects
        // are already gone only has its flags reset.
        if (ui != null && ui.displayObject.gameObject)
        {
            // Order: stop touch-to-front, drop listeners, then OnDisable, all before the UI is
            // detached or destroyed.
            UnEnableDragged();
            OnRemoveListener();
            OnDisable();
            if (mResident)
            {

                if (-1 != GRoot.inst.GetChildIndex(thisWindow))
                {
                    GRoot.inst.RemoveChild(thisWindow, false);
                    if (mVisible)
                    {
                        WindowManager.uiContainerLayerIndex--;
                    }
                }
            }
            else
            {
                // Widgets are released before Destroy disposes the component, and the window then
                // leaves the manager's open list; a later Show finds ui null and calls Create.
                RealseWidget(); 
                Destroy();

                if (WindowManager.Instance.RemoveWindowFromOpenList(this as WindowBase<GComponent>))
                {
                }
                if (mVisible)
                {
                    WindowManager.uiContainerLayerIndex--;
                }
            }
        }
        mVisible = false;

        // With a screen shade, the manager resets the mask layer after every Hide, even one where
        // nothing was on stage.
        if (m_bTakeScreenShade)
        {
            WindowManager.Instance.SetMaskLayer();
        }
    }

    #region
    /// <summary>
    /// 不隐藏直接预加载部分
    /// </summary>
    public void PreLoad()
    {
        if (ui == null)
        {
            if (Create())
            {
            }
        }
    }
    /// <summary>
    /// 延迟释放资源
    /// </summary>
    public void DelayDestory()
    {
        // Releases and disposes like a non-resident Hide, but without disabling, removing
        // listeners, leaving the open list or changing the layer index.
        if (ui.displayObject.gameObject)
        {
            RealseWidget();
            Destroy();
        }

    }
    #endregion


    /// <summary>
    /// 创建窗口
    /// </summary>
    public virtual bool Create()
    {
        // Only an empty package name returns false; a component that fails to load or is not a T
        // still returns true with ui null, and LoadJsonConfig still runs.
        if (string.IsNullOrEmpty(mPackageName))
        {
            Debug.LogError("包名和包路径不能为空!");
            return false;
        }

        //创建遮罩
        if (m_bTakeScreenShade)
        {
            // Opens window type 8011 through the manager before this component is created.
            WindowManager.Instance.ShowWindow(8011, null);
        }
        //添加到舞台上
        ui = UIPackage.CreateObject(mPackageName, mComponentName) as T;
        

        if (ui != null)
        {
            ui.opaque = false;
            ui.position = WindowManager.Instance.position;

            // A zero on either axis of the manager's scale counts as unset, and the component
            // keeps its own scale.
            if (WindowManager.Instance.scale.x != 0 && WindowManager.Instance.scale.y != 0)
            {
                ui.scale = WindowManager.Instance.scale;
            }

            ui.rotationX = WindowManager.Instance.rotation.x;
            ui.rotationY = WindowManager.Instance.rotation.y;
            ui.rotation = WindowManager.Instance.rotation.z;

            //设置区域
            if (WindowManager.Instance.Container.hitArea != null&& !bIs3D)
            {
                // Only when the manager's container uses a hit area and this is not a 3D window:
                // refresh it now and again on every size or position change of the component.
                WindowManager.Instance.UpdateHitArea();
                ui.onSizeChanged.Add(WindowManager.Instance.UpdateHitArea);
                ui.onPositionChanged.Add(WindowManager.Instance.UpdateHitArea);
            }

            // The container is named after the component plus "_base"; Show looks up the mask
            // window by this pattern.
            thisWindow.gameObjectName = ui.gameObjectName + "_base";
            thisWindow.AddChild(ui);
            thisWindow.SetSize(ui.width, ui.height);

            m_hMonoShell = thisWindow.container.gameObject.AddComponent<WindowBaseShell>();
            m_hMonoShell.goWindow = thisWindow.container.gameObject;
            m_hMonoShell.gcWindowBase = this as Window3DBase<GComponent>;

            // The component follows the container's size from here on, starting from the size just
            // copied to the container.
            ui.AddRelation(thisWindow, RelationType.Size);
            // winId is the component GameObject's Unity instance id, so it differs for each
            // created instance.
            winId = ui.displayObject.gameObject.GetInstanceID();

            // InitWidget runs after the component is inside the container but before the container
            // joins GRoot.
            InitWidget();

            // Inserts at the shared counter, then bumps it: a counter of 3 puts this container at
            // index 3 and leaves 4 for the next window.
            GRoot.inst.AddChildAt(thisWindow, WindowManager.uiContainerLayerIndex++);//默认层级累加,用于窗体的排序
            ui.fairyBatching = true;     //fairybatching的作用是优化drawcall

            // A child named "frame" marks a framed window: it forces m_bIsWindow, wires its
            // closeButton and dragArea children (null when either is absent) and registers
            // touch-to-front.
            _frame = ui.GetChild("frame") as GComponent;
            if (_frame != null && !m_bIsWindow)
            {
                Debug.LogWarning("该界面应该是个窗体类型，请注意设置是window类型");
            }
            if (_frame != null)
            {
                m_bIsWindow = true;
                CloseButton = _frame.GetChild("closeButton");
                DragArea = _frame.GetChild("dragArea");
                EnableDragged();
            }
            // A copy of the QuariNexRoot prefab is placed under the component's GameObject,
            // anchored and pivoted at the top-left, positioned and sized to match the component,
            // and moved to be its first child.
            GameObject uigo = QUARINEXResLoader.Instance.LoadResByName<GameObject>("QuariNexRoot");
            GameObject go = GameObject.Instantiate(uigo);
            go.name = ui.displayObject.gameObject.name;
            go.transform.SetParent(ui.displayObject.gameObject.transform);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            go.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            go.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
            go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(ui.x, ui.y, ui.z);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(ui.width, ui.height);
            go.GetComponent<RectTransform>().SetAsFirstSibling();
        }
		LoadJsonConfig();
        return true;
    }
	// 读取json配置数据
    public virtual void LoadJsonConfig()
    {
        // Looks up the config by component name; each of position, Euler angles and scale is
        // applied only when its string is non-empty, and only x and y of each parsed vector are
        // used.
        ConfigUiModel cfg = ConfigController.Inst.GetConfigJsonUiModel(mComponentName);
        if (cfg != null)
        {
            Cfg2dui fig2d = cfg.Cfg2Dui;
            if(fig2d != null)
            {
                if (!string.IsNullOrEmpty(fig2d.LocalPosition))
                    SetXY(CommonHelper.GetVector(fig2d.LocalPosition).x, CommonHelper.GetVector(fig2d.LocalPosition).y);
                if(!string.IsNullOrEmpty(fig2d.LocalEuler))
                {
					thisWindow.container.rotationX = CommonHelper.GetVector(fig2d.LocalEuler).x;
					thisWindow.container.rotationY = CommonHelper.GetVector(fig2d.LocalEuler).y;
                }
                if(!string.IsNullOrEmpty(fig2d.LocalScale))
					thisWindow.container.SetScale(CommonHelper.GetVector(fig2d.LocalScale).x, CommonHelper.GetVector(fig2d.LocalScale).y);
            }
        }
    }
    /// <summary>
    /// 销毁窗口
    /// </summary>
    protected void Destroy()
    {
        // RemoveChild with dispose true, then both objects are disposed and nulled; after this ui
        // is null, which makes Show and PreLoad call Create again.
        if (ui.displayObject.gameObject)
        {
            GRoot.inst.RemoveChild(thisWindow, true);
            ui.Dispose();
            thisWindow.Dispose();
            ui = default(T);
            thisWindow = null;
        }
    }


    /// <summary>
    /// 添加模型
    /// </summary>
    /// <param name="go"></param>
    public virtual void AddModel(GameObject go)
    {
        // Fixed local position and scale are set on the model before it is wrapped into the
        // component's "holder" graph, which the component must contain.
        go.transform.localPosition = new Vector3(0, 0, 1000);
        go.transform.localScale = new Vector3(180f, 180f, 180f);

        ui.GetChild("holder").asGraph.SetNativeObject(new GoWrapper(go));
    }

    public string GetComponentName()
    {
        return mComponentName;
    }

    protected bool bIs3D = false;
    public bool Is3DUI()
    {
        return bIs3D;
    }

    public void SetIndex(int index)
    {
        //设置UI显示先后索引
        GRoot.inst.SetChildIndex(thisWindow, index);
    }

    public void SetIndexBefore(int index)
    {
        //设置UI显示先后索引将index之前的Index均-1，用于动画播放控制器设置，保证当前UI设置在界面之前
        GRoot.inst.SetChildIndexBefore(thisWindow, index);
    }

    //获取UI显示的先后索引
    public int GetIndex()
    {
        return GRoot.inst.GetChildIndex(thisWindow);
    }

    public float Alpha
    {
        get { return thisWindow.alpha; }
        set { thisWindow.alpha = value; }
    }

    public Vector3 GetLocalPosition()
    {
        // Container position in UI coordinates, unlike GetPosition, which reads the Unity
        // transform's world position.
        return thisWindow.container.position;
    }

    public Vector3 GetPosition()
    {
        return thisWindow.container.gameObject.transform.position;
    }

    /* Set in the center of the parent(or root if no parent)
     */
    public void Center(bool restraint = false)
    {
        thisWindow.Center(restraint);
    }


    /// <summary>
    /// 设置窗体的坐标
    /// 以母窗体左上角为参照点
    /// </summary>
    /// <param name="xv"></param>
    /// <param name="yv"></param>
    public void SetXY(float xv, float yv)
    {
        thisWindow.SetXY(xv,yv);
    }

    /// <summary>
    /// 以中心为参照点设置父窗体的偏移量
    /// </summary>
    /// <param name="xv"></param>
    /// <param name="yv"></param>
    public void SetCenterRelativeXY(float xv, float yv)
    {
        // Centers within the parent, or the root when detached, then offsets. Example: parent
        // 1280×720, window 400×300, offset (10, -20) gives x = 440 + 10 = 450 and y = 210 - 20 =
        // 190, truncated to int. The two center relations keep that offset when the parent
        // resizes.
        GComponent p;
        if (thisWindow.parent != null)
            p = thisWindow.parent;
        else
            p = thisWindow.root;
        thisWindow.SetXY((int)((p.width - thisWindow.width) / 2 + xv), (int)((p.height - thisWindow.height) / 2 + yv));
        thisWindow.AddRelation(p, RelationType.Center_Center);
        thisWindow.AddRelation(p, RelationType.Middle_Middle);
    }



    protected GObject.WindowLayoutType mWindowLayoutType = GObject.WindowLayoutType.Default;
    protected GObject.WindowLayoutEventCallback winLayoutCallBack = null;
    /// <summary>
    /// 设置布局
    /// 注意：调用此方法之前请确定你已经设置了StageCamera的frameWidth和frameHeight
    /// </summary>
    /// <param name="winType"></param>
    protected void SetWindowLayout(GObject.WindowLayoutType winType, bool restraint = false)
    {
        // Stores the type and passes no callback, but leaves any earlier winLayoutCallBack in
        // place for the no-argument overload.
        mWindowLayoutType = winType;
        thisWindow.SetWindowLayout(mWindowLayoutType, restraint, null);
    }

    /// <summary>
    /// 设置布局
    /// 注意：调用此方法之前请确定你已经设置了StageCamera的frameWidth和frameHeight
    /// </summary>
    /// <param name="callback"></param>
    protected void SetWindowLayout(GObject.WindowLayoutEventCallback callback, bool restraint = false)
    {
        // Keeps the stored layout type, which is Default unless set earlier.
        winLayoutCallBack = callback;
        thisWindow.SetWindowLayout(mWindowLayoutType, restraint, winLayoutCallBack);
    }

    /// <summary>
    /// 设置布局
    /// 注意：调用此方法之前请确定你已经设置了StageCamera的frameWidth和frameHeight
    /// </summary>
    public virtual void SetWindowLayout(bool restraint = false)
    {
        // Reapplies whatever type and callback the other overloads stored.
        thisWindow.SetWindowLayout(mWindowLayoutType, restraint, winLayoutCallBack);
    }

    public float GetUiHeight()
    {
        // -1 signals that no component is loaded.
        if (ui != null)
            return ui.height;
        else
            return -1f;
    }

    public float GetUiWidth()
    {
        if (ui != null)
            return ui.width;
        else
            return -1f;
    }

    public virtual void OnTranslateThisUI(string localeStr)
    {
        Debug.Log("Windowbase OnTranslateThisUI");
    }

  

    private static int uiLayer = 0;
}
