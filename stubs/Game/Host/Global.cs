// Stand-in for the game library (Yargis.Global, Yargis.DebugFlag): the game's shared state; a stand-in, not the real library.
using System;
using System.IO;
using System.Reflection;
using NLua;
using XEL.GUI;

namespace Yargis
{
    /// <summary>The game's shared state: the running game and session, the Lua state and the services.</summary>
    public static class Global
    {
        private static readonly object luaLock = new object();
        private static Lua lua;

        /// <summary>The session being played or edited.</summary>
        public static GameSession Session { get; set; }

        /// <summary>The running game (set when it is created).</summary>
        public static YargisGame Game { get; internal set; }

        /// <summary>The game's entity types.</summary>
        public static EntityList TypesStore
        {
            get { return Game?.ObjectTypesStore; }
        }

        /// <summary>The live entities of the session.</summary>
        public static EntityList Objects
        {
            get { return Session?.Objects; }
        }

        public static GameSettings Settings
        {
            get { return Game?.Settings; }
        }

        public static GUIManager GUI
        {
            get { return Game?.GUI; }
        }

        public static ParticleManager Particles { get; } = new ParticleManager();

        public static PerformanceMonitor Perf { get; } = new PerformanceMonitor();

        /// <summary>The player at this computer.</summary>
        public static Player ActivePlayer { get; } = new Player("Player");

        /// <summary>The game's Lua state, made on first use; Lua's print writes to LuaHelp.LuaDebugOutput.</summary>
        public static Lua Lua
        {
            get
            {
                lock (luaLock)
                {
                    if (lua == null)
                    {
                        lua = new Lua();
                        lua.RegisterFunction("print", typeof(LuaHelp).GetMethod("Print", BindingFlags.NonPublic | BindingFlags.Static));
                    }
                    return lua;
                }
            }
        }

        /// <summary>The game's settings file, in the user's application data folder.</summary>
        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), typeof(Global).Namespace, "Settings.json"); }
        }
    }

    /// <summary>Debugging switches of the game (YargisGame.DebugFlags).</summary>
    public enum DebugFlag
    {
        DrawAnimation,
        DrawSelectionPoints,
        NoParticlesInSession,
    }
}
