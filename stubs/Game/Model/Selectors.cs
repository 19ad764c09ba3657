// Stand-in for the game library (Yargis selectors and criteria): real matching of objects by their properties; a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Yargis.Components;

namespace Yargis
{
    /// <summary>A test an object must pass to be selected.</summary>
    public interface ICriteria<T>
    {
        /// <summary>True when <paramref name="item"/> passes; <paramref name="subject"/> is the object that selects (e.g. the entity owning a filter).</summary>
        bool Matches(T item, T subject);
    }

    /// <summary>Selects the objects that pass all of its criteria (all, when it has none).</summary>
    public class Selector<T>
    {
        public Selector()
        {
            Criteria = new List<ICriteria<T>>();
        }

        public List<ICriteria<T>> Criteria { get; set; }

        public void Add(ICriteria<T> criteria)
        {
            Criteria.Add(criteria);
        }

        /// <summary>True when <paramref name="item"/> passes every criterion.</summary>
        public bool Matches(T item, T subject)
        {
            return Criteria.All(c => c == null || c.Matches(item, subject));
        }

        public override string ToString()
        {
            return string.Join(" and ", Criteria.Where(c => c != null).Select(c => c.ToString()));
        }
    }

    public class EntitySelector : Selector<Entity>
    {
        public EntitySelector()
        {
        }

        public EntitySelector(params ICriteria<Entity>[] criteria)
        {
            if (criteria != null)
            {
                Criteria.AddRange(criteria);
            }
        }

        /// <summary>A new selector that selects only the subject itself (the entity with the subject's ID).</summary>
        public static EntitySelector Self
        {
            get
            {
                return new EntitySelector(new PropertyEqualCriteria<Entity>
                {
                    PropertyName = "ID",
                    UseObject = true,
                    ObjectPropertyName = "ID",
                });
            }
        }
    }

    public class ComponentSelector : Selector<IEntityComponent>
    {
    }

    /// <summary>
    /// Matches an object whose property <see cref="PropertyName"/> equals <see cref="Value"/>, or, with
    /// <see cref="UseObject"/>, equals the subject's property <see cref="ObjectPropertyName"/>.
    /// <see cref="Exclusion"/> inverts the result. Names are matched exactly first, then ignoring case.
    /// </summary>
    public class PropertyEqualCriteria<T> : ICriteria<T>
    {
        public PropertyEqualCriteria()
        {
        }

        public PropertyEqualCriteria(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; set; }

        public object Value { get; set; }

        /// <summary>When true an object matches when the values differ.</summary>
        public bool Exclusion { get; set; }

        /// <summary>When true the value is read from the subject's <see cref="ObjectPropertyName"/> instead of <see cref="Value"/>.</summary>
        public bool UseObject { get; set; }

        /// <summary>The subject's property compared with (empty: the same name as <see cref="PropertyName"/>).</summary>
        public string ObjectPropertyName { get; set; }

        public bool Matches(T item, T subject)
        {
            object actual = ReadMember(item, PropertyName);
            object expected = UseObject
                ? ReadMember(subject, string.IsNullOrEmpty(ObjectPropertyName) ? PropertyName : ObjectPropertyName)
                : Value;
            bool equal = ValuesEqual(actual, expected);
            return Exclusion ? !equal : equal;
        }

        public override string ToString()
        {
            string right = UseObject ? "subject." + (string.IsNullOrEmpty(ObjectPropertyName) ? PropertyName : ObjectPropertyName) : Convert.ToString(Value, CultureInfo.InvariantCulture);
            return PropertyName + (Exclusion ? " != " : " == ") + right;
        }

        private static object ReadMember(object target, string name)
        {
            if (target == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type type = target.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead).ToArray();
            PropertyInfo property = properties.FirstOrDefault(p => p.Name == name)
                ?? properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property != null)
            {
                return property.GetValue(target, null);
            }
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            FieldInfo field = fields.FirstOrDefault(f => f.Name == name)
                ?? fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            return field?.GetValue(target);
        }

        /// <summary>Equal values, also across number types and enums (a saved value comes back as a long).</summary>
        private static bool ValuesEqual(object actual, object expected)
        {
            if (actual == null || expected == null)
            {
                return actual == null && expected == null;
            }
            if (actual.Equals(expected))
            {
                return true;
            }
            try
            {
                Type actualType = actual.GetType();
                if (actualType.IsEnum || expected.GetType().IsEnum)
                {
                    if (actualType.IsEnum && expected is string)
                    {
                        return actual.Equals(Enum.Parse(actualType, (string)expected, true));
                    }
                    if (actual is IConvertible && expected is IConvertible && !(actual is string) && !(expected is string))
                    {
                        return Convert.ToInt64(actual, CultureInfo.InvariantCulture) == Convert.ToInt64(expected, CultureInfo.InvariantCulture);
                    }
                    return false;
                }
                if (actual is IConvertible && expected is IConvertible)
                {
                    return actual.Equals(Convert.ChangeType(expected, actualType, CultureInfo.InvariantCulture));
                }
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (ArgumentException)
            {
            }
            return false;
        }
    }
}
