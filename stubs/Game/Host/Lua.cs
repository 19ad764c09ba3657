// Stand-in for the game library's Lua support (Yargis.LuaRunner, LuaHelp, LuaGamePlay) on a real NLua state; a stand-in, not the real library.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NLua;
using NLua.Exceptions;
using Newtonsoft.Json;

namespace Yargis
{
    /// <summary>A Lua script kept by a level or component, run by the game through Global.Lua.</summary>
    public class LuaRunner
    {
        private static EventHandler<LuaScriptException> errorHandler;

        public LuaRunner(string code)
        {
            Code = code;
        }

        /// <summary>Raised with the error of a script that fails.</summary>
        public static event EventHandler<LuaScriptException> ErrorHandler
        {
            add { errorHandler += value; }
            remove { errorHandler -= value; }
        }

        [JsonProperty]
        public string Code { get; private set; }

        public static implicit operator LuaRunner(string code)
        {
            return new LuaRunner(code);
        }

        /// <summary>Runs the script through Global.Lua; a script error is reported through ErrorHandler.</summary>
        public void Run()
        {
            try
            {
                Global.Lua.DoString(Code ?? string.Empty, "LuaRunner");
            }
            catch (LuaScriptException e)
            {
                errorHandler?.Invoke(this, e);
            }
        }

        /// <summary>Writes the script error to the Lua debug output.</summary>
        public static void DefaultErrorHandler(object sender, LuaScriptException e)
        {
            LuaHelp.WriteLine("Lua error: " + e.Message);
        }

        public override string ToString()
        {
            return Code ?? string.Empty;
        }
    }

    /// <summary>Output and helpers for scripts.</summary>
    public static class LuaHelp
    {
        private static readonly object outputLock = new object();
        private static TextWriter luaDebugOutput;

        /// <summary>Where script output goes; null sends it to standard output.</summary>
        public static TextWriter LuaDebugOutput
        {
            set
            {
                lock (outputLock)
                {
                    luaDebugOutput = value;
                }
            }
        }

        public static void Write(string text)
        {
            lock (outputLock)
            {
                (luaDebugOutput ?? Console.Out).Write(text);
            }
        }

        public static void WriteLine(string text)
        {
            lock (outputLock)
            {
                (luaDebugOutput ?? Console.Out).WriteLine(text);
            }
        }

        /// <summary>Runs <paramref name="code"/> once for each entity of <paramref name="list"/>, with the entity in the Lua global <c>entity</c>.</summary>
        public static void ForEach(EntityList list, string code)
        {
            Lua lua = Global.Lua;
            try
            {
                foreach (Entity entity in list.ToList())
                {
                    lua["entity"] = entity;
                    lua.DoString(code, "ForEach");
                }
            }
            finally
            {
                lua["entity"] = null;
            }
        }

        /// <summary>Lua's print: the arguments as Lua writes them, separated by tabs, as one line.</summary>
        private static void Print(params object[] args)
        {
            WriteLine(string.Join("\t", (args ?? new object[] { null }).Select(ToLuaText)));
        }

        private static string ToLuaText(object value)
        {
            if (value == null)
            {
                return "nil";
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is LuaTable)
            {
                return "table";
            }
            if (value is LuaFunction)
            {
                return "function";
            }
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }
    }

    /// <summary>Switches of the game's Lua functions.</summary>
    public static class LuaGamePlay
    {
        /// <summary>Whether scripts may switch to another level.</summary>
        public static bool EnableSwitchLevel { get; set; } = true;
    }
}
