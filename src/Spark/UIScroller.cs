using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Spark
{
	// A view that scrolls its content (a child RectTransform) along one axis: normalizedPosition goes
	// from 0 (the content's start at the view's start) to 1 (its end at the view's end).
	public abstract class UIScroller : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public delegate void OnValueChanged(float normalizedPosition);

		public OnValueChanged onValueChanged;
		public RectTransform content;
		public bool horizontal;

		protected bool m_Dragging;
		float m_Position;
		float m_DragOffset;
		Vector2 m_DragStart;

		public float normalizedPosition
		{
			get { return m_Position; }
			set
			{
				value = Mathf.Clamp01(value);
				if (value == m_Position)
					return;
				m_Position = value;
				UpdateContent();
				if (onValueChanged != null)
					onValueChanged(value);
			}
		}

		// The content's length along the axis; what is past the view's length can be scrolled.
		protected abstract float contentLength { get; }

		protected float viewLength
		{
			get
			{
				Rect r = ((RectTransform)transform).rect;
				return horizontal ? r.width : r.height;
			}
		}

		protected float scrollRange { get { return Math.Max(0f, contentLength - viewLength); } }

		// How far the content is scrolled, in the view's units.
		protected float scrollOffset { get { return m_Position * scrollRange; } }

		// Puts the content's start at the view's top (or left) edge, moved by the scroll offset.
		protected virtual void UpdateContent()
		{
			Rect r = ((RectTransform)transform).rect;
			content.anchoredPosition = horizontal ? new Vector2(r.xMin - scrollOffset, 0f) : new Vector2(0f, r.yMax + scrollOffset);
		}

		// The pointer went down: a drag that follows starts from here.
		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			m_DragStart = eventData.position;
			m_DragOffset = scrollOffset;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			m_Dragging = true;
		}

		// The content follows the pointer: up (or left) scrolls on towards the end.
		public virtual void OnDrag(PointerEventData eventData)
		{
			float range = scrollRange;
			if (!m_Dragging || range <= 0f)
				return;
			Vector2 d = eventData.position - m_DragStart;
			normalizedPosition = (m_DragOffset + (horizontal ? -d.x : d.y)) / range;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			m_Dragging = false;
		}
	}
}
