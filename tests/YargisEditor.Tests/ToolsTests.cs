/*
 * Drives the editor's ribbon tools through EditorHarness. Run opens an editor and hands it to a
 * script. Expect queues answers for the forms, message boxes and file dialogs it opens. Field,
 * Click and Call reach private members by name, and Pump lets the game loop run its updates. The
 * tests cover the Lua console and expression dialog, level upgrades, test drives and their return
 * to the editor, captures, graphics and audio settings in the property grid, the reset buttons,
 * the help tab and the tooltip file read at start. Settings.Default is static, so a setting that
 * must survive the harness's reset at start goes through RunWithDebugButtons.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using PlazControls;
using Xunit;
using Yargis;
using Yargis.Components;
using YargisEditor.Properties;
using static YargisEditor.Tests.EditorHarness;

namespace YargisEditor.Tests
{
    public class ToolsTests
    {
        /// <summary>Starts the editor with the debug buttons setting on (the harness resets the settings at start; this one is kept).</summary>
        private static void RunWithDebugButtons(Action<EditorContext> script)
        {
            // Turned on before Run, while the handler cancels any later change to this one
            // setting, so the reset the harness does at start leaves it on and resets every other
            // setting as usual.
            Settings.Default.View_ShowDebugButtons = true;
            System.Configuration.SettingChangingEventHandler keep = (s, e) => e.Cancel = e.SettingName == "View_ShowDebugButtons";
            Settings.Default.SettingChanging += keep;
            try
            {
                Run(editor =>
                {
                    // Removed as soon as the script starts, so the script can change the setting
                    // itself, as Reset Settings does when it turns the debug buttons off.
                    Settings.Default.SettingChanging -= keep;
                    // Shows the Help tab before the script runs, because the scripts assert
                    // Visible on ribbon buttons and a WinForms control's Visible reads false while
                    // a parent is hidden.
                    Field<EnhancedRibbon>(editor, "ribbonMenu").SelectTab(Field<RibbonTab>(editor, "ribbonTabHelp"));
                    script(editor);
                });
            }
            finally
            {
                // Removing the handler again does nothing when the script already removed it, and
                // it covers a Run that fails before the script starts.
                Settings.Default.SettingChanging -= keep;
            }
        }

        [Fact]
        public void TheConsoleRunsLuaOnTheNextUpdateKeepsDistinctHistoryAndRunsTheEditorsScript()
        {
            Run(editor =>
            {
                // A history of two lines, so the four commands below show which lines are kept and
                // in what order.
                Settings.Default.Console_MaxHistoryLines = 2;
                Click(editor, "rbbtnConsole");
                ConsoleForm console = Field<ConsoleForm>(editor, "consoleForm");
                // F12 opens the console too, but while one is open it makes no second one, and the
                // ribbon button stays disabled.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.F12));
                Assert.Same(console, Field<ConsoleForm>(editor, "consoleForm"));
                Assert.False(Field<RibbonButton>(editor, "rbbtnConsole").Enabled);

                ComboBox command = Field<ComboBox>(console, "comboBoxCommand");
                TextBox output = Field<TextBox>(console, "textBoxConsole");
                // With a history of two, the list ends as print('last') then x = nil + 1. After
                // the third command it is still x = nil + 1 then print(6 * 7000), since a repeated
                // command is neither added again nor moved up. The fourth command then pushes the
                // oldest line out.
                foreach (string line in new[] { "print(6 * 7000)", "x = nil + 1", "print(6 * 7000)", "print('last')" })
                {
                    command.Text = line;
                    Field<Button>(console, "buttonSend").PerformClick();
                }
                // Sending only queues the commands: they run on the game loop's next update, which
                // Pump lets happen.
                Assert.DoesNotContain("42000", output.Text);
                Pump(200);
                Assert.Contains("42000", output.Text);
                Assert.Contains("Error: NLua.Exceptions.LuaScriptException: [string \"ConsoleCommand\"]:1: attempt to perform arithmetic on a nil value", output.Text);
                Assert.Equal(new object[] { "print('last')", "x = nil + 1" }, command.Items.Cast<object>());

                // Queued before the menu item opens the Lua editor. The answer types the script
                // and closes with OK, and the script then runs on an update like a typed command.
                Expect(FormAnswer<LuaEditorForm>(form =>
                {
                    Field<ScintillaNET.Scintilla>(form, "codeEdit").Text = "print('from the ' .. 'editor')";
                    form.DialogResult = DialogResult.OK;
                }));
                Field<ToolStripMenuItem>(console, "menuItemExecuteObject").PerformClick();
                Pump(200);
                Assert.Contains("from the editor", output.Text);

                // Closing the console gives the ribbon button back and clears the editor's
                // reference, so the next click opens a new console.
                console.Close();
                Assert.True(Field<RibbonButton>(editor, "rbbtnConsole").Enabled);
                Assert.Null(Field<ConsoleForm>(editor, "consoleForm"));
            });
        }

        [Fact]
        public void ALuaExpressionSelectsItsValueAnErrorShowsItsMessageAndTheSettingsButtonSelectsTheSettings()
        {
            RunWithDebugButtons(editor =>
            {
                // Shown only because RunWithDebugButtons kept the debug buttons setting on.
                Assert.True(Field<RibbonButton>(editor, "rbbtnLuaExpression").Visible);
                PropertyGrid grid = Field<PropertyGrid>(editor, "Properties");
                LuaExpressionDialog shown = null;
                // Builds a dialog answer that types the code and presses OK, keeping the dialog in
                // shown so it can be disposed further down.
                Func<string, Action<LuaExpressionDialog>> typing = code => dialog =>
                {
                    shown = dialog;
                    Field<TextBox>(dialog, "codeEdit").Text = code;
                    Field<Button>(dialog, "okBtn").PerformClick();
                };
                Expect(FormAnswer(typing("return { answer = 42 }")));
                Click(editor, "rbbtnLuaExpression");
                // The returned Lua table itself goes into the property grid, and its integer field
                // reads back as a long, 42L.
                Assert.Equal(42L, ((NLua.LuaTable)grid.SelectedObject)["answer"]);

                // An incomplete expression fails to compile, and the editor reports it in a
                // message box, answered OK, whose text holds Lua's "unexpected symbol".
                Expect(FormAnswer(typing("return 1 +")));
                Expect(MessageBoxAnswer(DialogResult.OK));
                Click(editor, "rbbtnLuaExpression");
                Assert.Contains("unexpected symbol", Messages.Last());
                // The editor leaves the dialog to the finalizer, where Mono fails to lay out its owned message box.
                shown.Dispose();

                // The Settings button puts Settings.Default into the grid instead of running any
                // code.
                Expect(FormAnswer<LuaExpressionDialog>(dialog => Field<Button>(dialog, "settingsBtn").PerformClick()));
                Click(editor, "rbbtnLuaExpression");
                Assert.Same(Settings.Default, grid.SelectedObject);
            });
        }

        [Fact]
        public void UpgradesListedForAnOldLevelAreAppliedWhenCheckedAndACurrentLevelListsNone()
        {
            Run(editor =>
            {
                // A new empty level has nothing to upgrade, so the list is empty and the form is
                // cancelled.
                Expect(FormAnswer<UpgradeSelectionForm>(form =>
                {
                    Assert.Empty(Field<ListView>(form, "lvChanges").Items);
                    form.DialogResult = DialogResult.Cancel;
                }));
                Click(editor, "rbbtnUpgrades");

                // An entity standing at Z 7 with an AI component, for which the form then offers
                // two changes.
                var drone = new Entity("drone", CompFactory.World(new Vector3(40, 50, 7)), new AIComponent());
                editor.GetActiveSession().Objects.Add(drone);
                Expect(FormAnswer<UpgradeSelectionForm>(form =>
                {
                    ListView changes = Field<ListView>(form, "lvChanges");
                    // Both changes are listed in this order, so unchecking the first leaves only
                    // WorldZFix to apply.
                    Assert.Equal(new[] { "AIUpgrade", "WorldZFix" }, changes.Items.Cast<ListViewItem>().Select(i => i.Tag.GetType().Name));
                    changes.Items[0].Checked = false;
                    Field<Button>(form, "btnUpgrade").PerformClick();
                }));
                Click(editor, "rbbtnUpgrades");
                // Answers No to the message box still to come, which the upgrade made possible by
                // marking the level modified (see the changes-made caption below).
                Expect(MessageBoxAnswer(DialogResult.No));

                // WorldZFix took Z from 7 to 0. AIUpgrade was unchecked, so the AI component
                // stays, yet the entity's template version is still set.
                Assert.Equal(new Vector3(40, 50, 0), drone.GetComp<WorldComponent>().Location);
                Assert.NotNull(drone.GetComp<AIComponent>());
                Assert.Equal("1.8.6.1", drone.TemplateVersion);
                Assert.EndsWith(EditorStrings.File_SaveLoad_ChangesMade + ObfuscatedStrings.DecodeString(960031212), editor.Text);
            });
        }

        [Fact]
        public void ATestDriveRunsTheLevelAsAGameAndEndingItBringsBackTheLevelAndCamera()
        {
            Run(editor =>
            {
                EditorSession session = editor.GetActiveSession();
                // The ship's place and the camera at height 3000 are the state the drive must give
                // back when it ends. The list is refreshed so the ship is in it before the drive.
                var ship = new Entity("ship", CompFactory.World(new Vector3(100, 200, 0)));
                session.Objects.Add(ship);
                editor.RefreshObjectList();
                session.CurrentCameraLocation = new Vector3(10, 20, 3000);
                Field<CheckBox>(editor, "cbTestDrive_AI").Checked = true;
                Field<CheckBox>(editor, "cbTestDrive_ShowUI").Checked = false;

                // F5 starts the drive. Global.Session becomes a session of its own, with two
                // players while cbTestDrive_AI is checked, and the editor's object list and File
                // group are disabled.
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.F5));
                GameSession drive = Global.Session;
                Assert.IsNotType<EditorSession>(drive);
                Assert.Equal(2, drive.Players.Count);
                // Without the UI the screen holds the chat box only.
                Assert.Single((System.Collections.IList)typeof(XEL.GUI.Screen).GetField("controls", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Global.GUI.Screen));
                Assert.False(Field<ListView>(editor, "listViewObjects").Enabled);
                Assert.False(Field<RibbonGroupBox>(editor, "rbbtngrpFile").Enabled);
                Pump(100);
                // The ship is moved inside the drive only to show that the level which comes back
                // does not carry the move.
                drive.Objects.Single().GetComp<WorldComponent>().Location = new Vector3(700, 800, 0);

                // Back in the editor the settings are loaded again: the grid width combo's hidden texts give its parse error.
                Expect(MessageBoxAnswer(DialogResult.OK));
                // Clicking Test Drive again ends the drive. The editor session comes back with a
                // ship of the same ID at its old place, the camera where it was, and the list
                // enabled with one item.
                Click(editor, "rbbtnTestDrive");
                EditorSession back = editor.GetActiveSession();
                Assert.Same(back, Global.Session);
                Entity again = back.Objects.Single();
                Assert.Equal(ship.ID, again.ID);
                Assert.Equal(new Vector3(100, 200, 0), again.GetComp<WorldComponent>().Location);
                Assert.Equal(new Vector3(10, 20, 3000), back.CurrentCameraLocation);
                Assert.True(Field<ListView>(editor, "listViewObjects").Enabled);
                Assert.Equal(1, Field<ListView>(editor, "listViewObjects").VirtualListSize);
            });
        }

        [Fact]
        public void AScriptErrorInADrivenLevelOpensTheConsoleAndTheDriveEndsWithItsTimeLimit()
        {
            Run(editor =>
            {
                Level level = editor.GetActiveSession().Level;
                // The failedOnce global makes the script fail on its first update only, so one
                // error reaches the console. The 300 ms time limit then ends the drive by itself.
                level.OnUpdate = new LuaRunner("if not failedOnce then failedOnce = true; error('the level script broke') end");
                level.Rules.TimeLimit = TimeSpan.FromMilliseconds(300);
                Expect(MessageBoxAnswer(DialogResult.OK));
                Click(editor, "rbbtnTestDrive");
                Assert.IsNotType<EditorSession>(Global.Session);
                // The error opens the editor's console during the drive, and 100 ms of updates
                // covers the failing first run.
                Pump(100);
                ConsoleForm console = Field<ConsoleForm>(editor, "consoleForm");
                Assert.Contains("the level script broke", Field<TextBox>(console, "textBoxConsole").Text);
                // 500 ms passes the 300 ms limit, so the drive has ended and an EditorSession is
                // back.
                Pump(500);
                Assert.IsType<EditorSession>(Global.Session);
                Assert.True(Field<ListView>(editor, "listViewObjects").Enabled);
                // Editors started earlier in this process still handle script errors and open consoles of their own.
                foreach (ConsoleForm open in Application.OpenForms.OfType<ConsoleForm>().ToArray())
                    open.Close();
            });
        }

        [Fact]
        public void BothCapturesWriteAPngOfTheViewportsSize()
        {
            // A folder of its own, named with a new GUID so no other run's files meet it. It is
            // deleted with its files in finally.
            string folder = Path.Combine(Path.GetTempPath(), "capture" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Both buttons show the same dialog, which the harness answers once a run.
                foreach (string button in new[] { "rbbtnCaptureLevel", "rbbtnGraphicsCapture" })
                {
                    Run(editor =>
                    {
                        // The file dialog answer gives the path the capture writes to, and the PNG
                        // there is then opened to read its size.
                        string file = Path.Combine(folder, button + ".png");
                        Expect(FileDialogAnswer(file));
                        Click(editor, button);
                        // The bitmap is disposed right after the check, letting go of the file
                        // before the folder is deleted.
                        using (var png = new System.Drawing.Bitmap(file))
                            Assert.Equal(editor.gameViewport.ClientSize, png.Size);
                    });
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static GridItem Row(PropertyGrid grid, string label)
        {
            // The selected row is the only handle on the grid's rows, so the code climbs its
            // parents to the root and searches all rows below it. Single throws when no row, or
            // more than one, has the label.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            return All(root).Single(i => i.Label == label);
        }

        /// <summary>Types the text into the grid's row with the label, as the user does (Mono's grid entry takes it); true when the grid took it.</summary>
        private static bool TypeInGrid(PropertyGrid grid, string label, string text)
        {
            GridItem item = Row(grid, label);
            // SetValue is looked up on the item's runtime type and called with the text and null
            // for its second argument, which is how the grid's entry passes typed text. Its bool
            // result says whether the value was taken.
            return (bool)item.GetType().GetMethod("SetValue").Invoke(item, new object[] { text, null });
        }

        private static System.Collections.Generic.IEnumerable<GridItem> All(GridItem parent)
        {
            // Depth first: each child is yielded before its own subtree.
            foreach (GridItem child in parent.GridItems)
            {
                yield return child;
                foreach (GridItem grandChild in All(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void GraphicsAndAudioSettingsChangedInTheGridAreStoredAndAppliedToTheGame()
        {
            Run(editor =>
            {
                // Every change in the grid marks the level modified: closing asks.
                Expect(MessageBoxAnswer(DialogResult.No));
                PropertyGrid grid = Field<PropertyGrid>(editor, "Properties");
                // The button puts a GraphicsSettingsInterface into the grid. Each value typed
                // there goes both to Settings.Default and to the running game's settings, as the
                // asserts after each row show.
                Click(editor, "rbbtnGraphicsSettings");
                Assert.IsType<GraphicsSettingsInterface>(grid.SelectedObject);
                Assert.True(TypeInGrid(grid, "VSync", "True"));
                Assert.True(Settings.Default.Graphics_VSync);
                Assert.True(editor.Game.Settings.GraphicsVSync);
                // The text "1200, 900" is parsed into a Size of 1200 by 900.
                Assert.True(TypeInGrid(grid, "GameSize", "1200, 900"));
                Assert.Equal(new System.Drawing.Size(1200, 900), Settings.Default.Graphics_GameSize);

                Click(editor, "rbbtnAudioSettings");
                Assert.IsType<AudioSettingsInterface>(grid.SelectedObject);
                // 0.25 reaches both Sound_MusicVolume and the game's SoundMusicVolume.
                Assert.True(TypeInGrid(grid, "MusicVolume", "0.25"));
                Assert.Equal(0.25f, Settings.Default.Sound_MusicVolume);
                Assert.Equal(0.25f, editor.Game.Settings.SoundMusicVolume);
            });
        }

        [Fact]
        public void AGameSizeOutsideItsLimitsIsRefusedWithItsMessage()
        {
            Run(editor =>
            {
                PropertyGrid grid = Field<PropertyGrid>(editor, "Properties");
                Click(editor, "rbbtnGraphicsSettings");
                // Mono's grid drops the setter's message (the grid on Windows shows it): it is read from the setter the grid calls.
                Func<int, int, string> refusal = (width, height) => Assert.Throws<ArgumentException>(
                    () => Row(grid, "GameSize").PropertyDescriptor.SetValue(grid.SelectedObject, new System.Drawing.Size(width, height))).Message;
                // Typed as text, 640 by 700 is refused by the grid, and the same size passed to
                // the setter gives the reason.
                Assert.False(TypeInGrid(grid, "GameSize", "640, 700"));
                // Worked cases: a width of 640 is under the width's floor of 800, a height of 600
                // is under the height's floor of 640, and 2050 on either side is over the 2048
                // ceiling.
                Assert.StartsWith("Cannot be smaller than 800.", refusal(640, 700));
                Assert.StartsWith("Cannot be smaller than 640.", refusal(900, 600));
                Assert.StartsWith("Cannot be larger than 2048.", refusal(2050, 900));
                Assert.StartsWith("Cannot be larger than 2048.", refusal(900, 2050));
                // No refused size was stored: the setting still reads 1022 by 736.
                Assert.Equal(new System.Drawing.Size(1022, 736), Settings.Default.Graphics_GameSize);
            });
        }

        [Fact]
        public void ResetLayoutPutsBackTheGridSettingsOnlyAndResetSettingsPutsBackEverySetting()
        {
            RunWithDebugButtons(editor =>
            {
                Assert.True(Field<RibbonButton>(editor, "rbbtnResetSettings").Visible);
                CheckBox grid = Field<CheckBox>(editor, "checkBoxGrid");
                CheckBox ai = Field<CheckBox>(editor, "cbTestDrive_AI");
                // Grid off and AI on are the two values that tell Reset Layout apart from Reset
                // Settings.
                grid.Checked = false;
                ai.Checked = true;
                Assert.False(Settings.Default.Grid_ShowGrid);

                // Loading the settings into the controls again gives the grid width combo's parse error (hidden texts).
                Expect(MessageBoxAnswer(DialogResult.OK));
                // Reset Layout turns the grid back on, in the settings and in the session's
                // overlay, yet leaves TestDrive_SpawnAI on.
                Click(editor, "rbbtnResetLayout");
                Assert.True(grid.Checked);
                Assert.True(Settings.Default.Grid_ShowGrid);
                Assert.True(editor.GetActiveSession().ShowOverlay);
                Assert.True(Settings.Default.TestDrive_SpawnAI);

                Expect(MessageBoxAnswer(DialogResult.OK));
                // Reset Settings puts back every setting, including AI spawning and the debug
                // buttons setting, which the keep handler no longer protects.
                Click(editor, "rbbtnResetSettings");
                Assert.False(ai.Checked);
                Assert.False(Settings.Default.TestDrive_SpawnAI);
                Assert.False(Settings.Default.View_ShowDebugButtons);
            });
        }

        [Fact]
        public void TheHelpTabShowsTheErrorReportAndAboutAndHelpOpensNothingForItsHiddenFileName()
        {
            Run(editor =>
            {
                // The first start opened the help (a hidden file name: under Mono, Help.ShowHelp does nothing).
                Assert.False(Settings.Default.Editor_IsFirstRun);
                // Clicking Help again is checked only for running through without error.
                Click(editor, "rbbtnHelp");

                string report = null;
                Expect(FormAnswer<ErrorReportForm>(form =>
                {
                    report = Field<TextBox>(form, "textBox").Text;
                    Field<Button>(form, "okButton").PerformClick();
                }));
                Click(editor, "rbbtnErrorReport");
                // The report starts with its header line and carries the operating system among
                // its details.
                Assert.StartsWith(EditorStrings.ErrorReportingFormErrorReportingLabelErrorHeader + Environment.NewLine, report);
                Assert.Contains("Operating system: ", report);

                string about = null;
                Expect(FormAnswer<AboutDialog>(form =>
                {
                    about = Field<Label>(form, "nameLabel").Text + " " + Field<Label>(form, "versionLabel").Text;
                    Field<Button>(form, "okBtn").PerformClick();
                }));
                Click(editor, "rbbtnAbout");
                // The About dialog's name and version labels join to "YargisEditor Version "
                // followed by the editor assembly's version.
                Assert.Equal("YargisEditor Version " + typeof(EditorContext).Assembly.GetName().Version, about);
            });
        }

        [Fact]
        public void TheMainFormButtonShowsTheGamesWindowAndThenRefreshesTheObjectList()
        {
            Run(editor =>
            {
                // An entity added straight to the session is not counted in the list until
                // something refreshes it.
                editor.GetActiveSession().Objects.Add(new Entity("made by the game"));
                Expect(FormAnswer<MainForm>(form => form.Close()));
                // After the game's main window is closed the editor refreshes its list, so the
                // count goes to 1.
                Click(editor, "rbbtnMainForm");
                Assert.Equal(1, Field<ListView>(editor, "listViewObjects").VirtualListSize);
            });
        }

        [Fact]
        public void AtStartTheTooltipFileSetsTheTooltipsItNames()
        {
            // The file and the names are the program's hidden texts, given as its lookup gives them.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObfuscatedStrings.DecodeString(960012870));
            // One row whose last two fields are the display name and the tooltip that the
            // assertion reads back. The file is written to the base directory before the start
            // reads it.
            File.WriteAllText(file, "ControlName,ParentName,FormName,ControlDisplayName,ControlToolTip\r\n" + string.Join(",",
                ObfuscatedStrings.DecodeString(960008413), ObfuscatedStrings.DecodeString(960015744), ObfuscatedStrings.DecodeString(960030215), "Console", "Opens the Lua console") + "\r\n");
            try
            {
                Run(editor => Assert.Equal("Opens the Lua console", Field<ToolTip>(editor, "toolTip").GetToolTip(Field<RibbonButton>(editor, "rbbtnConsole"))));
            }
            finally
            {
                // Deleted in finally so later starts in this process do not read it.
                File.Delete(file);
            }
        }
    }
}
