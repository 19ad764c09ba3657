using System.Collections;
using System.Windows.Forms;

/// <summary>
/// List view sorter whose column and order can be changed between sorts; it compares like
/// ListViewItemComparer.
/// </summary>
public sealed class ListViewItemSorter : IComparer
{
    private int sortColumn;
    private SortOrder sortOrder = SortOrder.Ascending;

    public int Compare(object x, object y)
    {
        int result = ListViewItemComparer.CompareColumn(x as ListViewItem, y as ListViewItem, sortColumn);
        return sortOrder == SortOrder.Descending ? -result : result;
    }

    public int GetSortColumn()
    {
        return sortColumn;
    }

    public void SetSortColumn(int column)
    {
        sortColumn = column;
    }

    public SortOrder GetSortOrder()
    {
        return sortOrder;
    }

    public void SetSortOrder(SortOrder order)
    {
        sortOrder = order;
    }
}
