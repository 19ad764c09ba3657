/*
 * Stores and reads strings on the clipboard under two custom format keys, the entity key and the
 * component key.
 */
using System.Windows.Forms;

public static class ClipboardText
{
    public static string GetClipboardText()
    {
        // Null when nothing of that format is present, or the data is not a string.
        return Clipboard.GetData(EntitySet.EntitiesKey) as string;
    }

    public static void SetClipboardText(string text)
    {
        Clipboard.SetData(EntitySet.EntitiesKey, text);
    }

    public static string GetClipboardTextSecondary()
    {
        return Clipboard.GetData(ComponentSet.ComponentsKey) as string;
    }

    public static void SetClipboardTextSecondary(string text)
    {
        Clipboard.SetData(ComponentSet.ComponentsKey, text);
    }
}
