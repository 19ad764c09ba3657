// Stand-in for the game library (Yargis.Entity and its kin): the real data model of an entity (IDs, components, children, deep copies); a stand-in, not the real library.
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Newtonsoft.Json;
using Yargis.Components;

namespace Yargis
{
    /// <summary>Hooks run before an object is saved and after it is loaded.</summary>
    public interface IGameSerializable
    {
        void OnSerialize();

        void OnDeserialize();
    }

    /// <summary>
    /// An object of the game: a named set of components with optional child entities. Each entity gets a
    /// unique ID on creation; a loaded entity keeps its saved ID.
    /// </summary>
    public class Entity : IGameSerializable
    {
        private static long lastID;
        private static readonly object idLock = new object();

        private long id;
        private ComponentManager components;
        private EntityList objects;

        public Entity()
        {
            id = NextID();
            Name = string.Empty;
            TemplateName = string.Empty;
            status = EntityStatus.Active;
            Components = new ComponentManager();
            Objects = new EntityList();
        }

        public Entity(string name, params IEntityComponent[] components)
            : this()
        {
            Name = name ?? string.Empty;
            if (components != null)
            {
                Components.AddRange(components);
            }
            Components.SetOwner(this);
        }

        /// <summary>Unique among the entities of this run; loading an entity raises the counter past its ID.</summary>
        [JsonProperty]
        public long ID
        {
            get
            {
                return id;
            }
            private set
            {
                id = value;
                RaiseCounter(value);
            }
        }

        public string Name { get; set; }

        /// <summary>The name of the type (template) this entity was made from.</summary>
        public string TemplateName { get; set; }

        /// <summary>The game version the entity's template data is up to date with (e.g. "1.8.6.3"), or null.</summary>
        public string TemplateVersion { get; set; }

        public CategoryEnum Category { get; set; }

        public typeEnum type { get; set; }

        public long Team { get; set; }

        [JsonIgnore]
        public EntityStatus status { get; internal set; }

        public ComponentManager Components
        {
            get
            {
                return components;
            }
            set
            {
                components = value;
                components?.SetOwner(this);
            }
        }

        /// <summary>Child entities.</summary>
        public EntityList Objects
        {
            get
            {
                return objects;
            }
            set
            {
                objects = value;
                LinkChildren();
            }
        }

        [JsonIgnore]
        [Browsable(false)]
        public Entity Parent { get; set; }

        [JsonIgnore]
        [Browsable(false)]
        public Player Owner { get; set; }

        /// <summary>The first component that is a T (a class or an interface), or the default of T.</summary>
        public T GetComp<T>()
        {
            return Components == null ? default(T) : Components.Get<T>();
        }

        /// <summary>The first component that is a T and has the given name, or the default of T.</summary>
        public T GetComp<T>(string name)
        {
            if (Components != null)
            {
                foreach (IEntityComponent component in Components)
                {
                    if (component is T && component is EntityComponent && ((EntityComponent)component).Name == name)
                    {
                        return (T)component;
                    }
                }
            }
            return default(T);
        }

        /// <summary>A deep copy (components and children) with fresh IDs.</summary>
        public Entity CreateInstance()
        {
            Entity copy = Clone();
            copy.AssignNewIDs();
            return copy;
        }

        /// <summary>A deep copy with fresh IDs, placed by <paramref name="location"/> (its world component takes it).</summary>
        public Entity CreateInstance(Info3D location)
        {
            Entity copy = CreateInstance();
            if (location != null)
            {
                WorldComponent world = copy.GetComp<WorldComponent>();
                if (world == null)
                {
                    world = new WorldComponent();
                    copy.Components.Add(world);
                    world.Owner = copy;
                }
                world.World = location.Copy();
            }
            return copy;
        }

        /// <summary>A deep copy that keeps the IDs of the entity and its children.</summary>
        public Entity CreateInstancePreserveID()
        {
            return Clone();
        }

