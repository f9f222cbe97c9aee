// Replacement for the EnhancedUI SmallList plugin class: own code written from the callers.
using System.Collections.Generic;

namespace EnhancedUI
{
	/// <summary>
	/// A plain list: the data source of a scroller.
	/// </summary>
	public class SmallList<T>
	{
		private List<T> FItems = new List<T>();

		public int Count
		{
			get { return FItems.Count; }
		}

		public T this[int _index]
		{
			get { return FItems[_index]; }
		}

		public void Add(T _item)
		{
			FItems.Add(_item);
		}

		public void Clear()
		{
			FItems.Clear();
		}
	}
}
