using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
/// Strongly typed access to the editor's image resources.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[System.Diagnostics.DebuggerNonUserCode]
internal sealed class EditorImages {

    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal EditorImages() {
    }

    internal static ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            ResourceManager temp = new ResourceManager("YargisEditor.EditorImages", typeof(EditorImages).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture) {
        resourceCulture = culture;
    }

    internal static Bitmap GetBitmap1() {
        object obj = GetResourceManager().GetObject("Bitmap1", resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmap2() {
        object obj = GetResourceManager().GetObject("Bitmap2", resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmap3() {
        object obj = GetResourceManager().GetObject("Bitmap3", resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmap4() {
        object obj = GetResourceManager().GetObject("Bitmap4", resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmap5() {
        object obj = GetResourceManager().GetObject("Bitmap5", resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmap6() {
        object obj = GetResourceManager().GetObject("Bitmap6", resourceCulture);
        return (Bitmap)obj;
    }
}
