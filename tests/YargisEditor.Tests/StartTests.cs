/*
 * Starts the editor three ways. First as a separate mono process: the start must stop at the
 * activation check, print "not activated" to standard error and end with exit code 0 within a
 * minute. Then twice in process through EditorHarness.Run, which hands the shown window to a
 * script and closes it when the script returns. Those two runs check a fresh start's empty level,
 * also set as Global.Session, and that a mod named after -debug is loaded from the Mods folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Yargis;

namespace YargisEditor.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartStopsAtTheRefusedActivationAndTheProcessEnds()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YargisEditor.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process editor = Process.Start(start))
            {
                // Standard error is read to its end before waiting, so a full pipe cannot hold the
                // process up while the test waits for it to exit.
                string errors = editor.StandardError.ReadToEnd();
                Assert.True(editor.WaitForExit(60000), "the refused start did not end");
                Assert.Contains("not activated", errors);
                Assert.Equal(0, editor.ExitCode);
            }
        }

        [Fact]
        public void BehindTheCheckTheWindowOpensOnANewEmptyLevelAndClosingEndsTheGame()
        {
            EditorContext opened = null;
            EditorHarness.Run(editor =>
            {
                opened = editor;
                EditorSession session = editor.GetActiveSession();
                Assert.NotNull(session);
                Assert.Same(session, Global.Session);
                Assert.Empty(session.Objects);
                Assert.Equal(0, EditorHarness.AllControls(editor).OfType<ListView>().Single().VirtualListSize);
                Assert.StartsWith(EditorStrings.File_SaveLoad_NoName, editor.Text);
                Assert.Single(EditorHarness.AllControls(editor).OfType<PropertyGrid>());
                Assert.True(editor.gameViewport.Visible);
            });
            // The window is kept in opened so that, once Run has closed it, the test can check it
            // was disposed.
            Assert.True(opened.IsDisposed);
        }

        [Fact]
        public void AModNamedOnTheCommandLineIsLoadedWhenTheWindowIsShown()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mods", "testmod");
            Directory.CreateDirectory(folder);
            // Any loadable assembly serves as the mod: it is copied in as mod.dll and then looked
            // for by its assembly name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xunit.abstractions.dll"), Path.Combine(folder, "mod.dll"), true);
            try
            {
                EditorHarness.Run(editor => Assert.Contains(ModLoader.SearchAssemblies, a => a.GetName().Name == "xunit.abstractions"), "-debug", "testmod");
            }
            finally
            {
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mods"), true);
            }
        }
    }
}
