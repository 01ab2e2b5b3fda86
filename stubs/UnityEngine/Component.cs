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
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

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
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_Coroutines == null)
                m_Coroutines = new List<Coroutine>();
            Coroutine co = new Coroutine(routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)EngineLoop.CallMessage(this, methodName, null));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (m_Coroutines != null)
                m_Coroutines.RemoveAll(c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (m_Coroutines != null && routine != null)
            {
                routine.done = true;
                m_Coroutines.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            if (m_Coroutines != null)
                m_Coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.CallMessage(this, methodName, null);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
