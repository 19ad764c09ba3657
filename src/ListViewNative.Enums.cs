using System;

internal static partial class ListViewNative
{
    /// <summary>
    /// Which fields of ListViewColumnData the header reads or writes (the HDITEM mask of
    /// HDM_GETITEM and HDM_SETITEM).
    /// </summary>
    public enum ListViewColumnMask
    {
        Format = 0x4
    }

    /// <summary>
    /// Header item format bits (HDF_SORTDOWN and HDF_SORTUP) that draw the sort arrow.
    /// </summary>
    [Flags]
    public enum ListViewColumnFormat
    {
        SortDown = 0x200,
        SortUp = 0x400
    }
}
