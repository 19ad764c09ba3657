// Stand-in for the product's licence library (CoreClasses): thread set-up; not the real library.
using System.Globalization;
using System.Threading;

namespace CoreClasses
{
    public static class Threads
    {
        /// <summary>
        /// Sets the current thread's culture and UI culture to the invariant culture.
        /// </summary>
        public static void SetThreadCulture()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }
    }
}
