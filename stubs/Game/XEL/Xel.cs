// Stand-in for the game's engine layer XEL (Xel, its graphics and input parts, XEL.Input): plain state, no drawing; not the real library.
using Microsoft.Xna.Framework.Graphics;
using XEL.Input;

namespace XEL
{
    /// <summary>The engine's global services.</summary>
    public static class Xel
    {
        public static XelGraphics Graphics { get; } = new XelGraphics();

        public static XelInput Input { get; } = new XelInput();

        /// <summary>Seconds that the running game loop's last frame took.</summary>
        public static float DeltaTime
        {
            get { return Microsoft.Xna.Framework.Game.LastFrameSeconds; }
        }
    }

    public class XelGraphics
    {
        /// <summary>Drawing is the renderer's part: the batch does nothing.</summary>
        public SpriteBatch SpriteBatch { get; } = new SpriteBatch();

        public bool ShowComputerMouse { get; set; }

        public bool ShowGameMouse { get; set; }
    }

    public class XelInput
    {
        public MouseInput Mouse { get; } = new MouseInput();
    }
}

namespace XEL.Input
{
    public class MouseInput
    {
        /// <summary>Wheel movement the host adds for the game to consume.</summary>
        public int ScrollAdjustment { get; set; }
    }

    /// <summary>Only named by the editor (a dictionary key type); no member is used.</summary>
    public class InputChange
    {
    }
}
