/*
 * Shows a window on a 3D surface: in Cruve mode the UI container is moved to world space on the
 * capture camera's hidden layer, rendered into a RenderTexture by Capture, and that texture is
 * drawn on an instantiated CurveUI prefab whose MeshCollider takes touches. Create layers this
 * onto the base Create, then applies default or configured 3D position, rotation and scale, and
 * ends with the subclass hook OnCurveUiShow. Placement setters act on the container's Unity
 * transform, and Hide also destroys the texture and curve object of a non-resident window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuariNex;
using CYBEVIO.Common;

public abstract class WindowCurveBase<T> : WindowBase<T> where T : GComponent
{
	//继承基类初始化数据, 每个子类继承可更改为自己想要的数值
	protected GameObject CurveUi ;
    RenderTexture _texture;
    [NonSerialized]
    Renderer _renderer;
    EventCallback0 _captureDelegate;
    [NonSerialized]
    bool _captured;
	/// <summary>
	/// True until SetScale runs; while true, Create applies the default Scale.
	/// </summary>
	bool _mBFirstSetScale = true;

	/// <summary>
	/// 默认Scale是0.5f,但是如果方法调用了SetScale,那么以后就按以此为Scale了
	/// </summary>
	protected Vector3 Scale = new Vector3(0.5f,0.5f,0.5f);

	protected UiSurfaceMode UiSurfave = UiSurfaceMode.Cruve;
	public enum UiSurfaceMode
    {
        Plane = 0,
        Cruve,
    }
    public void Capture()
    {
        // Renders the container into _texture and gives the curve's renderer the container's
        // rendering order, so it sorts alongside the UI.
        CaptureCamera.Capture(thisWindow.container, _texture, Vector2.zero);
        if (_renderer != null)
            _renderer.sortingOrder = thisWindow.container.renderingOrder;
    }

	public override bool Create()
	{
		// base.Create already calls this class's LoadJsonConfig, so a configured scale has cleared
		// _mBFirstSetScale before the scale check below.
		base.Create();
		if(ui != null)
		{
			if(UiSurfave == UiSurfaceMode.Cruve)
			{
				//开启camera和render，将图片渲染至Texture 并显示到曲面上
				CurveUi = GameObject.Instantiate(Resources.Load("Prefabs/UI/Curve/CurveUI")) as GameObject;

				if(CurveUi != null)
				{
					CurveUi.name =  ui.gameObjectName+ "_CurveUI";
					int sortOrdering = 0;
					// World space with no render camera, plus the capture camera's hidden layer
					// set below, makes the container reach the screen through the captured texture
					// on the curve.
					thisWindow.container.renderMode = RenderMode.WorldSpace;
					thisWindow.container.renderCamera = null;
					thisWindow.container.touchable = true;
					thisWindow.container.fairyBatching = false;
					//MeshCollider with 3d ui
					MeshCollider mesh = CurveUi.gameObject.GetComponent<MeshCollider>();
					if (!mesh)
					{
						mesh = CurveUi.gameObject.AddComponent<MeshCollider>();
					}
					// Touches are hit-tested against the curve's MeshCollider, adding one when the
					// prefab has none; SetArea maps it onto the UI's 0..width by 0..height
					// rectangle.
					thisWindow.container.hitArea = new MeshColliderHitTest(mesh);
					WindowManager.Instance.SetSortingOrder(sortOrdering,true);
					thisWindow.container.layer = CaptureCamera.hiddenLayer;
					thisWindow.container.AddChild(ui.displayObject);
					thisWindow.container.opaque = true;
					thisWindow.opaque = true;
					if(thisWindow.container.hitArea != null)
					{
						((MeshColliderHitTest)thisWindow.container.hitArea).SetArea(0,0,ui.width,ui.height);
					}
					thisWindow.container.size = ui.size;
					// The texture matches the UI size, rounded: 800.4 × 600.6 becomes 800 × 601.
					_texture = CaptureCamera.CreateRenderTexture( Mathf.RoundToInt(ui.width), Mathf.RoundToInt(ui.height), false);
					_renderer = CurveUi.GetComponent<Renderer>();
				}
				if (_renderer != null)
				{
					_renderer.material.mainTexture = _texture;
					_captureDelegate = Capture;
					// Only for a material in render queue 3000 (Unity's Transparent queue) does
					// each container update queue a Capture at the end of the update; otherwise
					// nothing here captures again after setup.
					if (_renderer.material.renderQueue == 3000)
					{
						thisWindow.container.onUpdate = () =>
						{
							UpdateContext.OnEnd += _captureDelegate;
						};
					}
				}
			}
		}
        
		//设置ui界面是否重置scale
		if (_mBFirstSetScale)
		{
			// Default 0.5 scale is applied only if neither the config nor a caller has set one.
			SetScale(Scale);
		}
		LoadJsonConfig();
        OnCurveUiShow();
		return true;
	}

    public override void OnEnable()
    {
    }
		
	public override void LoadJsonConfig()
    {
        ConfigUiModel cfg = ConfigController.Inst.GetConfigJsonUiModel(mComponentName);
        if (cfg != null)
        {
			Cfg3dui cfg3dui = cfg.Cfg3Dui;
            if (cfg3dui != null)
            {
				if (!string.IsNullOrEmpty(cfg3dui.LocalPosition))
					SetLocalPosition(CommonHelper.GetVector(cfg3dui.LocalPosition));
				if (!string.IsNullOrEmpty(cfg3dui.LocalEuler))
					SetLocalRotation(CommonHelper.GetVector(cfg3dui.LocalEuler));
				if (!string.IsNullOrEmpty(cfg3dui.LocalScale))
					SetScale(CommonHelper.GetVector(cfg3dui.LocalScale));
            }
            // Items are read only when the 3D section exists; each prefab from Resources is
            // instantiated under the UI container with its configured local transform, and the
            // list is replaced on every call.
            List<Cfg3duiItem> itemList = cfg3dui != null ? cfg3dui.ItemList : null;
            if (itemList != null && itemList.Count > 0)
            {
				m3duiList = new List<Ui3dModel>();
                foreach (Cfg3duiItem item in itemList)
                {
                    GameObject bg1 = Resources.Load(item.ResPath) as GameObject;
                    GameObject wBg1 = GameObject.Instantiate(bg1);
					Ui3dModel u3dmodel = new Ui3dModel();
                    wBg1.transform.parent = ui.container.gameObject.transform;
                    wBg1.transform.localPosition = CommonHelper.GetVector(item.LocalPosition);
                    wBg1.transform.localRotation = CommonHelper.GetQuaternion(item.LocalEuler);
                    wBg1.transform.localScale = CommonHelper.GetVector(item.LocalScale);
                    u3dmodel.Target = wBg1;
                    m3duiList.Add(u3dmodel);
                }
            }
        }
    }

    /// <summary>
    /// 设置ui显示位置
    /// </summary>
    /// <param name="position"></param>
	public override void SetPosition(Vector3 position)
	{
        thisWindow.container.gameObject.transform.position = position;
	}

    /// <summary>
    /// 设置Ui->
    /// </summary>
    /// <param name="position"></param>
    public void SetLocalPosition(Vector3 position)
    {
        thisWindow.container.gameObject.transform.localPosition = position;
    }
		
	public override void SetRotation(Quaternion rotation)
	{
		thisWindow.container.gameObject.transform.rotation = rotation;
        Vector3 eulerAngle = thisWindow.container.gameObject.transform.eulerAngles;
        // When the resulting world Y angle lies within 0.1° of 90 or 270, it is nudged by +0.2°:
        // 90.05 becomes 90.25.
        if (Math.Abs(eulerAngle.y - 90) < 0.1f || Math.Abs(eulerAngle.y - 270) < 0.1f)
        {
            thisWindow.container.gameObject.transform.eulerAngles = new Vector3(eulerAngle.x, eulerAngle.y + 0.2f, eulerAngle.z);
        }
	}
	
    public void SetLocalRotation(Vector3 vEulerAngle)
    {
        thisWindow.container.gameObject.transform.localEulerAngles = vEulerAngle;
        Vector3 eulerAngle = thisWindow.container.gameObject.transform.eulerAngles;
        if (Math.Abs(eulerAngle.y - 90) < 0.1f || Math.Abs(eulerAngle.y - 270) < 0.1f)
        {
            thisWindow.container.gameObject.transform.eulerAngles = new Vector3(eulerAngle.x, eulerAngle.y + 0.2f, eulerAngle.z);
        }
    }
	public void SetScale(Vector3 scale)
	{
		// Clearing the flag makes this scale survive Create's default.
		_mBFirstSetScale = false;
		thisWindow.container.gameObject.transform.localScale = scale;
	}

    public override void Hide()
    {
        // Same sequence as the base Hide, except that the mask layer is not reset.
        if (ui != null && ui.displayObject.gameObject)
        {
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
                RealseWidget(); 
                Destroy();
                // The next Create makes a new curve and texture, so these ones go with the window.
                GameObject.Destroy(_texture);
                GameObject.Destroy(CurveUi);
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
    }

    public float GetUiHeight()
    {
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

    //设置3dui in 3dscene
    public void SetWindow3DShell(Transform tfParent)
    {
        //shell GameObject on 3d space
        thisWindow.container.gameObject.transform.SetParent(tfParent);
    }

    /// <summary>
    /// Called last in Create, after scaling and config have been applied.
    /// </summary>
    public abstract void OnCurveUiShow();
}
