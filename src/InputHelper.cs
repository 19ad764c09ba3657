using System.Windows.Forms;
using Yargis;

/// <summary>
/// Keyboard state and draw order helpers for the viewport.
/// </summary>
public static class InputHelper
{
    /// <summary>
    /// WinForms reports Control without telling left from right, so either Control key counts.
    /// </summary>
    public static bool IsLeftControlDown()
    {
        return (Control.ModifierKeys & Keys.Control) == Keys.Control;
    }

    /// <summary>
    /// WinForms reports Shift without telling left from right, so either Shift key counts.
    /// </summary>
    public static bool IsLeftShiftDown()
    {
        return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
    }

    /// <summary>
    /// Objects are drawn in list order, so the last one is drawn in front; an entity not in the
    /// list is left out.
    /// </summary>
    public static void MoveSpriteToFront(EditorSession session, Entity entity)
    {
        if (session.Objects.Remove(entity))
            session.Objects.Add(entity);
    }
}
