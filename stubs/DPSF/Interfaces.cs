// Stand-in for the particle library (DPSF): its interfaces, as types only; particles are the engine's part; not the real library.
namespace DPSF
{
    /// <summary>
    /// The options of a particle emitter.
    /// </summary>
    public interface IEmitterOptions
    {
    }

    /// <summary>
    /// A particle system with several emitters.
    /// </summary>
    public interface IMultipleEmitterPS
    {
    }
}
