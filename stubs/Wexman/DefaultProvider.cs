// Stand-in for the generic dictionary editor library (Wexman.Design): the default-provider contract; not the real library.
using System;

namespace Wexman.Design
{
    /// <summary>
    /// What a default is asked for: a new entry's key or its value.
    /// </summary>
    public enum DefaultUsage
    {
        Key,
        Value
    }

    /// <summary>
    /// Supplies default keys or values for new dictionary entries.
    /// </summary>
    public abstract class DefaultProvider<T>
    {
        public abstract T GetDefault(DefaultUsage usage);
    }

    /// <summary>
    /// Names the default providers for the keys and values of a dictionary shown in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class GenericDictionaryEditorAttribute : Attribute
    {
        public Type KeyDefaultProviderType { get; set; }

        public Type ValueDefaultProviderType { get; set; }
    }
}
