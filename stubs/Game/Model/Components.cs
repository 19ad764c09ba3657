// Stand-in for the game library (the component classes of Yargis.Components and Yargis, CompFactory): their saved data; running, drawing, sound, particles, physics and AI are the engine's part and do nothing; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DPSF;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using XEL;
using Yargis.Components;

namespace Yargis.Components
{
    /// <summary>Places the entity in the world; the editor picks and moves the entity by it.</summary>
    public class WorldComponent : EntityComponent, IEditorSelectable
    {
        /// <summary>Edge of the selection box of an entity without a collision sphere.</summary>
        private const float DefaultSelectionSize = 50f;

        public WorldComponent()
        {
            World = new Info3D();
        }

        public Info3D World { get; set; }

        /// <summary>The entity's location (that of <see cref="World"/>).</summary>
        [JsonIgnore]
        [Browsable(false)]
        public Vector3 Location
        {
            get { return World.Location; }
            set { World.Location = value; }
        }

        /// <summary>When true the entity turns to face where it moves.</summary>
        public bool UpdateDirectionToVelocity { get; set; }

        /// <summary>
        /// One point at the entity's location, a box as wide as the entity's largest collision sphere
        /// (times its scale), or 50 units when it has none.
        /// </summary>
        public List<SelectionPoint> GetSelectionPoints()
        {
            float size = SelectionSize();
            return new List<SelectionPoint> { new SelectionPoint(World.Location, new Vector3(size, size, size)) };
        }

        /// <summary>Moves the entity to <paramref name="location"/> (there is only point 0).</summary>
        public void SetSelectionPoint(ref int index, Vector3 location)
        {
            World.Location = location;
        }

        private float SelectionSize()
        {
            float radius = 0f;
            if (Owner != null && Owner.Components != null)
            {
                foreach (SphereCollisionComponent sphere in Owner.Components.GetAll<SphereCollisionComponent>())
                {
                    radius = Math.Max(radius, Math.Abs(sphere.Radius));
                }
            }
            float scale = Math.Max(Math.Abs(World.scale.X), Math.Abs(World.scale.Y));
            float size = 2f * radius * scale;
            return size > 0f ? size : DefaultSelectionSize;
        }
    }

    public class SphereCollisionComponent : EntityComponent
    {
        public SphereCollisionComponent()
        {
            PerformCollisions = true;
            PerformCulling = true;
        }

        public SphereCollisionComponent(float radius)
            : this()
        {
            Radius = radius;
        }

        public float Radius { get; set; }

        /// <summary>The sphere's centre relative to the entity.</summary>
        public Vector3 Offset { get; set; }

        /// <summary>The entities this sphere collides with (null: all).</summary>
        public EntitySelector Filter { get; set; }

        public bool PerformCollisions { get; set; }

        public bool PerformCulling { get; set; }
    }

    public class RectangleCollisionComponent : EntityComponent
    {
        public float Width { get; set; }

        public float Height { get; set; }

        /// <summary>The entities this rectangle collides with (null: all).</summary>
        public EntitySelector Filter { get; set; }
    }

    /// <summary>Collision with the primitive shape the entity is drawn with.</summary>
    public class BuiltInPrimitiveCollisionComponent : EntityComponent
    {
        public BuiltInPrimitiveCollisionComponent()
        {
            Adjust = new Info3D();
        }

        /// <summary>The shape's placement relative to the entity.</summary>
        public Info3D Adjust { get; set; }
    }

    /// <summary>Runs <see cref="Effect"/> when the entity collides.</summary>
    public class CollisionEffect<T> : EntityComponent
    {
        public LuaRunner Effect { get; set; }
    }

    /// <summary>The damage the entity deals on collision.</summary>
    public class DamageComponent : EntityComponent
    {
        public float Value { get; set; }
    }

    /// <summary>A value with a maximum (e.g. power); <see cref="Restore"/> fills it up.</summary>
    public class CurrentMaxComponent : EntityComponent
    {
        public float Current { get; set; }

        public float Max { get; set; }

        /// <summary>Sets <see cref="Current"/> to <see cref="Max"/>.</summary>
        public void Restore()
        {
            Current = Max;
        }
    }

    /// <summary>Hit points.</summary>
    public class HPComponent : CurrentMaxComponent
    {
        /// <summary>When true the entity takes damage from its own team whatever the level's rules say.</summary>
        public bool ForceFriendlyFireOn { get; set; }
    }

