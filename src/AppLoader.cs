/*
 * Shows a network-error label with a reconnect button through App.OnGUIEvent2. The drawer removes
 * itself and runs the callback when the button is clicked.
 */
using System;
using UnityEngine;

public static class AppLoader
{
    public static LocalIniFile local_version_info;
    public static RemoteIniFile remote_version_info;
	
    public static void ShowLoadError(System.Action callback)
    {
        Log.LogGameState("ShowLoadError, stat, callback:{0}", callback);

        // The styles are copied before their font sizes are scaled, so the shared skin styles stay
        // unchanged. Layout is measured once, from the screen size at call time: the button is
        // centred and the label sits directly above it.
        var lab_style = new GUIStyle(App.skin.GetStyle("lab_error"));
        var btn_style = new GUIStyle(App.skin.GetStyle("btn_green"));

        lab_style.fontSize = GUIScale.Scale(lab_style.fontSize);
        btn_style.fontSize = GUIScale.Scale(btn_style.fontSize);

        var lab_text = LocalLang.GetLang("err_network");
        var lab_size = lab_style.CalcSize(new GUIContent(lab_text));

        var btn_text = LocalLang.GetLang("btn_reconect");
        var btn_size = btn_style.CalcSize(new GUIContent(btn_text));

        var btn_rc = new Rect((Screen.width - btn_size.x) / 2, (Screen.height - btn_size.y) / 2, btn_size.x, btn_size.y);
        var lab_rc = new Rect((Screen.width - lab_size.x) / 2, btn_rc.yMin - lab_size.y, lab_size.x, lab_size.y);

        // draw_fn is set to null first so the lambda can refer to itself. It unsubscribes before
        // calling back, so the callback can show the error again without leaving a stacked
        // handler.
        Action draw_fn = null;
        draw_fn = () => {
            
            GUI.Label(lab_rc, lab_text, lab_style);
            if (GUI.Button(btn_rc, btn_text, btn_style)) {
                App.OnGUIEvent2 -= draw_fn;
                Log.LogGameState("ShowLoadError, on_click, callback:{0}", callback);
                callback();
            }

        };

        App.OnGUIEvent2 += draw_fn;
    }
}
