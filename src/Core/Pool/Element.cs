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
            // Key comes from the creating pool and selects the pool to return to.
            PoolMgr.Instance.GetPool(key).Return(gameObject);
        }
    }
}
