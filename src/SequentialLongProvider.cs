/*
 * Supplies default longs 1, 2, 3 and so on from one static counter shared by every instance.
 */
using Wexman.Design;

internal sealed class SequentialLongProvider : DefaultProvider<long>
{
	private static long counter;

	public override long GetDefault(DefaultUsage usage)
	{
		counter++;
		return counter;
	}
}
