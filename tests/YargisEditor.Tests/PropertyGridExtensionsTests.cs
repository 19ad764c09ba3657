/*
 * Checks GetPropertyByLabel on a live PropertyGrid inside a form. It finds a row by its label
 * whatever the case and gives the row's value. It returns null for an unknown label and when the
 * grid shows no object.
 */
using System.Windows.Forms;
using Xunit;
using YargisEditor.UI.Utility;

namespace YargisEditor.Tests
{
    public class PropertyGridExtensionsTests
    {
        public class Sample
        {
            public string Name { get; set; } = "ship";
            public int Mass { get; set; } = 3;
        }

        [Fact]
        public void FindsARowByItsLabelIgnoringCaseAndNullWhenAbsent()
        {
            using (var form = new Form())
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Alphabetical };
                form.Controls.Add(grid);
                form.CreateControl();
                grid.SelectedObject = new Sample();

                // The row's label is "Mass". The lower-case search still finds it, holding
                // Sample's default of 3.
                GridItem row = grid.GetPropertyByLabel("mass");
                Assert.NotNull(row);
                Assert.Equal(3, row.Value);
                Assert.Null(grid.GetPropertyByLabel("speed"));
                // A grid showing nothing has no rows to look in.
                grid.SelectedObject = null;
                Assert.Null(grid.GetPropertyByLabel("mass"));
            }
        }
    }
}
