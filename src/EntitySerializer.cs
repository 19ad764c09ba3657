using System;
using PlazSharp.Serialization;
using Yargis;
using Yargis.Components;

/// <summary>
/// Turns entities and components into text (an EntitySet or a ComponentSet in JSON) for the
/// clipboard and for export files, and brings such text back into the editor.
/// </summary>
public static class EntitySerializer
{
    public static string SerializeEntityList(EntityList entities)
    {
        EntitySet set = new EntitySet(entities);
        set.OnSerialize();
        return JSON.Serialize(set, false);
    }

    public static string SerializeComponentList(ComponentList components)
    {
        ComponentSet set = new ComponentSet(components);
        set.OnSerialize();
        return JSON.Serialize(set, false);
    }

    /// <summary>
    /// Adds new instances (with new IDs) of the text's entities to the active session, shows them
    /// in the object list, selects them and marks the level modified. Text that is not an entity
    /// set with at least one entity, or no active session, changes nothing and gives false.
    /// </summary>
    public static bool ImportEntities(EditorContext editor, string text)
    {
        EditorSession session = editor.GetActiveSession();
        EntitySet set = Parse<EntitySet>(text);
        if (session == null || set == null || set.Entities == null || set.Entities.Count == 0)
            return false;

        EntityList imported = set.Entities.CreateInstances();
        session.Objects.AddRange(imported);
        // RefreshObjectList clears the selection, so the new entities are selected afterwards.
        editor.RefreshObjectList();
        editor.SelectObjects(imported);
        editor.editorActions.MarkModified();
        return true;
    }

    /// <summary>
    /// Pastes the text's components into the form's entity; text that is not a component set is
    /// ignored.
    /// </summary>
    public static void ImportComponent(ComponentEditorForm form, string text)
    {
        ComponentSet set = Parse<ComponentSet>(text);
        if (set != null && set.Components != null && set.Components.Count > 0)
            form.PasteComponents(set.Components);
    }

    /// <summary>
    /// Null when the text is empty or cannot be read as a T.
    /// </summary>
    private static T Parse<T>(string text) where T : class, IGameSerializable
    {
        if (string.IsNullOrWhiteSpace(text))
            return null;
        try
        {
            T set = JSON.Deserialize<T>(text);
            if (set != null)
                set.OnDeserialize();
            return set;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
