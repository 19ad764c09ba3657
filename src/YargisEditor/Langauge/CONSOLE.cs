namespace YargisEditor.Langauge
{
    /// <summary>
    /// Texts of the Lua console.
    /// </summary>
    public static class CONSOLE
    {
        /// <summary>
        /// The prompt written before each command.
        /// </summary>
        public static string CONSOLE_BEGIN
        {
            get { return "> "; }
        }

        /// <summary>
        /// Ends an echoed command line; the text box needs the Windows line break.
        /// </summary>
        public static string CONSOLE_LINE
        {
            get { return "\r\n"; }
        }

        public static string CONSOLE_EXCEPTION
        {
            get { return "Error: "; }
        }

        public static string BUFFER_MAX_SIZE
        {
            get { return "The console buffer cannot hold that many characters."; }
        }
    }
}
