/*
 * Lets any GameObject be sent back to its pool through its Element component; objects without one
 * are left unchanged.
 */
using UnityEngine;

namespace Core.Pool
{
    [SLua.CustomLuaClass]
    public static class Extensions
    {
        /// <summary>
        /// 让该物体进入回收站
        /// </summary>
        public static void Return(this GameObject go)
        {
            Element element = go.GetComponent<Element>();
            if (element == null)
            {
                return;
            }
            element.Return();
        }
    }
}
