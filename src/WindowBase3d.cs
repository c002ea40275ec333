/*
 * Holds the 3D side of the window system: a drag-to-spin behaviour, a generic base that turns a
 * window into a world-space panel, and an attribute carrying a window type. Window3DBase.Create
 * switches the window to world space and parents it under the manager's 3D root. It applies the
 * default half scale unless a scale was already set, then adds a trigger collider. LoadJsonConfig
 * places the panel from the config named by the component and spawns the listed models, each
 * wrapped in a Ui3dModel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuariNex;
using CYBEVIO.Common;

/// <summary>
/// 旋转点击 角色
/// </summary>
public class UITouchRotate : MonoBehaviour
{
    private GameObject target;
    private Vector3 firstTouchPos = Vector3.zero;
    private Quaternion roleOriginalRot = Quaternion.identity;
    private float rotateSpeed = 1.3f;
    public bool isTouchBegin = false;
    private bool isTouching = false;

    void Start()
    {
        target = this.gameObject;
        roleOriginalRot = target.transform.rotation;              //记录角色最初的旋转

    }

    /// <summary>
    /// isTouchBegin is set from outside. The first frame with it set records the mouse, and each
    /// later frame spins the target about its local Y axis by the horizontal drag since the
    /// previous frame. For example, a 10-pixel move right at speed 1.3 turns it by -13 degrees.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
            return;
        if (isTouchBegin)
        {
            if (!isTouching)
            {
                isTouching = true;
                firstTouchPos = Input.mousePosition;

            }
            else
            {
                Vector3 v3 = Input.mousePosition - firstTouchPos;

                target.transform.Rotate(new Vector3(0, -v3.x, 0) * rotateSpeed, Space.Self);
                firstTouchPos = Input.mousePosition;

            }
        }
        else
        {
            if (isTouching)
                isTouching = false;
        }
        // Releasing either the left or right button ends the drag. isTouching then clears on the
        // next frame, so a new press starts from a fresh anchor.
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            isTouchBegin = false;
        }
    }

    public void SetRotateSpeed(float speed)
    {
        rotateSpeed = speed;
    }

}
/// <summary>
/// 可编辑
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class Window3DBase<T> : WindowBase<T> where T : GComponent
{
    /// <summary>
    /// Stays true until SetScale runs, so a scale set before Create is not replaced by the default.
    /// </summary>
    private bool _mBFirstSetScale = true;
    protected Vector3 Scale = new Vector3(0.5f, 0.5f, 0.5f);

    public override bool Create()
    {
        bIs3D = true;
        base.Create();
        ui.container.renderMode = RenderMode.WorldSpace;
        thisWindow.container.renderMode = RenderMode.WorldSpace;
        thisWindow.container.gameObject.transform.parent = WindowManager.Instance.nd3DParent;
        if (_mBFirstSetScale)
            SetScale(Scale);
        AddCollider();
        return true;
    }

    /// <summary>
    /// 加载配置文件内容
    /// </summary>
    public override void LoadJsonConfig()
    {
        var cfg = ConfigController.Inst.GetConfigJsonUiModel(mComponentName);

        // Every panel setting is optional: an empty string leaves that transform part untouched,
        // and a parent name that finds no object leaves the panel where Create put it.
        if (cfg != null)
        {
            var cfgUi = cfg.Cfg3Dui;
            if (cfgUi != null)
            {
                if (!string.IsNullOrEmpty(cfgUi.LocalPosition))
                    SetLocalPosition(CommonHelper.GetVector(cfgUi.LocalPosition));
                if (!string.IsNullOrEmpty(cfgUi.LocalEuler))
                    SetLocalRotation(CommonHelper.GetVector(cfgUi.LocalEuler));
                if (!string.IsNullOrEmpty(cfgUi.LocalScale))
                    SetScale(CommonHelper.GetVector(cfgUi.LocalScale));
                GameObject gameobj = GameObject.Find(cfgUi.UiParentName);
                if (gameobj != null)
                    SetWindow3DShell(gameobj.transform);
            }

            // Items are read only when the 3D section exists. Any item whose prefab fails to load
            // from Resources is skipped, and m3duiList is replaced rather than extended.
            var cfglist = cfgUi != null ? cfgUi.ItemList : null;
            if (cfglist != null && cfglist.Count > 0)
            {
                m3duiList = new List<Ui3dModel>();

                foreach (var item in cfglist)
                {
                    GameObject gameobjParent = GameObject.Find(item.ModelParentName);
                    var child = Resources.Load(item.ResPath) as GameObject;
                    if (child != null)
                    {
                        var InstObj = UnityEngine.Object.Instantiate(child);
                        InstObj.name = child.name;
                        Ui3dModel ui3dMod = new Ui3dModel();
                        // A missing or unmatched parent name puts the model under this window's UI
                        // container.
                        InstObj.transform.parent = gameobjParent != null ? gameobjParent.transform : ui.container.gameObject.transform;
                        InstObj.transform.localPosition = CommonHelper.GetVector(item.LocalPosition);
                        InstObj.transform.localRotation = CommonHelper.GetQuaternion(item.LocalEuler);
                        InstObj.transform.localScale = CommonHelper.GetVector(item.LocalScale);
                        // The new Ui3dModel is only listed here; it reaches the click dispatcher's
                        // registry once something adds a callback to its OnClick.
                        ui3dMod.Target = InstObj;
                        m3duiList.Add(ui3dMod);
                    }


                }
            }

        }
    }        
    
    /// <summary>
    /// 设置3D界面位置
    /// </summary>
    /// <param name="position"></param>
    public override void SetPosition(Vector3 position)
    {
        thisWindow.container.gameObject.transform.position = position;
    }
    /// <summary>
    /// 设置3D界面局部位置
    /// </summary>
    /// <param name="position"></param>
    public void SetLocalPosition(Vector3 position)
    {
        thisWindow.container.gameObject.transform.localPosition = position;
    }

    public override void SetRotation(Quaternion rotation)
    {
        thisWindow.container.gameObject.transform.rotation = rotation;

        Vector3 vEulerAngle = thisWindow.container.gameObject.transform.eulerAngles;
        // A world yaw within 0.1 degrees of 90 or 270 is nudged 0.2 further. For example, 90.05
        // becomes 90.25, so the resulting yaw never sits within 0.1 of either angle.
        if (Math.Abs(vEulerAngle.y - 90) < 0.1f || Math.Abs(vEulerAngle.y - 270) < 0.1f)
        {
            thisWindow.container.gameObject.transform.eulerAngles = new Vector3(vEulerAngle.x, vEulerAngle.y + 0.2f, vEulerAngle.z);
        }

    }
    /// <summary>
    /// 设置3D界面局部旋转度数
    /// </summary>
    /// <param name="vEulerAngle"></param>
    public void SetLocalRotation(Vector3 vEulerAngle)
    {
        thisWindow.container.gameObject.transform.localEulerAngles = vEulerAngle;
        Vector3 vWorldEulerAngle = thisWindow.container.gameObject.transform.eulerAngles;
        if (Math.Abs(vWorldEulerAngle.y - 90) < 0.1f || Math.Abs(vWorldEulerAngle.y - 270) < 0.1f)
        {
            thisWindow.container.gameObject.transform.eulerAngles = new Vector3(vWorldEulerAngle.x, vWorldEulerAngle.y + 0.2f, vWorldEulerAngle.z);
        }
    }
    /// <summary>
    /// 设置3d界面缩放比例
    /// </summary>
    /// <param name="scale"></param>
    public void SetScale(Vector3 scale)
    {
        _mBFirstSetScale = false;
        thisWindow.container.gameObject.transform.localScale = scale;
    }

    /// <summary>
    /// 重载除去Hide时Destroy
    /// </summary>
    /// <returns></returns>
    public override void Hide()
    {
        // Teardown runs only while the UI and its game object exist; mVisible is cleared either
        // way.
        if (ui != null && ui.displayObject.gameObject)
        {
            //取消拖拽
            UnEnableDragged();
            OnRemoveListener();

            OnDisable();

            // Resident windows are only detached from GRoot, and only while still its child. Other
            // windows are released, destroyed and dropped from the open list. In both paths, the
            // layer counter drops only if the window was visible.
            if (mResident)  //常驻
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

                WindowManager.Instance.RemoveWindowFromOpenList(this as WindowBase<GComponent>);
                if (mVisible)
                {
                    WindowManager.uiContainerLayerIndex--;
                }
            }
        }
        mVisible = false;
    }

    /// <summary>
    /// 添加碰撞体
    /// </summary>
    public void AddCollider()
    {
        // Example: a 200 by 100 panel gets a 200x100x0.1 trigger box centred at (100, -50, 0.1),
        // so the box spans x 0 to 200 and y -100 to 0.
        float width = ui.width;//通过自定义属性获取碰撞体的大小
        float height = ui.height;//通过自定义属性获取碰撞体的大小
        BoxCollider boxCollider = ui.displayObject.gameObject.AddComponent<BoxCollider>();//添加碰撞体
        boxCollider.size = new Vector3(width, height, 0.1f);//设置碰撞体大小
        ui.displayObject.gameObject.GetComponent<BoxCollider>().isTrigger = true;//设置碰撞体可用
        ui.displayObject.gameObject.GetComponent<BoxCollider>().center = new Vector3(width * 0.5f, -height * 0.5f, 0.1f);//设置碰撞体位置（碰撞体的坐标是其中心点，所以Y轴要减半）
    }

    /// <summary>
    /// 创建世界控件窗口
    /// </summary>
    /// <param name="tfParent"></param>
    public void SetWindow3DShell(Transform tfParent)
    {
        thisWindow.container.gameObject.transform.SetParent(tfParent);
    }

    /// <summary>
    /// Reads param[index] as T0, logging and returning default for a null array, an index outside 0
    /// to Length-1, or a failed cast. For instance, a boxed int read as long fails the unboxing
    /// cast and yields 0.
    /// </summary>
    public static T0 GetParamValue<T0>(object[] param, int index)
    {
        if (param == null)
        {
            Debug.Log("params was empty!");
            return default(T0);
        }
        if (index < 0 || index >= param.Length)
        {
            Debug.Log("GetParamValue:index out of range!");
            return default(T0);
        }

        try
        {
            return (T0)param[index];
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            return default(T0);
        }
    }
    public virtual void SetParam(params object[] obj)
    {

    }


}
/// <summary>
/// 界面类型
/// </summary>
public class WindowAttribute : System.Attribute
{
    private int typeWindow;
    private System.Type typeClass;
    /// <summary>
    /// Only the window type comes from the constructor; the class type stays null until
    /// SetTypeClass is called.
    /// </summary>
    public WindowAttribute(int type)
    {
        typeWindow = type;
    }

    public System.Type GetTypeClass()
    {
        return typeClass;
    }

    public void SetTypeClass(System.Type myType)
    {
        typeClass = myType;
    }

    public int GetTypeWindow()
    {
        return typeWindow;
    }
}
