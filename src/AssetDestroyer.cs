/*
 * Collects objects to destroy under a lock and destroys them in bulk when Update is called. Update
 * copies and clears the queue first, so the lock is not held during destruction.
 */
using System.Collections.Generic;
using UnityEngine;

// 先登记要销毁的资源，在Update里统一用DestroyImmediate销毁
public static class AssetDestroyer
{
    private static List<Object> _list = new List<Object>();

    public static void Destroy(Object obj)
    {
        lock (_list)
        {
            _list.Add(obj);
        }
    }

    public static void Update()
    {
        Object[] danglings = null;
        lock (_list)
        {
            if (_list.Count > 0)
            {
                danglings = _list.ToArray();
                _list.Clear();
            }
        }

        if (danglings != null)
        {
            foreach (Object o in danglings)
            {
                // Unity's null check skips objects already destroyed since they were queued.
                if (o != null)
                {
                    Object.DestroyImmediate(o, true);
                }
            }
        }
    }
}
