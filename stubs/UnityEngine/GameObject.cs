// Stand-in for UnityEngine.GameObject (Unity engine): components, activity and the scene hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_DontDestroyOnLoad;
        bool m_ActiveSelf = true;
        Transform m_Transform;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.gameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.Register(this);
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform))
                    AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
                OnHierarchyActiveChanged(!was);
        }

        internal void OnHierarchyActiveChanged(bool active)
        {
            if (m_Suspended)
                return;
            foreach (Component c in m_Components.ToArray())
                if (c is Behaviour b)
                    b.OnActiveChanged(active);
            foreach (Transform child in m_Transform.Children())
                if (child.gameObject.m_ActiveSelf)
                    child.gameObject.OnHierarchyActiveChanged(active);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.gameObject = this;
                rt.TakeOver(m_Transform);
                m_Components[m_Components.IndexOf(m_Transform)] = rt;
                m_Transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b && activeInHierarchy)
                b.OnActiveChanged(true);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T t && !c.m_Destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.Children())
                child.gameObject.CollectInChildren(list, includeInactive);
        }

        // GameObject.Find: an active object by name, or by a path "a/b/c" from a root object.
        public static GameObject Find(string name)
        {
            // A leading slash is trimmed, so "/a" finds any active object named a; in Unity it
            // finds only a root object.
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || (parts.Length > 1 && go.m_Transform.parent != null))
                    continue;
                if (parts.Length == 1)
                    return go;
                Transform t = go.m_Transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            foreach (Transform child in m_Transform.Children())
                child.gameObject.DestroyNow();
            if (activeInHierarchy)
                OnHierarchyActiveChanged(false);
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken)
                    EngineLoop.CallMessage(mb, "OnDestroy", null);
                c.m_Destroyed = true;
            }
            m_Transform.SetParent(null);
            base.DestroyNow();
            EngineLoop.Unregister(this);
        }

        // Instantiate: copies the tree with its components' fields; references inside the tree point at the copies.
        internal GameObject Clone(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(map);
            copy.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component src && !(src is Transform))
                    CopyFields(src, kv.Value, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Transform st)
                    ((Transform)kv.Value).CopyValues(st);
            if (parent != null)
                copy.transform.SetParent(parent, false);
            copy.ActivateClone();
            return copy;
        }

        GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = m_Transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            copy.m_ActiveSelf = m_ActiveSelf;
            copy.layer = layer;
            copy.tag = tag;
            copy.m_Suspended = true;
            map[this] = copy;
            map[m_Transform] = copy.m_Transform;
            foreach (Component c in m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in m_Transform.Children())
                child.gameObject.CloneTree(map).m_Transform.SetParent(copy.m_Transform, false);
            return copy;
        }

        bool m_Suspended;

        void ActivateClone()
        {
            m_Suspended = false;
            if (activeInHierarchy)
                foreach (Component c in m_Components.ToArray())
                    if (c is Behaviour b)
                        b.OnActiveChanged(true);
            foreach (Transform child in m_Transform.Children())
                child.gameObject.ActivateClone();
        }
    }
}
