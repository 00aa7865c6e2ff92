using Microsoft.Xna.Framework;

namespace PaperSky
{
    /// <summary>
    /// Splash where something hits the water: 40 particles fanning up from the surface, each
    /// tinted with one colour of the palette.
    /// </summary>
    public abstract class WaterSplash : ParticleEffect
    {
        private Color[] palette;

        protected WaterSplash(Vector2 position, params Color[] palette)
            : base(position)
        {
            this.palette = palette;
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            // x in [-4, 4), y in (-7, 0]: the drops only go up from the surface.
            Vector2 velocity = new Vector2(4f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          -7f * (float)Global.GlobalRandom.NextDouble());

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            var color = palette[Global.GlobalRandom.Next(palette.Length)];

            return new Particle(Textures[0], EmitterLocation, velocity, 0f, angularVelocity, color, 0.8f, 50f);
        }
    }

    /// <summary>
    /// Splash of green-brown sewer water.
    /// </summary>
    public class SewerExplosion : WaterSplash
    {
        public SewerExplosion(Vector2 position)
            : base(position, new Color(92, 97, 52), new Color(120, 110, 60), new Color(71, 66, 38), new Color(150, 155, 110))
        {
        }
    }

    /// <summary>
    /// Splash of blue and white sea water.
    /// </summary>
    public class OceanExplosion : WaterSplash
    {
        public OceanExplosion(Vector2 position)
            : base(position, new Color(54, 116, 140), new Color(84, 177, 189), new Color(199, 235, 231), Color.White)
        {
        }
    }
}
