/*
 * Checks two editor helpers: that the settings store returns to its default values after Reset,
 * and that ListViewItemComparer orders list rows by the numeric value of a chosen column, reversed
 * when the order is descending. The nested adapter wraps the non-generic comparer so LINQ's
 * OrderBy can use it.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using YargisEditor.Properties;

namespace YargisEditor.Tests
{
    public class EditorSupportTests
    {
        [Fact]
        public void ResetPutsTheSettingsBackToTheirDefaults()
        {
            // Both values differ from the defaults, so the asserts after Reset can only pass if
            // Reset really restores them.
            Settings.Default.Grid_GridWidth = 250f;
            Settings.Default.Graphics_GameSize = new System.Drawing.Size(900, 700);

            Settings.Default.Reset();

            Assert.Equal(100f, Settings.Default.Grid_GridWidth);
            Assert.Equal(new System.Drawing.Size(1022, 736), Settings.Default.Graphics_GameSize);
        }

        [Fact]
        public void ListItemsSortNumericallyByColumnAndReverseWhenDescending()
        {
            ListViewItem[] items = { new ListViewItem(new[] { "a", "10" }), new ListViewItem(new[] { "b", "9" }), new ListViewItem(new[] { "c", "100" }) };

            // The comparison is numeric, so column 1 orders 9 before 10 before 100, where a text
            // comparison would give 10, 100, 9. The rows are then reported by their first column.
            Assert.Equal(new[] { "b", "a", "c" }, items.OrderBy(i => i, new Comparer(new ListViewItemComparer(1, SortOrder.Ascending))).Select(i => i.Text));
            Assert.Equal(new[] { "c", "a", "b" }, items.OrderBy(i => i, new Comparer(new ListViewItemComparer(1, SortOrder.Descending))).Select(i => i.Text));
        }

        private sealed class Comparer : System.Collections.Generic.IComparer<ListViewItem>
        {
            private readonly System.Collections.IComparer inner;
            public Comparer(System.Collections.IComparer inner) { this.inner = inner; }
            public int Compare(ListViewItem x, ListViewItem y) { return inner.Compare(x, y); }
        }
    }
}
