// Stand-in for UnityEngine.GameObject (Unity engine), the resource layer's part: GetComponentsInChildren into a caller's list.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject
    {
        // Unity clears the list and fills it.
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(results, includeInactive);
        }
    }
}
