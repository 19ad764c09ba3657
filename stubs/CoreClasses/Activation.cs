// Stand-in for the product's licence library (CoreClasses): the activation check, which always refuses; not the real library.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CoreClasses
{
    /// <summary>
    /// The product's licence check. This stand-in has no licence to check against, so it always
    /// refuses: it makes no key, reads no key file and shows no window.
    /// </summary>
    public class Activation
    {
        public Activation(string errorTitle, int a, int b, string customerIdLabel, Icon icon, string productKeyLabel, string resourcePath, string settingsFile, object arg8, bool arg9, bool arg10)
        {
        }

        /// <summary>
        /// Always false: the editor is not activated. The splash is closed, since the program ends
        /// here.
        /// </summary>
        public bool Activated()
        {
            Console.Error.WriteLine("The editor is not activated.");
            CloseSplash();
            return false;
        }

        /// <summary>
        /// Closes Global.frmSplash, if set, on the thread that owns it. A splash whose window does
        /// not exist yet is closed as soon as it is created; one already closed is left alone.
        /// </summary>
        public static void CloseSplash()
        {
            Form splash = Global.frmSplash;
            if (splash == null || splash.IsDisposed)
                return;

            int closed = 0;
            MethodInvoker close = delegate
            {
                if (Interlocked.Exchange(ref closed, 1) == 0 && !splash.IsDisposed)
                    splash.Close();
            };
            EventHandler closeWhenCreated = null;
            closeWhenCreated = delegate
            {
                splash.HandleCreated -= closeWhenCreated;
                splash.BeginInvoke(close);
            };

            try
            {
                splash.HandleCreated += closeWhenCreated;
                if (splash.IsHandleCreated)
                {
                    splash.HandleCreated -= closeWhenCreated;
                    if (splash.InvokeRequired)
                        splash.BeginInvoke(close);
                    else
                        close();
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
