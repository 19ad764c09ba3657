// Stand-in for the game library (Yargis): the attributes its types carry for the editor; a stand-in, not the real library.
using System;

namespace Yargis
{
    /// <summary>Describes a component class in the editor's list of components.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ComponentDescriptorAttribute : Attribute
    {
        public ComponentDescriptorAttribute(string friendlyName, string description = null, string componentCategory = null)
        {
            FriendlyName = friendlyName;
            Description = description;
            ComponentCategory = componentCategory;
        }

        public string FriendlyName { get; }

        public string Description { get; }

        public string ComponentCategory { get; }
    }

    /// <summary>Describes a criteria class in the editor's list of criteria.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CriteriaDescriptorAttribute : Attribute
    {
        public CriteriaDescriptorAttribute(string friendlyName, string description = null)
        {
            FriendlyName = friendlyName;
            Description = description;
        }

        public string FriendlyName { get; }

        public string Description { get; }
    }

    /// <summary>A component class marked with this is updated in the editor too, not only in the game.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class EditorForceUpdateAttribute : Attribute
    {
    }

    /// <summary>A string property naming a model (the editor offers the model names).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorModelListAttribute : Attribute
    {
    }

    /// <summary>A string property edited as multi-line text.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorMultiLineStringAttribute : Attribute
    {
    }

    /// <summary>A string property holding an Ogg sound chosen from a file.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorOggAudioCustomAttribute : Attribute
    {
    }

    /// <summary>A string property naming a particle system (the editor offers the particle names).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorParticleListAttribute : Attribute
    {
    }

    /// <summary>A string property naming a song (the editor offers the songs).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorSongListAttribute : Attribute
    {
    }

    /// <summary>A string property holding a sprite chosen from an image file.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorSpriteCustomAttribute : Attribute
    {
    }

    /// <summary>A string property naming a sprite (the editor offers the sprite names).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorSpriteListAttribute : Attribute
    {
    }

    /// <summary>A string property naming a type.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorTypeSelectAttribute : Attribute
    {
    }

    /// <summary>A list of IDs edited as a plain collection rather than through the ID picker.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IDEditorListIgnoreAttribute : Attribute
    {
    }
}
