/// <summary>
/// Turns any object into display text, giving an empty string for null.
/// </summary>
internal static class ObjectExtensions
{
    public static string ToDisplayString(this object obj)
    {
        if (obj == null)
        {
            return "";
        }

        return obj.ToString();
    }
}
