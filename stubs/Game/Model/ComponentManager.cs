// Stand-in for the game library (Yargis.Components: the component base types and lists): real data model; a stand-in, not the real library.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using XEL;

namespace Yargis.Components
{
    /// <summary>A part of an entity (its place in the world, its look, its behaviour...).</summary>
    public interface IEntityComponent : IGameSerializable
    {
        /// <summary>The entity the component belongs to (not saved).</summary>
        Entity Owner { get; set; }

        /// <summary>A deep copy without an owner.</summary>
        IEntityComponent Copy();

        /// <summary>Wires the component to its owner once it is on an entity.</summary>
        void OnInstance();

        /// <summary>Releases what the component set up at run time; its data stays.</summary>
        void Destroy();

        void Update();
    }

    /// <summary>A component that gives the entity its look (model, sprite).</summary>
    public interface IDrawableEntityComponent : IEntityComponent
    {
    }

    /// <summary>A component the editor can pick and move by its selection points.</summary>
    public interface IEditorSelectable
    {
        List<SelectionPoint> GetSelectionPoints();

        void SetSelectionPoint(ref int index, Vector3 location);
    }

    /// <summary>A reference to one component of an entity.</summary>
    public interface IComponentReferencer
    {
        Entity Owner { get; set; }

        IEntityComponent ValueI { get; set; }
    }

    /// <summary>The base of the game's components. Running, drawing and physics are the engine's part: the hooks do nothing.</summary>
    public abstract class EntityComponent : IEntityComponent
    {
        /// <summary>When true, ToString shows a component's friendly name (ComponentDescriptorAttribute) instead of its type name.</summary>
        public static bool ToStringWithFriendly { get; set; }

        public string Name { get; set; }

        [JsonIgnore]
        [Browsable(false)]
        public Entity Owner { get; set; }

        public virtual IEntityComponent Copy()
        {
            OnSerialize();
            IEntityComponent copy = ModelJson.Clone(this);
            copy.OnDeserialize();
            return copy;
        }

        public virtual void OnInstance()
        {
        }

        public virtual void Destroy()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnSerialize()
        {
        }

        public virtual void OnDeserialize()
        {
        }

        public override string ToString()
        {
            string label = TypeLabel(GetType());
            if (ToStringWithFriendly)
            {
                ComponentDescriptorAttribute descriptor = GetType().GetCustomAttributes(typeof(ComponentDescriptorAttribute), false)
                    .OfType<ComponentDescriptorAttribute>().FirstOrDefault();
                if (descriptor != null && !string.IsNullOrWhiteSpace(descriptor.FriendlyName))
                {
                    label = descriptor.FriendlyName;
                }
            }
            return string.IsNullOrEmpty(Name) ? label : Name + " (" + label + ")";
        }

        private static string TypeLabel(System.Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }
            string name = type.Name.Substring(0, type.Name.IndexOf('`'));
            return name + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeLabel)) + ">";
        }
    }

    /// <summary>A list of components, with the hooks that pass down to each of them.</summary>
    public class ComponentList : List<IEntityComponent>, IGameSerializable
    {
        /// <summary>Makes <paramref name="owner"/> the owner of every component.</summary>
        public void SetOwner(Entity owner)
        {
            foreach (IEntityComponent component in this)
            {
                if (component != null)
                {
                    component.Owner = owner;
                }
            }
        }

        /// <summary>Sets the owner, then wires every component to it.</summary>
        public void Initialize(Entity owner)
        {
            SetOwner(owner);
            OnInstance();
        }

        public void OnInstance()
        {
            foreach (IEntityComponent component in ToArray())
            {
                component?.OnInstance();
            }
        }

        /// <summary>Destroys every component's run-time state; the list and the components' data stay.</summary>
        public void Destroy()
        {
            foreach (IEntityComponent component in ToArray())
            {
                component?.Destroy();
            }
        }

        public void OnSerialize()
        {
            foreach (IEntityComponent component in this)
            {
                component?.OnSerialize();
            }
        }

        public void OnDeserialize()
        {
            foreach (IEntityComponent component in this)
            {
                component?.OnDeserialize();
            }
        }
    }

    /// <summary>The components of an entity.</summary>
    public class ComponentManager : ComponentList
    {
        /// <summary>The first component that is a T (a class or an interface), or the default of T.</summary>
        public T Get<T>()
        {
            foreach (IEntityComponent component in this)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return default(T);
        }

        /// <summary>Every component that is a T, in list order.</summary>
        public List<T> GetAll<T>()
        {
            return this.OfType<T>().ToList();
        }

        /// <summary>Moves the component by <paramref name="offset"/> places, stopping at either end of the list.</summary>
        public void MoveInList(IEntityComponent component, int offset)
        {
            ModelLists.MoveInList(this, component, offset);
        }
    }
}
