/*
 * Drives the editor window through New, Open, Save As, Save and closing. The dialogs and message
 * boxes these raise are answered in advance through the harness's Expect queue, in the order they
 * appear. After each step the tests check the session, the virtual object list, the saved JSON and
 * the window title. The title is built from the file name, then the unsaved-changes marker while
 * the level is modified, then the same fixed ending. The constructor empties a shared temp folder
 * before each test so no file from another test is seen.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Newtonsoft.Json.Linq;
using PlazSharp.Serialization;
using Xunit;
using Yargis;
using Yargis.Components;
using YargisEditor.UI.Utility;
using static YargisEditor.Tests.EditorHarness;

namespace YargisEditor.Tests
{
    public class LevelFileTests
    {
        /// <summary>
        /// One folder under the system temp path, shared by every test in the class and rebuilt
        /// empty by the constructor.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "levelfiletests");

        public LevelFileTests()
        {
            // xUnit makes a new instance for each test, so this runs before each one. Files are
            // set to Normal first because the read-only file left by the read-only save test could
            // make the recursive delete throw.
            if (Directory.Exists(Folder))
            {
                foreach (string file in Directory.GetFiles(Folder))
                    File.SetAttributes(file, FileAttributes.Normal);
                Directory.Delete(Folder, true);
            }
            Directory.CreateDirectory(Folder);
        }

        /// <summary>Puts an entity with a world component and hit points into the level and refreshes the list, as the editor's own create paths do.</summary>
        internal static Entity AddEntity(EditorContext editor, string name, float x)
        {
            // GetComp is used without adding a world component first, so a DefaultEntity is
            // expected to come with one. The location is (x, 2x, 0); for example x = 100 gives
            // (100, 200, 0), which the open tests check.
            var entity = new DefaultEntity { Name = name };
            entity.GetComp<WorldComponent>().Location = new Vector3(x, 2f * x, 0f);
            // Current hit points are set to x, so a saved file shows x as Current. Owner is set by
            // hand to the entity.
            entity.Components.Add(new HPComponent { Current = x, Max = 100f, Owner = entity });
            editor.GetActiveSession().Objects.Add(entity);
            // The object list is virtual, and refreshing updates its VirtualListSize, which the
            // tests read to count rows.
            editor.RefreshObjectList();
            return entity;
        }

        /// <summary>
        /// Like FileDialogAnswer, but confirms after the answer returns, so the box Mono's save dialog opens
        /// for an existing file (overwrite?) can be answered too.
        /// </summary>
        private static Func<Form, bool> OverwriteAnswer(string path)
        {
            // The returned answer runs on the open save dialog. It writes the path into the
            // editable combo box and queues the Save click with BeginInvoke. The click therefore
            // happens after the answer has returned, so a confirm box raised by it can take the
            // next queued answer.
            return form =>
            {
                AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                form.BeginInvoke((Action)AllControls(form).OfType<Button>().First(b => b.Text == "Save").PerformClick);
                return true;
            };
        }

        internal static void Click(Control button)
        {
            // OnClick is protected, so the harness's Call reaches it; this clicks ribbon buttons
            // that have no PerformClick.
            Call(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>Sets a row of the property grid, found by its label, as the grid does when the user enters a value.</summary>
        internal static void SetGridValue(EditorContext editor, string label, object value)
        {
            // The row is looked up on the editor's PropertyGrid field named Properties by its
            // displayed label.
            GridItem row = Field<PropertyGrid>(editor, "Properties").GetPropertyByLabel(label);
            var arguments = new object[] { value, null };
            // SetValue is not reachable through GridItem, so the row's own SetValue is invoked by
            // reflection. Its second argument is an out slot for an error text, and a false result
            // fails the assert with that text as the message.
            Assert.True((bool)row.GetType().GetMethod("SetValue").Invoke(row, arguments), (string)arguments[1]);
        }

        /// <summary>New and Open reload the settings into the controls; the grid width combo holds hidden texts, so that reports a parse error.</summary>
        internal static void ExpectGridWidthError()
        {
            Expect(MessageBoxAnswer(DialogResult.OK));
        }

        private static string Marker
        {
            // The text the editor appends to the title while the level has unsaved changes.
            get { return EditorStrings.File_SaveLoad_ChangesMade; }
        }

        [Fact]
        public void NewAsksFirstWithUnsavedChangesAndCancelKeepsEverything()
        {
            Run(editor =>
            {
                Entity kept = AddEntity(editor, "Kept", 10f);
                editor.SelectObject(kept);
                // Renaming through the grid marks the level modified, which is what makes New ask
                // before discarding.
                SetGridValue(editor, "Name", "Kept2");
                EditorSession session = editor.GetActiveSession();

                // Cancel at the unsaved-changes prompt keeps the same session object, the renamed
                // entity and the changes marker in the title.
                Expect(MessageBoxAnswer(DialogResult.Cancel));
                ExpectGridWidthError();
                Click(Field<Control>(editor, "rbbtnNew"));
                Assert.Same(session, editor.GetActiveSession());
                Assert.Equal("Kept2", Assert.Single(session.Objects).Name);
                Assert.EndsWith(Marker + "960031212", editor.Text);

                // No discards the changes: a new empty session replaces the old one, the list
                // shows no rows and the title falls back to the no-name text.
                Expect(MessageBoxAnswer(DialogResult.No));
                ExpectGridWidthError();
                Click(Field<Control>(editor, "rbbtnNew"));
                Assert.NotSame(session, editor.GetActiveSession());
                Assert.Empty(editor.GetActiveSession().Objects);
                Assert.Equal(0, Field<ListView>(editor, "listViewObjects").VirtualListSize);
                Assert.Equal(EditorStrings.File_SaveLoad_NoName + "960031212", editor.Text);
                // Five boxes were shown over the whole run, and the second of them is the first
                // unsaved-changes prompt.
                Assert.Equal(5, Messages.Count);
                Assert.StartsWith(EditorStrings.LevelHasUnsavedModificationsAppExitPrompt, Messages[1]);
            });
        }

        [Fact]
        public void SaveAsThenSaveWritesTheLevelAndTheTitleShowsNameAndChanges()
        {
            string path = Path.Combine(Folder, "arena.json");
            Run(editor =>
            {
                Entity alpha = AddEntity(editor, "Alpha", 100f);
                // Save As goes through the file dialog. The saved JSON has an Objects array whose
                // entries hold Name and a Components array, and each component is tagged by a
                // $type that starts with its class name.
                Expect(FileDialogAnswer(path));
                Field<ToolStripMenuItem>(editor, "saveAsToolStripMenuItem").PerformClick();
                JObject saved = JObject.Parse(File.ReadAllText(path));
                JToken entity = Assert.Single(saved["Objects"]);
                Assert.Equal("Alpha", (string)entity["Name"]);
                // AddEntity set Current to x, so 100 is found here.
                Assert.Equal(100f, (float)entity["Components"].Single(c => ((string)c["$type"]).StartsWith("Yargis.Components.HPComponent"))["Current"]);
                Assert.Equal("arena.json960031212", editor.Text);

                editor.SelectObject(alpha);
                SetGridValue(editor, "Name", "Beta");
                // Renaming after a save puts the changes marker between the file name and the
                // fixed ending.
                Assert.Equal("arena.json" + Marker + "960031212", editor.Text);
                // No dialog answer is queued, so Ctrl+S on a level that already has a path writes
                // straight to it. The marker is cleared afterwards.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.S));
                Assert.Equal("Beta", (string)JObject.Parse(File.ReadAllText(path))["Objects"][0]["Name"]);
                Assert.Equal("arena.json960031212", editor.Text);
            });
        }

        [Fact]
        public void OpenBringsBackTheSavedLevelWithTheSameEntities()
        {
            string path = Path.Combine(Folder, "round.json");
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                Entity alpha = AddEntity(editor, "Alpha", 100f);
                AddEntity(editor, "Gamma", 300f);
                // A type, borders and a preview description are set so the round trip covers more
                // of the level than its objects.
                session.Types.Add(new Entity("Turret", new SpeedComponent()) { type = typeEnum.Planet });
                session.Level.Borders = new Borders(2000, 1000);
                session.Level.Preview.Description = "two ships";
                Expect(FileDialogAnswer(path));
                Field<ToolStripMenuItem>(editor, "saveAsToolStripMenuItem").PerformClick();
                // The level's JSON is taken right after the save, to compare with the reopened
                // level at the end.
                string saved = JSON.Serialize(session.Level, false);

                // New and Open both reload the settings, so each needs a grid width error answer;
                // Open also needs the file dialog answer first.
                ExpectGridWidthError();
                Click(Field<Control>(editor, "rbbtnNew"));
                Assert.Empty(editor.GetActiveSession().Objects);
                Expect(FileDialogAnswer(path));
                ExpectGridWidthError();
                Click(Field<Control>(editor, "rbbtnOpen"));

                EditorSession opened = editor.GetActiveSession();
                Assert.NotSame(session, opened);
                Assert.Equal(new[] { "Alpha", "Gamma" }, opened.Objects.Select(o => o.Name));
                Assert.Equal(alpha.ID, opened.Objects[0].ID);
                Assert.Equal(new Vector3(100f, 200f, 0f), opened.Objects[0].GetComp<WorldComponent>().Location);
                Assert.Equal(300f, opened.Objects[1].GetComp<HPComponent>().Current);
                Assert.Equal("Turret", Assert.Single(opened.Types).Name);
                Assert.Equal(2000, opened.Level.Borders.Width);
                Assert.Equal("two ships", opened.Level.Preview.Description);
                // The reopened preview holds a picture even though the test set none.
                Assert.NotNull(opened.Level.Preview.LevelPreview);
                Assert.Equal(2, Field<ListView>(editor, "listViewObjects").VirtualListSize);
                Assert.Equal("round.json960031212", editor.Text);
                // SaveToLevel and OnSerialize bring the session's state into the level before it
                // is serialized, as after the first save, so the two texts can be compared.
                opened.SaveToLevel();
                opened.Level.OnSerialize();
                Assert.Equal(saved, JSON.Serialize(opened.Level, false));
            });
        }

        [Fact]
        public void AFileThatIsNotALevelShowsTheOpenErrorAndTheLevelStaysOpenAndEditable()
        {
            string path = Path.Combine(Folder, "notes.json");
            // The content is plain text, not JSON, so reading it as a level must fail.
            File.WriteAllText(path, "shopping list: bread, milk");
            Run(editor =>
            {
                Entity alpha = AddEntity(editor, "Alpha", 100f);
                Expect(FileDialogAnswer(path));
                Expect(MessageBoxAnswer(DialogResult.OK));
                // Ctrl+O opens the file dialog. The failed read shows the generic open error, and
                // the old session stays with the same entity, the no-name title and one list row.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.O));
                Assert.StartsWith(EditorStrings.FileOpenError_GenericExceptionMessage, Messages[1]);

                EditorSession session = editor.GetActiveSession();
                Entity kept = Assert.Single(session.Objects);
                Assert.Equal(alpha.ID, kept.ID);
                Assert.Equal(new Vector3(100f, 200f, 0f), kept.GetComp<WorldComponent>().Location);
                Assert.Equal(EditorStrings.File_SaveLoad_NoName + "960031212", editor.Text);
                Assert.Equal(1, Field<ListView>(editor, "listViewObjects").VirtualListSize);

                // A file that cannot be read (gone once chosen) also shows the error and keeps the level.
                string gone = Path.Combine(Folder, "gone.json");
                File.WriteAllText(gone, "{}");
                Expect(VanishingFileAnswer(gone));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.O));
                Assert.StartsWith(EditorStrings.FileOpenError_GenericExceptionMessage, Messages.Last());
                Assert.Equal(alpha.ID, Assert.Single(editor.GetActiveSession().Objects).ID);
                Assert.Equal(1, Field<ListView>(editor, "listViewObjects").VirtualListSize);
                // Editing after both failed opens still marks the level modified, so the kept
                // session is still the live one.
                editor.SelectObject(kept);
                SetGridValue(editor, "Name", "Alpha2");
                Assert.EndsWith(Marker + "960031212", editor.Text);
            });
        }

        [Fact]
        public void SavingRefusesAReadOnlyTargetAndWarnsOfNonAsciiButWrites()
        {
            string locked = Path.Combine(Folder, "locked.json");
            string named = Path.Combine(Folder, "zo\u00eb.json");
            File.WriteAllText(locked, "old");
            // The read-only flag is checked up front, so a file system that ignores it stops the
            // test here rather than at a confusing later assert.
            File.SetAttributes(locked, FileAttributes.ReadOnly);
            Assert.True(new FileInfo(locked).IsReadOnly);
            Run(editor =>
            {
                Entity zoe = AddEntity(editor, "Zoe", 100f);
                // The overwrite answer confirms the save after the overwrite box. The two OK
                // answers cover the boxes that follow, the last of which is the read-only message.
                Expect(OverwriteAnswer(locked));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Field<ToolStripMenuItem>(editor, "saveAsToolStripMenuItem").PerformClick();
                Assert.Equal(EditorStrings.SaveLoad_LevelIsReadonlyMessage, Messages.Last());
                // The refused save leaves the file's old content untouched.
                Assert.Equal("old", File.ReadAllText(locked));

                // Yes to saving before New: the refused save keeps the changed level and New stops.
                editor.SelectObject(zoe);
                SetGridValue(editor, "Name", "Zo\u00eb");
                EditorSession session = editor.GetActiveSession();
                // Yes at the unsaved prompt tries to save to the read-only path. The read-only
                // message then ends up as the second-last box shown, and the session, its renamed
                // entity and the marker remain.
                Expect(MessageBoxAnswer(DialogResult.Yes));
                Expect(MessageBoxAnswer(DialogResult.OK));
                ExpectGridWidthError();
                Click(Field<Control>(editor, "rbbtnNew"));
                Assert.Equal(EditorStrings.SaveLoad_LevelIsReadonlyMessage, Messages[Messages.Count - 2]);
                Assert.Same(session, editor.GetActiveSession());
                Assert.Equal("Zo\u00eb", Assert.Single(session.Objects).Name);
                Assert.EndsWith(Marker + "960031212", editor.Text);

                // A file name with a non-ASCII letter shows the non-ASCII warning, yet the level
                // is still written and the name reads back intact from the JSON.
                Expect(FileDialogAnswer(named));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Field<ToolStripMenuItem>(editor, "saveAsToolStripMenuItem").PerformClick();
                Assert.Equal(EditorStrings.SaveLoadSaveLoad_NonAsciiCharactersInLevel, Messages.Last());
                Assert.Equal("Zo\u00eb", (string)JObject.Parse(File.ReadAllText(named))["Objects"][0]["Name"]);
                Assert.Equal("zo\u00eb.json960031212", editor.Text);
            });
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksFirstAndCancelKeepsTheWindow()
        {
            EditorContext closed = null;
            Run(editor =>
            {
                closed = editor;
                editor.SelectObject(AddEntity(editor, "Alpha", 100f));
                SetGridValue(editor, "Name", "Beta");
                Expect(MessageBoxAnswer(DialogResult.Cancel));
                // Close raises the unsaved-changes prompt, and Cancel keeps the window open and
                // undisposed.
                editor.Close();
                Assert.False(editor.IsDisposed);
                Assert.True(editor.Visible);
                Assert.StartsWith(EditorStrings.LevelHasUnsavedModificationsAppExitPrompt, Messages.Last());
                // This No answers the prompt raised when Run ends and the window closes again,
                // which is why it is disposed afterwards.
                Expect(MessageBoxAnswer(DialogResult.No));
            });
            Assert.True(closed.IsDisposed);
            // Three boxes over the whole run, counting both close prompts.
            Assert.Equal(3, Messages.Count);
        }
    }
}
