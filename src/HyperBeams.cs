using Microsoft.Xna.Framework;

namespace PaperSky
{
    /// <summary>
    /// Boss beam built like RedHyperBeam: while Emit is set, seven particles per Update stream out
    /// along the aim, tinted with one colour of the palette.
    /// </summary>
    public abstract class BossHyperBeam : ParticleEffect
    {
        public bool Emit;

        private Vector2 aim;
        private Color[] palette;

        protected BossHyperBeam(Vector2 position, Vector2 aim, params Color[] palette)
            : base(position)
        {
            this.aim = aim;
            this.palette = palette;
            SecondsBetweenEmits = 0.0f;
            IsConstant = true;
            Emit = false;
        }

        public override void Update(GameTime gameTime)
        {
            if (Emit)
            {
                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            base.Update(gameTime);
        }

        public override Particle GenerateNewParticles()
        {
            // RedHyperBeam's ranges turned to the aim: [0, 75) along it, [-2, 1.5) across it.
            var along = 15 * (float)(Global.GlobalRandom.NextDouble() * 5);
            var across = 5 * (float)(Global.GlobalRandom.NextDouble() * 0.7 - 0.4);
            var velocity = aim * along + new Vector2(-aim.Y, aim.X) * across;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            var color = palette[Global.GlobalRandom.Next(palette.Length)];

            // The texture is read here, not in the constructor: the bosses build their beams
            // before the level loads its content.
            return new Particle(ParticleEngine.Confetti_White, EmitterLocation, velocity, 0f, angularVelocity, color, 1f, 50);
        }
    }

    /// <summary>
    /// Core of the alligator's beam; runs left.
    /// </summary>
    public class WhiteHyperBeam : BossHyperBeam
    {
        public WhiteHyperBeam(Vector2 position) : base(position, new Vector2(-1, 0), Color.White) { }
    }

    /// <summary>
    /// Middle band of the alligator's beam; runs left.
    /// </summary>
    public class LightBlueHyperBeam : BossHyperBeam
    {
        public LightBlueHyperBeam(Vector2 position) : base(position, new Vector2(-1, 0), new Color(120, 200, 255)) { }
    }

    /// <summary>
    /// Outer band of the alligator's beam; runs left.
    /// </summary>
    public class DarkBlueHyperBeam : BossHyperBeam
    {
        public DarkBlueHyperBeam(Vector2 position) : base(position, new Vector2(-1, 0), new Color(20, 50, 170)) { }
    }

    /// <summary>
    /// The octopus's beam in InkExplosion's shades; runs left.
    /// </summary>
    public class InkHyperBeam : BossHyperBeam
    {
        public InkHyperBeam(Vector2 position)
            : base(position, new Vector2(-1, 0), new Color(57, 33, 32), new Color(107, 63, 61), new Color(85, 47, 48), new Color(73, 44, 43)) { }
    }

    /// <summary>
    /// The orca's water spout, SmallWaterSpout's shades; runs up from the sea.
    /// </summary>
    public class OrcaHyperBeam : BossHyperBeam
    {
        public OrcaHyperBeam(Vector2 position)
            : base(position, new Vector2(0, -1), new Color(161, 209, 202), new Color(245, 252, 251), new Color(192, 224, 221)) { }
    }
}
