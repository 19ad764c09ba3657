// Stand-in for the game library (Yargis.GameSession, players, invoker): a session that loads a level, updates its entities and ends; no physics, AI or drawing; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using NLua.Exceptions;
using XEL;
using Yargis.Components;

namespace Yargis
{
    public delegate void OnSessionEnd();

    /// <summary>
    /// One played (or edited) level: the live entities and types made from the level, the players and the
    /// camera. StartSession starts the first round; the session ends when the level's rules say the game is
    /// over (its rounds have run out of time), raising OnSessionEnd.
    /// </summary>
    public class GameSession : IDisposable
    {
        /// <summary>Where the camera is headed (MoveCamera moves it there).</summary>
        public Vector3 CurrentCameraLocation;

        private readonly Stopwatch roundClock = new Stopwatch();
        private int roundsPlayed;
        private bool ended;

        public event OnSessionEnd OnSessionEnd;

        public GameSession()
        {
            Objects = new EntityList();
            Types = new EntityList();
            SessionObjectTypesStore = new EntityList();
            Players = new PlayerList();
            Camera = new Camera();
            Invoker = new Invoker();
        }

        /// <summary>The live entities.</summary>
        public EntityList Objects { get; private set; }

        /// <summary>The live entity types of the level.</summary>
        public EntityList Types { get; set; }

        /// <summary>The entity types the session can create (the game's types when the session starts).</summary>
        public EntityList SessionObjectTypesStore { get; private set; }

        public Level Level { get; set; }

        public PlayerList Players { get; private set; }

        public Camera Camera { get; private set; }

        /// <summary>Actions queued for the session's next update.</summary>
        public Invoker Invoker { get; private set; }

        /// <summary>Sets the session up (types store, camera) and starts the first round.</summary>
        public virtual void StartSession()
        {
            ended = false;
            roundsPlayed = 0;
            SessionObjectTypesStore.Clear();
            if (Global.TypesStore != null)
            {
                SessionObjectTypesStore.AddRange(Global.TypesStore);
            }
            if (Global.Game != null && Global.Game.GraphicsDevice != null)
            {
                Camera.SetSize(Global.Game.GraphicsDevice.Viewport);
            }
            if (Level != null)
            {
                CurrentCameraLocation = Level.zoomStartLocation;
                Camera.Position = CurrentCameraLocation;
                Camera.Target = CurrentCameraLocation + new Vector3(0f, 0f, -1f);
                Camera.Up = Vector3.Up;
            }
            StartRound();
        }

        /// <summary>Replaces the live entities and types with fresh instances of the level's (keeping their IDs).</summary>
        public virtual void StartRound()
        {
            Objects.DestroyAll();
            Objects.Clear();
            Types.DestroyAll();
            Types.Clear();
            DestroyOrphanedComponents();

            Objects.AddRange(Level.Objects.CreateInstancesPreserveID());
            try
            {
                ParticleTemplate.CreatingTypes = true;
                Types.AddRange(Level.Types.CreateInstancesPreserveID());
            }
            finally
            {
                ParticleTemplate.CreatingTypes = false;
            }

            roundClock.Restart();
            MoveCamera();
        }

        /// <summary>Runs the queued actions, the entities' components and the level's OnUpdate script, moves the camera and ends the round or game when its time is up.</summary>
        public virtual void Update()
        {
            Invoker.Update();
            if (ended)
            {
                return;
            }

            foreach (Entity entity in Objects.ToList())
            {
                if (entity.status == EntityStatus.Active)
                {
                    foreach (IEntityComponent component in entity.Components.ToList())
                    {
                        component.Update();
                    }
                }
            }
            UpdateOrphanedComponents();
            Level?.OnUpdate?.Run();
            MoveCamera();

            GameRules rules = Level == null ? null : Level.Rules;
            if (rules != null && rules.TimeLimit.HasValue && roundClock.Elapsed >= rules.TimeLimit.Value)
            {
                roundsPlayed++;
                // A round time limit ends each round; otherwise the limit is for the whole game.
                if (rules.RoundTimeLimit && roundsPlayed < rules.RoundsPerGame)
                {
                    StartRound();
                }
                else
                {
                    EndSession();
                }
            }
        }

