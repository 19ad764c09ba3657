// Stand-in for the product's licence library (CoreClasses): command-line parsing; not the real library.
using System;

namespace CoreClasses
{
    /// <summary>
    /// The program's arguments: the switches -debug and -verbose (also /debug and /verbose, in any
    /// case) and one extra argument. Any other argument starting with '-' is a switch too; one
    /// starting with '/' is not, since it may be a path.
    /// </summary>
    public class CommandLineOptions
    {
        private readonly bool debugMode;
        private readonly bool verbose;
        private readonly string extraArgument;

        public CommandLineOptions(string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                if (IsSwitch(arg, "debug"))
                    this.debugMode = true;
                else if (IsSwitch(arg, "verbose"))
                    this.verbose = true;
                else if (!arg.StartsWith("-", StringComparison.Ordinal) && this.extraArgument == null)
                    this.extraArgument = arg;
            }
        }

        public bool GetDebugMode()
        {
            return this.debugMode;
        }

        public bool GetVerbose()
        {
            return this.verbose;
        }

        /// <summary>
        /// The first argument that is not a switch, or null.
        /// </summary>
        public string GetExtraArgument()
        {
            return this.extraArgument;
        }

        private static bool IsSwitch(string arg, string name)
        {
            return arg.Length == name.Length + 1 && (arg[0] == '-' || arg[0] == '/')
                && string.Compare(arg, 1, name, 0, name.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
