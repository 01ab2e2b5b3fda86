using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Spark
{
	// A list of data rows shown through cells. The table's children are the cell templates: a row
	// names its template by identifier, a row without one takes the first. Only the rows in view
	// have a cell; cells that leave the view go back to a pool for their template.
	public class UITableView : UIScroller, IPointerClickHandler
	{
		public delegate void OnCellEvent(UITableView tableView, UITableViewCell cell);
		public delegate void OnCellTouchEvent(UITableView tableView, UITableViewCell cell, PointerEventData eventData);
		public delegate void OnDataEvent(UITableView tableView, object data, int index);
		public delegate void OnSelectionChanged(UITableView tableView);
		public delegate void OnSnapCompleted(UITableView tableView, int index);

		public OnCellEvent onCellInit;
		public OnCellEvent onCellShown;
		public OnCellEvent onCellStateChanged;
		public OnCellTouchEvent onCellClick;
		public OnCellTouchEvent onCellPress;
		public OnCellTouchEvent onCellLongPress;
		public OnDataEvent onSelected;
		public OnDataEvent onDeselected;
		public OnSelectionChanged onSelectionChanged;
		public OnSnapCompleted onSnapCompleted;

		// 1: picking a row drops the other; 0: no limit; above 1: once full, the other rows are dimmed.
		public int maxSelection = 1;
		// A click on a selected row deselects it.
		public bool cancelable;
		public float longPressTime = 0.5f;

		class Row
		{
			public object data;
			public string identifier;
			public bool selected, disabled;
			public UITableViewCell cell;
		}

		readonly List<Row> m_Rows = new List<Row>();
		readonly Dictionary<string, Stack<UITableViewCell>> m_Pool = new Dictionary<string, Stack<UITableViewCell>>();
		Dictionary<string, RectTransform> m_Templates;
		string m_DefaultTemplate;
		UITableViewCell m_Pressed;
		PointerEventData m_PressEvent;
		float m_PressTime;
		bool m_LongPressed;
		int m_JumpIndex = -1;
		float m_JumpFrom, m_JumpTo, m_JumpTime, m_JumpSeconds;

		public int dataCount { get { return m_Rows.Count; } }

		public List<int> selectedIndices
		{
			get
			{
				List<int> list = new List<int>();
				for (int i = 0; i < m_Rows.Count; i++)
					if (m_Rows[i].selected)
						list.Add(i);
				return list;
			}
		}

		public List<object> selectedItems { get { return selectedIndices.ConvertAll(i => m_Rows[i].data); } }
		public int selectedCount { get { return selectedIndices.Count; } }
		public int selectedIndex { get { return m_Rows.FindIndex(r => r.selected); } }

		public object selectedItem
		{
			get
			{
				int i = selectedIndex;
				return i < 0 ? null : m_Rows[i].data;
			}
		}

		public void AddData(object data, string identifier = null)
		{
			AddDataAt(m_Rows.Count, data, identifier);
		}

		public void AddDataAt(int index, object data, string identifier = null)
		{
			CheckTemplate(identifier);
			m_Rows.Insert(index, new Row { data = data, identifier = identifier });
			Changed(false);
		}

		public void SetData(object oldData, object newData, string identifier = null)
		{
			int i = GetDataIndex(oldData);
			if (i >= 0)
				SetDataAt(i, newData, identifier);
		}

		// The row keeps its state, and its identifier unless a new one is given.
		public void SetDataAt(int index, object data, string identifier = null)
		{
			CheckTemplate(identifier);
			Row row = m_Rows[index];
			row.data = data;
			if (identifier != null)
			{
				Recycle(row);
				row.identifier = identifier;
			}
			else if (row.cell != null)
				InitCell(row.cell);
			UpdateContent();
		}

		public void RemoveData(object data)
		{
			int i = GetDataIndex(data);
			if (i >= 0)
				RemoveDataAt(i);
		}

		public void RemoveDataAt(int index)
		{
			Row row = m_Rows[index];
			Recycle(row);
			m_Rows.RemoveAt(index);
			Changed(row.selected);
		}

		public object GetData(UITableViewCell cell)
		{
			int i = GetDataIndex(cell);
			return i < 0 ? null : m_Rows[i].data;
		}

		public object GetDataAt(int index)
		{
			return m_Rows[index].data;
		}

		public int GetDataIndex(object data)
		{
			return m_Rows.FindIndex(r => Equals(r.data, data));
		}

		// -1 for no cell, a cell of another table or one back in the pool.
		public int GetDataIndex(UITableViewCell cell)
		{
			return cell != null && cell.tableView == this ? cell.dataIndex : -1;
		}

		// null while the row is out of view.
		public UITableViewCell GetCell(object data)
		{
			int i = GetDataIndex(data);
			return i < 0 ? null : m_Rows[i].cell;
		}

		public UITableViewCell GetCellAt(int index)
		{
			return m_Rows[index].cell;
		}

		public bool IsSelected(int index) { return m_Rows[index].selected; }
		public bool IsDisabled(int index) { return m_Rows[index].disabled; }

		// Rows left unselected once maxSelection (above 1) rows are selected; they can't be selected.
		public bool IsDimmed(int index)
		{
			return maxSelection > 1 && !m_Rows[index].selected && selectedCount >= maxSelection;
		}

		public void SetSelect(object data, bool select, bool fireEvent = true)
		{
			int i = GetDataIndex(data);
			if (i >= 0)
				SetSelectAt(i, select, fireEvent);
		}

		public void SetSelectAt(int index, bool select, bool fireEvent = true)
		{
			if (Select(index, select, fireEvent))
				Changed(fireEvent);
		}

		public void SetDisable(object data, bool disable, bool fireEvent = true)
		{
			int i = GetDataIndex(data);
			if (i >= 0)
				SetDisableAt(i, disable, fireEvent);
		}

		// A disabled row is deselected.
		public void SetDisableAt(int index, bool disable, bool fireEvent = true)
		{
			m_Rows[index].disabled = disable;
			Changed(disable && Select(index, false, fireEvent) && fireEvent);
		}

		public void Clear(bool keepPosition)
		{
			bool selected = selectedIndex >= 0;
			foreach (Row row in m_Rows)
				Recycle(row);
			m_Rows.Clear();
			if (!keepPosition)
				normalizedPosition = 0f;
			Changed(selected);
		}

		// Every shown cell is initialised again.
		public void Refresh()
		{
			foreach (Row row in m_Rows.ToArray())
				if (row.cell != null)
					InitCell(row.cell);
			UpdateContent();
		}

		// Scrolls the row to the view's start (as far as the content goes), at once or over the seconds.
		public void JumpTo(int index, float seconds = 0f)
		{
			Prepare();
			float start = 0f, range = scrollRange;
			for (int i = 0; i < index && i < m_Rows.Count; i++)
				start += RowLength(m_Rows[i]);
			m_JumpIndex = index;
			m_JumpFrom = normalizedPosition;
			m_JumpTo = range > 0f ? Mathf.Clamp01(start / range) : 0f;
			m_JumpTime = 0f;
			m_JumpSeconds = seconds;
			if (seconds <= 0f)
				StepJump();
		}

		void Update()
		{
			if (m_JumpIndex >= 0)
			{
				m_JumpTime += Time.deltaTime;
				StepJump();
			}
			if (m_Pressed != null && !m_LongPressed && !m_Dragging && Time.time - m_PressTime >= longPressTime)
			{
				m_LongPressed = true;
				if (onCellLongPress != null)
					onCellLongPress(this, m_Pressed, m_PressEvent);
			}
		}

		void StepJump()
		{
			bool done = m_JumpTime >= m_JumpSeconds;
			normalizedPosition = done ? m_JumpTo : Mathf.Lerp(m_JumpFrom, m_JumpTo, m_JumpTime / m_JumpSeconds);
			if (!done)
				return;
			int index = m_JumpIndex;
			m_JumpIndex = -1;
			if (onSnapCompleted != null)
				onSnapCompleted(this, index);
		}

		// The pointer went down: a jump stops, and the cell under it is pressed.
		public override void OnInitializePotentialDrag(PointerEventData eventData)
		{
			base.OnInitializePotentialDrag(eventData);
			m_JumpIndex = -1;
			m_Pressed = CellAt(eventData);
			m_PressEvent = eventData;
			m_PressTime = Time.time;
			m_LongPressed = false;
			if (m_Pressed != null && onCellPress != null)
				onCellPress(this, m_Pressed, eventData);
		}

		// A drag is no click nor long press.
		public override void OnEndDrag(PointerEventData eventData)
		{
			base.OnEndDrag(eventData);
			m_Pressed = null;
		}

		// A click on a cell (not ending a long press) selects its row, or deselects it when cancelable.
		public void OnPointerClick(PointerEventData eventData)
		{
			UITableViewCell cell = CellAt(eventData);
			bool longPressed = m_LongPressed;
			m_Pressed = null;
			m_LongPressed = false;
			if (cell == null || longPressed)
				return;
			if (onCellClick != null)
				onCellClick(this, cell, eventData);
			int index = GetDataIndex(cell);
			if (index >= 0 && (cancelable || !m_Rows[index].selected))
				SetSelectAt(index, !m_Rows[index].selected);
		}

		UITableViewCell CellAt(PointerEventData eventData)
		{
			foreach (Row row in m_Rows)
			{
				if (row.cell == null)
					continue;
				RectTransform rt = (RectTransform)row.cell.transform;
				Vector2 p;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out p);
				Rect r = rt.rect;
				if (p.x >= r.xMin && p.x < r.xMax && p.y >= r.yMin && p.y < r.yMax)
					return row.cell;
			}
			return null;
		}

		// Applies the selection rules; true when the row changed. Fires onSelected/onDeselected.
		bool Select(int index, bool select, bool fireEvent)
		{
			Row row = m_Rows[index];
			if (row.selected == select || (select && (row.disabled || IsDimmed(index))))
				return false;
			if (select && maxSelection == 1)
				for (int i = 0; i < m_Rows.Count; i++)
					if (m_Rows[i].selected)
						Select(i, false, fireEvent);
			row.selected = select;
			OnDataEvent e = select ? onSelected : onDeselected;
			if (fireEvent && e != null)
				e(this, row.data, index);
			return true;
		}

		// Lays the cells out again, tells the shown cells whose state changed, then the selection.
		void Changed(bool selectionChanged)
		{
			UpdateContent();
			foreach (Row row in m_Rows.ToArray())
				if (row.cell != null && SetState(row.cell) && onCellStateChanged != null)
					onCellStateChanged(this, row.cell);
			if (selectionChanged && onSelectionChanged != null)
				onSelectionChanged(this);
		}

		bool SetState(UITableViewCell cell)
		{
			int i = cell.dataIndex;
			bool selected = IsSelected(i), disabled = IsDisabled(i), dimmed = IsDimmed(i);
			if (cell.selected == selected && cell.disabled == disabled && cell.dimmed == dimmed)
				return false;
			cell.selected = selected;
			cell.disabled = disabled;
			cell.dimmed = dimmed;
			return true;
		}

		void InitCell(UITableViewCell cell)
		{
			cell.tableView = this;
			SetState(cell);
			if (onCellInit != null)
				onCellInit(this, cell);
		}

		protected override float contentLength
		{
			get
			{
				Prepare();
				float length = 0f;
				foreach (Row row in m_Rows)
					length += RowLength(row);
				return length;
			}
		}

		// Gives the rows in view a cell at their place in the content and takes the others' back.
		protected override void UpdateContent()
		{
			Prepare();
			base.UpdateContent();
			float start = scrollOffset, end = start + viewLength, pos = 0f;
			for (int i = 0; i < m_Rows.Count; i++)
			{
				Row row = m_Rows[i];
				float length = RowLength(row);
				if (pos < end && pos + length > start)
					ShowCell(row, i, pos);
				else
					Recycle(row);
				pos += length;
			}
		}

		void ShowCell(Row row, int index, float pos)
		{
			bool fresh = row.cell == null;
			if (fresh)
				row.cell = TakeCell(row.identifier ?? m_DefaultTemplate);
			UITableViewCell cell = row.cell;
			cell.dataIndex = index;
			RectTransform rt = (RectTransform)cell.transform;
			Rect r = rt.rect;
			Vector2 at = rt.anchoredPosition;
			rt.anchoredPosition = horizontal ? new Vector2(pos - r.xMin, at.y) : new Vector2(at.x, -pos - r.yMax);
			if (!fresh)
				return;
			InitCell(cell);
			if (onCellShown != null)
				onCellShown(this, cell);
		}

		UITableViewCell TakeCell(string template)
		{
			Stack<UITableViewCell> pool;
			UITableViewCell cell;
			if (m_Pool.TryGetValue(template, out pool) && pool.Count > 0)
				cell = pool.Pop();
			else
			{
				RectTransform rt = Instantiate(m_Templates[template], content);
				cell = rt.GetComponent<UITableViewCell>();
				if (cell == null)
					cell = rt.gameObject.AddComponent<UITableViewCell>();
				cell.identifier = template;
			}
			cell.gameObject.SetActive(true);
			return cell;
		}

		void Recycle(Row row)
		{
			UITableViewCell cell = row.cell;
			if (cell == null)
				return;
			row.cell = null;
			cell.dataIndex = -1;
			cell.gameObject.SetActive(false);
			Stack<UITableViewCell> pool;
			if (!m_Pool.TryGetValue(cell.identifier, out pool))
				m_Pool[cell.identifier] = pool = new Stack<UITableViewCell>();
			pool.Push(cell);
		}

		float RowLength(Row row)
		{
			Rect r = m_Templates[row.identifier ?? m_DefaultTemplate].rect;
			return horizontal ? r.width : r.height;
		}

		// An unknown template name fails before the row changes, so the table stays usable.
		void CheckTemplate(string identifier)
		{
			Prepare();
			if (identifier != null && !m_Templates.ContainsKey(identifier))
				throw new KeyNotFoundException("The given key '" + identifier + "' was not present in the dictionary.");
		}

		// On first use: the children are the templates (kept hidden); content is made if none is set.
		void Prepare()
		{
			if (m_Templates != null)
				return;
			m_Templates = new Dictionary<string, RectTransform>();
			foreach (Transform child in transform)
			{
				if (child == content)
					continue;
				if (m_DefaultTemplate == null)
					m_DefaultTemplate = child.name;
				m_Templates[child.name] = (RectTransform)child;
				child.gameObject.SetActive(false);
			}
			if (content == null)
			{
				content = (RectTransform)new GameObject("content", typeof(RectTransform)).transform;
				content.SetParent(transform, false);
			}
		}
	}
}