        /// <summary>Drawing is the renderer's part: does nothing.</summary>
        public virtual void Draw()
        {
        }

        /// <summary>Ends the session (once) and raises OnSessionEnd.</summary>
        public virtual void EndSession()
        {
            if (ended)
            {
                return;
            }
            ended = true;
            roundClock.Stop();
            OnSessionEnd?.Invoke();
        }

        /// <summary>
        /// Moves the camera a part of the way to CurrentCameraLocation (all of it when close), keeping the
        /// direction it looks in; a camera without a direction looks straight down at the level.
        /// </summary>
        public void MoveCamera()
        {
            Vector3 position = Camera.Position;
            Vector3 look = Camera.Target - position;
            if (look.LengthSquared() == 0f)
            {
                look = new Vector3(0f, 0f, -1f);
            }

            Vector3 toGo = CurrentCameraLocation - position;
            position = toGo.LengthSquared() < 1f ? CurrentCameraLocation : position + toGo * 0.25f;
            Camera.Position = position;
            Camera.Target = position + look;
        }

        /// <summary>Readies the session's level for saving.</summary>
        public void OnSerialize()
        {
            Level?.OnSerialize();
        }

        /// <summary>
        /// Components left without an entity would be updated and destroyed here; the stand-in's engine
        /// leaves none behind, so there is nothing to do.
        /// </summary>
        public void UpdateOrphanedComponents()
        {
        }

        /// <summary>See <see cref="UpdateOrphanedComponents"/>: there are no orphaned components to destroy.</summary>
        public void DestroyOrphanedComponents()
        {
        }

        /// <summary>Destroys the live entities and types. The level is left as it is; the session may be started again.</summary>
        public void Dispose()
        {
            ended = true;
            OnSessionEnd = null;
            roundClock.Stop();
            Objects.DestroyAll();
            Objects.Clear();
            Types.DestroyAll();
            Types.Clear();
            DestroyOrphanedComponents();
        }

        /// <summary>The game's handler of Lua script errors: writes the error to standard error.</summary>
        public static void HandleScriptError(object sender, LuaScriptException e)
        {
            Console.Error.WriteLine("Script error: " + e.Message);
        }
    }

    /// <summary>Actions queued from any thread and run on the game's next update.</summary>
    public class Invoker
    {
        private readonly List<Action> queue = new List<Action>();

        public void Invoke(Action action)
        {
            lock (queue)
            {
                queue.Add(action);
            }
        }

        /// <summary>Runs the actions queued so far, in order (actions they queue run on the next update).</summary>
        public void Update()
        {
            Action[] actions;
            lock (queue)
            {
                actions = queue.ToArray();
                queue.Clear();
            }
            foreach (Action action in actions)
            {
                action();
            }
        }
    }

    /// <summary>A player of a session.</summary>
    public class Player
    {
        internal Player(string name)
        {
            Name = name;
            currentTotalScores = new PlayerScores();
        }

        internal string Name { get; private set; }

        /// <summary>The player's scores of the game so far.</summary>
        public PlayerScores currentTotalScores { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The players of a session.</summary>
    public class PlayerList : List<Player>
    {
        public void AddAIPlayer()
        {
            Add(new Player("AI player " + Count));
        }
    }

    /// <summary>A player's score total.</summary>
    public class PlayerScores
    {
        internal long Points { get; set; }

        /// <summary>True when this total is above zero and no other player has more.</summary>
        public bool IsGameWinner(PlayerList players)
        {
            return Points > 0 && players.All(p => p.currentTotalScores.Points <= Points);
        }
    }
}
