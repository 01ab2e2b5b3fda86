/*
 * Once a resource pack finishes loading, routes each item by its relative path: "atlas/" items
 * become UI atlases, "icons/" items become standalone textures, and all other items are left
 * alone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using resource;

namespace mygui2
{
    public class UIResPack : ResPack
    {
        public UIResPack(bool is_fastest) : base(is_fastest)
        {
        }

        protected override void OnLoaded()
        {
            foreach (DownloadItem item in _items)
            {
                string name = item.RelPathname;
                if (name.StartsWith("atlas/"))
                {
                    UIResPool.AddAtlas(item);
                }
                else if (name.StartsWith("icons/"))
                {
                    UIResPool.AddTexture(item);
                }
            }
        }
    }
}
