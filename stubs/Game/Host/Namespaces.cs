// Stand-in for the game library (namespaces the editor imports but takes no type from): placeholders only; a stand-in, not the real library.
namespace Yargis.Ai
{
    internal static class AiPlaceholder
    {
    }
}

namespace Yargis.Ai.Actions
{
    internal static class ActionsPlaceholder
    {
    }
}

namespace Yargis.Ai.Conditions
{
    internal static class ConditionsPlaceholder
    {
    }
}

namespace Yargis.Ai.Modifiers
{
    internal static class ModifiersPlaceholder
    {
    }
}

namespace Yargis.Ai.Variables
{
    internal static class VariablesPlaceholder
    {
    }
}

namespace Yargis.Ai.Widgets
{
    internal static class AiWidgetsPlaceholder
    {
    }
}

namespace Yargis.Input
{
    internal static class InputPlaceholder
    {
    }
}

namespace Yargis.Interop
{
    internal static class InteropPlaceholder
    {
    }
}

namespace Yargis.Logic
{
    internal static class LogicPlaceholder
    {
    }
}

namespace Yargis.Properties
{
    internal static class PropertiesPlaceholder
    {
    }
}

namespace Yargis.Resources
{
    internal static class ResourcesPlaceholder
    {
    }
}

namespace Yargis.Weapons
{
    internal static class WeaponsPlaceholder
    {
    }
}

namespace Yargis.Widgets
{
    internal static class WidgetsPlaceholder
    {
    }
}
