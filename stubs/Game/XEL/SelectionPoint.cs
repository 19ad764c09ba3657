// Stand-in for the game's engine layer XEL (XEL.SelectionPoint): a plain box around a point; not the real library.
using Microsoft.Xna.Framework;

namespace XEL
{
    /// <summary>A box (Center, Size) by which the editor picks and drags part of an entity.</summary>
    public class SelectionPoint
    {
        public SelectionPoint(Vector3 center, Vector3 size, bool doNotGridAlign = false)
        {
            Center = center;
            Size = size;
            DoNotGridAlign = doNotGridAlign;
        }

        public Vector3 Center { get; }

        /// <summary>The box's extent on each axis (it reaches Size / 2 either side of Center).</summary>
        public Vector3 Size { get; }

        /// <summary>True when grid snapping should leave this point off the grid.</summary>
        public bool DoNotGridAlign { get; }

        /// <summary>Drawing is the renderer's part: does nothing.</summary>
        public void Draw(Camera camera, Color color)
        {
        }
    }
}
