/*
 * Maps text names to English texts through one dictionary. GetString does every lookup and falls
 * back to the name, so a missing entry shows its key instead of failing. The converter texts have
 * no property and are reached only through GetString.
 */
using System.Collections.Generic;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Texts of the component editor and of the property grid's type converters.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Default comparer: names match ordinally and case-sensitively, so "genericerror" returns
        /// itself. A duplicate key would throw when the class is first used.
        /// </summary>
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "ComponentEditorChangedMessage", "The components of this entity have been changed." },
            { "ComponentsEditorConstructorMissingMsg", "This component cannot be created because it has no public constructor without parameters." },
            { "ComponentsEditorMultipleComponents", " components selected" },
            { "ComponentsEditorTitle", "Component Editor - " },
            { "GenericError", "Error" },
            { "converter_IColor_colorspace", "The colour space must be RGB or HSL, e.g. \"1, 0.5, 0 (HSL)\"." },
            { "converter_IColor_colorsyntax", "Write a colour as \"a, b, c\" or \"a, b, c, d\", followed by at most one \"(RGB)\" or \"(HSL)\"." },
            { "converter_IColor_rgbdim", "A colour needs three or four numbers separated by commas." },
            { "converter_forwardup_forwarddim", "The forward vector needs three numbers separated by commas." },
            { "converter_forwardup_updim", "The up vector needs three numbers separated by commas." },
            { "converter_forwardup_syntax", "Write the vectors as \"fx, fy, fz; ux, uy, uz\"." },
            // {0}-{2} forward, {3}-{5} up; the converter parses this same layout back.
            { "converter_forwardup", "{0}, {1}, {2}; {3}, {4}, {5}" }
        };

        /// <summary>
        /// Gives the text of that name, or the name itself when there is no such text.
        /// </summary>
        public static string GetString(string name)
        {
            string text;
            // The null check matters because TryGetValue throws on a null key; a null name returns
            // null instead.
            if (name != null && texts.TryGetValue(name, out text))
                return text;
            // For example, GetString("Missing") returns "Missing".
            return name;
        }

        public static string ComponentEditorChangedMessage
        {
            get { return GetString("ComponentEditorChangedMessage"); }
        }

        public static string ComponentsEditorConstructorMissingMsg
        {
            get { return GetString("ComponentsEditorConstructorMissingMsg"); }
        }

        public static string ComponentsEditorMultipleComponents
        {
            get { return GetString("ComponentsEditorMultipleComponents"); }
        }

        public static string ComponentsEditorTitle
        {
            get { return GetString("ComponentsEditorTitle"); }
        }

        public static string GenericError
        {
            get { return GetString("GenericError"); }
        }
    }
}
