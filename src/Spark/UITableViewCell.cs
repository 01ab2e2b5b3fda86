using UnityEngine;

namespace Spark
{
	// The component on the cell of a shown row: its table, the row's index, the template it was made
	// from (identifier) and the row's state as last shown.
	public class UITableViewCell : MonoBehaviour
	{
		public UITableView tableView { get; internal set; }
		public int dataIndex { get; internal set; } = -1;
		public string identifier { get; internal set; }
		public bool selected { get; internal set; }
		public bool disabled { get; internal set; }
		public bool dimmed { get; internal set; }
	}
}
