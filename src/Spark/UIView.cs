using UnityEngine;

namespace Spark
{
	/// <summary>
	/// A view of the UI: the GameObject it shows.
	/// </summary>
	public class UIView
	{
		public GameObject gameObject { get; protected set; }
	}
}
