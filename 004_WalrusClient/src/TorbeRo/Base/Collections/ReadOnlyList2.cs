using System.Collections.Generic;

namespace TorbeRo.Base.Collections
{
	/// <summary>
	/// A read-only list of items together with a read-only list of related values, such as the
	/// objects of a listing and its common prefixes.
	/// </summary>
	public class ReadOnlyList<T, K> : ReadOnlyList<T>
	{
		public ReadOnlyList(IEnumerable<T> items, IEnumerable<K> others)
			: base(items)
		{
			Others = new ReadOnlyList<K>(others);
		}

		public ReadOnlyList<K> Others { get; private set; }
	}
}
