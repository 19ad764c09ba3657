// Stand-in for the product's licence library (CoreClasses): the XNA install check; not the real library.
namespace CoreClasses
{
    public static class XNAInstallStatus
    {
        /// <summary>
        /// Nothing to do: the XNA stand-in is built with the editor, so it is always there.
        /// </summary>
        public static void HandleXNANotInstalled()
        {
        }
    }
}
