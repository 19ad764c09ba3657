/*
 * Fills editor list boxes with the objects a property may point to (level objectives, entities or
 * component referencers), keeping only items whose ToString contains the filter text, ignoring
 * case. HasItemsForType cheaply reports whether a type could offer anything. FillListBox rebuilds
 * the list for a type, using the edited instance and, for slots, the property grid found through
 * the descriptor context to choose the candidate entities. Both methods read the current session
 * through Yargis.Global.Session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Yargis;

internal sealed class EntitySelectionHelper
{
    public EntitySelectionHelper()
    {
    }
    /// <summary>
    /// Objectives and entities report true only when the session holds at least one of them. Any
    /// referencer type reports true without looking at components, and every other type reports
    /// false.
    /// </summary>
    public static bool HasItemsForType(Type type)
    {
        bool hasItems = false;
        if (type == typeof(Yargis.Objective))
        {
            hasItems = Yargis.Global.Session.Level.Objectives.Count > 0;
        }
        else if (type == typeof(Yargis.Entity))
        {
            hasItems = Yargis.Global.Session.Objects.Count > 0;
        }
        else if (typeof(Yargis.Components.IComponentReferencer).IsAssignableFrom(type))
        {
            hasItems = true;
        }
        return hasItems;
    }
    public static void FillListBox(ListBox listBox, string filter, Type type, object selectedValue, object instance, ITypeDescriptorContext context)
    {
        // Generic types that are not referencers are narrowed to their first type argument, so a
        // List<Objective> property lists objectives. Referencer types keep their generic form
        // because they are instantiated once per component below.
        if (type.IsGenericType && !typeof(Yargis.Components.IComponentReferencer).IsAssignableFrom(type))
        {
            type = type.GetGenericArguments()[0];
        }
        // BeginUpdate here and EndUpdate at the end bracket the clear and refill so the list box
        // does not redraw for each item.
        listBox.BeginUpdate();
        listBox.Items.Clear();
        List<Entity> entities;
        Entity owner;
        Yargis.Components.IComponentReferencer referencer;
        System.Windows.Forms.PropertyGrid propertyGrid;
        List<Yargis.Components.IEntityComponent> components;
        Yargis.Components.IEntityComponent ownerComponent;
        Type componentType;
        if (type == typeof(Yargis.Objective))
        {
            foreach (Yargis.Objective objective in Yargis.Global.Session.Level.Objectives)
            {
                if (objective.ToString().ContainsIgnoreCase(filter))
                {
                    listBox.Items.Add(objective);
                }
            }
        }
        else if (type == typeof(Yargis.Entity))
        {
            entities = Yargis.Global.Session.SessionObjectTypesStore;
            // Candidates depend on the edited object. An entity offers its nested objects, a
            // component offers its owner's objects, and a slot offers its slot manager owner's
            // objects or, without a manager, every session object. For any other instance the list
            // is enumerated as it stands.
            if (instance is Yargis.Entity)
            {
                entities.Clear();
                entities.AddRange((instance as Yargis.Entity).Objects.DeepGetAll());
            }
            else if (instance is Yargis.Components.IEntityComponent)
            {
                entities.Clear();
                entities.AddRange((instance as Yargis.Components.IEntityComponent).Owner.Objects);
            }
            else if (instance is Yargis.Slot)
            {
                entities.Clear();
                propertyGrid = YargisEditor.PropertySupport.ContextSupportUITypeEditor.FindPropertyGrid(context, null);
                if (propertyGrid != null && propertyGrid.ParentForm.Tag is Yargis.SlotManager)
                {
                    entities.AddRange(((Yargis.SlotManager)propertyGrid.ParentForm.Tag).Owner.Objects);
                }
                else
                {
                    entities.AddRange(Yargis.Global.Session.Objects.DeepGetAll());
                }
            }
            foreach (Entity entity in entities)
            {
                if (entity.ToString().ContainsIgnoreCase(filter))
                {
                    listBox.Items.Add(entity);
                }
            }
        }
        else if (typeof(Yargis.Components.IComponentReferencer).IsAssignableFrom(type))
        {
            components = new List<Yargis.Components.IEntityComponent>();
            owner = instance as Entity;
            // The owner comes from the instance itself or, for a component, from its Owner. With
            // neither, no components are gathered and nothing is listed.
            if (owner == null)
            {
                ownerComponent = instance as Yargis.Components.IEntityComponent;
                if (ownerComponent != null)
                {
                    owner = ownerComponent.Owner;
                }
            }
            if (owner != null)
            {
                // A generic referencer over some type T offers only the owner's components
                // assignable to T, while a non-generic one offers every component.
                if (type.IsGenericType)
                {
                    componentType = type.GetGenericArguments()[0];
                    foreach (Yargis.Components.IEntityComponent component in owner.Components)
                    {
                        if (componentType.IsAssignableFrom(component.GetType()))
                        {
                            components.Add(component);
                        }
                    }
                }
                else
                {
                    foreach (Yargis.Components.IEntityComponent component in owner.Components)
                    {
                        components.Add(component);
                    }
                }
            }
            foreach (Yargis.Components.IEntityComponent component in components)
            {
                // Each component gets a fresh referencer, so the type needs a parameterless
                // constructor. Owner and ValueI are set before its ToString is matched against the
                // filter.
                referencer = Activator.CreateInstance(type) as Yargis.Components.IComponentReferencer;
                referencer.Owner = owner;
                referencer.ValueI = component;
                if (referencer.ToString().ContainsIgnoreCase(filter))
                {
                    listBox.Items.Add(referencer);
                }
            }
        }
        listBox.SelectedItem = selectedValue;
        listBox.EndUpdate();
    }
}
