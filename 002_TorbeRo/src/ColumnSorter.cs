using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Orders list rows by one column: folders before files, sizes and dates by value when the rows
/// hold storage items, other columns by their text. Index is 1 for ascending and -1 for
/// descending.
/// </summary>
public class ColumnSorter : IComparer
{
    private readonly int m_column;

    public ColumnSorter(int column)
    {
        m_column = column;
        Index = 1;
    }

    public int Index { get; set; }

    public int Compare(object x, object y)
    {
        var first = (ListViewItem)x;
        var second = (ListViewItem)y;
        var firstItem = first.Tag as StorageItem;
        var secondItem = second.Tag as StorageItem;
        if (firstItem != null && secondItem != null)
        {
            bool firstIsFolder = firstItem is Bucket;
            if (firstIsFolder != secondItem is Bucket)
                return firstIsFolder ? -1 : 1;
            if (m_column == 1)
                return Index * firstItem.Size.CompareTo(secondItem.Size);
            if (m_column == 2)
                return Index * firstItem.TimeStamp.CompareTo(secondItem.TimeStamp);
        }
        string firstText = m_column < first.SubItems.Count ? first.SubItems[m_column].Text : string.Empty;
        string secondText = m_column < second.SubItems.Count ? second.SubItems[m_column].Text : string.Empty;
        return Index * ArrayUtils.CompareStrings(firstText, secondText);
    }
}
