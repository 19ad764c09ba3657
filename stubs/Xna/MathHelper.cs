// Stand-in for the XNA Framework (Microsoft.Xna.Framework.MathHelper and Quaternion); not the real library.
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float TwoPi = (float)(System.Math.PI * 2.0);
    }

    /// <summary>Only named by the editor (as a type argument); no member is used.</summary>
    public struct Quaternion
    {
    }
}
