// Stand-in for the game library (Yargis.EntityList, Yargis.Extensions): real list operations of the data model; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Yargis.Components;

namespace Yargis
{
    /// <summary>A list of entities (a level's objects or types, an entity's children).</summary>
    public class EntityList : List<Entity>, IGameSerializable
    {
        public EntityList()
        {
        }

        public EntityList(IEnumerable<Entity> collection)
            : base(collection)
        {
        }

        /// <summary>The first entity with this name, or null.</summary>
        public Entity this[string name]
        {
            get { return GetByName(name); }
        }

        /// <summary>The first entity with this name, or null.</summary>
        public Entity GetByName(string name)
        {
            foreach (Entity entity in this)
            {
                if (entity != null && entity.Name == name)
                {
                    return entity;
                }
            }
            return null;
        }

        /// <summary>Deep copies of the entities, with fresh IDs.</summary>
        public EntityList CreateInstances()
        {
            EntityList list = new EntityList();
            foreach (Entity entity in this)
            {
                list.Add(entity.CreateInstance());
            }
            return list;
        }

        /// <summary>Deep copies of the entities that keep their IDs.</summary>
        public EntityList CreateInstancesPreserveID()
        {
            EntityList list = new EntityList();
            foreach (Entity entity in this)
            {
                list.Add(entity.CreateInstancePreserveID());
            }
            return list;
        }

        /// <summary>The entities and, recursively, all their children.</summary>
        public EntityList DeepGetAll()
        {
            EntityList all = new EntityList();
            AddDeep(this, all);
            return all;
        }

        /// <summary>Destroys every entity (DestroyNow: those in the current session leave it).</summary>
        public void DestroyAll()
        {
            foreach (Entity entity in ToArray())
            {
                entity?.DestroyNow();
            }
        }

        /// <summary>The mean location of the entities that have a world component, or null when none has.</summary>
        public Vector3? GetCenter()
        {
            Vector3 sum = Vector3.Zero;
            int count = 0;
            foreach (Entity entity in this)
            {
                WorldComponent world = entity?.GetComp<WorldComponent>();
                if (world != null && world.World != null)
                {
                    sum += world.Location;
                    count++;
                }
            }
            if (count == 0)
            {
                return null;
            }
            return sum / count;
        }

        /// <summary>
        /// Moves the entities as a block so that their centre is at <paramref name="center"/> in X and Y;
        /// each keeps its own depth (Z).
        /// </summary>
        public void Recenter(Vector3 center)
        {
            Vector3? current = GetCenter();
            if (!current.HasValue)
            {
                return;
            }
            Vector3 offset = new Vector3(center.X - current.Value.X, center.Y - current.Value.Y, 0f);
            foreach (Entity entity in this)
            {
                WorldComponent world = entity?.GetComp<WorldComponent>();
                if (world != null && world.World != null)
                {
                    world.Location = world.Location + offset;
                }
            }
        }

        /// <summary>Moves the entity by <paramref name="offset"/> places, stopping at either end of the list.</summary>
        public void MoveInList(Entity entity, int offset)
        {
            ModelLists.MoveInList(this, entity, offset);
        }

        public void OnSerialize()
        {
            foreach (Entity entity in this)
            {
                entity?.OnSerialize();
            }
        }

        public void OnDeserialize()
        {
            foreach (Entity entity in this)
            {
                entity?.OnDeserialize();
            }
        }

        private static void AddDeep(IEnumerable<Entity> entities, EntityList all)
        {
            foreach (Entity entity in entities)
            {
                if (entity == null)
                {
                    continue;
                }
                all.Add(entity);
                if (entity.Objects != null)
                {
                    AddDeep(entity.Objects, all);
                }
            }
        }
    }

    /// <summary>List helpers of the game library.</summary>
    public static class Extensions
    {
        private static readonly Random random = new Random();

        /// <summary>A random item of the list (throws on an empty list).</summary>
        public static T Random<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                throw new InvalidOperationException("The list is empty.");
            }
            lock (random)
            {
                return list[random.Next(list.Count)];
            }
        }

        /// <summary>True when <paramref name="value"/> occurs in <paramref name="source"/>, ignoring case (an empty value always does).</summary>
        public static bool ContainsIgnoreCase(this string source, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            return source != null && source.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Moves the item at <paramref name="from"/> to index <paramref name="to"/>, shifting the items between.</summary>
        public static void ShuffleTo<T>(this IList<T> list, int from, int to)
        {
            T item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);
        }

        /// <summary>Exchanges the items at <paramref name="a"/> and <paramref name="b"/>.</summary>
        public static void Swap<T>(this IList<T> list, int a, int b)
        {
            T item = list[a];
            list[a] = list[b];
            list[b] = item;
        }
    }

    internal static class ModelLists
    {
        internal static void MoveInList<T>(List<T> list, T item, int offset)
        {
            int index = list.IndexOf(item);
            if (index < 0)
            {
                return;
            }
            int target = Math.Max(0, Math.Min(list.Count - 1, index + offset));
            if (target == index)
            {
                return;
            }
            list.RemoveAt(index);
            list.Insert(target, item);
        }
    }
}
