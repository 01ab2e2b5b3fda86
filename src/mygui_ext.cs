/*
 * Extension helpers for Unity UI objects. Most helpers first locate a descendant by name or slash
 * path through a breadth-first search, then act on it. They set active state, text through
 * ITextOwner, sprites, raw images, colors and RectTransform anchoring, and find the child closest
 * to a scroll view's origin. The single shared state is the static search queue, which every
 * lookup starts and leaves empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Reflection;

// 操作GameObject
public static class mygui_ext
{
    /// <summary>
    /// One queue reused by every breadth-first search; a successful search clears it and a failed
    /// one drains it, so each call starts empty, and searches must not overlap.
    /// </summary>
    private static Queue<Transform> s_findchild_queue = new Queue<Transform>();

    /// <summary>
    /// With raise_error false, a missing child is skipped silently instead of being logged.
    /// </summary>
    public static void SetActive(this GameObject go, string id, bool active, bool raise_error = true)
    {
        GameObject child = go.FindChild(id, raise_error: raise_error);
        if (child != null)
        {
            child.SetActiveIfNeed(active);
        }
    }

    public static void SetActive(this Component comp, bool active)
    {
        comp.gameObject.SetActive(active);
    }

    public static void SetChildsActive(this GameObject go, bool active)
    {
        go.transform.SetChildsActive(active);
    }

    /// <summary>
    /// Touches only direct children; grandchildren keep their own flags.
    /// </summary>
    public static void SetChildsActive(this Transform t, bool active)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActive(active);
        }
    }

    public static void SetChildsActiveIfNeed(this GameObject go, bool active)
    {
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActiveIfNeed(active);
        }
    }

    /// <summary>
    /// Compares activeSelf, the object's own flag regardless of its parents, so an unchanged state
    /// skips the SetActive call.
    /// </summary>
    public static void SetActiveIfNeed(this GameObject go, bool active)
    {
        if (go.activeSelf != active)
            go.SetActive(active);
    }

    public static void SetInteractable(this GameObject go, string id, bool interactable)
    {
        go.FindChild<Selectable>(id).interactable = interactable;
    }

    /// <summary>
    /// Toggles the GameObject that carries the found Selectable; nothing happens when none is
    /// found.
    /// </summary>
    public static void SetActiveAndInteractable(this GameObject go, string id, bool active, bool interactable)
    {
        var selectable = go.FindChild<Selectable>(id);
        if (selectable)
        {
            selectable.gameObject.SetActive(active);
            selectable.interactable = interactable;
        }
    }

    /// <summary>
    /// A CanvasGroup alpha multiplies into every descendant's rendering, whereas the CanvasRenderer
    /// branch fades only this object and does nothing if it has none.
    /// </summary>
    public static void SetAlpha(this GameObject go, float alpha, bool include_children)
    {
        if (include_children)
        {
            CanvasGroup cg = GameObjectUtils.GetOrCreateComponent<CanvasGroup>(go);
            cg.alpha = alpha;
        }
        else
        {
            var cr = go.GetComponent<CanvasRenderer>();
            if (cr)
            {
                cr.SetAlpha(alpha);
            }
        }
    }

    /// <summary>
    /// Parses str_data as '='-separated key/value lines into a new dictionary, which stays empty
    /// when str_data is null.
    /// </summary>
    public static Dictionary<string, string> GetStrDataDict(this DataBehaviour bhv)
    {
        var dict = new Dictionary<string, string>();
        if (bhv.str_data != null)
        {
            TextParser.ParseIni(bhv.str_data, dict, '=', false);
        }
        return dict;
    }

    /// <summary>
    /// Reuses or adds a DynTextBehaviour on the text's object and hands it the handler, data and
    /// wait time.
    /// </summary>
    public static void SetDynText(this Text text, mygui2.GetDynTextHandler handler, object data = null, float time_wait = 0.5f)
    {
        var behaviour = GameObjectUtils.GetOrCreateComponent<mygui2.DynTextBehaviour>(text.gameObject);
        behaviour.Init(handler, data, time_wait);
    }

    // text
    public static string GetText(this GameObject go)
    {
        // Null when no text owner is found; FindTextOwner has already logged the error.
        var to = go.FindTextOwner();
        return to != null ? to.text : null;
    }

    public static string GetText(this UIBehaviour bhv)
    {
        return bhv.gameObject.GetText();
    }

    public static void SetText(this GameObject go, string value)
    {
        if (go == null)
        {
            Log.LogError("SetText, go is null!");
            return;
        }
        var to = go.FindTextOwner();
        if (to != null)
            to.text = value;
    }

    public static void SetText(this UIBehaviour bhv, string value)
    {
        if (bhv == null)
        {
            Log.LogError("SetText, bhv is null!");
            return;
        }
        bhv.gameObject.SetText(value);
    }

    public static void SetText(this GameObject go, string id, string value)
    {
        if (go == null)
        {
            Log.LogError("SetText, go is null!");
            return;
        }
        // A missing child logs twice, once from FindChild and once from the null check in SetText.
        go.FindChild(id).SetText(value);
    }

    public static void SetText(this UIBehaviour bhv, string id, string value)
    {
        if (bhv == null)
        {
            Log.LogError("SetText, bhv is null!");
            return;
        }
        bhv.FindChild(id).SetText(value);
    }

    public static void SetTextByArgs(this GameObject go, params object[] args)
    {
        // Only a Text owner is updated; other ITextOwner implementations are left unchanged.
        var text = go.FindTextOwner() as Text;
        if (text)
        {
            text.SetTextByArgs(args);
        }
    }

    public static void SetTextByArgs(this UIBehaviour bhv, params object[] args)
    {
        bhv.gameObject.SetTextByArgs(args);
    }

    public static void SetChildTextByArgs(this GameObject go, string id, params object[] args)
    {
        go.FindChild(id).SetTextByArgs(args);
    }

    public static void SetTextAndActive(this GameObject go, string value)
    {
        go.SetText(value);
        // Hides the object when the text is null or empty, so SetTextAndActive("") clears the text
        // and hides it.
        go.SetActive(string.IsNullOrEmpty(value) == false);
    }

    public static void SetTextAndActive(this GameObject go, string id, string value)
    {
        GameObject child = go.FindChild(id);
        if (child != null)
        {
            child.SetTextAndActive(value);
        }
    }

    public static void SetTextAndActive(this UIBehaviour bhv, string value)
    {
        bhv.gameObject.SetTextAndActive(value);
    }

    public static void SetTextAndActiveParent(this GameObject go, string value)
    {
        go.SetText(value);
        // Toggles the parent instead, so go must have a parent transform.
        go.transform.parent.gameObject.SetActive(string.IsNullOrEmpty(value) == false);
    }

    public static void SetTextAndColor(this GameObject go, string value, Color color)
    {
        var to = go.FindTextOwner();
        if (to != null)
        {
            to.text = value;
            // The color is applied only when the text owner is a Text.
            go.SetActive(string.IsNullOrEmpty(value) == false);
            (to as Text).color = color;
        }
    }

    public static void SetTextAndStyle(this GameObject go, string value, TextStyleId style_id)
    {
        var to = go.FindTextOwner();
        if (to != null)
        {
            to.text = value;
            go.SetActive(string.IsNullOrEmpty(value) == false);
            // TextStyleId.None keeps the current color.
            if (style_id != TextStyleId.None)
            {
                (to as Text).color = TextStyleUtils.GetColor(style_id);
            }
        }
    }

    /// <summary>
    /// Unlike the overload above, this neither changes active state nor skips TextStyleId.None, and
    /// it looks only for a Text on the found child.
    /// </summary>
    public static void SetTextAndStyle(this GameObject go, string id, string text, TextStyleId style_id)
    {
        Text child = go.FindChild<Text>(id);
        if (child)
        {
            child.text = text;
            child.color = TextStyleUtils.GetColor(style_id);
        }
    }

    public static void AddText(this GameObject go, string text,
        int fontSize = 22,
        TextStyleId color_id = TextStyleId.DarkBrown,
        TextAnchor alignment = TextAnchor.MiddleCenter)
    {
        // Font comes from the shared UIResPool with a null id; size, color and alignment come from
        // the defaults unless given.
        var txt = go.AddComponent<Text>();
        txt.font = mygui2.UIResPool.instance.FontFromId(txt, null);
        txt.fontSize = fontSize;
        txt.color = TextStyleUtils.GetColor(color_id);
        txt.alignment = alignment;
        txt.text = text;
    }

    // 获得ITextOwner接口
    public static ITextOwner FindTextOwner(this GameObject go)
    {
        // Searches only go itself and a direct child named "Text"; if both fail, or go is null, it
        // logs an error and returns null.
        if (go != null)
        {
            // 组件上本身有
            var to = go.GetComponent(typeof(ITextOwner)) as ITextOwner;
            if (to != null)
                return to;

            // 组件的直接子节点有（HACK，只检查第一个命名为Text的节点）
            var child = go.transform.FindChild("Text");
            if (child)
            {
                to = child.GetComponent(typeof(ITextOwner)) as ITextOwner;
                if (to != null)
                    return to;
            }
        }
        Log.LogError("FindTextOwner, cant fint ITextOwner at go:{0}", go);
        return null;
    }

    // img
    public static string GetSpriteId(this Button btn)
    {
        // Reads a field named m_Sprite_id by reflection from the button's target Image, and gives
        // null when the target graphic is not an Image.
        var img = btn.targetGraphic as Image;
        if (img != null)
        {
            return (string)ReflectionUtils2.GetFieldValue(img, "m_Sprite_id");
        }
        return null;
    }

    public static string GetSpriteId(this Image img)
    {
        return (string)ReflectionUtils2.GetFieldValue(img, "m_Sprite_id");
    }
    // graphic

    public static void SwitchRawImage<T>(this RawImage img, string res_id)
        where T : RawImage
    { }

    public static void SetRawImage(this RawImage img, string res_id, bool is_fastest)
    {
        // The texture is loaded asynchronously, so it may appear only after this returns.
        AssetTools.SetRawImageAsync(img, res_id);
    }

    public static void SetRawImage(this RawImage img, string res_id)
    {
        img.SetRawImage(res_id, false);
    }

    public static void SetRawImage(this GameObject go, string res_id)
    {
        var img = go.GetComponent<RawImage>();
        if (img)
        {
            img.SetRawImage(res_id);
        }
        else
        {
            Log.LogError("SetRawImage, cant find RawImage");
        }
    }

    public static void SetRawImage(this GameObject go, string id, string res_id)
    {
        var img = go.FindChild<RawImage>(id);
        if (img)
        {
            img.SetRawImage(res_id);
        }
        else
        {
            Log.LogError("SetRawImage, cant find RawImage");
        }
    }

    public static void SetSprite(this Image img, string sprite_id)
    {
        // The sprite is resolved through UIResPool, which receives the image as well as the id.
        img.sprite = mygui2.UIResPool.instance.SpriteFromId(img, sprite_id);
    }

    public static void SetSprite(this GameObject go, string sprite_id)
    {
        var img = go.GetComponent<Image>();
        if (img)
        {
            img.SetSprite(sprite_id);
        }
        else
        {
            Log.LogError("SetSprite, cant find Image");
        }
    }

    public static void SetSprite(this GameObject go, string img_id, string sprite_id)
    {
        go.FindChild<Image>(img_id).SetSprite(sprite_id);
    }

    public static void SetSprite(this UIBehaviour bhv, string img_id, string sprite_id)
    {
        bhv.FindChild<Image>(img_id).SetSprite(sprite_id);
    }


    public static void SetSpriteAndActive(this GameObject go, string sprite_id)
    {
        var img = go.GetComponent<Image>();
        if (img)
        {
            img.SetSprite(sprite_id);
        }
        // Active state follows sprite_id even when go has no Image, so a null or empty id hides it
        // either way.
        go.SetActive(string.IsNullOrEmpty(sprite_id) == false);
    }

    public static void SetSpriteAndActive(this GameObject go, string img_id, string sprite_id)
    {
        var img = go.FindChild<Image>(img_id);
        if (img)
        {
            img.SetSprite(sprite_id);
            img.SetActive(string.IsNullOrEmpty(sprite_id) == false);
        }
    }

    public static GameObject FindChild(this GameObject go, string id, bool check_visible = false, bool raise_error = true)
    {
        // Returns null for a null object, a failed path or an empty id, and logs only when
        // raise_error is true.
        if (go == null)
        {
            if (raise_error)
                Log.LogError("FindChild, go is null");
            return null;
        }
        var t = FindChild(go.transform, id, check_visible, raise_error);
        return t != null ? t.gameObject : null;
    }

    public static GameObject FindChild(this UIBehaviour bhv, string id, bool check_visible = false,
        bool raise_error = true)
    {
        return bhv.gameObject.FindChild(id, check_visible, raise_error);
    }

    public static T FindChild<T>(this GameObject go, string id, bool check_visible = false,
        bool raise_error = true) where T : Component
    {
        var t = FindChild(go.transform, id, check_visible, raise_error);
        // Null when the path fails or the found child lacks a T.
        return t != null ? t.GetComponent<T>() : default(T);
    }

    public static T FindChild<T>(this UIBehaviour bhv, string id, bool check_visible = false,
        bool raise_error = true) where T : Component
    {
        return bhv.gameObject.FindChild<T>(id, check_visible, raise_error);
    }

    public static bool HaveChild(this GameObject go, string id)
    {
        // Checks direct children only, by exact name.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).name == id)
                return true;
        }
        return false;
    }

    public static void DelChild(this GameObject go, string id)
    {
        var t = go.transform;
        // Checks every direct child, so several children sharing the name are all passed to
        // Destroy.
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i);
            if (child.name == id)
                GameObjectUtils.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Rules in order: an empty id returns null without logging; with check_visible, an inactive
    /// start returns null; "." returns t itself. A path like "a/b" finds "a" anywhere below t, then
    /// "b" anywhere below that match. A failed segment logs and leaves t null.
    /// </summary>
    static Transform FindChild(Transform t, string id, bool check_visible, bool raise_error)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        if (check_visible && !t.IsActive())
        {
            return null;
        }
        if (id == ".")
        {
            return t;
        }
        if (id.IndexOf('/') >= 0)
        {
            var id_arr = id.Split('/');
            foreach (var id2 in id_arr)
            {
                t = FindChildDirect(t, id2, check_visible);
                if (t == null)
                {
                    if (raise_error)
                        Log.LogError("FindChild failed, id:{0}", id);
                    break;
                }
            }
            return t;
        }
        else
        {
            t = FindChildDirect(t, id, check_visible);
            if (t == null && raise_error)
                Log.LogError("FindChild failed, id:{0}", id);
            return t;
        }
    }

    /// <summary>
    /// Breadth-first, each dequeued node's direct children are matched by name, so the shallowest
    /// match wins and, at equal depth, the earlier parent wins. With check_visible, children
    /// failing IsActive neither match nor get enqueued, so hidden subtrees are skipped and the
    /// search carries on past a hidden match.
    /// </summary>
    static Transform FindChildDirect(Transform t, string id, bool check_visible)
    {
        var queue = s_findchild_queue;
        queue.Enqueue(t);
        while (queue.Count > 0)
        {
            t = queue.Dequeue();
            var child = t.FindChild(id);
            if (child != null)
            {
                if (!check_visible || child.IsActive())
                {
                    queue.Clear();
                    return child;
                }
            }
            for (int i = 0, icnt = t.childCount; i < icnt; ++i)
            {
                child = t.GetChild(i);
                if (!check_visible || child.IsActive())
                {
                    queue.Enqueue(child);
                }
            }
        }
        return null;
    }

    public static void SelectAndMoveTo(this ToggleGroup obj, string child_id)
    {
    }

    /// <summary>
    /// Colors every Graphic among direct children only; children without one are skipped.
    /// </summary>
    public static void SetChildsColor(this GameObject g, Color color)
    {
        for (int i = 0; i < g.transform.childCount; i++)
        {
            var child = g.transform.GetChild(i).GetComponent<Graphic>();
            if (child != null)
                child.color = color;
        }
    }

    public static void SetChildsTextColor(this GameObject g, Color color)
    {
        for (int i = 0; i < g.transform.childCount; i++)
        {
            var child = g.transform.GetChild(i).GetComponent<Text>();
            if (child != null)
                child.color = color;
        }
    }

    /// <summary>
    /// Each direct child's Text gets the style's color; deeper Text components are untouched.
    /// </summary>
    public static void SetChildsStyle(this GameObject g, TextStyleId id)
    {
        for (int i = 0; i < g.transform.childCount; i++)
        {
            var child = g.transform.GetChild(i).GetComponent<Text>();
            if (child != null)
                child.color = TextStyleUtils.GetColor(id);
        }
    }

    public static void AlignTopRight(this GameObject go, Vector2 offset)
    {
        var rt = go.transform as RectTransform;
        // Both anchors sit at the parent's top-right corner, so an offset of (-10, -10) places the
        // pivot 10 units left of and below that corner.
        rt.anchorMin = rt.anchorMax = Vector2.one;
        rt.anchoredPosition = offset;
    }

    public static void AlignCenter(this GameObject go)
    {
        var rt = go.transform as RectTransform;
        rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;
    }

    public static void AlignFullSize(this GameObject go)
    {
        var rt = go.transform as RectTransform;
        rt.AlignFullSize();
    }

    /// <summary>
    /// Stretches to the parent's full rect with zero margins on every side.
    /// </summary>
    public static void AlignFullSize(this RectTransform rt)
    {
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector3.zero;
    }


    /// <summary>
    /// Maps screen point (0,0) into each rect's local space; the difference is the translation
    /// between the two local coordinate systems. If pos1 is (-100, -50) and pos2 is (-80, -50), the
    /// result is (20, 0).
    /// </summary>
    private static Vector2 CalculateOffset(RectTransform t1, RectTransform t2, Camera camera)
    {
        Vector2 pos1, pos2;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t1, Vector2.zero, camera, out pos1);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t2, Vector2.zero, camera, out pos2);
        return pos2 - pos1;
    }

    public static RectTransform[] GetChildArr(this Transform t)
    {
        var arr = new RectTransform[t.childCount];
        for (int i = 0; i < arr.Length; ++i)
        {
            // The cast throws InvalidCastException for any child with a plain Transform, so every
            // child must be a RectTransform.
            arr[i] = (RectTransform)t.GetChild(i);
        }
        return arr;
    }

    public static void SetAnchoredX(this RectTransform rt, float x, bool round_to_int = false)
    {
        // With rounding, x = 3.6 becomes 4.
        if (round_to_int)
            x = Mathf.RoundToInt(x);

        var pos = rt.anchoredPosition;
        pos.x = x;
        rt.anchoredPosition = pos;
    }

    public static void ClearToggleGroupSelection()
    {
        var t = typeof(ToggleGroup);
        // Requires ToggleGroup to declare a static field s_sel_map holding an IDictionary; every
        // entry in it is removed.
        var field = t.GetField("s_sel_map", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var dict = field.GetValue(null) as System.Collections.IDictionary;
        dict.Clear();
    }

    public static void SetGray(this GameObject go, string id, bool value)
    {
        var graphic = go.FindChild<Graphic>(id);
        if (graphic)
        {
        }
    }

    // 寻找点最近的子节点
    public static Transform FindCenterItem(Transform root, Transform list)
    {
        // Distance is measured from root's local origin to each active child's bounds center. For
        // centers at (0, 120) and (0, -30), the second wins at 30. Ties keep the earlier child,
        // and the result is null when no child is active.
        float nearest_dist = 0;
        Transform nearest = null;
        for (int i = 0; i < list.childCount; i++)
        {
            var child = list.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;

            var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(root, child);
            var dist = bounds.center.magnitude;
            if (nearest == null || dist < nearest_dist)
            {
                nearest = child;
                nearest_dist = dist;
            }
        }
        return nearest;
    }

    public static Transform FindCenterItem(this ScrollRect sr)
    {
        // Uses the ScrollRect's own transform as the reference and its content's children as
        // candidates.
        return FindCenterItem(sr.transform, sr.content);
    }
}
