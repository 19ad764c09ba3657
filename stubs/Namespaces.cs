// Stand-in for namespaces of outside libraries (SkinnedForm, PlazSharp.PlazExtensions, Yargis_Interoperability) that the editor only imports; not the real libraries.
namespace SkinnedForm
{
    /// <summary>Placeholder that makes the namespace exist.</summary>
    internal static class SkinnedFormNamespace
    {
    }
}

namespace PlazSharp.PlazExtensions
{
    /// <summary>Placeholder that makes the namespace exist.</summary>
    internal static class PlazExtensionsNamespace
    {
    }
}

namespace Yargis_Interoperability
{
    /// <summary>Placeholder that makes the namespace exist.</summary>
    internal static class InteroperabilityNamespace
    {
    }
}
