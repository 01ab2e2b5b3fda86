/*
 * Creates, looks up and destroys pools by string key. The first read of Instance builds a root
 * GameObject that carries the manager. Each pool's container is made a child of that root, and its
 * Pool component is registered in the dictionary under its key.
 */
using UnityEngine;
using Core.Utils;
using System.Collections.Generic;

namespace Core.Pool
{
    /// <summary>
    /// 对象池管理类
    /// </summary>
    [SLua.CustomLuaClass]
    public class PoolMgr : MonoBehaviour
    {
        private static PoolMgr instance;
        public static bool IsInitialized = false;

        /// <summary>
        /// Static and set only by the Instance getter; NewPool parents each pool container under
        /// it.
        /// </summary>
        private static GameObject m_ContainerRoot;
        private Dictionary<string, Pool> poolDic = new Dictionary<string, Pool>();//保存所有对象池的dictionary

        public static PoolMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    m_ContainerRoot = new GameObject("PoolMgr");
                    // The root is placed at 10000 on every axis.
                    m_ContainerRoot.transform.localPosition = Vector3.one * 10000;
                    m_ContainerRoot.transform.localScale = Vector3.one;
                    instance = m_ContainerRoot.AddComponent<PoolMgr>();
                }
                return instance;
            }
        }

        /// <summary>
        /// 创建新的对象池
        /// </summary>
        public Pool NewPool(string key, GameObject seed)
        {
            //若字典中已经存在该值，则返回相应的对象池
            if (poolDic.ContainsKey(key))
            {
                // A duplicate key returns the existing pool unchanged, and the seed passed in is
                // ignored.
                return GetPool(key);
            }
            GameObject container = GameTools.AddChild(m_ContainerRoot, "Pool_" + key);
            Pool pool = container.AddComponent<Pool>();
            pool.Container = container;
            pool.Key = key;
            pool.Seed = seed;
            pool.GameObjectList = new List<GameObject>();
            poolDic.Add(key, pool);
            return pool;
        }

        /// <summary>
        /// 获得对应的对象池
        /// </summary>
        public Pool GetPool(string key)
        {
            Pool ret;
            if (!poolDic.TryGetValue(key, out ret))
            {
                // A missing key is logged and gives null, which Element.Return checks for.
                Debug.LogError("不存在对应键的对象池" + key);
                return null;
            }
            return ret;
        }

        /// <summary>
        /// 清空所有的对象池
        /// </summary>
        public void ClearPools()
        {
            foreach (var item in poolDic)
            {
                // Destroying a container also destroys its Pool component and whatever sits under
                // it. Borrowed copies were unparented, so they survive, but their later Return
                // finds no pool.
                MonoBehaviour.Destroy(item.Value.Container);
            }
            // Clearing the dictionary lets NewPool build fresh pools under the same keys.
            poolDic.Clear();
        }
    }
}
