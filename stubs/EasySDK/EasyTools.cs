// Stand-in for EasySDK.EasyTools (the native helper SDK): the APK's assets are files under Application.streamingAssetsPath; a native dialog is logged and waits for a press.
using System;
using System.IO;
using UnityEngine;

namespace EasySDK
{
    public static class EasyTools
    {
        // The dialog on screen, null when none; nothing presses its buttons by itself.
        public static Dialog openDialog { get; private set; }

        public sealed class Dialog
        {
            public bool modal;
            public string title, desc, ok, cancel;
            public Action<string> callback;

            // "ok" or "cancel", as the native dialog reports the button; the dialog closes.
            public void Press(string button)
            {
                if (openDialog == this)
                    openDialog = null;
                if (callback != null)
                    callback(button);
            }
        }

        static string AssetPath(string fname) { return Path.Combine(Application.streamingAssetsPath, fname); }

        // null when the asset is missing.
        public static byte[] GetBytes(string fname)
        {
            string path = AssetPath(fname);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static bool IsFileExists(string fname) { return File.Exists(AssetPath(fname)); }

        public static void ShowDialog(bool modal, string title, string desc, string ok, string cancel, Action<string> callback)
        {
            Debug.Log("EasyTools.ShowDialog: " + title + "\n" + desc + "\n[" + ok + "] [" + cancel + "]");
            openDialog = new Dialog { modal = modal, title = title, desc = desc, ok = ok, cancel = cancel, callback = callback };
        }
    }
}
