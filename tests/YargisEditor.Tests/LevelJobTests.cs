/*
 * Tests the level-wide jobs of the editor: showing the level in the property grid, the preview
 * dialog and the search window. Steps inside a dialog are run through Later, so they execute on
 * the dialog's own message loop and the boxes they open can take the answers queued with Expect.
 * The entity and temp-file helpers come statically from ObjectJobTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Yargis;
using static YargisEditor.Tests.EditorHarness;
using static YargisEditor.Tests.ObjectJobTests;
using static YargisEditor.Tests.PropertyGridJobTests;

namespace YargisEditor.Tests
{
    /// <summary>The level jobs: its properties in the grid, its preview dialog and the search over it.</summary>
    public class LevelJobTests
    {
        [Fact]
        public void LevelPropertiesShowTheLevelInTheGridForEditing()
        {
            Run(editor =>
            {
                Level level = editor.GetActiveSession().Level;
                Click(editor, "rbbtnLevelProperties");
                Assert.Same(level, Grid(editor).SelectedObject);
                // Typing into the zoomMin row writes through to the level object and marks the
                // level modified.
                TypeInto(editor, "zoomMin", "500");
                Assert.Equal(500, level.zoomMin);
                Assert.True(editor.editorActions.IsModified());
            });
        }

        [Fact]
        public void ThePreviewDialogStoresPictureVersionDescriptionAndFlagsOnOk()
        {
            // The picture sits in its own temp folder from TempFile and is removed with it at the
            // end.
            string png = TempFile(".png");
            using (var image = new System.Drawing.Bitmap(4, 3))
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // A picture that is gone when the dialog reads it shows the load error; the next is taken.
            string gone = Path.Combine(Path.GetDirectoryName(png), "gone.png");
            File.WriteAllText(gone, "soon removed");
            Run(editor =>
            {
                LevelPreviewData preview = editor.GetActiveSession().Level.Preview;
                // Browse is clicked twice: the first pick is the vanishing file, which shows the
                // load error, and the second is the real 4x3 PNG. Then the version, description
                // and auto-increment box are set before OK.
                Expect(FormAnswer<LevelPreviewDialog>(form => Later(form, () =>
                {
                    Field<Button>(form, "browsePreviewButton").PerformClick();
                    Field<Button>(form, "browsePreviewButton").PerformClick();
                    Field<NumericUpDown>(form, "versionNumericUpDown").Value = 7;
                    Field<TextBox>(form, "descriptionTextBox").Text = "Two asteroids";
                    Field<CheckBox>(form, "autoIncrementVersionCheckBox").Checked = false;
                    Field<Button>(form, "okButton").PerformClick();
                })));
                // Answers are queued in the order the two browse clicks need them: the vanishing
                // file, its error box, then the real picture.
                Expect(VanishingFileAnswer(gone));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Expect(FileDialogAnswer(png));
                Click(editor, "rbbtnLevelThumb");
                Assert.StartsWith("Couldn't load file: ", Messages.Last());
                Assert.Equal(new[] { 4, 3 }, new[] { preview.LevelPreview.Width, preview.LevelPreview.Height });
                Assert.Equal(7, preview.Version);
                Assert.Equal("Two asteroids", preview.Description);
                // Loading a picture turns the automatic preview off.
                Assert.False(preview.AutoGenerateLevelPreview);
                Assert.False(preview.AutoIncrementVersion);
                Assert.True(editor.editorActions.IsModified());

                // Remove, then OK: the level keeps no preview and takes the description typed.
                Expect(FormAnswer<LevelPreviewDialog>(form => Later(form, () =>
                {
                    Field<Button>(form, "removePreviewButton").PerformClick();
                    Field<TextBox>(form, "descriptionTextBox").Text = "No picture";
                    Field<Button>(form, "okButton").PerformClick();
                })));
                Click(editor, "rbbtnLevelThumb");
                Assert.Null(preview.LevelPreview);
                Assert.Equal("No picture", preview.Description);
            });
            Remove(png);
        }

        [Fact]
        public void SearchFindsTextInTheSavedLevelPlainCaseSensitiveOrByRegex()
        {
            Run(editor =>
            {
                Make(editor, "Alpha Rock", 0);
                Make(editor, "rocket", 10);
                // Ctrl+F opens the search window, found through Application.OpenForms because the
                // editor keeps no handle the test can read.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.F));
                SearchForm search = Application.OpenForms.OfType<SearchForm>().Single();
                // Sets the search text and both checkboxes, runs the search, and returns each
                // result row as its first two column texts: the location path and the matching
                // value.
                Func<string, bool, bool, string[][]> find = (text, caseSensitive, regex) =>
                {
                    Field<TextBox>(search, "searchTextBox").Text = text;
                    Field<CheckBox>(search, "caseSensitiveCheckBox").Checked = caseSensitive;
                    Field<CheckBox>(search, "regexCheckBox").Checked = regex;
                    Field<Button>(search, "searchButton").PerformClick();
                    return Field<ListView>(search, "resultsListView").Items.Cast<ListViewItem>()
                        .Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToArray();
                };
                string[][] plain = find("ROCK", false, false);
                // A case-insensitive search finds both names. Every path starts with Objects and
                // ends with Name, so the hits are the Name fields of the level's objects.
                Assert.Equal(new[] { "Alpha Rock", "rocket" }, plain.Select(r => r[1]));
                Assert.All(plain, r => Assert.StartsWith("Objects", r[0]));
                Assert.All(plain, r => Assert.EndsWith("Name", r[0]));
                // Case-sensitive "Rock" drops "rocket", and the regex ^ro.*et$ matches only
                // "rocket".
                Assert.Equal(new[] { "Alpha Rock" }, find("Rock", true, false).Select(r => r[1]));
                Assert.Equal(new[] { "rocket" }, find("^ro.*et$", true, true).Select(r => r[1]));
                // A regular expression that does not parse is reported, and the results stay.
                Expect(MessageBoxAnswer(DialogResult.OK));
                // The unparsable pattern "(ro" keeps the previous result instead of clearing it.
                Assert.Equal(new[] { "rocket" }, find("(ro", false, true).Select(r => r[1]));
                Assert.NotEmpty(Messages.Last());
                search.Close();

                // The level info button leaves exactly one search window open.
                Click(editor, "rbbtnLevelInfo");
                Assert.Single(Application.OpenForms.OfType<SearchForm>());
                Application.OpenForms.OfType<SearchForm>().Single().Close();
            });
        }
    }
}
