using Wexman.Design;

internal sealed class SequentialIntDefaultProvider : DefaultProvider<int>
{
  /// <summary>
  /// Static, so every instance draws from one shared count.
  /// </summary>
  static int counter = 0;

  public SequentialIntDefaultProvider()
  {
  }

  public override int GetDefault(DefaultUsage usage)
  {
    // The first call returns 1 and each later call returns one more.
    counter++;
    return counter;
  }
}
