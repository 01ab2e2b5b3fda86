// Stand-in for UnityEngine.Object (Unity engine): name, hideFlags, Unity's null rule, Destroy, Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public partial class Object
    {
        static int s_next_id;
        readonly int m_InstanceID = ++s_next_id;
        internal bool m_Destroyed;

        public virtual string name { get; set; } = "";
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// Uses the short type name, giving "Cube (GameObject)"; Unity prints the full name, "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object other) { return this == other as Object; }

        public override int GetHashCode() { return m_InstanceID; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Unity destroys at the end of the frame; with t > 0, after t seconds of game time.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
        /// true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
        {
            if (IsNull(obj))
                return;
            obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null)
                go.transform.SetParent(parent, false);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return go.Clone(null);
            if (original is Component c)
            {
                GameObject copy = c.gameObject.Clone(null);
                return copy.GetComponent(c.GetType());
            }
            // The shallow copy keeps m_InstanceID, so the copy's hash code equals the original's;
            // Unity gives every copy a new instance ID.
            Object o = (Object)original.MemberwiseClone();
            o.name = original.name + "(Clone)";
            return o;
        }

        // Copies the public and serialized fields of a component onto its clone (Instantiate).
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                // Takes every instance field, private ones too, where Unity copies only serialized
                // ones.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped))
                        v = mapped;
                    f.SetValue(to, v);
                }
            }
        }
    }
}
