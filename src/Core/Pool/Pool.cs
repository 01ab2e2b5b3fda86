/*
 * Keeps inactive copies of a seed object under a container so they can be reused. Copies are made
 * all at once or spread over frames, and each is tagged with an Element carrying the pool's key.
 * Borrow hands out the first stored copy, or a fresh one, activating and unparenting it. Return
 * checks the key before deactivating the object and storing it again. Key, Seed, Container and
 * GameObjectList must be set, as PoolMgr.NewPool does, before any other call.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Core.Utils;

namespace Core.Pool
{
    /// <summary>
    /// 对象池类，事实上由于对象池数量可以随意增加，因此也可套用该类作为贴图，模型池
    /// </summary>
    [SLua.CustomLuaClass]
    public class Pool : MonoBehaviour
    {
        public GameObject Container { get; set; }          //对象池容器
        public string Key { get; set; }                    //对象池的键
        public GameObject Seed { get; set; }               //预制物体
        public List<GameObject> GameObjectList { get; set; }      //对象池内，物体的容器

        /// <summary>
        /// Optional callbacks that run after a copy is handed out, before a return is checked, and
        /// after a copy is stored again.
        /// </summary>
        public System.Action<GameObject> onBorrowedElement;
        public System.Action<GameObject> onBeforeReturnElement;
        public System.Action<GameObject> onReturnedElement;

        public void AddObjectImmediately(int total)
        {
            for (int i = 0; i < total; i++)
            {
                NewElement();
            }
        }

        /// <summary>
        /// 分帧实例化物体
        /// </summary>
        public void AddObjectContinuously(int total, int numOfFrameLoad)
        {
            // A zero per-frame count would make the modulo in AddContinuously throw, so it is
            // refused here.
            if (numOfFrameLoad == 0)
            {
                Debug.LogError("每帧加载数量不能为0");
                return;
            }
            StartCoroutine(AddContinuously(total, numOfFrameLoad));
        }

        private IEnumerator AddContinuously(int total, int numOfFrameLoad)
        {
            // For total 10 and 4 per frame there are 3 rounds and the last loads 2, giving 4, 4,
            // 2. For total 8, lastLoadNum is 0 and every round loads 4.
            int needLoadTimes = Mathf.CeilToInt((float)total / numOfFrameLoad);
            int lastLoadNum = total % numOfFrameLoad;
            int loadedTimes = 0;
            while (loadedTimes < needLoadTimes)
            {
                int curFrameNeedLoadNum = (loadedTimes == needLoadTimes - 1 && lastLoadNum != 0) ? lastLoadNum : numOfFrameLoad;
                for (int currentFrameLoadedNum = 0; currentFrameLoadedNum < curFrameNeedLoadNum; currentFrameLoadedNum++)
                {
                    NewElement();
                }
                loadedTimes++;
                // Waits one frame before the next batch.
                yield return 0;
            }
        }

        /// <summary>
        /// 创建新的对象池元素
        /// </summary>
        private GameObject NewElement()
        {
            // The copy is deactivated and parented to Container before its Element is added, and
            // that Element's Key is what Return later checks.
            GameObject newElement = MonoBehaviour.Instantiate(Seed);
            Reset(newElement);
            Element element = newElement.AddComponent<Element>();
            element.Key = Key;
            GameObjectList.Add(newElement);
            return newElement;
        }

        private void Reset(GameObject go)
        {
            GameTools.MoveToParent(go, Container);
            go.SetActive(false);
        }

        /// <summary>
        /// 从池中借出一个物体
        /// </summary>
        public GameObject Borrow()
        {
            GameObject ret = null;
            // When the list is empty, NewElement appends the new copy, so it sits at index 0 and
            // RemoveAt(0) below removes it in either case.
            if (GameObjectList.Count > 0)
            {
                ret = GameObjectList[0];
            }
            else
            {
                ret = NewElement();
            }
            GameObjectList.RemoveAt(0);
            //保险措施：防止该物体已经被销毁了
            if (ret == null)
            {
                // A destroyed entry compares equal to null; it is already removed, so the retry
                // takes the next one and is handed out as it is.
                return Borrow();
            }
            // Once unparented from the container, localPosition zero places the object at the
            // world origin.
            ret.transform.SetParent(null);
            ret.transform.localPosition = Vector3.zero;
            ret.SetActive(true);
            if (onBorrowedElement != null)
            {
                onBorrowedElement(ret);
            }
            return ret;
        }

        /// <summary>
        /// 归还一个物体
        /// </summary>
        public void Return(GameObject go)
        {
            // This callback also runs for objects that are then rejected.
            if (onBeforeReturnElement != null)
            {
                onBeforeReturnElement(go);
            }
            Element element = go.GetComponent<Element>();
            //若不存在组件或对象池不同
            if (element == null || element.Key != Key)
            {
                Debug.LogError("试图回收不属于该对象池的物体");
                return;
            }
            // Accepted objects go to the end of the list while Borrow takes from the front, so the
            // longest-stored copy is reused first.
            Reset(go);
            GameObjectList.Add(go);
            if (onReturnedElement != null)
            {
                onReturnedElement(go);
            }
        }
    }
}
