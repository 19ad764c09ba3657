/*
 * Anti-aliasing choices: none, basic hardware, or four SMAA quality levels.
 */
namespace YargisEditor
{
    public enum AntiAliasing
    {
        None,
        BasicHardware,
        SMAALow,
        SMAAMedium,
        SMAAHigh,
        SMAAUltra
    }
}
