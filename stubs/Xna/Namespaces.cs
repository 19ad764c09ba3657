// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Content and .Media): the editor only imports these namespaces; not the real library.
namespace Microsoft.Xna.Framework.Content
{
    /// <summary>Placeholder that makes the namespace exist.</summary>
    internal static class ContentNamespace
    {
    }
}

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>Placeholder that makes the namespace exist.</summary>
    internal static class MediaNamespace
    {
    }
}
