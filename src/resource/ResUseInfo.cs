/*
 * Records which Unity objects each named resource uses. ResUseMap lazily creates one ResUseInfo
 * per name. Each ResUseInfo holds a duplicate-free object list, and Size sums its runtime memory
 * through the Profiler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace resource
{
	public class ResUseInfo
    {
		public ResUseInfo(string name)
		{
			_name = name;
			_objs = new List<UnityEngine.Object>();
		}

		public void AddObj(UnityEngine.Object obj)
        {
			// Unity's overloaded null check also rejects destroyed objects. Contains keeps each
			// object once, so Size counts it once.
			if (obj != null && !_objs.Contains(obj))
				_objs.Add(obj);
		}

		public List<UnityEngine.Object> GetObjs()
        {
			return _objs;
        }

        public int Size()
        {
            int size = 0;
            foreach (var obj in _objs)
            {
                // Recomputed in bytes from current Profiler figures on every call.
                size += Profiler.GetRuntimeMemorySize(obj);
            }
            return size;
        }

		private string _name;
		private List<UnityEngine.Object> _objs;
	}


	public class ResUseMap
	{
		public ResUseMap()
		{
			_maps = new Dictionary<string, ResUseInfo>();
		}

		public Dictionary<string, ResUseInfo> GetDict()
		{
			return _maps;
		}

		public ResUseInfo GetOrCreate(string name)
		{
			ResUseInfo info;
			// On a miss the new entry is stored, so later calls with the same name return the same
			// instance.
			if (!_maps.TryGetValue(name, out info)) {
				info = new ResUseInfo(name);
				_maps.Add(name, info);
			}
			return info;
		}

		private Dictionary<string, ResUseInfo> _maps;
	}
}
