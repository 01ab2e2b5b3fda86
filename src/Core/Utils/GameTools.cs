using UnityEngine;
using UnityEngine.EventSystems;

namespace Core.Utils
{
    public static class GameTools
    {
        /// <summary>
        /// The pointer's current position in the rect's local (pivot-relative) space, through the
        /// camera of the press; a null camera serves overlay canvases.
        /// </summary>
        public static Vector2 GetLocalPosPress(PointerEventData eventData, RectTransform rt)
        {
            Vector2 local_pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out local_pos);
            return local_pos;
        }

        /// <summary>
        /// The pointer's screen position counted from the top edge.
        /// </summary>
        public static Vector2 GetPositionYDown(PointerEventData eventData)
        {
            return new Vector2(eventData.position.x, Screen.height - eventData.position.y);
        }

        /// <summary>
        /// A new empty object under parent, on the parent's layer, with an identity local transform.
        /// </summary>
        public static GameObject AddChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
                go.layer = parent.layer;
            }
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            return go;
        }

        /// <summary>
        /// Puts go under parent, keeping its local position, rotation and scale.
        /// </summary>
        public static void MoveToParent(GameObject go, GameObject parent)
        {
            go.transform.SetParent(parent.transform, false);
        }
    }
}
