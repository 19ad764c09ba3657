using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// List box that, when auto-sorted, keeps its items in the order of their text, also after an
/// item's text has changed.
/// </summary>
public sealed class SortedListBox : ListBox
{
    public void SetAutoSorted(bool autoSorted)
    {
        Sorted = autoSorted;
    }

    /// <summary>
    /// Reads the text of the item at index again and moves it to its sorted place; the selected
    /// items stay selected.
    /// </summary>
    public void RefreshItemAndSort(int index)
    {
        if (index < 0 || index >= Items.Count)
            return;

        List<object> selected = GetSelectedObjects();
        BeginUpdate();
        RefreshItem(index);
        SortKeepingSelection(selected);
        EndUpdate();
    }

    /// <summary>
    /// Reads the text of every item again and sorts; the selected items stay selected.
    /// </summary>
    public void RefreshItemsAndSort()
    {
        List<object> selected = GetSelectedObjects();
        BeginUpdate();
        for (int i = 0; i < Items.Count; i++)
            RefreshItem(i);
        SortKeepingSelection(selected);
        EndUpdate();
    }

    private List<object> GetSelectedObjects()
    {
        var selected = new List<object>();
        foreach (object item in SelectedItems)
            selected.Add(item);
        return selected;
    }

    /// <summary>
    /// Only selections that differ are changed, so nothing is raised when the selection survives
    /// the sort.
    /// </summary>
    private void SortKeepingSelection(List<object> selected)
    {
        if (Sorted)
            Sort();

        if (SelectionMode == SelectionMode.None)
            return;

        for (int i = 0; i < Items.Count; i++)
        {
            if (GetSelected(i) && !selected.Contains(Items[i]))
                SetSelected(i, false);
        }
        for (int i = 0; i < Items.Count; i++)
        {
            if (!GetSelected(i) && selected.Contains(Items[i]))
                SetSelected(i, true);
        }
    }
}
