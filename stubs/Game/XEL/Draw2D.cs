// Stand-in for the game's engine layer XEL (XEL.Graphics.Draw2D): drawing is the renderer's part, so it does nothing; not the real library.
namespace XEL.Graphics
{
    public static class Draw2D
    {
        public static void Rectangle(IColor color, Microsoft.Xna.Framework.Rectangle rectangle)
        {
        }
    }
}
