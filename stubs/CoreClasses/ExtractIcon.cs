// Stand-in for the product's licence library (CoreClasses): a file's icon; not the real library.
using System;
using System.Drawing;

namespace CoreClasses
{
    /// <summary>
    /// The icon associated with a file, or the standard application icon when none can be
    /// extracted (as under Mono).
    /// </summary>
    public class ExtractIcon : IDisposable
    {
        private Icon extracted;

        public ExtractIcon(string path)
        {
            try
            {
                this.extracted = Icon.ExtractAssociatedIcon(path);
            }
            catch (Exception)
            {
                this.extracted = null;
            }
        }

        public Icon Icon
        {
            get { return this.extracted ?? SystemIcons.Application; }
        }

        public void Dispose()
        {
            if (this.extracted != null)
            {
                this.extracted.Dispose();
                this.extracted = null;
            }
        }
    }
}
