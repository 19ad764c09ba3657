using System.Windows.Forms;
using Yargis;

namespace YargisEditor.Tests
{
    /// <summary>The game the editor's code expects behind Global.Game, rendering into a hidden picture box.</summary>
    internal static class TestGame
    {
        private static PictureBox viewport;

        public static YargisGame Ensure()
        {
            if (Global.Game == null)
            {
                viewport = new PictureBox { Width = 800, Height = 600 };
                new YargisGame(new YargisArguments(), viewport.Handle);
            }
            return Global.Game;
        }
    }
}
