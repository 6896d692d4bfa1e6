/*
 * Splits text on the given separator characters into a flat array of parts. The parts can then be
 * paired into a dictionary or enumerated one by one.
 */
using System.Collections;
using System.Collections.Generic;

public class KeyValueList : System.Collections.IEnumerable
{
	private string[] parts;

	public KeyValueList(string text, char[] separators)
	{
		// A null text leaves parts null, and the enumerator then yields nothing.
		if (text != null)
		{
			parts = text.Split(separators);
		}
	}

	public System.Collections.Generic.Dictionary<string, string> ToDictionary()
	{
		Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
		// Even-index parts are keys and each following part is the value. "SID=a\nLSID=b" split on
		// '=' and '\n' gives [SID, a, LSID, b], so SID maps to a and LSID to b. A repeated key
		// makes Dictionary.Add throw.
		for (int num = 0; num < parts.Length; num += 2)
		{
			string key = parts[num];
			string value = parts[num + 1];
			dictionary.Add(key, value);
		}
		return dictionary;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return new Enumerator(this);
	}

	public class Enumerator : System.Collections.IEnumerator
	{
		private KeyValueList list;

		private int index = -1;

		public Enumerator(KeyValueList list)
		{
			this.list = list;
		}

		public bool MoveNext()
		{
			// Yields every part in order, keys and values alike, and stops after the last index.
			if (list.parts != null && index < list.parts.Length - 1)
			{
				index++;
				return true;
			}
			return false;
		}

		public void Reset()
		{
			index = -1;
		}

		public string CurrentPart()
		{
			if (list.parts == null)
			{
				return null;
			}
			return list.parts[index];
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				if (list.parts == null)
				{
					return null;
				}
				return list.parts[index];
			}
		}
	}
}
