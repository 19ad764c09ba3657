// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Audio): a listener that only holds its values, no sound; not the real library.
namespace Microsoft.Xna.Framework.Audio
{
    /// <summary>Where sound is heard from; sound is the engine's part, so this only holds the values.</summary>
    public class AudioListener
    {
        public Vector3 Position { get; set; }

        public Vector3 Forward { get; set; } = new Vector3(0f, 0f, -1f);

        public Vector3 Up { get; set; } = Vector3.Up;
    }
}
