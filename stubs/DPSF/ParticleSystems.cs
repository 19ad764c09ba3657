// Stand-in for the particle library (DPSF.ParticleSystems): particle systems and their options as plain data; particles are the engine's part; not the real library.
using Microsoft.Xna.Framework;

namespace DPSF.ParticleSystems
{
    /// <summary>
    /// The options of a star field: the box the stars fill and how many there are per unit of its
    /// area.
    /// </summary>
    public class StarFieldOptions : IEmitterOptions
    {
        public StarFieldOptions()
        {
            this.BoxSize = new Vector3(1000f, 1000f, 1000f);
        }

        public Vector3 BoxSize { get; set; }

        public float NumberOfParticlesDensity { get; set; }
    }

    /// <summary>
    /// The star-field particle system (draws nothing here).
    /// </summary>
    public class StarFieldPS
    {
    }

    /// <summary>
    /// The options of a zone's particles: the box they fill and the two colours they blend between.
    /// </summary>
    public class ZonePSOptions : IEmitterOptions
    {
        public Color Color1 { get; set; }

        public Color Color2 { get; set; }

        public Vector3 BoxSize { get; set; }
    }

    /// <summary>
    /// The initial properties of a particle.
    /// </summary>
    public class YInitialProperties
    {
    }

    /// <summary>
    /// The initial properties of a quad particle.
    /// </summary>
    public class YInitialPropertiesForQuad
    {
    }
}
