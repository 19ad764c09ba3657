// Stand-in for the game library's interface parts (Yargis.GUI, Yargis.GUI.Screens, Yargis.Auxiliary): plain GUI data, nothing draws; a stand-in, not the real library.
using XEL.GUI;

namespace Yargis.GUI
{
    /// <summary>The in-game chat.</summary>
    public static class Chat
    {
        /// <summary>The chat box at (<paramref name="x"/>, <paramref name="y"/>) pixels, of the given size.</summary>
        public static Control CreateChatBox(int x, int y, Scalar width, Scalar height, bool visible)
        {
            Control chatBox = new Control { Name = "chatBox" };
            chatBox.Style.Location = new Scalar2(x, y);
            chatBox.Style.Size = new Scalar2(width, height);
            chatBox.Style.Set("Visible", visible);
            return chatBox;
        }
    }

    /// <summary>The map of the level in a corner of the screen.</summary>
    public class MiniMap : Control
    {
    }

    /// <summary>The game's handling of interface input.</summary>
    public static class UIInput
    {
        /// <summary>Set to have the game skip the interface's input once (e.g. after typing in a console).</summary>
        public static bool SkipUIInput { get; set; }
    }
}

namespace Yargis.GUI.Screens
{
    /// <summary>Parts of the in-game combat screen.</summary>
    public static class CombatScreen
    {
        /// <summary>The panel with the round's remaining time.</summary>
        public static Control CreateTimerPanel()
        {
            return new Control { Name = "timerPanel" };
        }

        /// <summary>The list of the level's objectives.</summary>
        public static Control CreateObjectivesList()
        {
            return new Control { Name = "objectivesList" };
        }
    }
}

namespace Yargis.Auxiliary
{
    using System.Windows.Forms;

    /// <summary>Helpers for the game's dialogs.</summary>
    public static class DialogService
    {
        /// <summary>Puts <paramref name="text"/> (formatted text, as HTML) and <paramref name="id"/> (its plain text) on the clipboard.</summary>
        public static void SetClipboardWithID(string text, string id)
        {
            DataObject data = new DataObject();
            data.SetData(DataFormats.Html, text);
            data.SetData(DataFormats.UnicodeText, id);
            Clipboard.SetDataObject(data, true);
        }
    }
}