        /// <summary>Destroys the entity's components (and its children's) and takes it out of the current session.</summary>
        public void DestroyNow()
        {
            Destroy();
            if (Global.Session != null && Global.Session.Objects != null)
            {
                Global.Session.Objects.Remove(this);
            }
        }

        /// <summary>Drawing is the renderer's part: does nothing.</summary>
        public void DrawAnimationsDebug()
        {
        }

        public virtual void OnSerialize()
        {
            Components?.OnSerialize();
            Objects?.OnSerialize();
        }

        public virtual void OnDeserialize()
        {
            Components?.SetOwner(this);
            Components?.OnDeserialize();
            LinkChildren();
            Objects?.OnDeserialize();
        }

        public override string ToString()
        {
            string label = !string.IsNullOrEmpty(Name) ? Name : (!string.IsNullOrEmpty(TemplateName) ? TemplateName : GetType().Name);
            return label + " (" + ID + ")";
        }

        internal void Destroy()
        {
            status = EntityStatus.Destroyed;
            Components?.Destroy();
            if (Objects != null)
            {
                foreach (Entity child in Objects)
                {
                    child?.Destroy();
                }
            }
        }

        private Entity Clone()
        {
            OnSerialize();
            Entity copy = ModelJson.Clone(this);
            copy.Owner = Owner;
            copy.OnDeserialize();
            copy.Instance();
            return copy;
        }

        private void Instance()
        {
            Components?.OnInstance();
            if (Objects != null)
            {
                foreach (Entity child in Objects)
                {
                    child?.Instance();
                }
            }
        }

        private void AssignNewIDs()
        {
            id = NextID();
            if (Objects != null)
            {
                foreach (Entity child in Objects)
                {
                    child?.AssignNewIDs();
                }
            }
        }

        private void LinkChildren()
        {
            if (objects != null)
            {
                foreach (Entity child in objects)
                {
                    if (child != null)
                    {
                        child.Parent = this;
                    }
                }
            }
        }

        [OnDeserialized]
        private void OnDeserializedLinks(StreamingContext context)
        {
            components?.SetOwner(this);
            LinkChildren();
        }

        private static long NextID()
        {
            lock (idLock)
            {
                return ++lastID;
            }
        }

        private static void RaiseCounter(long usedID)
        {
            lock (idLock)
            {
                if (usedID > lastID)
                {
                    lastID = usedID;
                }
            }
        }
    }

    /// <summary>An entity that always has a world component.</summary>
    public class DefaultEntity : Entity
    {
        public DefaultEntity()
        {
            Components.Add(new WorldComponent());
            Components.SetOwner(this);
        }

        [JsonIgnore]
        [Browsable(false)]
        public WorldComponent World
        {
            get { return GetComp<WorldComponent>(); }
        }
    }

    public class Ship : Entity
    {
    }

    public static class ShipTypes
    {
        /// <summary>Adds the damage fire that follows the ship's HP (drawing it is the engine's part).</summary>
        public static void AddShipDamageFire_HPBasedUpdate(Ship ship)
        {
            ParticleTemplate fire = new ParticleTemplate { Name = "shipDamageFire" };
            ship.Components.Add(fire);
            fire.Owner = ship;
            fire.OnInstance();
        }
    }

    /// <summary>Deep copies through the game's JSON serialization (the settings of PlazSharp.Serialization.JSON).</summary>
    internal static class ModelJson
    {
        private static JsonSerializerSettings Settings
        {
            get { return PlazSharp.Serialization.JSON.Settings; }
        }

        /// <summary>A deep copy of the same runtime type, through a JSON round trip.</summary>
        internal static T Clone<T>(T value)
            where T : class
        {
            string json = JsonConvert.SerializeObject(value, value.GetType(), Settings);
            return (T)JsonConvert.DeserializeObject(json, value.GetType(), Settings);
        }

        /// <summary>Copies the saved state of <paramref name="source"/> into <paramref name="target"/>.</summary>
        internal static void CopyInto(object source, object target)
        {
            string json = JsonConvert.SerializeObject(source, source.GetType(), Settings);
            JsonConvert.PopulateObject(json, target, Settings);
        }
    }
}
