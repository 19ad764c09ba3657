using Wexman.Design;

/// <summary>
/// Each call returns a new input change, so every entry added to a dictionary keyed by input
/// changes gets a key of its own.
/// </summary>
internal sealed class InputChangeKeyDefaultProvider : DefaultProvider<XEL.Input.InputChange>
{
    public override XEL.Input.InputChange GetDefault(DefaultUsage usage)
    {
        return new XEL.Input.InputChange();
    }
}
