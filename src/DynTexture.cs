/*
 * Holds one texture loaded from a SingleBundle by resource id and notifies listeners when it
 * arrives. Load asks BundleManager for the bundle and either takes the texture at once or
 * registers OnLoadComplete on the bundle's download item.
 */
using resource;
using UnityEngine;

// 动态纹理
public class DynTexture : IDynTexture
{
    private string _res_id;
    private SingleBundle _bundle;
    private Texture _tex;

    public string res_id { get { return _res_id; } }
    public Texture Texture { get { return _tex; } }

    // -public
    public DynTexture()
    {
    }

    public DynTexture(string res_id)
    {
        Load(res_id, false);
    }

    public override string ToString()
    {
        return string.Format("DynTexture, res_id:{0}, tex:{1}", _res_id, _tex);
    }

    public void Load(string res_id, bool is_fastest)
    {
        // With the same id, a finished load re-fires listeners and a pending load is left to its
        // existing callback.
        if (_res_id == res_id)
        {
            if (_bundle != null && _bundle.IsDone)
            {
                OnLoadComplete(_bundle.item);
            }
            return;
        }

        _res_id = res_id;

        _bundle = BundleManager.GetBundle<SingleBundle>(res_id, is_fastest);
        if (_bundle.IsDone)
        {
            OnLoadComplete(_bundle.item);
        }
        else
        {
            // The old texture is cleared so Texture reads null until the new one arrives.
            _bundle.item.SetCallback(OnLoadComplete);
            _tex = null;
        }
    }

    public void AddListener(System.Action callback)
    {
        _event += callback;
    }

    public void RemoveListener(System.Action callback)
    {
        _event -= callback;
    }

    public bool IsDone { get { return _bundle != null && _bundle.IsDone; } }

    // -private
    private event System.Action _event;

    private void OnLoadComplete(DownloadItem item)
    {
        // Drops callbacks from an earlier bundle after Load has switched ids.
        if (_bundle != null && _bundle.item != item)
            return;

        // On error no texture is assigned, but listeners are still notified.
        if (!item.HasError)
        {
            if (item.IsDynamicAdded)
            {
                _tex = item.DynamicTexture;
            }
            else
            {
                _tex = item.MainObj as Texture;
            }
        }

        if (_event != null)
        {
            _event();
        }
    }
}
