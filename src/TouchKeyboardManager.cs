/*
 * Tracks one native touch keyboard. Open stores it together with the callback and the starting
 * text. Update, called repeatedly, passes each text change to the callback and clears everything
 * once the keyboard is no longer active. In the editor Open does nothing.
 */
using System;
using UnityEngine;

public static class TouchKeyboardManager
{
    private static TouchScreenKeyboard _kb = null;
    private static Action<string> _callback = null;
    private static string _text;

    public static void Open(string text, TouchScreenKeyboardType keyboardType, bool multiline, bool secure, string textPlaceholder, Action<string> callback)
    {
        if (Application.isEditor)
        {
            return;
        }
        // A second Open replaces the stored keyboard and callback.
        _kb = TouchScreenKeyboard.Open(text, keyboardType, false, multiline, secure, false, textPlaceholder);
        _callback = callback;
        _text = text;
    }

    public static void Hide()
    {
        if (_kb != null)
        {
            _kb.active = false;
            Clear();
        }
    }

    private static void Clear()
    {
        _kb = null;
        _callback = null;
        _text = null;
    }

    public static void Update()
    {
        if (_kb == null)
        {
            return;
        }
        if (!_kb.active)
        {
            Clear();
            return;
        }
        if (_text != _kb.text)
        {
            _text = _kb.text;
            _callback(_text);
        }
    }
}
