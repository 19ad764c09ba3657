/*
 * Checks that ToolTipStore.LoadToolTips reads a CSV file keyed by control, parent and form names
 * into a ToolTip. A row with no tooltip column clears a tip the control already had.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace YargisEditor.Tests
{
    public class ToolTipStoreTests
    {
        [Fact]
        public void TooltipFileSetsAndClearsTheFormsTooltips()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                "ControlName,ParentName,FormName,ControlDisplayName,ControlToolTip\r\n" +
                "btnSave,panel,main,Save,\"Saves the level, \"\"as is\"\"\"\r\n" +
                "btnOpen,panel,main,Open\r\n");
            using (var form = new Form { Name = "main" })
            using (var tips = new ToolTip())
            {
                var panel = new Panel { Name = "panel" };
                var save = new Button { Name = "btnSave", Text = "Save" };
                var open = new Button { Name = "btnOpen", Text = "Open" };
                panel.Controls.Add(save);
                panel.Controls.Add(open);
                form.Controls.Add(panel);
                tips.SetToolTip(open, "designer tip");

                new ToolTipStore(form).LoadToolTips(file, tips);

                // The quoted field keeps its comma, and each doubled quote becomes one, so the CSV
                // text gives Saves the level, "as is".
                Assert.Equal("Saves the level, \"as is\"", tips.GetToolTip(save));
                Assert.Equal("", tips.GetToolTip(open));
            }
            File.Delete(file);
        }
    }
}
