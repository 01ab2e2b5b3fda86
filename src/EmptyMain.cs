/*
 * An abstract host MonoBehaviour starts App and forwards each Unity message to App's matching Fire
 * method. Subclasses that override a message must call the base method, or that event stops
 * firing.
 */
using System;
using UnityEngine;
using System.Xml;


public abstract class EmptyMain : MonoBehaviour
{
    public GUISkin skin;
    public bool DrawGui = true;


    /// <summary>
    /// Unity calls Start before the first Update and FixedUpdate, so App is set up before any
    /// forwarded frame.
    /// </summary>
    protected virtual void Start()
    {
        App.InitEngine(this, skin);
    }

    public void InitJit()
    {
        // replace some functions for JIT support.
        int[] a = new int[0];
        Array.ConvertAll<int, string>(null, null);

        Array.ConvertAll<long, string>(null, null);

        XmlReader.Create(string.Empty);
    }

    protected virtual void Update()
    {
        App.FireUpdate();
    }

    protected virtual void FixedUpdate()
    {
        App.FireFixedUpdate();
    }

    protected virtual void LateUpdate()
    {
        App.FireLateUpdate();
    }

    /// <summary>
    /// Clearing DrawGui suppresses every OnGUI handler and the built-in system UI.
    /// </summary>
    protected virtual void OnGUI()
    {
        if (!DrawGui)
            return;
        App.FireOnGUI();
    }

    protected virtual void OnApplicationPause(bool pause)
    {
        App.FireOnApplicationPause(pause);
    }

    protected virtual void OnApplicationQuit()
    {
        App.FireOnApplicationQuit();
    }
}
