/*
 * Drives the editor's entity list view through its protected event handlers and checks the rows it
 * shows against the session's entities, the selection, the property grid and the window title.
 * Each test adds entities inside Run. The asserts show that a row's ID is the entity's 1-based
 * position in the object list. Until a column is clicked, the rows list the last entity first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Yargis;
using static YargisEditor.Tests.EditorHarness;
using static YargisEditor.Tests.LevelFileTests;

namespace YargisEditor.Tests
{
    public class ObjectListTests
    {
        /// <summary>The rows as shown, "ID name".</summary>
        private static string[] Rows(ListView list)
        {
            // Reads rows 0 to VirtualListSize-1 and joins subitem 0 (the ID) and subitem 1 (the
            // name) with a space, so the entity Bravo at position 3 reads "3 Bravo".
            return Enumerable.Range(0, list.VirtualListSize).Select(i => list.Items[i].SubItems[0].Text + " " + list.Items[i].SubItems[1].Text).ToArray();
        }

        private static void ClickColumn(ListView list, int column)
        {
            // Calls the protected OnColumnClick by reflection, which raises ColumnClick as a click
            // on the header would.
            Call(list, "OnColumnClick", new ColumnClickEventArgs(column));
        }

        [Fact]
        public void TheListShowsTheEntitiesFollowsAddsAndDeletesAndSortsByEachColumnBothWays()
        {
            Run(editor =>
            {
                var list = Field<ListView>(editor, "listViewObjects");
                AddEntity(editor, "Charlie", 1f);
                AddEntity(editor, "Alpha", 2f);
                Entity bravo = AddEntity(editor, "Bravo", 3f);
                Assert.Equal(new[] { "3 Bravo", "2 Alpha", "1 Charlie" }, Rows(list));
                // The first click on the name column sorts ascending, and a second click on the
                // same column reverses it.
                ClickColumn(list, 1);
                Assert.Equal(new[] { "2 Alpha", "3 Bravo", "1 Charlie" }, Rows(list));
                ClickColumn(list, 1);
                Assert.Equal(new[] { "1 Charlie", "3 Bravo", "2 Alpha" }, Rows(list));
                // A new column starts ascending again, 1 to 3. Its second click gives 3 to 1, the
                // same order as before any sorting.
                ClickColumn(list, 0);
                Assert.Equal(new[] { "1 Charlie", "2 Alpha", "3 Bravo" }, Rows(list));
                ClickColumn(list, 0);
                Assert.Equal(new[] { "3 Bravo", "2 Alpha", "1 Charlie" }, Rows(list));

                // Under the ID-descending sort, row 0 is Bravo, so the session selects Bravo.
                list.SelectedIndices.Add(0);
                Assert.Same(bravo, editor.GetActiveSession().SelectedEntities.Single());
                Call(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "2 Alpha", "1 Charlie" }, Rows(list));
                // Delta gets ID 3, not 4, because IDs follow list positions and only two entities
                // were left.
                AddEntity(editor, "Delta", 4f);
                Assert.Equal(new[] { "3 Delta", "2 Alpha", "1 Charlie" }, Rows(list));
            });
        }

        [Fact]
        public void SelectedRowsShowInTheGridWithTheCountAndCtrlASelectsAll()
        {
            Run(editor =>
            {
                var list = Field<ListView>(editor, "listViewObjects");
                var grid = Field<PropertyGrid>(editor, "Properties");
                var count = Field<Label>(editor, "lblSelectionCount");
                Entity alpha = AddEntity(editor, "Alpha", 1f);
                Entity bravo = AddEntity(editor, "Bravo", 2f);
                Entity charlie = AddEntity(editor, "Charlie", 3f);

                // Unsorted rows run Charlie, Bravo, Alpha, so index 1 is Bravo and index 2 is
                // Alpha. With one entity selected, the label shows its name.
                list.SelectedIndices.Add(1);
                Assert.Same(bravo, grid.SelectedObject);
                Assert.Equal("Bravo", count.Text);
                list.SelectedIndices.Add(2);
                // The grid and the session keep the order of selection, Bravo then Alpha, not the
                // row order.
                Assert.Equal(new object[] { bravo, alpha }, grid.SelectedObjects);
                Assert.Equal(new[] { bravo, alpha }, editor.GetActiveSession().SelectedEntities);
                // The text of several (count and type) is a hidden format string.
                Assert.Equal(string.Format(ObfuscatedStrings.DecodeString(960031175), 2, "DefaultEntity"), count.Text);

                // Ctrl+A goes to the editor form, not the list. The grid then holds every entity
                // in object-list order.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(new object[] { alpha, bravo, charlie }, grid.SelectedObjects);
                Assert.Equal(new[] { 0, 1, 2 }, list.SelectedIndices.Cast<int>().OrderBy(i => i));
            });
        }

        [Fact]
        public void TheButtonsAndDraggingARowMoveTheSelectedEntity()
        {
            Run(editor =>
            {
                var list = Field<ListView>(editor, "listViewObjects");
                EntityList objects = editor.GetActiveSession().Objects;
                AddEntity(editor, "Alpha", 1f);
                AddEntity(editor, "Bravo", 2f);
                Entity charlie = AddEntity(editor, "Charlie", 3f);
                // Rows show the last entity first: Charlie, Bravo, Alpha.
                list.SelectedIndices.Add(1);
                // Move Down moves Bravo one place towards the front of the object list, which is
                // one row lower because rows run last-first. The selection follows it to row 2.
                Click(Field<Button>(editor, "buttonMoveDown"));
                Assert.Equal(new[] { "3 Charlie", "2 Alpha", "1 Bravo" }, Rows(list));
                Assert.Equal(new[] { 2 }, list.SelectedIndices.Cast<int>());
                // Two moves up carry Bravo from row 2 to row 0, which is the end of the object
                // list.
                Click(Field<Button>(editor, "buttonMoveUp"));
                Click(Field<Button>(editor, "buttonMoveUp"));
                Assert.Equal(new[] { "3 Bravo", "2 Charlie", "1 Alpha" }, Rows(list));
                Assert.Equal(new[] { "Alpha", "Charlie", "Bravo" }, objects.Select(o => o.Name));
                Assert.EndsWith(EditorStrings.File_SaveLoad_ChangesMade + "960031212", editor.Text);

                // Charlie's row dragged onto the last row.
                list.SelectedIndices.Clear();
                // Row 1 is now Charlie. The drop point is a few pixels inside row 2 and is turned
                // into screen coordinates, because DragEventArgs carries screen positions.
                list.SelectedIndices.Add(1);
                Point target = list.PointToScreen(list.Items[2].Bounds.Location + new Size(5, 2));
                var drop = new DragEventArgs(new DataObject(new EditorContext.DragPayload { ItemIndex = 1 }), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.None);
                // OnDragOver has to answer Move for the payload's row index before OnDragDrop
                // applies the move.
                Call(list, "OnDragOver", drop);
                Assert.Equal(DragDropEffects.Move, drop.Effect);
                Call(list, "OnDragDrop", drop);
                // Dropping on the last row puts Charlie first in the object list with ID 1, and
                // the selection stays on Charlie.
                Assert.Equal(new[] { "3 Bravo", "2 Alpha", "1 Charlie" }, Rows(list));
                Assert.Same(charlie, editor.GetActiveSession().SelectedEntities.Single());
            });
        }

        [Fact]
        public void AGridEditMarksTheLevelModifiedAndUpdatesTheRow()
        {
            Run(editor =>
            {
                var list = Field<ListView>(editor, "listViewObjects");
                AddEntity(editor, "Alpha", 1f);
                Entity bravo = AddEntity(editor, "Bravo", 2f);
                AddEntity(editor, "Charlie", 3f);
                ClickColumn(list, 1);
                list.SelectedIndices.Add(1);
                // Sorted by name, row 1 is Bravo. Renaming it Zulu re-sorts the rows: Zulu keeps
                // ID 2 and moves to the last row, the selection follows it, and the grid keeps the
                // same entity.
                SetGridValue(editor, "Name", "Zulu");
                Assert.Equal(new[] { "1 Alpha", "3 Charlie", "2 Zulu" }, Rows(list));
                Assert.Equal(new[] { 2 }, list.SelectedIndices.Cast<int>());
                Assert.Same(bravo, Field<PropertyGrid>(editor, "Properties").SelectedObject);
                Assert.EndsWith(EditorStrings.File_SaveLoad_ChangesMade + "960031212", editor.Text);
            });
        }
    }
}
