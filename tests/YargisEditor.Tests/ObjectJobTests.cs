/*
 * Tests the Objects tab jobs of the editor: the new-entity form, delete, duplicate, make type,
 * edit types, export and import, clipboard copy, cut and paste, the component editor, and creating
 * by drag and drop. Each test runs inside the harness's Run with an editor window. It queues
 * answers with Expect for the forms and boxes a job opens, triggers the job by button, key or drag
 * event, and then checks the session's objects, selection and components. The static helpers make
 * temp files, run dialog steps later and add simple entities, and the level job tests reuse them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;
using Yargis;
using Yargis.Components;
using YargisEditor.Properties;
using static YargisEditor.Tests.EditorHarness;

namespace YargisEditor.Tests
{
    /// <summary>The jobs of the Objects tab, run on entities made in the editor's session.</summary>
    public class ObjectJobTests
    {
        /// <summary>
        /// A path in a new folder of its own, removed by Remove: Mono's file dialog can hang on close
        /// while it makes thumbnails of the pictures in the folder it shows, so no picture is left behind.
        /// </summary>
        internal static string TempFile(string extension)
        {
            // A GUID-named folder makes each path unique, for example <temp>/<guid>/file.png.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "file" + extension);
        }

        internal static void Remove(string file)
        {
            // Deletes the whole folder TempFile made, including anything the dialog wrote next to
            // the file.
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        /// <summary>Runs the action from the dialog's own message loop, so a box it opens can be answered.</summary>
        internal static void Later(Control control, Action action)
        {
            // BeginInvoke queues the action, so it runs after the dialog's loop has started rather
            // than inside the answer callback.
            control.BeginInvoke(action);
        }

        internal static Entity Make(EditorContext editor, string name, float x)
        {
            // Each made entity has a world location of (x, 0, 0) and a Primitive3D part named
            // hull, which make type and the component editor tests read.
            var entity = new Entity(name, CompFactory.World(new Vector3(x, 0, 0)), new Primitive3D { Name = "hull" });
            editor.GetActiveSession().Objects.Add(entity);
            editor.RefreshObjectList();
            return entity;
        }

        [Fact]
        public void NewEntityIsMadeFromTheFormOneSnapStepFromTheSpawnPointAndSelected()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                // The spawn point and snap step are read before the job so the expected location
                // can be worked out: spawn plus (step, -step, 0).
                Vector3 spawn = editor.GetSpawnLocation(null);
                float step = editor.GetSnapStep();
                Expect(FormAnswer<NewEntityForm>(form =>
                {
                    Field<TextBox>(form, "tb_Name").Text = "Rock";
                    Field<TextBox>(form, "tb_Mass").Text = "50";
                    Field<TextBox>(form, "tb_SphereRadius").Text = "12";
                    Field<TextBox>(form, "tb_MaxHP").Text = "30";
                    Field<TextBox>(form, "tb_MaxPower").Text = "40";
                    Field<TextBox>(form, "tb_Speed").Text = "3";
                    Field<CheckBox>(form, "cb_AvailableInBuild").Checked = true;
                    Field<CheckBox>(form, "cb_DefaultAI").Checked = true;
                    // An edit in the optional features panel (its grid over the selected part) is kept by OK.
                    ComponentEditorPanel panel = Field<ComponentEditorPanel>(form, "iOptionsField");
                    ListBox parts = Field<ListBox>(panel, "itemsList");
                    // Clearing the selection and then selecting the DeathComponent part makes the
                    // panel's field grid show that part.
                    parts.ClearSelected();
                    parts.SelectedItem = parts.Items.OfType<DeathComponent>().Single();
                    object shown = Field<PropertyGrid>(panel, "fieldGrid").SelectedObject;
                    // The DeathScript edit goes through TypeDescriptor, as a grid edit would, and
                    // OK must keep it on the new entity.
                    TypeDescriptor.GetProperties(shown)["DeathScript"].SetValue(shown, "boom");
                    Field<Button>(form, "btn_OK").PerformClick();
                }));
                Click(editor, "rbbtnNewEntity");

                Entity rock = session.Objects.Single();
                Assert.Equal("Rock", rock.Name);
                Assert.Equal(50, rock.GetComp<MassComponent>().Value);
                Assert.Equal(12, rock.GetComp<SphereCollisionComponent>().Radius);
                Assert.Equal(30, rock.GetComp<HPComponent>().Max);
                // Power is held in a CurrentMaxComponent looked up by the POWER name.
                Assert.Equal(40, rock.GetComp<CurrentMaxComponent>(CompNames.POWER).Max);
                Assert.Equal(3, rock.GetComp<SpeedComponent>().Value);
                // The two checked boxes leave a SlotManager and an EnhancedAIComponent on the
                // entity.
                Assert.NotNull(rock.GetComp<SlotManager>());
                Assert.NotNull(rock.GetComp<EnhancedAIComponent>());
                Assert.Equal("boom", rock.GetComp<DeathComponent>().DeathScript);
                Assert.Equal(spawn + new Vector3(step, -step, 0), rock.GetComp<WorldComponent>().Location);
                Assert.Same(rock, session.GetSingleSelectedEntity());
            });
        }

        [Fact]
        public void DeleteByButtonAndKeyRemovesTheSelection()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                Entity a = Make(editor, "a", 0), b = Make(editor, "b", 10);
                editor.SelectObject(a);
                Click(editor, "rbbtnDelete");
                editor.SelectObject(b);
                // The Delete key does the same as the button. Afterwards SelectedEntities is null,
                // not empty.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Empty(session.Objects);
                Assert.Null(session.SelectedEntities);
                Assert.Equal(0, Field<ListView>(editor, "listViewObjects").VirtualListSize);
            });
        }

        [Fact]
        public void DuplicateByButtonAndCtrlUOffsetsTheCopyAndNamesItWithTheSuffix()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                // With the append-copy setting on, each copy's name gets the copy suffix.
                Settings.Default.Edit_AppendCopy = true;
                Entity a = Make(editor, "a", 100);
                float step = editor.GetSnapStep();
                editor.SelectObject(a);
                Click(editor, "rbbtnDuplicate");
                Entity copy = session.GetSingleSelectedEntity();
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.U));
                Entity second = session.GetSingleSelectedEntity();

                // Each original is replaced in place by a copy with its ID; the new copy comes last.
                Assert.Equal(new[] { a.ID, copy.ID, second.ID }, session.Objects.Select(e => e.ID));
                Assert.Equal("a" + ObfuscatedStrings.DecodeString(960031132), copy.Name);
                // The copy of a copy does not add the suffix again, as the equal names show.
                Assert.Equal(copy.Name, second.Name);
                // Each duplicate lands one snap step right and down from what it copies: a at 100
                // gives (100+step, -step), and its copy gives (100+2*step, -2*step).
                Assert.Equal(new Vector3(100 + step, -step, 0), copy.GetComp<WorldComponent>().Location);
                Assert.Equal(new Vector3(100 + 2 * step, -2 * step, 0), second.GetComp<WorldComponent>().Location);
            });
        }

        [Fact]
        public void MakeTypeAddsTheSelectionToTheSessionTypes()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                editor.SelectObject(Make(editor, "a", 0));
                // Make type confirms with a box that names the entity. The new type keeps the
                // entity's hull part.
                Expect(MessageBoxAnswer(DialogResult.OK));
                Click(editor, "rbbtnMakeType");
                Entity type = session.Types.Single();
                Assert.Equal("a", type.Name);
                Assert.Equal("hull", type.GetComp<Primitive3D>().Name);
                Assert.Contains("a", Messages.Last());
            });
        }

        [Fact]
        public void EditTypesChangesTheTypesOnOkAndNothingOnCancel()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                // Cancel after a change asks whether to quit without saving: Yes leaves the types as they
                // were, No keeps the change as OK does.
                foreach (DialogResult answer in new[] { DialogResult.Yes, DialogResult.No })
                {
                    // Add then Cancel opens a quit-without-saving box, answered once per loop
                    // pass. Yes leaves no type and No keeps one, so the count is 0 and then 1.
                    Expect(FormAnswer<EntityListEditorForm>(form => Later(form, () =>
                    {
                        Field<Button>(form, "addBtn").PerformClick();
                        Field<Button>(form, "cancelBtn").PerformClick();
                    })));
                    Expect(MessageBoxAnswer(answer));
                    Click(editor, "rbbtnEditTypes");
                    Assert.Equal(answer == DialogResult.No ? 1 : 0, session.Types.Count);
                }
                // Add then OK keeps the new type, giving two types, and the first one is named New
                // Type.
                Expect(FormAnswer<EntityListEditorForm>(form =>
                {
                    Field<Button>(form, "addBtn").PerformClick();
                    Field<Button>(form, "okBtn").PerformClick();
                }));
                Click(editor, "rbbtnEditTypes");
                Assert.Equal(2, session.Types.Count);
                Assert.Equal("New Type", session.Types[0].Name);
            });
        }

        [Fact]
        public void ExportWritesTheSelectionToATextFileThatImportsBackAsNewEntities()
        {
            string file = TempFile(".txt");
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                Entity a = Make(editor, "a", 10);
                // The alpha of 0.25 shows that part values travel through the exported text file.
                a.GetComp<Primitive3D>().Alpha = 0.25f;
                editor.SelectObject(a);
                Expect(FileDialogAnswer(file));
                Click(editor, "rbbtnExport");
                // The same temp file is answered for both export and import.
                Expect(FileDialogAnswer(file));
                Click(editor, "rbbtnImport");

                Entity back = session.GetSingleSelectedEntity();
                Assert.Equal(new[] { a, back }, session.Objects);
                // The imported entity is new, with its own ID. It is added after the original and
                // selected, and its parts, alpha and location match.
                Assert.NotEqual(a.ID, back.ID);
                Assert.Equal(a.Components.Select(c => c.GetType()), back.Components.Select(c => c.GetType()));
                Assert.Equal(0.25f, back.GetComp<Primitive3D>().Alpha);
                Assert.Equal(new Vector3(10, 0, 0), back.GetComp<WorldComponent>().Location);
            });
            Remove(file);
        }

        [Fact]
        public void ImportOfATextThatIsNoEntitySetShowsTheError()
        {
            string file = TempFile(".txt");
            // The text is valid JSON but not an entity set, so import shows the error box and adds
            // nothing.
            File.WriteAllText(file, "{ \"not\": \"entities\" }");
            Run(editor =>
            {
                Expect(FileDialogAnswer(file));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Click(editor, "rbbtnImport");
                Assert.Equal(ObfuscatedStrings.DecodeString(960031704), Messages.Last());
                Assert.Empty(editor.GetActiveSession().Objects);
            });
            Remove(file);
        }

        [Fact]
        public void CtrlCXAndVCopyCutAndPasteTheSelectionThroughTheClipboard()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                Entity a = Make(editor, "a", 10), b = Make(editor, "b", 20);
                editor.SelectObject(a);
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
                editor.SelectObject(b);
                // Ctrl+X puts b on the clipboard in place of the earlier copy of a and removes b.
                // Ctrl+V then pastes b at its old location, as the name and position show.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.X));
                Assert.Equal(new[] { a }, session.Objects);
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                Entity pasted = session.GetSingleSelectedEntity();
                Assert.Equal(new[] { a, pasted }, session.Objects);
                Assert.Equal("b", pasted.Name);
                Assert.Equal(new Vector3(20, 0, 0), pasted.GetComp<WorldComponent>().Location);
            });
        }

        [Fact]
        public void TheComponentEditorWritesTheSelectionOnOkAndNotOnCancel()
        {
            Run(editor =>
            {
                Entity a = Make(editor, "a", 10), b = Make(editor, "b", 20);
                editor.SelectObjects(new[] { a, b });
                // Edits the second column of the first grid row with the given text, then closes
                // the form with the given button.
                Action<ComponentColorEditorForm, string, string> edit = (form, alpha, button) =>
                {
                    DataGridView grid = Field<DataGridView>(form, "gridEntities");
                    grid.CurrentCell = grid[1, 0];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = alpha;
                    grid.EndEdit();
                    Field<Button>(form, button).PerformClick();
                };
                Expect(FormAnswer<ComponentColorEditorForm>(form => edit(form, "0.5", "buttonOK")));
                Click(editor, "rbbtnComponentEditor");
                Expect(FormAnswer<ComponentColorEditorForm>(form => edit(form, "0.2", "buttonCancel")));
                Click(editor, "rbbtnComponentEditor");
                // The OK edit of 0.5 reached both selected entities, and the later Cancel with 0.2
                // changed nothing.
                Assert.Equal(0.5f, a.GetComp<Primitive3D>().Alpha);
                Assert.Equal(0.5f, b.GetComp<Primitive3D>().Alpha);

                // A selected entity holding two parts of the same name is refused with a message.
                b.Components.Add(new Primitive3D { Name = "hull" });
                Expect(MessageBoxAnswer(DialogResult.OK));
                Click(editor, "rbbtnComponentEditor");
                Assert.Equal(ObfuscatedStrings.DecodeString(960031498), Messages.Last());
            });
        }

        [Fact]
        public void ATypeFromTheDragToCreatePanelDroppedOnTheViewportBecomesAnEntityThere()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                session.Types.Add(new Entity("Tower", CompFactory.World()));
                // The type is added before this call, and the drag-to-create panel then lists it
                // as its only entry.
                editor.OnStartNewLevelSession();
                Field<CheckBox>(editor, "cbView_ShowDragToCreatePanel").Checked = true;
                Assert.True(editor.dragCreatePanel.Visible);
                ListBox entries = Field<ListBox>(editor.dragCreatePanel, "entriesList");
                Entity type = Assert.IsType<Entity>(entries.Items.Cast<object>().Single());

                // Dropped on the middle of the viewport, the type lands on the ground under the camera.
                session.CurrentCameraLocation = new Vector3(500, 300, session.CurrentCameraLocation.Z);
                // The drop point is the viewport's centre in screen coordinates, and the cursor is
                // moved there as well.
                System.Drawing.Point drop = editor.gameViewport.PointToScreen(new System.Drawing.Point(editor.gameViewport.Width / 2, editor.gameViewport.Height / 2));
                Cursor.Position = drop;
                var args = new DragEventArgs(new DataObject(typeof(Entity).FullName, type), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.None);
                Call(editor, "OnDragEnter", args);
                // DragEnter accepts data holding an Entity under its full type name as a copy.
                Assert.Equal(DragDropEffects.Copy, args.Effect);
                Call(editor, "OnDragDrop", args);

                Entity tower = session.GetSingleSelectedEntity();
                Assert.Equal("Tower", tower.Name);
                // The drop makes a new entity with its own ID rather than placing the type itself,
                // and selects it. X and Y are compared rounded to whole numbers.
                Assert.NotEqual(type.ID, tower.ID);
                Assert.Contains(tower, session.Objects);
                Vector3 at = tower.GetComp<WorldComponent>().Location;
                Assert.Equal(500, at.X, 0);
                Assert.Equal(300, at.Y, 0);
            });
        }
    }
}
