/*
 * Tests the project's converters and type editors by working the editor's property grid as a user
 * would. Helpers find a row by property path and select it. They then either put text in the grid
 * view's edit box and commit it, or call the view's dialog-button handler, reaching the grid's
 * private members by reflection. Dialogs are answered by functions handed to Expect, which return
 * false for forms they do not handle, or by work queued with BeginInvoke that runs while a
 * drop-down is open. Each test then checks the edited object, the modified state or the messages
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using XEL;
using Xunit;
using Yargis;
using Yargis.Components;
using static YargisEditor.Tests.EditorHarness;
using static YargisEditor.Tests.ObjectJobTests;

namespace YargisEditor.Tests
{
    /// <summary>
    /// The project's converters and editors, run through the editor's property grid: a value typed into
    /// a row, or the row's button clicked and the dialog answered.
    /// </summary>
    public class PropertyGridJobTests
    {
        /// <summary>Values of types no game object of the stand-ins holds, shown in the grid as a user's object would be.</summary>
        public class Values : EntityComponent
        {
            public RGB Rgb { get; set; } = new RGB();
            /// <summary>
            /// Declared as IColor but starting as RGB, so text ending in "(HSL)" or a dialog pick
            /// can replace it with another implementation, as the tests assert.
            /// </summary>
            public IColor Color { get; set; } = new RGB();
            public ForwardUpVector Orientation { get; set; } = new ForwardUpVector();
            public Reward Reward { get; set; } = new Reward();
            public UnlockReqs Unlock { get; set; } = new UnlockReqs();
            /// <summary>
            /// Edited in a collection form; the ID test sets Owner to an entity whose child is then
            /// offered there.
            /// </summary>
            public List<Entity> Targets { get; set; } = new List<Entity>();
            // Export data is made by the game; the editor only saves it.
            public EditorExport Export { get; set; } = new EditorExport { Data = new byte[] { 1, 2, 3 }, Filter = "Data (*.dat)|*.dat", DefaultExt = "dat" };
            /// <summary>
            /// The GenericDictionaryEditorAttribute on this property supplies the key default
            /// provider tried in the last test.
            /// </summary>
            public Dictionary<int, int> Orders { get; set; } = new Dictionary<int, int>();
        }

        internal static PropertyGrid Grid(EditorContext editor)
        {
            return Field<PropertyGrid>(editor, "Properties");
        }

        /// <summary>The grid's row for a property path such as "Rules.FriendlyFire", found by property name.</summary>
        internal static GridItem Row(EditorContext editor, string path)
        {
            // RootGridItem is not public, so it is read by reflection. Each dot-separated name
            // then picks the child whose descriptor Name matches, so "Rules.FriendlyFire" goes
            // root, then Rules, then FriendlyFire. Names are property names, not display labels.
            // First throws if no row matches.
            GridItem item = (GridItem)typeof(PropertyGrid).GetProperty("RootGridItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Grid(editor));
            foreach (string name in path.Split('.'))
                item = Below(item).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
            return item;
        }

        private static IEnumerable<GridItem> Below(GridItem item)
        {
            // Yields each child row and, for a category heading, the rows under it. Properties are
            // therefore found at the same depth whether the grid groups them or not. Only one
            // level of category is flattened.
            foreach (GridItem child in item.GridItems)
            {
                yield return child;
                if (child.GridItemType == GridItemType.Category)
                    foreach (GridItem inner in child.GridItems)
                        yield return inner;
            }
        }

        internal static Control View(EditorContext editor)
        {
            // PropertyGridView is a non-public type found by name among the grid's controls. It
            // holds the edit box and the handlers the helpers call.
            return AllControls(Grid(editor)).First(c => c.GetType().Name == "PropertyGridView");
        }

        /// <summary>Types the text into the row and commits it, as the grid does when the user presses Enter.</summary>
        internal static void TypeInto(EditorContext editor, string path, string text)
        {
            GridItem row = Row(editor, path);
            // Selecting the row first makes the view's edit box and TrySetEntry refer to this row.
            Grid(editor).SelectedGridItem = row;
            Control view = View(editor);
            Control box = Field<Control>(view, "grid_textbox");
            // Text is looked up with DeclaredOnly, so the property declared by the box's own type
            // is set rather than the inherited one.
            box.GetType().GetProperty("Text", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).SetValue(box, text);
            // TrySetEntry commits the text through the property's converter. Text the converter
            // rejects brings up the grid's error box, as the wrong-text test shows.
            Call(view, "TrySetEntry", row, text);
        }

        /// <summary>Clicks the row's "..." button.</summary>
        internal static void ClickRowButton(EditorContext editor, string path)
        {
            Grid(editor).SelectedGridItem = Row(editor, path);
            // The handler is called with a null sender and empty args, as the row's "..." button
            // would call it. The asserts after each call rely on it returning once the dialog or
            // drop-down has closed.
            Call(View(editor), "DialogButtonClicked", null, EventArgs.Empty);
        }

        /// <summary>Answers the colour dialog with the given colour.</summary>
        internal static Func<Form, bool> ColorAnswer(int r, int g, int b)
        {
            return form =>
            {
                // The colour dialog's form keeps its ColorDialog in a private owner field. Any
                // other form gives null here, and the answer returns false.
                ColorDialog dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as ColorDialog;
                if (dialog == null)
                    return false;
                FieldInfo typed = typeof(ColorDialog).GetField("internal_textbox_change", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var box in new[] { Tuple.Create("redTextBox", r), Tuple.Create("greenTextBox", g), Tuple.Create("blueTextBox", b) })
                {
                    // As typed by the user: the dialog takes the text only after a key press.
                    typed.SetValue(dialog, true);
                    // Each channel is typed as a 0–255 integer. The values read back as 0–1
                    // fractions, so 255 becomes 1.
                    Field<TextBox>(dialog, box.Item1).Text = box.Item2.ToString();
                }
                // OK applies the typed colour, and returning true reports that this form was
                // answered.
                Field<Button>(dialog, "okButton").PerformClick();
                return true;
            };
        }

        [Fact]
        public void ColoursAreTypedAsRgbOrHslTextOrPickedInTheColourDialog()
        {
            var values = new Values();
            Run(editor =>
            {
                Entity a = Make(editor, "a", 0);
                editor.SelectObject(values);
                // Three components set R, G and B. Alpha stays at 1, as the assert below checks.
                TypeInto(editor, "Rgb", "1, 0.5, 0");
                // A fourth component and the "(HSL)" suffix make the converter build an HSL value
                // in place of the RGB one.
                TypeInto(editor, "Color", "0.5, 1, 0.25, 0.5 (HSL)");
                Assert.Equal(new[] { 1, 0.5f, 0, 1 }, new[] { values.Rgb.R, values.Rgb.G, values.Rgb.B, values.Rgb.A });
                HSL hsl = Assert.IsType<HSL>(values.Color);
                Assert.Equal(new[] { 0.5f, 1, 0.25f, 0.5f }, new[] { hsl.Comp1, hsl.Comp2, hsl.Comp3, hsl.Comp4 });

                Expect(ColorAnswer(0, 0, 255));
                ClickRowButton(editor, "Rgb");
                Assert.Equal(1, values.Rgb.B);
                Expect(ColorAnswer(255, 0, 0));
                ClickRowButton(editor, "Color");
                // Picking a colour for the HSL value stores an RGB value instead: red 255 gives R
                // = 1.
                Assert.Equal(1, Assert.IsType<RGB>(values.Color).R);

                editor.SelectObject(a.GetComp<Primitive3D>());
                Expect(ColorAnswer(0, 255, 0));
                ClickRowButton(editor, "Color");
                // Primitive3D holds an XNA Color, so the same dialog stores byte channels here,
                // with alpha at 255.
                Assert.Equal(new Color(0, 255, 0, 255), a.GetComp<Primitive3D>().Color);
                // After the edit to the entity's component, the level is marked modified.
                Assert.True(editor.editorActions.IsModified());
            });
        }

        [Fact]
        public void ColoursAndOrientationsKeepTheirFractionsInACultureWithADecimalComma()
        {
            var values = new Values();
            // The thread's culture is saved before Run and restored in the finally block, so later
            // tests do not run in German.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Run(editor =>
            {
                // de-DE uses a comma as its decimal separator, the same character that separates
                // components in these texts.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    editor.SelectObject(values);
                    TypeInto(editor, "Rgb", "1, 0.5, 0");
                    TypeInto(editor, "Color", "0.5, 1, 0.25 (HSL)");
                    // An orientation is typed as the forward vector, a semicolon, then the up
                    // vector.
                    TypeInto(editor, "Orientation", "0.5, 0, 0; 0, 0, 1");
                    // What the grid shows is typed back in unchanged.
                    foreach (string name in new[] { "Rgb", "Color", "Orientation" })
                    {
                        GridItem row = Row(editor, name);
                        // ConvertToString without a culture uses the current one, so this round
                        // trip goes through German formatting. The asserts show that 0.5 and 0.25
                        // survive it.
                        TypeInto(editor, name, row.PropertyDescriptor.Converter.ConvertToString(row.Value));
                    }
                    Assert.Equal(0.5f, values.Rgb.G);
                    Assert.Equal(0.25f, Assert.IsType<HSL>(values.Color).Comp3);
                    Assert.Equal(0.5f, values.Orientation.Forward.X);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            });
        }

        [Fact]
        public void AWrongTextTypedIntoAConverterShowsTheGridsErrorAndKeepsTheOldValue()
        {
            var values = new Values();
            Run(editor =>
            {
                editor.SelectObject(values);
                RGB old = values.Rgb;
                // The grid reports a rejected value in a message box, and this answer cancels it.
                Expect(MessageBoxAnswer(DialogResult.Cancel));
                // Two components are too few for an RGB value, which gives the dimension error.
                TypeInto(editor, "Rgb", "1, 2");
                Assert.Contains(PropertySupport.Strings.GetString("converter_IColor_rgbdim"), Messages.Last());
                Expect(MessageBoxAnswer(DialogResult.Cancel));
                // Without the semicolon and the up vector, the orientation text fails its syntax
                // check.
                TypeInto(editor, "Orientation", "0, 0, 1");
                Assert.Contains(PropertySupport.Strings.GetString("converter_forwardup_syntax"), Messages.Last());
                // The failed edits leave the same RGB instance in place and the level unmodified.
                Assert.Same(old, values.Rgb);
                Assert.False(editor.editorActions.IsModified());
            });
        }

        /// <summary>
        /// What the grid does when a member of an expandable value is changed: the property's converter
        /// makes a new value from the members. (Mono's grid keeps such rows read-only when the converter
        /// reads no text, so this is done through the property's descriptor.)
        /// </summary>
        internal static object Rebuild(object owner, string property, string member, object value)
        {
            // Reads the property's current value and each of its members by descriptor name,
            // replaces the one member, and has the property's converter create a new value from
            // the set. The owner is not written; the caller gets the new value. For World with
            // only Location replaced, the rotation comes from the current value.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(owner)[property];
            object current = descriptor.GetValue(owner);
            var members = TypeDescriptor.GetProperties(current).Cast<PropertyDescriptor>().ToDictionary(p => p.Name, p => p.GetValue(current));
            members[member] = value;
            return descriptor.Converter.CreateInstance(members);
        }

        [Fact]
        public void OrientationIsTypedAsTextAndPlacementIsRebuiltFromItsMembersText()
        {
            var values = new Values();
            Run(editor =>
            {
                editor.SelectObject(values);
                // Forward is (1, 0, 0) and up is (0, 0, 1).
                TypeInto(editor, "Orientation", "1, 0, 0; 0, 0, 1");
                Assert.Equal(new Vector3(1, 0, 0), values.Orientation.Forward);
                Assert.Equal(new Vector3(0, 0, 1), values.Orientation.Up);

                var world = new WorldComponent();
                world.World.RotationInDegrees = new Vector3(0, 0, 90);
                object location = TypeDescriptor.GetConverter(typeof(Vector3)).ConvertFromString("5, 6, 0");
                // Only Location is given, so the 90 degree Z rotation has to come through
                // CreateInstance from the old value. It is compared to three decimal places.
                var placed = (Info3D)Rebuild(world, "World", "Location", location);
                Assert.Equal(new Vector3(5, 6, 0), placed.Location);
                Assert.Equal(90, placed.RotationInDegrees.Z, 3);
            });
        }

        [Fact]
        public void GameRulesRenderSettingsRewardAndUnlockReqsTakeTheirTextOrMembers()
        {
            var values = new Values();
            var model = new ModelComponent();
            Run(editor =>
            {
                editor.SelectObject(model);
                // The three names fill Blend, Depth and Raster, in that order.
                TypeInto(editor, "SettingsCustom", "Additive, None, CullNone");
                Assert.Equal(new RenderSettings { Blend = BlendStateEnum.Additive, Depth = DepthStencilEnum.None, Raster = RasterizerStateEnum.CullNone }, model.SettingsCustom);
                editor.SelectObject(values);
                // The text gives SinglePlayer, PlayerLevel and the Achievements string, in that
                // order.
                TypeInto(editor, "Unlock", "1, 5, Ace");
                Assert.Equal(new object[] { 1, 5, "Ace" }, new object[] { values.Unlock.SinglePlayer, values.Unlock.PlayerLevel, values.Unlock.Achievements });

                // Only FriendlyFire is replaced, and the rebuilt rules still have RoundsPerGame at
                // 1.
                var rules = (GameRules)Rebuild(editor.GetActiveSession().Level, "Rules", "FriendlyFire", true);
                Assert.True(rules.FriendlyFire);
                Assert.Equal(1, rules.RoundsPerGame);
                // Reward's member is the lower-case "money", a decimal.
                Assert.Equal(250m, ((Reward)Rebuild(values, "Reward", "money", 250m)).money);
            });
        }

        [Fact]
        public void ALuaScriptIsTypedIntoItsRowOrWrittenInTheLuaEditor()
        {
            Run(editor =>
            {
                Level level = editor.GetActiveSession().Level;
                editor.SelectObject(level);
                TypeInto(editor, "OnUpdate", "x = 1");
                Assert.Equal("x = 1", level.OnUpdate.Code);
                // This answer fills the Lua editor's code box and presses OK, and that text then
                // replaces the script's Code.
                Expect(FormAnswer<LuaEditorForm>(form =>
                {
                    Field<Control>(form, "codeEdit").Text = "print(2)";
                    Field<Button>(form, "okBtn").PerformClick();
                }));
                ClickRowButton(editor, "OnUpdate");
                Assert.Equal("print(2)", level.OnUpdate.Code);
            });
        }

        [Fact]
        public void TheComponentListIsEditedInTheComponentEditor()
        {
            Run(editor =>
            {
                Entity a = Make(editor, "a", 0);
                editor.SelectObject(a);
                Expect(FormAnswer<ComponentEditorForm>(form =>
                {
                    ListView choices = Field<ListView>(form, "avalChoices");
                    // The choice is found by the Type in its Tag. Double-clicking it adds the
                    // component, and OK applies the list.
                    choices.Items.Cast<ListViewItem>().Single(i => (Type)i.Tag == typeof(MassComponent)).Selected = true;
                    Call(form, "avalChoices_DoubleClick", choices, EventArgs.Empty);
                    Field<Button>(form, "buttonOK").PerformClick();
                }));
                ClickRowButton(editor, "Components");
                // The new MassComponent comes after the two components the entity already had. It
                // gets the name Mass and has the entity as its Owner.
                Assert.Equal(new[] { typeof(WorldComponent), typeof(Primitive3D), typeof(MassComponent) }, a.Components.Select(c => c.GetType()));
                Assert.Equal("Mass", a.GetComp<MassComponent>().Name);
                Assert.Same(a, a.GetComp<MassComponent>().Owner);
            });
        }

        [Fact]
        public void ChildEntitiesAreAddedAndMovedInTheEntityEditor()
        {
            Run(editor =>
            {
                Entity a = Make(editor, "a", 0);
                // The two prefabs put in the session's type store are offered in the form's prefab
                // list at indices 0 and 1.
                editor.GetActiveSession().SessionObjectTypesStore.Add(new Entity("Turret", CompFactory.World()));
                editor.GetActiveSession().SessionObjectTypesStore.Add(new Entity("Wall", CompFactory.World()));
                editor.SelectObject(a);
                string moved = null;
                Expect(FormAnswer<EntityEditorForm>(form =>
                {
                    ListBox prefabs = Field<ListBox>(form, "prefabList");
                    foreach (int index in new[] { 0, 1 })
                    {
                        prefabs.SelectedIndex = index;
                        Field<Button>(form, "buttonAdd").PerformClick();
                    }
                    // The list is built from the last child to the first, so Up moves the first child
                    // towards the end of the children.
                    Entity first = Field<Entity>(form, "m_TempObject").Objects[0];
                    // The name is kept to check the child's place after OK. Once OK is pressed,
                    // the entity has both children, each with the entity as Parent.
                    moved = first.Name;
                    Field<ListBox>(form, "childrenList").SelectedItem = first;
                    Field<Button>(form, "childUp").PerformClick();
                    Field<Button>(form, "ok").PerformClick();
                }));
                ClickRowButton(editor, "Objects");
                Assert.Equal(2, a.Objects.Count);
                Assert.Equal(moved, a.Objects.Last().Name);
                Assert.All(a.Objects, child => Assert.Same(a, child.Parent));
            });
        }

        [Fact]
        public void ASelectorGetsItsCriteriaInTheCriteriaForm()
        {
            Run(editor =>
            {
                var sphere = new SphereCollisionComponent(5);
                Entity a = Make(editor, "a", 0);
                a.Components.Add(sphere);
                editor.SelectObject(sphere);
                Expect(FormAnswer<CriteriaSelectionForm>(form =>
                {
                    ListBox available = Field<ListBox>(form, "availableCritList");
                    // The first available criterion is added before OK. The assert shows that it
                    // is a PropertyEqualCriteria over entities.
                    available.SelectedIndex = 0;
                    Field<Button>(form, "addBtn").PerformClick();
                    Field<Button>(form, "okBtn").PerformClick();
                }));
                ClickRowButton(editor, "Filter");
                Assert.IsType<PropertyEqualCriteria<Entity>>(sphere.Filter.Criteria.Single());
            });
        }

        [Fact]
        public void AnIDIsPickedFromTheOwnersChildrenAndIDListsInTheirForms()
        {
            var values = new Values();
            Run(editor =>
            {
                Level level = editor.GetActiveSession().Level;
                Entity a = Make(editor, "a", 0), shell = new Entity("Shell", CompFactory.World());
                a.Objects.Add(shell);
                // The weapon's Owner is a, whose child Shell is then offered as the Bullet ID.
                var gun = new WeaponFire { Owner = a };
                a.Components.Add(gun);
                // Values gets the same owner, so Shell is available in the Targets collection
                // form.
                values.Owner = a;
                editor.SelectObject(gun);
                // The ID editor drops a picker down under the row; it is answered from the drop-down's loop.
                editor.BeginInvoke((Action)(() =>
                {
                    // Single requires exactly one TypeSelectorControl among the open forms.
                    TypeSelectorControl picker = Application.OpenForms.Cast<Form>().SelectMany(AllControls).OfType<TypeSelectorControl>().Single();
                    Field<ListBox>(picker, "itemsList").SelectedItem = shell;
                    Field<Button>(picker, "okButton").PerformClick();
                }));
                ClickRowButton(editor, "Bullet");
                Assert.Same(shell, gun.Bullet);

                editor.SelectObject(values);
                Expect(FormAnswer<CollectionEditorForm<Entity>>(form =>
                {
                    Field<ListBox>(form, "listBoxAvailable").SelectedItem = shell;
                    Field<Button>(form, "btnAdd").PerformClick();
                    Field<Button>(form, "btnOK").PerformClick();
                }));
                ClickRowButton(editor, "Targets");
                Assert.Equal(new[] { shell }, values.Targets);

                editor.SelectObject(level);
                Expect(form =>
                {
                    // The Objectives form is matched by its type name. Any other form gets false.
                    if (form.GetType().Name != "ConcreteCollectionForm")
                        return false;
                    Field<Button>(form, "doAdd").PerformClick();
                    Field<Button>(form, "doClose").PerformClick();
                    return true;
                });
                ClickRowButton(editor, "Objectives");
                // doAdd adds one Objective before doClose shuts the form.
                Assert.IsType<Objective>(level.Objectives.Single());
            });
        }

        [Fact]
        public void StringsTakeASpriteFileOrMultiLineText()
        {
            // A 2 by 3 PNG is written to a temporary file for the sprite row's file dialog.
            string png = TempFile(".png");
            using (var image = new System.Drawing.Bitmap(2, 3))
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var sprite = new SpriteComponent();
            var death = new DeathComponent();
            Run(editor =>
            {
                editor.SelectObject(sprite);
                Expect(FileDialogAnswer(png));
                ClickRowButton(editor, "File");
                // Cancelling the file dialog keeps the sprite chosen before.
                string chosen = sprite.File;
                // A form with no Cancel button gets false.
                Expect(form =>
                {
                    Button cancel = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text == "Cancel");
                    cancel?.PerformClick();
                    return cancel != null;
                });
                ClickRowButton(editor, "File");
                Assert.Equal(chosen, sprite.File);
                // File holds the file name, a colon, then the image bytes in Base64. Reading those
                // bytes back gives the 2 by 3 image.
                string[] file = sprite.File.Split(':');
                Assert.Equal(Path.GetFileName(png), file[0]);
                using (var stored = new System.Drawing.Bitmap(new MemoryStream(Convert.FromBase64String(file[1]))))
                    Assert.Equal(new System.Drawing.Size(2, 3), stored.Size);

                editor.SelectObject(death);
                // The text editor opens in the grid's drop-down form, so this answer is queued to
                // run while it is open. It fills the drop-down's single text box, newline
                // included, and CloseDropDown commits it.
                editor.BeginInvoke((Action)(() =>
                {
                    Form dropDown = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "PropertyGridDropDown");
                    AllControls(dropDown).OfType<TextBox>().Single().Text = "line 1\nline 2";
                    Call(View(editor), "CloseDropDown");
                }));
                ClickRowButton(editor, "DeathScript");
                Assert.Equal("line 1\nline 2", death.DeathScript);
            });
            Remove(png);
        }

        [Fact]
        public void EditorExportSavesItsDataToTheChosenFile()
        {
            string file = TempFile(".dat");
            var values = new Values();
            Run(editor =>
            {
                editor.SelectObject(values);
                // The save dialog is answered with the temporary path, and the editor writes Data
                // to that file.
                Expect(FileDialogAnswer(file));
                EditorExport export = values.Export;
                ClickRowButton(editor, "Export");
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
                // Saving leaves the export value unchanged, as the same instance.
                Assert.Same(export, values.Export);
            });
            Remove(file);
        }

        [Fact]
        public void DictionariesCarryTheirKeyDefaultProviders()
        {
            Run(editor =>
            {
                Func<object, string, object> newKey = (owner, name) =>
                {
                    // Reads the GenericDictionaryEditorAttribute on the named property, creates
                    // its KeyDefaultProviderType, and calls GetDefault for a key by reflection.
                    var attribute = TypeDescriptor.GetProperties(owner)[name].Attributes.OfType<Wexman.Design.GenericDictionaryEditorAttribute>().Single();
                    object provider = Activator.CreateInstance(attribute.KeyDefaultProviderType);
                    return provider.GetType().GetMethod("GetDefault").Invoke(provider, new object[] { Wexman.Design.DefaultUsage.Key });
                };
                var values = new Values();
                int first = (int)newKey(values, "Orders");
                // Each call makes a new provider, yet the second int key is one more than the
                // first. The count is therefore kept outside the provider instance.
                Assert.Equal(first + 1, newKey(values, "Orders"));
                Assert.StartsWith("Name", (string)newKey(Global.Game.Music, "Songs"));
                // Song keys start with "Name", and two calls give different keys.
                Assert.NotEqual(newKey(Global.Game.Music, "Songs"), newKey(Global.Game.Music, "Songs"));
            });
        }
    }
}