    public class MassComponent : EntityComponent
    {
        public double Value { get; set; }

        /// <summary>When true the entity takes on momentum from what hits it.</summary>
        public bool Accepts { get; set; }
    }

    public class SpeedComponent : EntityComponent
    {
        public float Value { get; set; }
    }

    /// <summary>Generates power for the entities <see cref="Target"/> selects.</summary>
    public class PowerGeneratorComponent : EntityComponent
    {
        public float Generation { get; set; }

        public EntitySelector Target { get; set; }
    }

    public class DeathComponent : EntityComponent
    {
        public DeathAction OnDie { get; set; }

        /// <summary>Script run when the entity dies.</summary>
        [EditorMultiLineString]
        public string DeathScript { get; set; }
    }

    public class ImmovableComponent : EntityComponent
    {
        /// <summary>When true the entity also collides with other immovable entities.</summary>
        public bool CollideWithImmovable { get; set; }
    }

    public class ForceComponent : EntityComponent
    {
        /// <summary>When true the AI may walk through this force.</summary>
        public bool CanWalk { get; set; }
    }

    public class RepulserComponent : EntityComponent
    {
    }

    public class AIComponent : EntityComponent
    {
    }

    public class EnhancedAIComponent : EntityComponent
    {
    }

    public class BozoAIComponent : EntityComponent
    {
        public float MinSpeed { get; set; }

        /// <summary>When true the AI accelerates whichever way the entity faces.</summary>
        public bool AccelerateIgnoreRotation { get; set; }
    }

    /// <summary>Tells the AI which entities it may walk through.</summary>
    public class AIWalkHintComponent : EntityComponent
    {
        public EntitySelector CanWalkFilter { get; set; }
    }

    public class HUDComponent : EntityComponent
    {
        public string HUDTitle { get; set; }
    }

    /// <summary>Shown in the editor only.</summary>
    public class EditorOverlayComponent : EntityComponent
    {
    }

    /// <summary>A running particle effect.</summary>
    public class ParticleEffect : EntityComponent
    {
    }

    /// <summary>Fires <see cref="Bullet"/> entities.</summary>
    public class WeaponFire : EntityComponent
    {
        public Entity Bullet { get; set; }
    }

    /// <summary>Keeps a wall's segments in line with its world component.</summary>
    public class WallManager : EntityComponent
    {
        /// <summary>The segments are the engine's part: does nothing.</summary>
        public void UpdateFromWorld()
        {
        }
    }

    /// <summary>A named, coloured part of the entity's look.</summary>
    public class Primitive3D : EntityComponent
    {
        public Primitive3D()
        {
            Color = Color.White;
            Alpha = 1f;
        }

        public Color Color { get; set; }

        public float Alpha { get; set; }
    }

    public class ModelComponent : EntityComponent, IDrawableEntityComponent
    {
        public ModelComponent()
        {
            Adjust = new Info3D();
            Alpha = 1f;
        }

        public ModelComponent(string assetName)
            : this()
        {
            AssetName = assetName;
        }

        /// <summary>The names of the game's models (the content is the engine's part: none here).</summary>
        public static List<string> ModelNames { get; } = new List<string>();

        [EditorModelList]
        public string AssetName { get; set; }

        /// <summary>A texture drawn instead of the model's own.</summary>
        [EditorSpriteList]
        public string OverrideTextureAssetName { get; set; }

        /// <summary>The model's placement relative to the entity.</summary>
        public Info3D Adjust { get; set; }

        public float Alpha { get; set; }

        /// <summary>Render settings of this model, or null to use <see cref="SettingsforType"/>.</summary>
        public RenderSettings SettingsCustom { get; set; }

        /// <summary>The default render settings of a model (a new object on each call).</summary>
        [JsonIgnore]
        [Browsable(false)]
        public RenderSettings SettingsforType
        {
            get { return new RenderSettings(); }
        }

        /// <summary>The settings in use: <see cref="SettingsCustom"/>, or the type's when there are none.</summary>
        [JsonIgnore]
        [Browsable(false)]
        public RenderSettings Settings
        {
            get { return SettingsCustom ?? SettingsforType; }
        }
    }

    public class SpriteComponent : EntityComponent, IDrawableEntityComponent
    {
        public SpriteComponent()
        {
            Adjust = new Info3D();
            Alpha = 1f;
        }

