/*
 * Drives an on-screen virtual stick made of "back" and "thumb" child RectTransforms under this
 * object, using root-local positions. Pointer down/up and the drag interface calls move both
 * parts, and LimitDistance keeps the thumb within MAX_DISTANCE of the back, or drags the back
 * along when BackCanMove is set. Each frame while dragging, Update turns the back-to-thumb vector
 * into either an angle (OnDraging) or a unit direction plus length (OnDraging1). A short press
 * without a drag raises OnClick. Every pointer up resets the stick, calls OnEnd and fades it out
 * through a CanvasGroup.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SLua;
using Core.Utils;

namespace Core.Joystick
{
    [CustomLuaClass]
    public class Joystick : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        #region datas
        // 隐藏条时候的透明度
        const float ALPHA_HIDE = 0.0f;
        // 算作点击的响应时间
        const float TIME_AS_CLICK = 0.3f;
        // 最大拖拽的范围
        public int MAX_DISTANCE = 200;

        RectTransform _root;
        RectTransform _back;
        RectTransform _thumb;
        public bool BackCanMove = false;
        public bool debug = false;
        public bool useDegree = false;

		// 角度
        public float Angle
        {
            get;
            set;
        }

		/// <summary>
		/// 方向 x值 (向左转x负数，向右转x值正数).
		/// </summary>
        public float ValueX
        {
            get;
            set;
        }

		/// <summary>
		/// 方向 y值 (向下y负数，向上y值正数)
		/// </summary>
        public float ValueY
        {
            get;
            set;
        }

		/// <summary>
		/// 距离 0-200.
		/// </summary>
        public float Extent
        {
            // Updated only while dragging with a gap of at least 4 units; otherwise it keeps its
            // last value. Both drag modes clamp the gap, so it stays within MAX_DISTANCE.
            get;
            set;
        }

        public bool IsDraging
        {
            get { return _is_draging; }
        }

        public bool IsDown
        {
            get { return _is_down; }
        }

        /// <summary>
        /// Found or added in Awake; all showing and hiding goes through its alpha.
        /// </summary>
        CanvasGroup _group;
        // 是否按住
        bool _is_down;
        // 是否正在拖拽中
        bool _is_draging;

        /// <summary>
        /// Time of the last pointer down, used by OnPointerUp to tell a tap from a long press.
        /// </summary>
        float _down_start_time;
        // 起始位置
        Vector2 _init_pos;
        // 背景的位置
        Vector2 _back_pos;
        // 进度条的位置 与背景的距离不超过 MAX_DISTANCE
        Vector2 _thumb_pos;

        // 回调
        public Action<Vector2> OnClick;
        public Action<float> OnDraging;
        public Action<float, float, float> OnDraging1;
        public Action OnBegin;
        public Action OnEnd;

        #endregion

        #region impl

        protected override void Awake()
        {
            base.Awake();

            // Ensures there is an Image, made fully transparent, so the object's rect has a
            // graphic that can receive pointer events.
            CheckTouchImage();

            var go = base.gameObject;

            _root = go.transform as RectTransform;
            // Children must be named exactly "back" and "thumb", because UpdateBarPos later in
            // this Awake uses both.
            _back = _root.Find("back") as RectTransform;
            _thumb = _root.Find("thumb") as RectTransform;

            _group = go.GetComponent<CanvasGroup>();
            if (_group == null)
            {
                _group = go.AddComponent<CanvasGroup>();
            }

            _is_down = false;
            _is_draging = false;

            _init_pos = GetDefaultStartPos();
            _back_pos = _init_pos;
            _thumb_pos = _init_pos;
            UpdateBarPos();

            // The stick starts invisible and only fades in once a press begins.
            _group.alpha = ALPHA_HIDE;
        }

        void CheckTouchImage()
        {
            var go = base.gameObject;
            var img = go.GetComponent<Image>();
            if (img == null)
            {
                img = go.AddComponent<Image>();
            }

            Color tmp = img.color;
            tmp.a = ALPHA_HIDE;
            img.color = tmp;
        }

        void UpdateBarPos()
        {
            _back.anchoredPosition = _back_pos;
            _thumb.anchoredPosition = _thumb_pos;
        }

        
        /// <summary>
        /// Runs on press, before any drag. With BackCanMove the whole stick jumps under the finger.
        /// Otherwise the back stays at the start and the thumb goes to the press point, clamped:
        /// with the start at (156,156), a press at (556,156) and MAX_DISTANCE 200, the thumb goes
        /// to (356,156).
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            var local_pos = GameTools.GetLocalPosPress(eventData, _root);
            if (BackCanMove)
            {
                _back_pos = local_pos;
                _thumb_pos = local_pos;
            }
            else
            {
                _back_pos = _init_pos;
                _thumb_pos = LimitDistance(_back_pos, local_pos);
            }
            UpdateBarPos();

            TweenAlpha(1.0f, 0.1f);
        }

        public void TweenAlpha(float to, float time)
        {
            StartCoroutine(doTweenAlpha(to, time));
        }

        /// <summary>
        /// Linear fade from the current alpha, ending exactly at the target; with a time of zero or
        /// less the target is set at once.
        /// </summary>
        IEnumerator doTweenAlpha(float to, float time)
        {
            float startTime = Time.time;
            float endTime = startTime + time;
            float curTime = startTime;
            float rate = 0.0f;

            float from = _group.alpha;
            while (curTime < endTime)
            {
                // With time 0.1 and 0.05 s elapsed, rate is 0.5, so a fade from 0 to 1 gives 0.5.
                rate = (curTime - startTime) / time;
                _group.alpha = from * (1.0f - rate) + to * rate;

                yield return null;
                curTime = Time.time;
            }
            _group.alpha = to;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _is_draging = true;
        }

        /// <summary>
        /// Ignored until OnBeginDrag has set _is_draging.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (_is_draging)
            {
                var local_pos = GameTools.GetLocalPosPress(eventData, _root);
                if (BackCanMove)
                {
                    _thumb_pos = local_pos;
                    // The thumb follows the finger exactly and the back is pulled behind it. With
                    // the back at (0,0), the finger at (300,0) and MAX_DISTANCE 200, the back
                    // moves to (100,0).
                    _back_pos = LimitDistance(local_pos, _back_pos);
                }
                else
                {
                    _thumb_pos = LimitDistance(_back_pos, local_pos);
                }
                UpdateBarPos();
            }
        }

        /// <summary>
        /// End-of-drag work happens in OnPointerUp, which clears _is_draging and calls reset.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// With BackCanMove the back stays where it ended and the thumb snaps onto it. Otherwise
        /// both return to the start position. OnEnd fires before the new positions are applied.
        /// </summary>
        void reset()
        {
            if (BackCanMove)
            {
                _thumb_pos = _back_pos;
            }
            else
            {
                _back_pos = _thumb_pos = _init_pos;
            }

            if (OnEnd != null)
            {
                OnEnd();
            }

            UpdateBarPos();

            TweenAlpha(ALPHA_HIDE, 0.1f);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _is_down = true;
            _down_start_time = Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _is_down = false;

            // _is_draging is still set here after a drag, so only a press held 0.3 s or less with
            // no drag counts as a click.
            if (!IsDraging && (Time.time - _down_start_time) <= TIME_AS_CLICK)
            {
                var tap_pos = GameTools.GetPositionYDown(eventData);
                if (OnClick != null)
                {
                    OnClick(tap_pos);
                }
            }
            // Cleared after the click check, so a drag release never fires OnClick.
            _is_draging = false;

            reset();
        }

        void Update()
        {
            if (_is_draging)
            {
                Vector2 bar_vec = (_thumb_pos - _back_pos);
                // The threshold is 16 squared units, a 4-unit gap. Smaller gaps fire no callback
                // and leave Extent, ValueX, ValueY and Angle at their previous values, which also
                // avoids dividing by a tiny Extent.
                if (bar_vec.sqrMagnitude >= 1 * 1 * 4 * 4)
                {
                    Extent = (float)Math.Sqrt(bar_vec.x * bar_vec.x + bar_vec.y * bar_vec.y);

                    if (useDegree)
                    {
                        // Mathf.Atan2 gives radians in the range -π..π. For example, a vector of
                        // (0,10) gives about 1.571.
                        Angle = Mathf.Atan2(bar_vec.y, bar_vec.x);
                        if (debug)
                        {
                            Debug.Log("deg: " + Angle);
                        }

                        if (OnDraging != null)
                        {
                            OnDraging(Angle);
                        }
                    }
                    else
                    {
                        // A vector of (30,40) gives Extent 50, ValueX 0.6 and ValueY 0.8.
                        ValueX = (bar_vec.x) / Extent;
                        ValueY = (bar_vec.y) / Extent;

                        if (OnDraging1 != null)
                        {
                            OnDraging1(ValueX, ValueY, Extent);
                        }
                    }
                }
            }
        }

        public void SetAlpha(float value)
        {
            _group.alpha = value;
        }

        public RectTransform BackRT
        {
            get { return _back; }
        }
        #endregion

        #region utils

        Vector2 GetDefaultStartPos()
        {
            return new Vector2(156, 156);
        }

        /// <summary>
        /// Scales an over-long offset back onto the circle of radius MAX_DISTANCE around start_pos.
        /// For example, from (0,0) to (300,400) the length is 500, which scales by 0.4 to
        /// (120,160). Shorter offsets are returned unchanged.
        /// </summary>
        Vector2 LimitDistance(Vector2 start_pos, Vector2 dst_pos)
        {
            int limit_distance = Mathf.RoundToInt(MAX_DISTANCE);

            Vector2 vec = dst_pos - start_pos;
            if (vec.sqrMagnitude > (limit_distance * limit_distance))
            {
                vec *= limit_distance / vec.magnitude;
                dst_pos = start_pos + vec;
            }
            return dst_pos;
        }

        #endregion
    }
}
