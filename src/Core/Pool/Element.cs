using UnityEngine;

namespace Core.Pool
{
    [SLua.CustomLuaClass]
    public class Element : MonoBehaviour
    {
        private string key;
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public void Return()
        {
            // Key comes from the creating pool and selects the pool to return to; with that pool
            // cleared or never made, GetPool logs it and the object is left as it is.
            Pool pool = PoolMgr.Instance.GetPool(key);
            if (pool != null)
            {
                pool.Return(gameObject);
            }
        }
    }
}
