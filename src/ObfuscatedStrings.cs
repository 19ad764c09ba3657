using System.Globalization;

/// <summary>
/// The editor's hidden texts and resource keys are read through here. They are not decoded: the
/// number itself is given back as decimal text.
/// </summary>
public static class ObfuscatedStrings
{
    public static string DecodeString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