        /// <summary>A copy of <paramref name="other"/>'s data.</summary>
        public SpriteComponent(SpriteComponent other)
            : this()
        {
            if (other != null)
            {
                other.OnSerialize();
                ModelJson.CopyInto(other, this);
            }
        }

        /// <summary>The names of the game's sprites (the content is the engine's part: none here).</summary>
        public static List<string> SpriteNames { get; } = new List<string>();

        [EditorSpriteList]
        public string AssetName { get; set; }

        /// <summary>A sprite of its own: "file name,PNG bytes in base 64".</summary>
        [EditorSpriteCustom]
        public string File { get; set; }

        /// <summary>The sprite's placement relative to the entity.</summary>
        [JsonProperty]
        public Info3D Adjust { get; private set; }

        /// <summary>Size in units; -1 takes the texture's.</summary>
        public int Width { get; set; }

        public int Height { get; set; }

        public float Alpha { get; set; }

        public bool FaceCamera { get; set; }
    }

    public class TiledSpriteComponent : EntityComponent
    {
        public TiledSpriteComponent()
        {
            Alpha = 1f;
        }

        [EditorSpriteList]
        public string AssetName { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public float Alpha { get; set; }
    }
}

namespace Yargis
{
    /// <summary>A particle system the entity starts when it is instanced (particles are the engine's part).</summary>
    public class ParticleTemplate : EntityComponent
    {
        public ParticleTemplate()
        {
            Adjust = new Info3D();
        }

        public ParticleTemplate(Type particleSystemType, IEmitterOptions options)
            : this()
        {
            ParticleSystemType = particleSystemType;
            Options = options;
        }

        /// <summary>True while types are being made: templates then start no particles.</summary>
        public static bool CreatingTypes { get; set; }

        /// <summary>The particle system class.</summary>
        public Type ParticleSystemType { get; set; }

        public IEmitterOptions Options { get; set; }

        /// <summary>The effect's placement relative to the entity.</summary>
        public Info3D Adjust { get; set; }
    }

    /// <summary>Particle systems of kind T.</summary>
    public class DPSFComponent<T>
    {
        /// <summary>The names of the game's particle systems (the content is the engine's part: none here).</summary>
        public static List<string> ParticleNames { get; } = new List<string>();
    }

    /// <summary>A build slot of an entity.</summary>
    public class Slot
    {
    }

    /// <summary>The build slots of an entity.</summary>
    public class SlotManager : EntityComponent
    {
        public List<Slot> Slots { get; set; } = new List<Slot>();
    }

    /// <summary>Builds the common components with the given values.</summary>
    public static class CompFactory
    {
        /// <summary>The AI that drives the entity.</summary>
        public static IEntityComponent AI()
        {
            return new EnhancedAIComponent();
        }

        /// <summary>
        /// The damage the entity deals on collision. The flags and the last two arguments belong to the
        /// engine's collision handling and are not kept.
        /// </summary>
        public static IEntityComponent CollisionDamage(float damage, bool a, bool b, object c, object d)
        {
            return new DamageComponent { Value = damage };
        }

        /// <summary>A full value named <paramref name="name"/> with maximum <paramref name="max"/>.</summary>
        public static IEntityComponent CurrentMax(string name, float max)
        {
            return new CurrentMaxComponent { Name = name, Max = max, Current = max };
        }

        public static IEntityComponent Death()
        {
            return new DeathComponent();
        }

        /// <summary>Full hit points <paramref name="hp"/>.</summary>
        public static IEntityComponent HP(float hp)
        {
            return new HPComponent { Max = hp, Current = hp };
        }

        public static IEntityComponent Mass(double mass)
        {
            return new MassComponent { Value = mass };
        }

        public static IEntityComponent PowerGenerator(float generation, EntitySelector selector)
        {
            return new PowerGeneratorComponent { Generation = generation, Target = selector };
        }

        public static IEntityComponent Slots()
        {
            return new SlotManager();
        }

        public static IEntityComponent Speed(float speed)
        {
            return new SpeedComponent { Value = speed };
        }

        public static IEntityComponent Sphere(float radius)
        {
            return new SphereCollisionComponent(radius);
        }

        public static IEntityComponent World()
        {
            return new WorldComponent();
        }

        public static IEntityComponent World(Vector3 location)
        {
            return new WorldComponent { World = Info3D.FromLocation(location) };
        }
    }
}
