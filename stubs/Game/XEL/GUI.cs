// Stand-in for the game's engine layer XEL (XEL.GUI): the in-game GUI as plain data, nothing draws; not the real library.
using System.Collections.Generic;

namespace XEL.GUI
{
    /// <summary>An element of the in-game GUI.</summary>
    public class Control
    {
        public string Name { get; set; }

        public Style Style { get; set; } = new Style();
    }

    /// <summary>A full-screen set of GUI elements.</summary>
    public class Screen : Control
    {
        private readonly List<Control> controls = new List<Control>();

        public void Add(Control control)
        {
            controls.Add(control);
        }
    }

    /// <summary>Holds the screen the game shows.</summary>
    public class GUIManager
    {
        public Screen Screen { get; set; }
    }

    /// <summary>How a GUI element looks and where it sits; named settings go through Set.</summary>
    public class Style
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Scalar2 Location { get; set; }

        public Scalar2 Size { get; set; }

        public IColor BackColor { get; set; }

        public Border Border { get; set; }

        public void Set(string name, object value)
        {
            values[name] = value;
        }
    }

    /// <summary>A length: a fraction of the parent's length plus pixels.</summary>
    public struct Scalar
    {
        public Scalar(float relative, float absolute)
        {
            Relative = relative;
            Absolute = absolute;
        }

        internal float Relative { get; }

        internal float Absolute { get; }
    }

    /// <summary>A pair of lengths (x, y).</summary>
    public struct Scalar2
    {
        public Scalar2(Scalar x, Scalar y)
        {
            X = x;
            Y = y;
        }

        /// <summary>Pixel lengths.</summary>
        public Scalar2(int x, int y)
            : this(new Scalar(0f, x), new Scalar(0f, y))
        {
        }

        internal Scalar X { get; }

        internal Scalar Y { get; }
    }

    /// <summary>A frame of a width in pixels and a colour.</summary>
    public class Border
    {
        public Border(int width, IColor color)
        {
            Width = width;
            Color = color;
        }

        internal int Width { get; }

        internal IColor Color { get; }
    }
}
