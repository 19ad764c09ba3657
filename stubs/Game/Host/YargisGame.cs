// Stand-in for the game library (Yargis.YargisGame, YargisArguments, ModLoader): the game loop on the XNA stand-in, running the session; no content, drawing or sound; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XEL.GUI;

namespace Yargis
{
    /// <summary>The game, drawing into the window whose handle it is given.</summary>
    public class YargisGame : Game
    {
        private bool contentLoaded;

        public YargisGame(YargisArguments args, IntPtr handle)
        {
            Global.Game = this;
            GraphicsDevice = new GraphicsDevice(handle);
            GDM = new GraphicsDeviceManager(this);
            Settings = new GameSettings();
            Invoker = new Invoker();
            GUI = new GUIManager();
            ObjectTypesStore = new EntityList();
            DebugFlags = new Dictionary<DebugFlag, bool>();
            foreach (DebugFlag flag in Enum.GetValues(typeof(DebugFlag)))
            {
                DebugFlags[flag] = false;
            }
            CenterText = new CenterTextDisplay();
            Music = new MusicManager();
        }

        /// <summary>Raised once, when the game has loaded its content.</summary>
        public event Action LoadContentDone;

        public GraphicsDeviceManager GDM { get; private set; }

        public GameSettings Settings { get; private set; }

        /// <summary>Actions queued for the game's next update.</summary>
        public Invoker Invoker { get; private set; }

        public GUIManager GUI { get; private set; }

        /// <summary>The game's entity types.</summary>
        public EntityList ObjectTypesStore { get; private set; }

        public Dictionary<DebugFlag, bool> DebugFlags { get; private set; }

        public CenterTextDisplay CenterText { get; private set; }

        public MusicManager Music { get; private set; }

        /// <summary>The session being played or edited (Global.Session).</summary>
        public GameSession Session
        {
            get { return Global.Session; }
        }

        /// <summary>Whether the game's window is active.</summary>
        public bool IsActive_Real
        {
            get { return IsActive; }
        }

        /// <summary>Shows the load status on the splash, if one is up.</summary>
        public void SetWindowsLoadStatus(string status)
        {
            YargisSplashForm.Current?.SetLoadStatus(status);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            if (!contentLoaded)
            {
                contentLoaded = true;
                LoadContentDone?.Invoke();
            }
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Invoker.Update();
            Global.Session?.Update();
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Global.Session?.Draw();
        }
    }

    /// <summary>The game's command line.</summary>
    public class YargisArguments
    {
        public YargisArguments()
        {
        }

        /// <summary>The game's switches are read from the command line; the stand-in has none.</summary>
        public YargisArguments(string[] args)
        {
        }
    }

    /// <summary>The text shown in the middle of the game's screen (drawing it is the renderer's part).</summary>
    public class CenterTextDisplay
    {
        /// <summary>Removes the text shown; the stand-in shows none.</summary>
        public void Clear()
        {
        }
    }

    /// <summary>The game's music.</summary>
    public class MusicManager
    {
        /// <summary>The songs by name; the stand-in has no music content, so there are none.</summary>
        public Dictionary<string, object> Songs { get; } = new Dictionary<string, object>();
    }

    /// <summary>Finds the assemblies the game looks for types in: its own, the editor's and the mods'.</summary>
    public class ModLoader
    {
        private static readonly List<Assembly> searchAssemblies = new List<Assembly>();

        public static List<Assembly> SearchAssemblies
        {
            get { return searchAssemblies; }
        }

        /// <summary>Starts the list with the game's assembly and the program's.</summary>
        public void Initialize()
        {
            AddAssembly(typeof(ModLoader).Assembly);
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                AddAssembly(entry);
            }
        }

        /// <summary>Loads every assembly (*.dll) in the folder Mods/<paramref name="name"/> beside the program.</summary>
        public void LoadMod(string name)
        {
            string folder = Path.Combine("Mods", name);
            if (!Directory.Exists(folder))
            {
                Console.Error.WriteLine("Mod '" + name + "' not found: there is no folder " + Path.GetFullPath(folder) + ".");
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories))
            {
                try
                {
                    AddAssembly(Assembly.LoadFrom(Path.GetFullPath(file)));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Mod '" + name + "': could not load " + file + ": " + ex.Message);
                }
            }
        }

        private static void AddAssembly(Assembly assembly)
        {
            lock (searchAssemblies)
            {
                if (!searchAssemblies.Contains(assembly))
                {
                    searchAssemblies.Add(assembly);
                }
            }
        }
    }
}
