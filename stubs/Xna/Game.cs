// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Game): a WinForms timer loop; not the real library.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The game loop. Run() calls Initialize and LoadContent, then runs the WinForms message loop of
    /// the calling thread, in which a timer of about 60 Hz calls Update and then Draw, until Exit().
    /// </summary>
    public class Game : IDisposable
    {
        /// <summary>Seconds that the last frame of the running loop took (read by XEL.Xel.DeltaTime).</summary>
        internal static float LastFrameSeconds;

        private readonly GameTime gameTime = new GameTime();
        private readonly Stopwatch clock = new Stopwatch();
        private Timer timer;
        private bool running;
        private bool exitRequested;
        private bool inFrame;

        public GraphicsDevice GraphicsDevice { get; protected set; }

        /// <summary>True while one of the application's forms is the active window.</summary>
        public bool IsActive
        {
            get { return Form.ActiveForm != null; }
        }

        public void Run()
        {
            Initialize();
            LoadContent();
            if (exitRequested)
            {
                return;
            }

            timer = new Timer();
            timer.Interval = 16;
            timer.Tick += OnTick;
            clock.Restart();
            timer.Start();
            running = true;
            try
            {
                Application.Run();
            }
            finally
            {
                running = false;
                StopTimer();
            }
        }

        /// <summary>Stops the loop: no further Update or Draw, and Run() returns.</summary>
        public void Exit()
        {
            exitRequested = true;
            StopTimer();
            if (running)
            {
                Application.ExitThread();
            }
        }

        public void Dispose()
        {
            StopTimer();
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            // A modal dialog opened by Update or Draw pumps messages; its ticks must not run a
            // frame inside the frame.
            if (inFrame || exitRequested)
            {
                return;
            }
            inFrame = true;
            try
            {
                TimeSpan now = clock.Elapsed;
                gameTime.ElapsedGameTime = now - gameTime.TotalGameTime;
                gameTime.TotalGameTime = now;
                LastFrameSeconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
                Update(gameTime);
                if (!exitRequested)
                {
                    Draw(gameTime);
                }
            }
            catch (Exception ex)
            {
                // Report it the way WinForms reports an exception from an event handler (Mono's
                // timer would otherwise let it escape Application.Run).
                Application.OnThreadException(ex);
            }
            finally
            {
                inFrame = false;
            }
        }
    }

    /// <summary>The time of the game loop.</summary>
    public class GameTime
    {
        /// <summary>Time since the previous frame.</summary>
        public TimeSpan ElapsedGameTime { get; internal set; }

        /// <summary>Time since the loop started.</summary>
        public TimeSpan TotalGameTime { get; internal set; }
    }

    /// <summary>Holds the graphics settings of a game; the device itself is the game's GraphicsDevice.</summary>
    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
        }

        public GraphicsProfile GraphicsProfile { get; set; } = GraphicsProfile.Reach;
    }
}
