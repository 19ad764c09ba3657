using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Sorts list view items by the text of one column: numerically when both texts are numbers,
/// otherwise alphabetically, reversed for a descending order.
/// </summary>
public sealed class ListViewItemComparer : IComparer
{
    private int column;
    private SortOrder order;

    public ListViewItemComparer(int column, SortOrder order)
    {
        this.column = column;
        this.order = order;
    }

    public int Compare(object x, object y)
    {
        int result = CompareColumn(x as ListViewItem, y as ListViewItem, column);
        return order == SortOrder.Descending ? -result : result;
    }

    /// <summary>
    /// An item without that column sorts as empty text.
    /// </summary>
    internal static int CompareColumn(ListViewItem x, ListViewItem y, int column)
    {
        string textX = GetColumnText(x, column);
        string textY = GetColumnText(y, column);

        double numberX, numberY;
        if (double.TryParse(textX, NumberStyles.Float, CultureInfo.InvariantCulture, out numberX) &&
            double.TryParse(textY, NumberStyles.Float, CultureInfo.InvariantCulture, out numberY))
            return numberX.CompareTo(numberY);

        return string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
    }

    private static string GetColumnText(ListViewItem item, int column)
    {
        if (item == null || column < 0 || column >= item.SubItems.Count)
            return string.Empty;
        return item.SubItems[column].Text ?? string.Empty;
    }
}
