using System;
using System.ComponentModel.Design;

namespace YargisEditor.PropertySupport.Builtins
{
    /// <summary>
    /// Collection editor for the lists the ID list editor leaves to a plain collection dialog.
    /// </summary>
    public class EnhancedCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// The type is the collection type; its indexer gives the type of the items.
        /// </summary>
        public EnhancedCollectionEditor(Type type)
            : base(type)
        {
        }
    }
}
