using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Orders the rows of a list by the text of one column, ascending or descending; with no order
/// the rows stay as they are.
/// </summary>
// ReSharper disable once CheckNamespace
public class ColumnSorter2 : IComparer
{
    public ColumnSorter2()
    {
        Order = SortOrder.None;
    }

    public int Column { get; set; }

    public SortOrder Order { get; set; }

    public int Compare(object x, object y)
    {
        if (Order == SortOrder.None)
            return 0;
        var first = (ListViewItem)x;
        var second = (ListViewItem)y;
        string firstText = Column < first.SubItems.Count ? first.SubItems[Column].Text : string.Empty;
        string secondText = Column < second.SubItems.Count ? second.SubItems[Column].Text : string.Empty;
        int result = ArrayUtils.CompareStrings(firstText, secondText);
        return Order == SortOrder.Ascending ? result : -result;
    }
}
