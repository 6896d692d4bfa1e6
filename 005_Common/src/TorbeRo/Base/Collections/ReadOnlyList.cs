using System.Collections;
using System.Collections.Generic;

namespace TorbeRo.Base.Collections
{
	/// <summary>
	/// A list that can be read but not changed; it holds its own copy of the items it was given.
	/// </summary>
	public class ReadOnlyList<T> : IEnumerable<T>
	{
		private readonly List<T> m_items;

		public ReadOnlyList(IEnumerable<T> items)
		{
			m_items = items == null ? new List<T>() : new List<T>(items);
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public T this[int index]
		{
			get { return m_items[index]; }
		}

		public bool Contains(T item)
		{
			return m_items.Contains(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
