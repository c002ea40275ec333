// Stand-in for the QuariNex UI library: the UI objects and the display list they form.
// Written from what the project calls; it is not the library's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuariNex
{
    public class GObject
    {
        public delegate void WindowLayoutEventCallback();

        public enum WindowLayoutType
        {
            Default,
        }

        static GObject s_dragging;
        static Vector3 s_dragStartMouse;
        static Vector2 s_dragStartXY;

        /// <summary>Objects that follow this one through a relation.</summary>
        readonly List<KeyValuePair<GObject, RelationType>> m_dependents = new List<KeyValuePair<GObject, RelationType>>();
        GObject m_home;
        float m_x;
        float m_y;
        float m_z;
        float m_width;
        float m_height;

        public string name { get; set; } = string.Empty;
        public float sourceWidth { get; internal set; }
        public float sourceHeight { get; internal set; }
        /// <summary>
        /// Alpha and visible are only stored in this stub and change nothing on the display object,
        /// unlike the library, where they show on screen.
        /// </summary>
        public float alpha { get; set; } = 1f;
        public bool visible { get; set; } = true;
        public bool draggable { get; set; }
        internal bool isDisposed { get; private set; }
        public DisplayObject displayObject { get; protected set; }
        public GComponent parent { get; internal set; }
        public EventListener onClick { get; }
        public EventListener onDragStart { get; } = new EventListener();
        public EventListener onSizeChanged { get; } = new EventListener();
        public EventListener onPositionChanged { get; } = new EventListener();

        public GObject()
        {
            onClick = new EventListener(() => parent != null ? parent.onClick : null);
            displayObject = CreateDisplayObject();
        }

        protected virtual DisplayObject CreateDisplayObject()
        {
            return new DisplayObject();
        }

        public GRoot root
        {
            get { return GRoot.inst; }
        }

        public string gameObjectName
        {
            get { return displayObject != null ? displayObject.gameObject.name : null; }
            set
            {
                if (displayObject != null)
                    displayObject.gameObject.name = value;
            }
        }

        public float x
        {
            get { return m_x; }
        }

        public float y
        {
            get { return m_y; }
        }

        public float z
        {
            get { return m_z; }
        }

        public Vector3 position
        {
            get { return new Vector3(m_x, m_y, m_z); }
            set
            {
                m_z = value.z;
                SetXY(value.x, value.y);
            }
        }

        public void SetXY(float xv, float yv)
        {
            bool changed = xv != m_x || yv != m_y;
            m_x = xv;
            m_y = yv;
            if (displayObject != null)
                displayObject.position = position;
            if (changed)
                onPositionChanged.Call();
        }

        public float width
        {
            get { return m_width; }
        }

        public float height
        {
            get { return m_height; }
        }

        public Vector2 size
        {
            get { return new Vector2(m_width, m_height); }
        }

        /// <summary>Objects related to this one follow the change.</summary>
        public void SetSize(float wv, float hv)
        {
            float dw = wv - m_width;
            float dh = hv - m_height;
            if (dw == 0 && dh == 0)
                return;
            m_width = wv;
            m_height = hv;
            onSizeChanged.Call();
            foreach (KeyValuePair<GObject, RelationType> relation in m_dependents.ToArray())
                relation.Key.FollowResize(relation.Value, dw, dh);
        }

        void FollowResize(RelationType relationType, float dw, float dh)
        {
            if (relationType == RelationType.Size)
                SetSize(m_width + dw, m_height + dh);
            else if (relationType == RelationType.Center_Center)
                SetXY(m_x + dw / 2, m_y);
            else
                SetXY(m_x, m_y + dh / 2);
        }

        /// <summary>
        /// Size follows the target's change of size; Center_Center and Middle_Middle keep the
        /// centred offset.
        /// </summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            KeyValuePair<GObject, RelationType> relation = new KeyValuePair<GObject, RelationType>(this, relationType);
            if (!target.m_dependents.Contains(relation))
                target.m_dependents.Add(relation);
        }

        public Vector2 scale
        {
            get { return displayObject.scale; }
            set { displayObject.scale = value; }
        }

        public float rotationX
        {
            get { return displayObject.rotationX; }
            set { displayObject.rotationX = value; }
        }

        public float rotationY
        {
            get { return displayObject.rotationY; }
            set { displayObject.rotationY = value; }
        }

        public float rotation
        {
            get { return displayObject.rotation; }
            set { displayObject.rotation = value; }
        }

        /// <summary>The object that Center uses while there is no parent.</summary>
        public void SetHome(GObject obj)
        {
            m_home = obj;
        }

        /// <summary>Centres in the parent, else the home, else the root; restraint keeps it centred.</summary>
        public void Center(bool restraint = false)
        {
            GObject r = parent ?? m_home ?? root;
            SetXY((int)((r.width - m_width) / 2), (int)((r.height - m_height) / 2));
            if (restraint)
            {
                AddRelation(r, RelationType.Center_Center);
                AddRelation(r, RelationType.Middle_Middle);
            }
        }

        /// <summary>The only layout type, Default, leaves the position alone; then calls back.</summary>
        public void SetWindowLayout(WindowLayoutType layoutType, bool restraint, WindowLayoutEventCallback callback)
        {
            if (callback != null)
                callback();
        }

        /// <summary>The object follows the mouse until the left button is released.</summary>
        public void StartDrag(int touchId)
        {
            // The touchId is ignored in this stub, which follows only the mouse and the left
            // button, unlike the library, which drags with the touch of that id.
            s_dragging = this;
            s_dragStartMouse = Input.mousePosition;
            s_dragStartXY = new Vector2(m_x, m_y);
        }

        internal static void UpdateDrag()
        {
            if (s_dragging == null)
                return;
            Vector3 delta = Input.mousePosition - s_dragStartMouse;
            s_dragging.SetXY(s_dragStartXY.x + delta.x / UIContentScaler.scaleFactor, s_dragStartXY.y - delta.y / UIContentScaler.scaleFactor);
            if (Input.GetMouseButtonUp(0))
                s_dragging = null;
        }

        /// <summary>Takes the object off its parent and destroys the GameObject behind it.</summary>
        public virtual void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            if (parent != null)
                parent.RemoveChild(this);
            if (displayObject != null)
                displayObject.Dispose();
        }

        public GComponent asCom
        {
            get { return this as GComponent; }
        }

        public GImage asImage
        {
            get { return this as GImage; }
        }

        public GTextField asTextField
        {
            get { return this as GTextField; }
        }

        public GLoader asLoader
        {
            get { return this as GLoader; }
        }

        public GGraph asGraph
        {
            get { return this as GGraph; }
        }
    }

    public class GComponent : GObject
    {
        internal readonly List<GObject> m_children = new List<GObject>();
        internal readonly List<Controller> m_controllers = new List<Controller>();

        public bool opaque { get; set; }
        public bool fairyBatching { get; set; }

        protected override DisplayObject CreateDisplayObject()
        {
            return new Container();
        }

        public Container container
        {
            get { return (Container)displayObject; }
        }

        public int numChildren
        {
            get { return m_children.Count; }
        }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, child.parent == this ? m_children.Count - 1 : m_children.Count);
        }

        /// <summary>An index past the end throws; a child of the stage is told it was added.</summary>
        public GObject AddChildAt(GObject child, int index)
        {
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            m_children.Insert(index, child);
            if (child.parent != null)
                child.parent.RemoveChild(child);
            child.parent = this;
            if (child.displayObject != null)
            {
                container.AddChild(child.displayObject);
                UpdateDisplayOrder();
                if (this is GRoot)
                    child.displayObject.onAddedToStage.Call();
            }
            return child;
        }

        /// <summary>A stranger is left alone; a child of the stage is told it was removed.</summary>
        public GObject RemoveChild(GObject child, bool dispose = false)
        {
            if (!m_children.Remove(child))
                return child;
            child.parent = null;
            if (child.displayObject != null)
            {
                container.RemoveChild(child.displayObject);
                if (this is GRoot)
                    child.displayObject.onRemovedFromStage.Call();
            }
            if (dispose)
                child.Dispose();
            return child;
        }

        public GObject GetChild(string name)
        {
            return m_children.Find(c => c.name == name);
        }

        public GObject GetChildAt(int index)
        {
            return m_children[index];
        }

        public GObject GetChildByGameObjectName(string name)
        {
            return m_children.Find(c => c.gameObjectName == name);
        }

        public int GetChildIndex(GObject child)
        {
            return m_children.IndexOf(child);
        }

        /// <summary>The index is clamped to the children's range.</summary>
        public void SetChildIndex(GObject child, int index)
        {
            int oldIndex = IndexOfChild(child);
            m_children.RemoveAt(oldIndex);
            m_children.Insert(Math.Max(0, Math.Min(index, m_children.Count)), child);
            UpdateDisplayOrder();
        }

        /// <summary>Puts the children's display objects in the children's order.</summary>
        internal void UpdateDisplayOrder()
        {
            int index = 0;
            foreach (GObject child in m_children)
            {
                if (child.displayObject != null && child.displayObject.parent == container)
                    container.SetChildIndex(child.displayObject, index++);
            }
        }

        /// <summary>Puts the child just below the one now at index.</summary>
        public void SetChildIndexBefore(GObject child, int index)
        {
            SetChildIndex(child, IndexOfChild(child) < index ? index - 1 : index);
        }

        int IndexOfChild(GObject child)
        {
            int index = m_children.IndexOf(child);
            if (index < 0)
                throw new ArgumentException("Not a child of this container");
            return index;
        }

        public Controller GetControllerAt(int index)
        {
            return m_controllers[index];
        }

        /// <summary>Called once the children are built from the package.</summary>
        public virtual void ConstructFromXML(Utils.XML xml) { }

        /// <summary>Applies the strings source to the text children.</summary>
        public void TranslateComponent()
        {
            UIPackage.Translate(this);
        }

        public override void Dispose()
        {
            if (!isDisposed)
            {
                for (int i = m_children.Count - 1; i >= 0; i--)
                    m_children[i].Dispose();
            }
            base.Dispose();
        }
    }

    /// <summary>The stage's UI root, sized to the screen divided by the content scale factor.</summary>
    public class GRoot : GComponent
    {
        static GRoot s_inst;
        int m_designResolutionY;

        public static GRoot inst
        {
            get
            {
                if (s_inst == null)
                {
                    s_inst = new GRoot();
                    s_inst.gameObjectName = "GRoot";
                    Stage.inst.AddChild(s_inst.displayObject);
                    s_inst.ApplyContentScaleFactor();
                }
                return s_inst;
            }
        }

        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            // The stub ignores designResolutionX and screenMatchMode and always matches the screen
            // height, unlike the library, which applies the chosen match mode.
            m_designResolutionY = designResolutionY;
            ApplyContentScaleFactor();
        }

        internal void ApplyContentScaleFactor()
        {
            if (m_designResolutionY > 0)
                UIContentScaler.scaleFactor = (float)Screen.height / m_designResolutionY;
            SetSize(Mathf.CeilToInt(Screen.width / UIContentScaler.scaleFactor), Mathf.CeilToInt(Screen.height / UIContentScaler.scaleFactor));
        }
    }

    public class GButton : GComponent { }

    public class GImage : GObject { }

    public class GTextField : GObject
    {
        public string text { get; set; }
    }

    public class GLoader : GObject
    {
        public NTexture texture { get; set; }
    }

    /// <summary>Has no display object until something is drawn or set.</summary>
    public class GGraph : GObject
    {
        protected override DisplayObject CreateDisplayObject()
        {
            // The library's graph builds its shape at once. In this stub it has none, so
            // displayObject stays null until DrawRect or SetNativeObject gives it one.
            return null;
        }

        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            // The stub ignores the size, line and colours and only makes a blank object the first
            // time, unlike the library, which draws the rectangle.
            if (displayObject == null)
                SetNativeObject(new DisplayObject());
        }

        /// <summary>The object takes the graph's place; the one it replaces is disposed.</summary>
        public void SetNativeObject(DisplayObject obj)
        {
            if (displayObject != null)
            {
                if (parent != null)
                    parent.container.RemoveChild(displayObject);
                displayObject.Dispose();
            }
            displayObject = obj;
            obj.position = position;
            if (parent != null)
            {
                parent.container.AddChild(obj);
                parent.UpdateDisplayOrder();
            }
        }
    }

    public class Controller
    {
        public string name { get; private set; }

        public Controller(string name)
        {
            this.name = name;
        }
    }
}
