// Stand-in for the Unity engine: objects, components, transforms and the behaviour life cycle.
// Written from what the project calls; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null and tests false, as
    /// in Unity; Destroy takes effect at the end of the current frame.
    /// </summary>
    public class Object
    {
        static int s_nextId;
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        int m_id = ++s_nextId;
        string m_name = string.Empty;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID()
        {
            return m_id;
        }

        internal Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_id = ++s_nextId;
            return copy;
        }

        /// <summary>
        /// Two different objects that are both destroyed compare equal here. Unity compares them by
        /// instance ID, so it gives false unless they are the same object.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aDead = (object)a == null || a.m_destroyed;
            bool bDead = (object)b == null || b.m_destroyed;
            if (aDead || bDead)
                return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// This is reference identity only, so a destroyed object's Equals(null) is false here,
        /// unlike Unity, where Equals matches ==.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null && !s_pendingDestroy.Contains(obj))
                s_pendingDestroy.Add(obj);
        }

        /// <summary>No scene is ever unloaded here, so every object already outlives a load.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be cloned here, and a component passed in fails this cast.
            // Unity instead copies the component's whole GameObject and returns the matching
            // component of the copy.
            GameObject copy = ((GameObject)(Object)original).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.Wake();
            return (T)(Object)copy;
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        internal static void DestroyPending()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object obj = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                if (!obj.m_destroyed)
                    obj.DestroyNow();
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        Transform m_transform;

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, new Transform()) { }

        internal GameObject(string name, bool inScene, Transform transform)
        {
            this.name = name;
            m_transform = transform;
            transform.m_gameObject = this;
            m_components.Add(transform);
            if (inScene)
                s_scene.Add(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Runs Awake and then OnEnable on a new MonoBehaviour, as Unity does.</summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_gameObject = this;
            m_components.Add(component);
            if (component is MonoBehaviour)
                ((MonoBehaviour)component).Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return m_components.OfType<T>().FirstOrDefault(c => c != null);
        }

        /// <summary>The first live object in the scene with this name; loaded prefabs are not in it.</summary>
        public static GameObject Find(string name)
        {
            // The whole name is matched, so a name with '/' is not read as a path through the
            // hierarchy, as Unity reads it.
            return s_scene.Find(go => go.name == name);
        }

        /// <summary>Deep copy of this object, its components and its children, put in the scene.</summary>
        internal GameObject Clone(Transform parent)
        {
            Transform transformCopy = (Transform)m_transform.CloneObject();
            transformCopy.m_parent = null;
            transformCopy.m_children = new List<Transform>();
            GameObject copy = new GameObject(name, true, transformCopy);
            copy.tag = tag;
            if (parent != null)
                transformCopy.SetParent(parent, false);
            foreach (Component component in m_components)
            {
                if (component is Transform)
                    continue;
                // Every field is copied as it is, so references still point at the original's
                // objects. A behaviour that already ran Start keeps that flag and never gets Start
                // again. Unity copies only serialized fields, remaps references inside the
                // hierarchy and calls Start on the clone.
                Component componentCopy = (Component)component.CloneObject();
                componentCopy.m_gameObject = copy;
                // As in Unity, each renderer's material is its own instance.
                if (componentCopy is Renderer)
                    ((Renderer)componentCopy).material = (Material)((Renderer)component).material.CloneObject();
                copy.m_components.Add(componentCopy);
            }
            foreach (Transform child in m_transform.m_children)
                child.gameObject.Clone(transformCopy);
            return copy;
        }

        internal void Wake()
        {
            foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToList())
                behaviour.Wake();
            foreach (Transform child in m_transform.m_children.ToList())
                child.gameObject.Wake();
        }

        internal override void DestroyNow()
        {
            foreach (Component component in m_components.ToList())
                component.DestroyNow();
            foreach (Transform child in m_transform.m_children.ToList())
                child.gameObject.DestroyNow();
            m_transform.SetParent(null, false);
            s_scene.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        internal override void DestroyNow()
        {
            m_gameObject.m_components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component { }

    /// <summary>
    /// Message methods (Awake, OnEnable, Start, Update, LateUpdate, OnDestroy) are found by
    /// reflection, public or private, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        bool m_started;

        internal void Wake()
        {
            if (s_live.Contains(this))
                return;
            s_live.Add(this);
            SendMessage("Awake");
            SendMessage("OnEnable");
        }

        internal void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
                return;
            try
            {
                // The return value is dropped, so an IEnumerator Start runs none of its body here;
                // Unity starts such a Start as a coroutine.
                method.Invoke(this, null);
            }
            catch (TargetInvocationException exc)
            {
                Debug.LogException(exc.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step(0f))
                s_coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Only OnDestroy is sent here; Unity sends OnDisable first to an enabled behaviour that is
        /// destroyed.
        /// </summary>
        internal override void DestroyNow()
        {
            SendMessage("OnDestroy");
            s_live.Remove(this);
            base.DestroyNow();
        }

        /// <summary>One frame: Start where due, then Update, LateUpdate and the coroutines.</summary>
        internal static void RunFrame(float deltaTime)
        {
            foreach (MonoBehaviour behaviour in s_live.ToList())
            {
                if (behaviour != null && !behaviour.m_started)
                {
                    behaviour.m_started = true;
                    behaviour.SendMessage("Start");
                }
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour behaviour in s_live.ToList())
                {
                    if (behaviour != null)
                        behaviour.SendMessage(message);
                }
            }
            // Coroutines resume after LateUpdate here. In Unity, those waiting on null or
            // WaitForSeconds resume after Update and before LateUpdate.
            foreach (Coroutine coroutine in s_coroutines.ToList())
            {
                if (coroutine.m_owner == null || !coroutine.Step(deltaTime))
                    s_coroutines.Remove(coroutine);
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        float m_waited;
        bool m_begun;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        /// <summary>Resumes the routine unless it waits for more seconds; false once it has ended.</summary>
        internal bool Step(float deltaTime)
        {
            // Only WaitForSeconds holds the routine back here; a yielded IEnumerator or Coroutine
            // resumes it on the next frame. Unity waits for that routine to end.
            WaitForSeconds wait = m_begun ? m_routine.Current as WaitForSeconds : null;
            if (wait != null)
            {
                m_waited += deltaTime;
                if (m_waited < wait.m_seconds)
                    return true;
                m_waited = 0f;
            }
            m_begun = true;
            return m_routine.MoveNext();
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>With worldPositionStays the world position, rotation and scale are kept.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : Vector3.Divide(worldScale, parent.lossyScale);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSibling(0);
        }

        public void SetAsLastSibling()
        {
            SetSibling(-1);
        }

        void SetSibling(int index)
        {
            if (m_parent == null)
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(index < 0 ? m_parent.m_children.Count : index, this);
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Vector3.Divide(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(eulers);
            else
                rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }
        public Vector3 anchoredPosition3D { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public enum Space
    {
        World,
        Self,
    }
}
