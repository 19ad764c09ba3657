// Stand-in for the game library (Yargis): the enums and name constants of its data model; a stand-in, not the real library.
namespace Yargis
{
    /// <summary>The kind of an entity. Levels store the number, so values outside the named ones are kept as they are.</summary>
    public enum typeEnum
    {
        Object = 0,
        Ship = 100,
        Capsule = 101,
        Planet = 200,
        PowerBuilding = 400,
        Wall = 600,
    }

    /// <summary>The named kinds of entity, as <see cref="typeEnum"/> values (compared with Entity.type).</summary>
    public static class EntityType
    {
        public const typeEnum Ship = typeEnum.Ship;
        public const typeEnum Capsule = typeEnum.Capsule;
        public const typeEnum Planet = typeEnum.Planet;
        public const typeEnum PowerBuilding = typeEnum.PowerBuilding;
        public const typeEnum Wall = typeEnum.Wall;
    }

    /// <summary>The group an entity belongs to. Levels store the number.</summary>
    public enum CategoryEnum
    {
        None = 0,
        Static = 1,
        Cap = 2,
        Level = 3,
    }

    /// <summary>Runtime state of an entity (not saved).</summary>
    public enum EntityStatus
    {
        Active,
        Destroyed,
    }

    /// <summary>What happens to an entity when it dies.</summary>
    public enum DeathAction
    {
        None,
        Explode,
    }

    public enum BlendStateEnum
    {
        Opaque,
        AlphaBlend,
        Additive,
        NonPremultiplied,
    }

    public enum DepthStencilEnum
    {
        None,
        Default,
        EnableDepth,
        EnableDepthRead,
    }

    public enum RasterizerStateEnum
    {
        CullNone,
        CullClockwise,
        CullCounterClockwise,
    }

    /// <summary>Names that components are given by <see cref="CompFactory"/>.</summary>
    public static class CompNames
    {
        public const string POWER = "Power";
    }
}
