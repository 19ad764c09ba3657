using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Yargis;

/// <summary>
/// Gives a closed Dictionary type the project's GenericDictionaryTypeDescriptor, so the property
/// grid edits it with the generic dictionary editor and its key default provider.
/// </summary>
internal sealed class DictionaryDescriptionProvider<TKey, TValue> : TypeDescriptionProvider
{
    /// <summary>
    /// Registers the provider for Dictionary of TKey and TValue, and for every other closed
    /// Dictionary type that a public property of the game library exposes, each closed over its own
    /// key and value types.
    /// </summary>
    public static void RegisterProviders()
    {
        Register();
        HashSet<Type> registered = new HashSet<Type>();
        registered.Add(typeof(Dictionary<TKey, TValue>));
        foreach (Type type in typeof(Entity).Assembly.GetTypes())
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type dictionaryType = property.PropertyType;
                // Open types (a property of a generic class) cannot be registered.
                if (dictionaryType.IsGenericType && !dictionaryType.ContainsGenericParameters &&
                    dictionaryType.GetGenericTypeDefinition() == typeof(Dictionary<,>) && registered.Add(dictionaryType))
                {
                    typeof(DictionaryDescriptionProvider<,>).MakeGenericType(dictionaryType.GetGenericArguments())
                        .GetMethod("Register", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, null);
                }
            }
        }
    }

    private static void Register()
    {
        // Wraps the provider already registered, like the other providers of the editor.
        TypeDescriptor.AddProvider(new DictionaryDescriptionProvider<TKey, TValue>(
            TypeDescriptor.GetProvider(typeof(Dictionary<TKey, TValue>))), typeof(Dictionary<TKey, TValue>));
    }

    internal DictionaryDescriptionProvider(TypeDescriptionProvider parent)
        : base(parent)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        return new GenericDictionaryTypeDescriptor<TKey, TValue>(base.GetTypeDescriptor(objectType, instance));
    }
}
