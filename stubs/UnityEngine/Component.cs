// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): messages by name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal bool m_Awoken, m_Started, m_Enabled_called;
        internal List<Coroutine> m_Coroutines;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            if (this is Behaviour b && gameObject.activeInHierarchy)
                b.OnActiveChanged(false);
            if (m_Awoken)
                EngineLoop.CallMessage(this, "OnDestroy", null);
            gameObject.m_Components.Remove(this);
            base.DestroyNow();
        }
    }

    public partial class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                    SetEnabledState(value);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

        // Awake once, on the first activation; OnEnable/OnDisable as the behaviour comes and goes.
        internal void OnActiveChanged(bool active)
        {
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.CallMessage(this, "Awake", null);
            }
            if (m_Enabled)
                SetEnabledState(active);
            if (!active && m_Coroutines != null)
                m_Coroutines.Clear();
        }

        void SetEnabledState(bool on)
        {
            if (on == m_Enabled_called || m_Destroyed)
                return;
            m_Enabled_called = on;
            EngineLoop.CallMessage(this, on ? "OnEnable" : "OnDisable", null);
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// No activity check: Unity logs an error and starts nothing when the object is inactive,
        /// while this stub runs the routine to its first yield anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_Coroutines == null)
                m_Coroutines = new List<Coroutine>();
            Coroutine co = new Coroutine(routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
