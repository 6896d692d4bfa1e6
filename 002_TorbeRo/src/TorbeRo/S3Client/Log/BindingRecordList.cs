using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using TorbeRo.Client.Log;

namespace TorbeRo.S3Client.Log
{
	/// <summary>
	/// What the log view's grid shows of a record list: a record added here goes into the list,
	/// and is shown when it meets the filter. The filter is conditions "Property op #date#" (op one
	/// of &lt;, &lt;=, =, &gt;=, &gt;) joined by AND, the dates in the current culture's form.
	/// </summary>
	public class BindingRecordList<T> : BindingList<T>, IBindingListView where T : BaseLogRecord
	{
		private static readonly Regex Condition = new Regex(@"(\w+)\s*(<=|>=|<|>|=)\s*#([^#]*)#");
		private readonly RecordList<T> m_records;
		private string m_filter;

		public BindingRecordList(RecordList<T> records)
		{
			m_records = records;
			foreach (T record in records)
				base.InsertItem(Count, record);
		}

		protected override void InsertItem(int index, T item)
		{
			m_records.Add(item);
			if (Matches(item))
				base.InsertItem(index, item);
		}

		public string Filter
		{
			get { return m_filter; }
			set
			{
				m_filter = value;
				RaiseListChangedEvents = false;
				ClearItems();
				foreach (T record in m_records)
				{
					if (Matches(record))
						base.InsertItem(Count, record);
				}
				RaiseListChangedEvents = true;
				ResetBindings();
			}
		}

		private bool Matches(T record)
		{
			if (string.IsNullOrEmpty(m_filter))
				return true;
			foreach (Match condition in Condition.Matches(m_filter))
			{
				var value = (IComparable)TypeDescriptor.GetProperties(typeof(T))[condition.Groups[1].Value].GetValue(record);
				int order = value.CompareTo(DateTime.Parse(condition.Groups[3].Value, CultureInfo.CurrentCulture));
				switch (condition.Groups[2].Value)
				{
					case "<": if (order >= 0) return false; break;
					case "<=": if (order > 0) return false; break;
					case "=": if (order != 0) return false; break;
					case ">=": if (order < 0) return false; break;
					case ">": if (order <= 0) return false; break;
				}
			}
			return true;
		}

		public void RemoveFilter()
		{
			Filter = null;
		}

		public void ApplySort(ListSortDescriptionCollection sorts)
		{
			throw new NotSupportedException();
		}

		public ListSortDescriptionCollection SortDescriptions
		{
			get { return null; }
		}

		public bool SupportsAdvancedSorting
		{
			get { return false; }
		}

		public bool SupportsFiltering
		{
			get { return true; }
		}
	}
}
