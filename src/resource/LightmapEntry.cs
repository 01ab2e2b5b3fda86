/*
 * Gives each lightmapped object a contiguous block of slots in one shared lightmap table of
 * MAX_DATA entries. Create claims a block from the static flag array and Destroy frees it.
 * SetLightmapProps shifts renderer indices into the block. SetData fills the entry's own array,
 * and SetVisible triggers Apply. Apply rebuilds LightmapSettings.lightmaps from scratch out of
 * every visible created entry, leaving empty data in unused slots. Calls must go Create, then
 * SetData and SetLightmapProps, then SetVisible.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace resource
{
    // 每个entry占用一段连续的LightmapData空间
    public class LightmapEntry
    {
        /// <summary>
        /// Size of the shared slot table and of the flag array that tracks which slots are taken.
        /// </summary>
        private const int MAX_DATA = 254;

        private string _name;
        private int _data_start;
        private int _data_count;
        private LightmapData[] _data_arr;
        private bool _is_created;
        private bool _is_visible;

        public LightmapEntry(string name, int num_data)
        {
            // At least one slot is always reserved, even for zero or negative counts.
            if (num_data < 1)
            {
                num_data = 1;
            }

            _name = name;
            // -1 until Create finds a block.
            _data_start = -1;
            _data_count = num_data;
            _data_arr = new LightmapData[num_data];
            _is_created = false;
            _is_visible = false;
        }

        public int DataStart { get { return _data_start; } }
        public bool IsCreated { get { return _is_created; } }
        public bool IsVisible { get { return _is_visible; } }

        public override string ToString()
        {
            return string.Format("  name:{0}, data_start:{1}, data_count:{2}, is_created:{3}, is_visible:{4}", 
                _name, _data_start, _data_count, _is_created, _is_visible);
        }

        // ------------ static ------------
        private static FlagArray _flag_list = new FlagArray(MAX_DATA);
        private static List<LightmapEntry> _created_list = new List<LightmapEntry>();
        /// <summary>
        /// Scratch table reused by Apply; each index is a global lightmap slot.
        /// </summary>
        private static LightmapData[] _all_datas = new LightmapData[MAX_DATA];
        private static LightmapData _empty_data = new LightmapData();

        // ------------ public interface ------------
        public bool Create(bool raise_error)
        {
            if (!_is_created)
            {
                // 申请数据空间
                _data_start = _flag_list.Find(_data_count);
                // A negative start means no free run of _data_count slots, and the entry stays
                // uncreated.
                if (_data_start >= 0)
                {
                    _is_created = true;
                    _created_list.Add(this);
                    // Marks the block taken so later Finds skip it.
                    _flag_list.Set(_data_start, _data_count, true);
                }
                else if (raise_error)
                {
                    Log.LogError("LightmapEntry.Create failed! this:{0}", this);
                    Dump();
                }
            }

            return _is_created;
        }

        public void Destroy()
        {
            if (_is_created)
            {
                // Hiding first makes Apply rebuild without this entry before its slots are freed.
                SetVisible(false);
                _is_created = false;
                _created_list.Remove(this);
                _flag_list.Set(_data_start, _data_count, false);
            }
        }

        public void SetData(int idx, LightmapData data)
        {
            if (!_is_created)
            {
                Log.LogError("LightmapEntry.SetData, 当前无效");
                return;
            }

            // idx must be in 0.._data_count-1; the texture only reaches the scene on the next
            // Apply.
            _data_arr[idx] = data;
        }

        public void SetData(int idx, LightmapDataBehaviour bhv)
        {
            SetData(idx, new LightmapData());
        }

        public void SetVisible(bool visible)
        {
            if (!_is_created)
            {
                Log.LogError("LightmapEntry.Apply, 当前无效");
                return;
            }

            // Apply runs only on a real change; repeating the same value costs nothing.
            if (_is_visible != visible)
            {
                _is_visible = visible;
                Apply();
            }
        }

        public void SetLightmapProps(GameObject go)
        {
            if (!_is_created)
            {
                Log.LogError("LightmapEntry.SetLightmapProps, 当前无效");
                return;
            }

            // Includes inactive children and fills a shared static list to avoid allocating per
            // call.
            go.GetComponentsInChildren<MeshRenderer>(true, _mr_list);
            foreach (MeshRenderer mr in _mr_list)
            {
                // Shifts each renderer's local index by the entry's start; for example local 2
                // with start 10 becomes 10 + 2 = 12. A renderer without a lightmap (-1) keeps it.
                // Calling this twice shifts it twice.
                if (mr.lightmapIndex >= 0)
                    mr.lightmapIndex += _data_start;
            }
            // Cleared so the shared list holds no renderers between calls.
            _mr_list.Clear();
        }
        private static List<MeshRenderer> _mr_list = new List<MeshRenderer>();

        /// <summary>
        /// Rebuilds the whole table. Example: visible A at start 0 with 2 slots and visible B at
        /// start 5 with 1 slot give max_index 5, a 6-entry array, and empty data in slots 2 to 4.
        /// With nothing visible, count is 0 and an empty array is set.
        /// </summary>
        private static void Apply()
        {
            int max_index = -1;
            for (int i = 0; i < _all_datas.Length; ++i)
            {
                _all_datas[i] = _empty_data;
            }

            // 重新打包数据，更新LightmapSettings.lightmaps
            for (int i = 0; i < _created_list.Count; ++i)
            {
                LightmapEntry e = _created_list[i];
                if (!e._is_visible)
                    continue;

                for (int j = 0; j < e._data_count; ++j)
                {
                    int idx = e._data_start + j;
                    _all_datas[idx] = e._data_arr[j];
                    if (idx > max_index)
                    {
                        max_index = idx;
                    }
                }
            }

            // Trims trailing empty slots so the array ends at the highest slot in use.
            int count = max_index + 1;
            LightmapData[] datas = new LightmapData[count];
            for (int i = 0; i < count; ++i)
            {
                datas[i] = _all_datas[i];
            }
            LightmapSettings.lightmaps = datas;
        }

        public static void Dump()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("LightmapEntry.Dump\n");
            foreach (LightmapEntry e in _created_list)
            {
                sb.AppendFormat("  {0}\n", e);
            }
            Log.LogInfo(sb.ToString());
        }
    }
}
