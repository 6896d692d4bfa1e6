using System;
using System.Collections.Generic;
using System.Text;

namespace TorbeRo.Base
{
	/// <summary>
	/// Writes a JSON document (a form upload's policy): objects and arrays opened with Begin and
	/// closed by disposing what Begin returns, names, and string values.
	/// </summary>
	public class XmlBuilder
	{
		private readonly StringBuilder m_text = new StringBuilder();
		private readonly Stack<bool> m_hasItems = new Stack<bool>();
		private bool m_afterName;

		public IDisposable BeginObject()
		{
			return Begin('{', '}');
		}

		public IDisposable BeginArray()
		{
			return Begin('[', ']');
		}

		public void WriteName(string name)
		{
			StartItem();
			m_text.Append(Quote(name)).Append(':');
			m_afterName = true;
		}

		public void WriteValue(string name, string value)
		{
			WriteName(name);
			StartItem();
			m_text.Append(Quote(value));
		}

		public override string ToString()
		{
			return m_text.ToString();
		}

		private IDisposable Begin(char open, char close)
		{
			StartItem();
			m_text.Append(open);
			m_hasItems.Push(false);
			return new End(() =>
			{
				m_hasItems.Pop();
				m_text.Append(close);
			});
		}

		private void StartItem()
		{
			if (m_afterName)
			{
				m_afterName = false;
				return;
			}
			if (m_hasItems.Count == 0)
				return;
			if (m_hasItems.Pop())
				m_text.Append(',');
			m_hasItems.Push(true);
		}

		private static string Quote(string value)
		{
			return "\"" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		private sealed class End : IDisposable
		{
			private readonly Action m_close;

			public End(Action close)
			{
				m_close = close;
			}

			public void Dispose()
			{
				m_close();
			}
		}
	}
}
