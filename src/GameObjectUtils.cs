using System.Text;
using UnityEngine;

public static class GameObjectUtils
{
    public static T GetOrCreateComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    /// <summary>
    /// Destroyed at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject go)
    {
        Object.Destroy(go);
    }

    /// <summary>
    /// Removes the descendants of go whose layer is in mask (bit n = layer n).
    /// </summary>
    public static void ClearByMask(GameObject go, uint mask)
    {
        Transform t = go.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            if ((mask & (1u << child.layer)) != 0)
            {
                Object.DestroyImmediate(child, true);
            }
            else
            {
                ClearByMask(child, mask);
            }
        }
    }

    /// <summary>
    /// "root/child/name", for logs.
    /// </summary>
    public static string GetPath(this GameObject go)
    {
        var sb = new StringBuilder(go.name);
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            sb.Insert(0, t.name + "/");
        }
        return sb.ToString();
    }

    public static bool IsActive(this Transform t)
    {
        return t.gameObject.activeInHierarchy;
    }
}
