// Stand-in for the QuariNex UI library: display objects, the stage and the small helpers around
// them. Written from what the project calls; it is not the library's code. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace QuariNex
{
    /// <summary>A node with its own GameObject; positions are in pixels with y pointing down.</summary>
    public class DisplayObject
    {
        float m_rotationX;
        float m_rotationY;
        float m_rotation;

        public GameObject gameObject { get; private set; }
        public Container parent { get; internal set; }
        public EventListener onAddedToStage { get; } = new EventListener();
        public EventListener onRemovedFromStage { get; } = new EventListener();
        public EventListener onTouchBegin { get; }
        public Vector2 size { get; set; }
        public int layer { get; set; }
        public int renderingOrder { get; set; }
        public bool touchable { get; set; } = true;

        public DisplayObject() : this(null)
        {
            gameObject = new GameObject(GetType().Name);
            ownsGameObject = true;
        }

        internal DisplayObject(GameObject attachTarget)
        {
            gameObject = attachTarget;
            onTouchBegin = new EventListener(() => parent != null ? parent.onTouchBegin : null);
        }

        internal bool ownsGameObject { get; private set; }

        public Vector3 position
        {
            get
            {
                Vector3 v = gameObject.transform.localPosition;
                return new Vector3(v.x, -v.y, v.z);
            }
            set { gameObject.transform.localPosition = new Vector3(value.x, -value.y, value.z); }
        }

        public Vector2 scale
        {
            get { return gameObject.transform.localScale; }
            set { gameObject.transform.localScale = new Vector3(value.x, value.y, 1f); }
        }

        public void SetScale(float xv, float yv)
        {
            scale = new Vector2(xv, yv);
        }

        public float rotationX
        {
            get { return m_rotationX; }
            set { m_rotationX = value; ApplyRotation(); }
        }

        public float rotationY
        {
            get { return m_rotationY; }
            set { m_rotationY = value; ApplyRotation(); }
        }

        /// <summary>Degrees clockwise on screen.</summary>
        public float rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; ApplyRotation(); }
        }

        void ApplyRotation()
        {
            gameObject.transform.localEulerAngles = new Vector3(m_rotationX, m_rotationY, -m_rotation);
        }

        public void Dispose()
        {
            if (ownsGameObject)
                Object.Destroy(gameObject);
        }
    }

    public class Container : DisplayObject
    {
        readonly List<DisplayObject> m_children = new List<DisplayObject>();

        public RenderMode renderMode { get; set; }
        public Camera renderCamera { get; set; }
        public IHitTest hitArea { get; set; }
        public bool fairyBatching { get; set; }
        public bool opaque { get; set; }
        public EventCallback0 onUpdate { get; set; }

        public Container() { }

        /// <summary>Wraps an existing GameObject, which it neither moves nor destroys.</summary>
        public Container(GameObject attachTarget) : base(attachTarget) { }

        /// <summary>Adds or moves the child to the top; an owned GameObject goes under this one.</summary>
        public void AddChild(DisplayObject child)
        {
            if (child.parent != null)
                child.parent.RemoveChild(child);
            m_children.Add(child);
            child.parent = this;
            if (child.ownsGameObject)
                child.gameObject.transform.SetParent(gameObject.transform, false);
        }

        internal void RemoveChild(DisplayObject child)
        {
            m_children.Remove(child);
            child.parent = null;
            if (child.gameObject.transform.parent == gameObject.transform)
                child.gameObject.transform.SetParent(null, false);
        }

        /// <summary>Moves a child within the list, which is the drawing order.</summary>
        internal void SetChildIndex(DisplayObject child, int index)
        {
            m_children.Remove(child);
            m_children.Insert(index, child);
        }

        /// <summary>Calls onUpdate and numbers this and the children in drawing order.</summary>
        public void Update(UpdateContext context)
        {
            renderingOrder = context.m_renderingOrder++;
            if (onUpdate != null)
                onUpdate();
            foreach (DisplayObject child in m_children.ToArray())
            {
                if (child is Container)
                    ((Container)child).Update(context);
                else
                    child.renderingOrder = context.m_renderingOrder++;
            }
        }
    }

    /// <summary>The root of the display list; its GameObject goes under Stage._parent when set.</summary>
    public class Stage : Container
    {
        static Stage s_inst;
        public static Transform _parent;

        public static Stage inst
        {
            get
            {
                if (s_inst == null)
                {
                    s_inst = new Stage();
                    if (_parent != null)
                        s_inst.gameObject.transform.SetParent(_parent, false);
                }
                return s_inst;
            }
        }

        /// <summary>Puts the panel's container on top of the stage.</summary>
        public void ApplyPanelOrder(Container target)
        {
            AddChild(target);
        }
    }

    /// <summary>
    /// Raises screenSizeVer when Screen's size has changed, then rescales GRoot; also moves the
    /// object being dragged after the mouse and, while playing, updates the stage.
    /// </summary>
    public class StageCamera : MonoBehaviour
    {
        public static int screenSizeVer;
        public static float UnitsPerPixel = 0.02f;
        int m_screenWidth;
        int m_screenHeight;

        void Update()
        {
            if (Screen.width != m_screenWidth || Screen.height != m_screenHeight)
            {
                m_screenWidth = Screen.width;
                m_screenHeight = Screen.height;
                screenSizeVer++;
                GRoot.inst.ApplyContentScaleFactor();
            }
            GObject.UpdateDrag();
            if (Application.isPlaying)
            {
                Stage.inst.Update(new UpdateContext());
                UpdateContext.End();
            }
        }
    }

    public class UIContentScaler
    {
        public enum ScreenMatchMode
        {
            MatchHeight,
        }

        public static float scaleFactor = 1f;
    }

    /// <summary>Shows a GameObject inside the display list.</summary>
    public class GoWrapper : DisplayObject
    {
        public GoWrapper(GameObject go)
        {
            go.transform.SetParent(gameObject.transform, false);
        }
    }

    public class NTexture
    {
        public Texture nativeTexture { get; private set; }

        public NTexture(Texture texture)
        {
            nativeTexture = texture;
        }
    }

    public interface IHitTest { }

    public class BoxColliderHitTest : IHitTest
    {
        public BoxCollider collider;

        public BoxColliderHitTest(BoxCollider collider)
        {
            this.collider = collider;
        }

        /// <summary>Fits the box to the area, given in pixels with y pointing down.</summary>
        public void SetArea(float x, float y, float width, float height)
        {
            collider.center = new Vector3(x + width / 2, -y - height / 2, 0f);
            collider.size = new Vector3(width, height, 0f);
        }
    }

    public class MeshColliderHitTest : IHitTest
    {
        public MeshCollider collider;
        public Rect area;

        public MeshColliderHitTest(MeshCollider collider)
        {
            this.collider = collider;
        }

        /// <summary>The area that the mesh's surface maps onto.</summary>
        public void SetArea(float x, float y, float width, float height)
        {
            area = new Rect(x, y, width, height);
        }
    }

    public class CaptureCamera
    {
        public static int hiddenLayer = 30;

        public static RenderTexture CreateRenderTexture(int width, int height, bool stencilSupport)
        {
            return new RenderTexture(width, height, stencilSupport ? 24 : 0);
        }

        /// <summary>Nothing is rendered here, so the texture is left as it is.</summary>
        public static void Capture(DisplayObject target, RenderTexture texture, Vector2 offset) { }
    }

    public class UpdateContext
    {
        internal int m_renderingOrder;

        /// <summary>Handlers for the end of this frame's update; they are cleared once called.</summary>
        public static event EventCallback0 OnEnd;

        internal static void End()
        {
            EventCallback0 handlers = OnEnd;
            OnEnd = null;
            if (handlers != null)
                handlers();
        }
    }

    public interface EMRenderTarget
    {
        void EM_BeforeUpdate();
        void EM_Update(UpdateContext context);
    }

    /// <summary>Keeps the targets that are drawn while the editor is not playing.</summary>
    public class EMRenderSupport
    {
        static readonly List<EMRenderTarget> s_targets = new List<EMRenderTarget>();

        public static void Add(EMRenderTarget value)
        {
            if (!s_targets.Contains(value))
                s_targets.Add(value);
        }

        /// <summary>The editor's tick: EM_BeforeUpdate, then EM_Update, on each target.</summary>
        public static void Update()
        {
            UpdateContext context = new UpdateContext();
            foreach (EMRenderTarget target in s_targets.ToArray())
            {
                target.EM_BeforeUpdate();
                target.EM_Update(context);
            }
        }
    }

    public class DisplayOptions
    {
        /// <summary>Hide flags are an editor matter; there is no editor here.</summary>
        public static void SetEditModeHideFlags() { }
    }

    public enum HitTestMode
    {
        Default,
        Raycast,
    }

    public enum FitScreen
    {
        FitSize,
        FitWidthAndSetMiddle,
        FitHeightAndSetCenter,
    }

    public enum RelationType
    {
        Size,
        Center_Center,
        Middle_Middle,
    }
}
