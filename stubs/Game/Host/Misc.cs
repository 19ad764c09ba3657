// Stand-in for the game library's helpers (Yargis.ErrorHandler, FileNames, MiscUtils, PreviewRenderer, Draw3D, CalculationHelp, ParticleManager, PerformanceMonitor, Test, MazeTestWorld): real math, files and level building; drawing and particles do nothing; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XEL;
using Yargis.Components;

namespace Yargis
{
    /// <summary>Reports the errors nothing else catches: a message box, and the details written to a file.</summary>
    public static class ErrorHandler
    {
        private static string errorTitle;
        private static string errorMessage;
        private static string errorFileName;
        private static Exception lastError;

        /// <summary>Set when the user has run their own code (e.g. from the console), which error reports take into account.</summary>
        public static bool TamperBit { get; set; }

        /// <summary>
        /// From now on an exception that nothing catches is shown in a message box (<paramref name="title"/>,
        /// <paramref name="message"/>) and its details are written to <paramref name="fileName"/>.
        /// </summary>
        public static void InstallErrorHandler(string title, string message, string fileName)
        {
            errorTitle = title;
            errorMessage = message;
            errorFileName = fileName;
            Application.ThreadException -= OnThreadException;
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        /// <summary>The report of <paramref name="exception"/> (or, when null, of the last error reported) under the given headings.</summary>
        public static string GenerateErrorMessage(string errorHeader, string messageHeader, string stackTraceHeader, Exception exception)
        {
            Exception error = exception ?? lastError;
            StringBuilder text = new StringBuilder();
            text.AppendLine(errorHeader);
            text.AppendLine(error == null ? "No error has been reported." : error.GetType().FullName);
            text.AppendLine("Game library version: " + typeof(ErrorHandler).Assembly.GetName().Version);
            text.AppendLine("Operating system: " + Environment.OSVersion);
            text.AppendLine("Runtime: " + Environment.Version);
            if (TamperBit)
            {
                text.AppendLine("User code has been run in this session.");
            }
            if (error != null)
            {
                text.AppendLine();
                text.AppendLine(messageHeader);
                text.AppendLine(error.Message);
                text.AppendLine();
                text.AppendLine(stackTraceHeader);
                text.AppendLine(error.ToString());
            }
            return text.ToString();
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Report(e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Report(e.ExceptionObject as Exception);
        }

        private static void Report(Exception error)
        {
            // Mono aborts background threads (the splash's) when the program ends: that is no error.
            if (error is ThreadAbortException)
                return;
            lastError = error;
            string report = GenerateErrorMessage(EditorStrings.ErrorReportingFormErrorReportingLabelErrorHeader, EditorStrings.ErrorReportingFormErrorReportingLabelMessageHeader, EditorStrings.ErrorReportingFormErrorReportingLabelStackTraceHeader, error);
            string written = string.Empty;
            if (!string.IsNullOrEmpty(errorFileName))
            {
                try
                {
                    string path = Path.GetFullPath(errorFileName);
                    File.WriteAllText(path, report);
                    written = "\n\n" + path;
                }
                catch (Exception)
                {
                    // The report cannot be written; the message box still shows the error.
                }
            }
            MessageBox.Show(errorMessage + "\n\n" + (error == null ? string.Empty : error.Message) + written, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>The game's folders.</summary>
    public static class FileNames
    {
        /// <summary>The folder where levels are kept by default (in the user's documents; made when missing).</summary>
        public static string StorageContainerPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), typeof(FileNames).Namespace, "Levels");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class MiscUtils
    {
        /// <summary>Throws an ArgumentException when the path (or its file name) holds characters that are not allowed.</summary>
        public static void ThrowOnIllegalPath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("The path holds characters that are not allowed: " + path, "path");
            }
        }
    }

    /// <summary>Renders pictures of a session. Drawing is the renderer's part: the pictures are blank.</summary>
    public static class PreviewRenderer
    {
        private const int SmallWidth = 320;
        private const int SmallHeight = 240;

        /// <summary>A level thumbnail: small (320 x 240) or of the viewport's size.</summary>
        public static Texture2D RenderPreview(GameSession session, bool small)
        {
            return small ? new Texture2D(Device(), SmallWidth, SmallHeight) : RenderViewport();
        }

        /// <summary>A capture of the session, of the viewport's size.</summary>
        public static Texture2D RenderSession(GameSession session, bool wholeLevel, bool areaOnly)
        {
            return RenderViewport();
        }

        private static Texture2D RenderViewport()
        {
            GraphicsDevice device = Device();
            Viewport viewport = device == null ? default(Viewport) : device.Viewport;
            return new Texture2D(device, Math.Max(1, viewport.Width), Math.Max(1, viewport.Height));
        }

        private static GraphicsDevice Device()
        {
            return Global.Game?.GraphicsDevice;
        }
    }

    /// <summary>3D drawing helpers. Drawing is the renderer's part; the screen positions are real.</summary>
    public static class Draw3D
    {
        /// <summary>
        /// Where a box of <paramref name="size"/> around <paramref name="location"/> appears on the screen, in
        /// viewport pixels: [0] its top-left corner, [1] the centre (the location), [2] its bottom-right corner.
        /// </summary>
        public static Vector2[] ObjectLocationOnScreen(Viewport viewport, Camera camera, Vector3 location, float size)
        {
            Matrix projection = camera.Projection;
            Matrix view = camera.View;
            Vector3 half = new Vector3(size / 2f, size / 2f, 0f);
            Vector3 a = viewport.Project(location - half, projection, view, Matrix.Identity);
            Vector3 centre = viewport.Project(location, projection, view, Matrix.Identity);
            Vector3 b = viewport.Project(location + half, projection, view, Matrix.Identity);
            return new Vector2[]
            {
                new Vector2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)),
                new Vector2(centre.X, centre.Y),
                new Vector2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)),
            };
        }

        public static void DrawCross3D(Camera camera, GraphicsDevice device, Color color, Vector3 center, float size)
        {
        }

        public static void DrawLine3D(Camera camera, GraphicsDevice device, Color color, Vector3 start, Vector3 end)
        {
        }
    }

    public static class CalculationHelp
    {
        /// <summary>The distance between two points.</summary>
        public static double Distance2D(Vector2 a, Vector2 b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }

    /// <summary>The game's particle systems; particles are the engine's part, so there are none.</summary>
    public class ParticleManager
    {
        public void ClearParticles()
        {
        }

        public void UpdateAllParticleSystems(float elapsedSeconds)
        {
        }
    }

    /// <summary>Timers of the game's work, by name.</summary>
    public class PerformanceMonitor
    {
        public StopwatchTable monitors { get; } = new StopwatchTable();

        /// <summary>Stopwatches by name; asking for a name not seen before adds a stopped stopwatch for it.</summary>
        public sealed class StopwatchTable : Dictionary<string, Stopwatch>
        {
            public new Stopwatch this[string name]
            {
                get
                {
                    Stopwatch stopwatch;
                    if (!TryGetValue(name, out stopwatch))
                    {
                        stopwatch = new Stopwatch();
                        Add(name, stopwatch);
                    }
                    return stopwatch;
                }
                set
                {
                    base[name] = value;
                }
            }
        }
    }

    /// <summary>Builds levels and walls for trying things out.</summary>
    public static class Test
    {
        /// <summary>A new, empty level of 8000 x 6000 units centred on the origin.</summary>
        public static Level BuildTestLevel(EntityList typesStore)
        {
            Level level = new Level();
            level.Borders = new Borders(8000, 6000);
            return level;
        }

        /// <summary>
        /// A wall from <paramref name="start"/> to <paramref name="end"/>, moved by <paramref name="offset"/>: an
        /// instance of the store's first wall type, or a new wall entity when the store has none.
        /// </summary>
        public static Entity CreateWall(EntityList typesStore, Vector3 start, Vector3 end, Vector3 offset, float thickness, float height)
        {
            Entity wallType = typesStore == null ? null : typesStore.FirstOrDefault(e => e.type == EntityType.Wall);
            Entity wall = wallType != null ? wallType.CreateInstance() : new Entity("Wall") { type = EntityType.Wall };
            Vector3 along = end - start;
            MazeTestWorld.PlaceWall(wall, offset + (start + end) / 2f, along, thickness, height);
            return wall;
        }
    }

    /// <summary>Builds mazes of walls.</summary>
    public static class MazeTestWorld
    {
        /// <summary>
        /// The inner walls of a random maze (every cell reachable from every other) of square cells of
        /// <paramref name="cellSize"/> filling <paramref name="area"/>'s size around <paramref name="center"/>; each
        /// wall is an instance of <paramref name="wallType"/>.
        /// </summary>
        public static EntityList new_setupMazeMode(Entity wallType, Borders area, int cellSize, Vector2 center)
        {
            EntityList walls = new EntityList();
            if (wallType == null || cellSize <= 0)
            {
                return walls;
            }

            int columns = Math.Max(1, area.Width / cellSize);
            int rows = Math.Max(1, area.Height / cellSize);
            // openEast[x, y]: a passage from cell (x, y) to (x + 1, y); openNorth[x, y]: to (x, y + 1).
            bool[,] openEast = new bool[columns, rows];
            bool[,] openNorth = new bool[columns, rows];
            bool[,] visited = new bool[columns, rows];
            Stack<int[]> path = new Stack<int[]>();
            visited[0, 0] = true;
            path.Push(new[] { 0, 0 });
            while (path.Count > 0)
            {
                int[] cell = path.Peek();
                int x = cell[0];
                int y = cell[1];
                List<int[]> next = new List<int[]>();
                if (x + 1 < columns && !visited[x + 1, y]) next.Add(new[] { x + 1, y });
                if (x > 0 && !visited[x - 1, y]) next.Add(new[] { x - 1, y });
                if (y + 1 < rows && !visited[x, y + 1]) next.Add(new[] { x, y + 1 });
                if (y > 0 && !visited[x, y - 1]) next.Add(new[] { x, y - 1 });
                if (next.Count == 0)
                {
                    path.Pop();
                    continue;
                }
                int[] to = next[Rand.Int(next.Count)];
                if (to[0] != x)
                {
                    openEast[Math.Min(x, to[0]), y] = true;
                }
                else
                {
                    openNorth[x, Math.Min(y, to[1])] = true;
                }
                visited[to[0], to[1]] = true;
                path.Push(to);
            }

            float left = center.X - columns * cellSize / 2f;
            float bottom = center.Y - rows * cellSize / 2f;
            for (int x = 0; x < columns; x++)
            {
                for (int y = 0; y < rows; y++)
                {
                    if (x + 1 < columns && !openEast[x, y])
                    {
                        Entity wall = wallType.CreateInstance();
                        PlaceWall(wall, new Vector3(left + (x + 1) * cellSize, bottom + (y + 0.5f) * cellSize, 0f), new Vector3(0f, cellSize, 0f), 0f, 0f);
                        walls.Add(wall);
                    }
                    if (y + 1 < rows && !openNorth[x, y])
                    {
                        Entity wall = wallType.CreateInstance();
                        PlaceWall(wall, new Vector3(left + (x + 0.5f) * cellSize, bottom + (y + 1) * cellSize, 0f), new Vector3(cellSize, 0f, 0f), 0f, 0f);
                        walls.Add(wall);
                    }
                }
            }
            return walls;
        }

        /// <summary>
        /// Puts a wall's world component (added when missing) at <paramref name="center"/>, turned along
        /// <paramref name="along"/> and stretched to its length; a positive <paramref name="thickness"/> and
        /// <paramref name="height"/> set its other two sizes (else they stay as they are).
        /// </summary>
        internal static void PlaceWall(Entity wall, Vector3 center, Vector3 along, float thickness, float height)
        {
            WorldComponent world = wall.GetComp<WorldComponent>();
            if (world == null)
            {
                wall.Components.Add(CompFactory.World(center));
                wall.Components.SetOwner(wall);
                world = wall.GetComp<WorldComponent>();
            }
            world.Location = center;
            world.World.Rotation = new Vector3(world.World.Rotation.X, world.World.Rotation.Y, (float)Math.Atan2(along.Y, along.X));
            world.World.scale.X = (float)Math.Sqrt(along.X * along.X + along.Y * along.Y);
            if (thickness > 0f)
            {
                world.World.scale.Y = thickness;
            }
            if (height > 0f)
            {
                world.World.scale.Z = height;
            }
        }
    }
}
