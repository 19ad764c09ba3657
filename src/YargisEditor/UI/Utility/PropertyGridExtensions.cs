using System;
using System.Linq;
using System.Windows.Forms;

namespace YargisEditor.UI.Utility
{
    public static class PropertyGridExtensions
    {
        public static GridItem GetRootGridItem(this PropertyGrid grid)
        {
            // Starting from the selection, so with nothing selected the result is null.
            GridItem current = grid.SelectedGridItem;

            // keep looping until we find the root item.
            while (current != null && current.GridItemType != GridItemType.Root)
                current = current.Parent;

            return current;
        }

        public static GridItem GetPropertyByLabel(this PropertyGrid grid, string labelToFind)
        {
            // start from the root item; with nothing selected there is none, and nothing is found
            GridItem root = grid.GetRootGridItem();

            return root?.GetPropertyByLabel(labelToFind);
        }

        /// <summary>
        /// Depth-first search returning the first item whose label matches ignoring case; null when
        /// nothing matches.
        /// </summary>
        public static GridItem GetPropertyByLabel(this GridItem root, string labelToFind)
        {
            GridItem current = null;

            // iterate child gridItems to find propItem
            foreach (GridItem curItem in root.GridItems)
            {
                // is this grid item a match?
                if (labelToFind.Equals(curItem.Label, StringComparison.OrdinalIgnoreCase))
                    current = curItem;
                else
                    // nope, better check this grid item's children...
                    current = curItem.GetPropertyByLabel(labelToFind);

                // did we find a match?
                if (current != null)
                    break;
            }

            return current;
        }
    }
}
