// Stand-in for the product's licence library (CoreClasses): its shared state; not the real library.
using System.Windows.Forms;

namespace CoreClasses
{
    public static class Global
    {
        /// <summary>
        /// The splash form shown while the program starts, closed by Activation.CloseSplash.
        /// </summary>
        public static Form frmSplash { get; set; }
    }
}
