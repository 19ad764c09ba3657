/*
 * Extension helpers for list views that cover index-based single selection, hit testing, and
 * header sort arrows set through raw SendMessage calls. SetSortIcon honours a user setting, then
 * ApplySortIcon reads each column's format flags, sets the up or down arrow bit on the sorted
 * column, clears both elsewhere, and writes the flags back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static partial class ListViewNative
{
    public partial struct ListViewColumnData
    {
        /// <summary>
        /// Only Format is set here, so only the format field is read and written.
        /// </summary>
        public ListViewColumnMask mask;

        public int width;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string text;

        public IntPtr textBuffer;

        public int imageIndex;

        public ListViewColumnFormat format;

        public IntPtr lParam;

        public int indent;

        public int groupId;

        public uint columnCount;

        public IntPtr columnIndexes;

        public uint columnOrder;
    }

    /// <summary>
    /// The second overload marshals the column record by reference so native code can fill it.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref ListViewColumnData lParam);

    internal static int HitTestIndex(this ListView listView, Point point)
    {
        ListViewItem itemAt = listView.GetItemAt(point.X, point.Y);
        // -1 means no item lies under the point, the same sentinel the selection helpers use.
        if (itemAt == null)
        {
            return -1;
        }

        return itemAt.Index;
    }

    internal static void SetSelectedIndex(this ListView listView, int index)
    {
        // Clearing first keeps at most one item selected, and -1 just deselects all.
        listView.SelectedIndices.Clear();
        if (index != -1)
        {
            listView.SelectedIndices.Add(index);
        }
    }

    internal static int GetSelectedIndex(this ListView listView)
    {
        // Zero or several selected items both give -1.
        if (listView.SelectedIndices.Count == 1)
        {
            return listView.SelectedIndices[0];
        }

        return -1;
    }

    public static void SetSortIcon(this ListView listView, int column, SortOrder order)
    {
        if (YargisEditor.Properties.Settings.Default.Lists_SetSortIcon)
        {
            ApplySortIcon(listView, column, order);
        }
    }

    private static void ApplySortIcon(this ListView listView, int column, SortOrder order)
    {
        int index = 0;
        // The returned handle, not the list view, receives the per-column get and set messages.
        IntPtr hWnd = SendMessage(listView.Handle, 4127u, IntPtr.Zero, IntPtr.Zero);
        while (index <= listView.Columns.Count - 1)
        {
            IntPtr wParam = new IntPtr(index);
            ListViewColumnData lParam = default(ListViewColumnData);
            lParam.mask = ListViewColumnMask.Format;
            // A zero reply means failure, and SetLastError lets Win32Exception report the native
            // error.
            if (SendMessage(hWnd, 4619u, wParam, ref lParam) == IntPtr.Zero)
            {
                throw new Win32Exception();
            }

            if (order != SortOrder.None && index == column)
            {
                switch (order)
                {
                case SortOrder.Ascending:
                    lParam.format &= ~ListViewColumnFormat.SortDown;
                    lParam.format |= ListViewColumnFormat.SortUp;
                    break;
                case SortOrder.Descending:
                    lParam.format &= ~ListViewColumnFormat.SortUp;
                    lParam.format |= ListViewColumnFormat.SortDown;
                    break;
                }
            }
            else
            {
                // For example, column 2 ascending in three columns sets SortUp on 2 and clears
                // both arrows on 0 and 1, while None clears every column.
                lParam.format &= ~(ListViewColumnFormat.SortUp | ListViewColumnFormat.SortDown);
            }

            if (SendMessage(hWnd, 4620u, wParam, ref lParam) == IntPtr.Zero)
            {
                throw new Win32Exception();
            }

            index++;
        }
    }
}
