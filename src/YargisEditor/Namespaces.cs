// Namespaces of the editor that only a using line names (OpacityDialog.cs, GraphicsSettingsInterface.cs).
namespace YargisEditor.GUI
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace YargisEditor.ExtendedPropertyGrid
{
    internal static class NamespacePlaceholder
    {
    }
}
