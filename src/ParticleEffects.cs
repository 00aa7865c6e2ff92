/*
 * Builds the game's particle effects as subclasses of ParticleEffect. Each one fills the inherited
 * Textures list with confetti textures from ParticleEngine and overrides GenerateNewParticles to
 * return one Particle at EmitterLocation, with random velocity and spin drawn from the shared
 * Global.GlobalRandom. The one-shot bursts create all their particles in the constructor and do
 * not override Update. The continuous effects add nothing in the constructor, set IsConstant, and
 * append particles in an overridden Update before calling base.Update. The smoke and water spout
 * effects time their bursts by adding elapsed seconds to EmitInterval and comparing it with
 * SecondsBetweenEmits. The beam effects instead add particles on every Update while their public
 * Emit flag is true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// One-shot burst that creates all 40 of its particles in the constructor, each tinted with one
    /// of four fixed RGB colours.
    /// </summary>
    public class InkExplosion : ParticleEffect
    {
        public InkExplosion(Vector2 position) : base(position)
        {
            // The texture has to be added before the loop, because GenerateNewParticles reads
            // Textures[0] and indexing an empty list fails.
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        /// <summary>
        /// Each call draws fresh random values, so particles from the same burst differ only in
        /// velocity, spin and tint.
        /// </summary>
        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // Each axis is 5*(r*2-1), where r comes from NextDouble in [0,1), so each component
            // lies in [-5,5); for example, r=0.9 gives 5*0.8=4. The two axes are drawn separately,
            // so the spread fills a square rather than a circle.
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            // The spin rate is 2*(r*2-1), which lies in [-2,2); the starting angle is always zero.
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // Next(0,4) excludes its upper bound, so whichColor is 0 to 3, each with equal chance,
            // and the final else handles 3.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(57, 33, 32);
            else if (whichColor == 1)
                color = new Color(107, 63, 61);
            else if (whichColor == 2)
                color = new Color(85, 47, 48);
            else
                color = new Color(73, 44, 43);

            // position is a copy of the EmitterLocation struct, so all 40 particles start at the
            // same point with a lifetime value of 50.
            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }





    /// <summary>
    /// Same generator as InkExplosion, 40 particles with the same speed and spin ranges; only the
    /// four RGB triples differ.
    /// </summary>
    public class SewerBatExplosion : ParticleEffect
    {
        public SewerBatExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // The value is 0 to 3, chosen uniformly, so each of the four colours below is equally
            // likely.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(74, 55, 157);
            else if (whichColor == 1)
                color = new Color(152, 128, 186);
            else if (whichColor == 2)
                color = new Color(86, 82, 139);
            else
                color = new Color(146, 121, 181);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }









    /// <summary>
    /// Same burst as InkExplosion with a different four-colour palette; speed, spin, count and
    /// lifetime are unchanged.
    /// </summary>
    public class JumpingFishExplosion : ParticleEffect
    {
        public JumpingFishExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // The upper bound 4 is exclusive, so the else branch covers only the value 3.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(54, 116, 140);
            else if (whichColor == 1)
                color = new Color(84, 177, 189);
            else if (whichColor == 2)
                color = new Color(51, 107, 116);
            else
                color = new Color(43, 97, 125);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }







    /// <summary>
    /// Same 40-particle burst as InkExplosion; its palette includes pure white (255, 255, 255) as
    /// the third colour.
    /// </summary>
    public class OrcaExplosion : ParticleEffect
    {
        public OrcaExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // Each of the four colours has a one-in-four chance per particle.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(106, 102, 100);
            else if (whichColor == 1)
                color = new Color(21, 21, 21);
            else if (whichColor == 2)
                color = new Color(255, 255, 255);
            else
                color = new Color(195, 193, 201);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }











    /// <summary>
    /// Same 40-particle burst as InkExplosion with its own four RGB triples.
    /// </summary>
    public class FatAssExplosion : ParticleEffect
    {
        public FatAssExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // The value is 0 to 3; the last branch is the fallback for 3.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(135, 157, 157);
            else if (whichColor == 1)
                color = new Color(151, 169, 168);
            else if (whichColor == 2)
                color = new Color(194, 209, 209);
            else
                color = new Color(192, 207, 208);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }







    /// <summary>
    /// Same 40-particle burst as InkExplosion with its own four RGB triples.
    /// </summary>
    public class SeaGullExplosion : ParticleEffect
    {
        public SeaGullExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // The value is 0 to 3, so each of the four colours is equally likely.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(189, 154, 86);
            else if (whichColor == 1)
                color = new Color(239, 241, 239);
            else if (whichColor == 2)
                color = new Color(209, 209, 209);
            else
                color = new Color(255, 236, 170);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }








    /// <summary>
    /// Same 40-particle burst as InkExplosion with its own four RGB triples.
    /// </summary>
    public class RedBulletExplosion : ParticleEffect
    {
        public RedBulletExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // The value is 0 to 3; 3 falls through to the final else.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(198, 99, 99);
            else if (whichColor == 1)
                color = new Color(255, 177, 177);
            else if (whichColor == 2)
                color = new Color(126, 38, 38);
            else
                color = new Color(236, 137, 137);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }







    /// <summary>
    /// Differs from the other palette bursts in three ways: it makes 50 particles, moves them more
    /// slowly and passes .5f instead of .8f.
    /// </summary>
    public class GoldExplosion : ParticleEffect
    {
        public GoldExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            // Fifty particles instead of forty.
            for (var i = 0; i < 50; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // The multiplier is 2 instead of 5, so each axis lies in [-2,2); for example, r=0.25
            // gives 2*(-0.5)=-1.
            var velocity = new Vector2(2*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                2*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            var whichColor = (byte) Global.GlobalRandom.Next(0, 4);
            var lifeTime = 50;

            if (whichColor == 0)
                color = new Color(242, 133, 89);
            else if (whichColor == 1)
                color = new Color(190, 67, 48);
            else if (whichColor == 2)
                color = Color.White;
            else
                color = new Color(255, 229, 163);

            // The seventh argument is .5f here, where most of the neighbouring bursts pass .8f.
            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }









    /// <summary>
    /// 40-particle burst that chooses from three library colours instead of four RGB triples.
    /// </summary>
    public class PurpleExplosion : ParticleEffect
    {
        public PurpleExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color;
            // Next(0,3) yields 0, 1 or 2, so each of the three colours has a one-in-three chance
            // and the else covers 2.
            var whichColor = (byte) Global.GlobalRandom.Next(0, 3);
            var lifeTime = 50;

            if (whichColor == 0)
                color = Color.Purple;
            else if (whichColor == 1)
                color = Color.Silver;
            else
                color = Color.White;

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }










    /// <summary>
    /// Small burst of three white particles that all move toward negative x.
    /// </summary>
    public class PaperBallRecoil : ParticleEffect
    {
        public PaperBallRecoil(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            // Only three particles are made per burst.
            for (var i = 0; i < 3; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // x is 2*(r*-2), which lies in (-4,0], so it is never positive; y is 2*(r-0.5), which
            // lies in [-1,1). For example, r=0.5 on both axes gives (-2, 0).
            var velocity = new Vector2(2*(float) (Global.GlobalRandom.NextDouble()*-2), 2*(float) (Global.GlobalRandom.NextDouble()*1 - 0.5));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            // A white tint shows the texture in its own colours.
            Color color = Color.White;
            
            var lifeTime = 50;



            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }












    /// <summary>
    /// Ten-particle burst with a fixed pure green tint and a narrow speed range.
    /// </summary>
    public class XpExplosion : ParticleEffect
    {
        public XpExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 10; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // Each axis is 2*(r-0.5), which lies in [-1,1), a fifth of the range used by the
            // 40-particle bursts.
            var velocity = new Vector2(2*(float)(Global.GlobalRandom.NextDouble()*1 - .5f), 2*(float)(Global.GlobalRandom.NextDouble()*1 - .5f));
            var angle = 0f;
            // Every particle gets the same colour, so no random colour choice is made.
            Color color = new Color(0, 255, 0);
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            var lifeTime = 50;



            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }












    /// <summary>
    /// Same as XpExplosion apart from the tint: 10 slow particles using the library's Wheat colour.
    /// </summary>
    public class EnemyBulletExplosion : ParticleEffect
    {
        public EnemyBulletExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 10; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // Each axis lies in [-1,1), matching XpExplosion.
            var velocity = new Vector2(2*(float)(Global.GlobalRandom.NextDouble()*1 - .5f), 2*(float)(Global.GlobalRandom.NextDouble()*1 - .5f));
            var angle = 0f;
            Color color = Color.Wheat;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            var lifeTime = 50;



            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }








    /// <summary>
    /// Large burst of 100 particles that uses the red confetti texture instead of a tint.
    /// </summary>
    public class RedPlayerExplosion : ParticleEffect
    {
        public RedPlayerExplosion(Vector2 position) : base(position)
        {
            // The colour comes from the texture itself; the white tint in the generator leaves it
            // unchanged.
            Textures.Add(ParticleEngine.Confetti_Red);
            for (var i = 0; i < 100; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                5 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));
            var angle = 0f;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            Color color = Color.White;

            var lifeTime = 50;

            // The seventh argument is 1f, larger than the .5f passed by RedBuddyExplosion, which
            // has the same texture.
            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 1f, lifeTime);
        }
    }





    /// <summary>
    /// Same as RedPlayerExplosion but with 70 particles and .5f as the seventh argument.
    /// </summary>
    public class RedBuddyExplosion : ParticleEffect
    {
        public RedBuddyExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Red);
            // Seventy particles, compared with a hundred in RedPlayerExplosion.
            for (var i = 0; i < 70; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color = Color.White;

            var lifeTime = 50;

            // Passes .5f where RedPlayerExplosion passes 1f; velocity and spin ranges are the
            // same.
            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }





    /// <summary>
    /// Same as RedPlayerExplosion with the black confetti texture: 100 particles, white tint, 1f.
    /// </summary>
    public class BlackPlayerExplosion : ParticleEffect
    {
        public BlackPlayerExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Black);
            // A hundred particles per burst.
            for (var i = 0; i < 100; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                5 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));
            var angle = 0f;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            Color color = Color.White;

            var lifeTime = 50;

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 1f, lifeTime);
        }
    }





    /// <summary>
    /// Same as RedBuddyExplosion with the black confetti texture: 70 particles and .5f.
    /// </summary>
    public class BlackBuddyExplosion : ParticleEffect
    {
        public BlackBuddyExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Black);
            // Seventy particles per burst.
            for (var i = 0; i < 70; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            Color color = Color.White;

            var lifeTime = 50;

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }









    /// <summary>
    /// Continuous trail that emits bursts of seven particles on a timer, mixing black and gray
    /// confetti.
    /// </summary>
    public class AirplaneSmoke : ParticleEffect
    {
        public AirplaneSmoke(Vector2 position) : base(position)
        {
            // Two textures are added so that GenerateNewParticles can pick between them at random.
            Textures.Add(ParticleEngine.Confetti_Black);
            Textures.Add(ParticleEngine.Confetti_Gray);
            // Seconds between bursts of seven, read by the timer check in Update.
            SecondsBetweenEmits = 0.3f;
            IsConstant = true;
        }


        public override void Update(GameTime gameTime)
        {
            // EmitInterval keeps accumulating across frames and goes back to zero only when a
            // burst fires.
            EmitInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

            // With SecondsBetweenEmits at 0.3, a burst of 7 fires about every 0.3 s, roughly 23
            // particles per second. The test is
            // strictly greater-than, and the reset discards any overshoot, so long frames lower
            // the effective rate slightly.
            if (EmitInterval > SecondsBetweenEmits)
            {
                EmitInterval = 0;

                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            // The new burst is already in Particles when base.Update runs in the same frame.
            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            // With two textures, Next(Textures.Count) returns 0 or 1, so black and gray are
            // equally likely.
            var texture = Textures[Global.GlobalRandom.Next(Textures.Count)];
            var position = EmitterLocation;
            // x lies in (-4,0], so particles never move toward positive x. y is 2*(r*1.5-1), which
            // lies in [-2,1), so two thirds of its range is negative; for example, r=0.5 gives
            // -0.5.
            var velocity = new Vector2(2*(float) (Global.GlobalRandom.NextDouble()*-2), 2*(float) (Global.GlobalRandom.NextDouble()*1.5 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            // White with alpha 150 out of 255 keeps the texture colours and makes the particles
            // partly transparent.
            var color = new Color(Color.White, (byte) 150);
            var lifeTime = 50;

            return new Particle(texture, position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }



    /// <summary>
    /// Continuous effect that emits three tinted particles about every 0.1 seconds.
    /// </summary>
    public class SmallWaterSpout : ParticleEffect
    {
        public SmallWaterSpout(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            // Six frames of 1/60 s add up to about 0.1, and because the test below is strictly
            // greater-than, a seventh frame can be needed; that gives roughly 26 to 30 particles
            // per second.
            SecondsBetweenEmits = 0.1f;
            IsConstant = true;
        }


        public override void Update(GameTime gameTime)
        {
            // This uses the same accumulate-and-reset timer as AirplaneSmoke, with a shorter
            // interval and smaller bursts.
            EmitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (EmitInterval > SecondsBetweenEmits)
            {
                // The reset discards any time beyond the interval, so a long frame does not cause
                // catch-up bursts.
                EmitInterval = 0;

                for (var i = 0; i < 3; i++)
                    Particles.Add(GenerateNewParticles());
            }

            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            // Only one texture is registered, so Next(1) always returns 0.
            var texture = Textures[Global.GlobalRandom.Next(Textures.Count)];
            var position = EmitterLocation;
            // x lies in (-4,0] and y is 4*(r*1.5), which lies in [0,6), so y is never negative;
            // for example, r=0.5 gives y=3.
            var velocity = new Vector2(2 * (float)(Global.GlobalRandom.NextDouble() * -2), 4 * (float)(Global.GlobalRandom.NextDouble() * 1.5));
            var angle = 0f;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            Color color;
            var lifeTime = 50;

            // The value is 0 to 3, chosen uniformly, and picks one of the four tints in the nested
            // branches below.
            var whichColor = (byte)Global.GlobalRandom.Next(0, 4);

            if (whichColor == 0)
                color = new Color(161, 209, 202);
            else
            {
                if (whichColor == 1)
                    color = new Color(245, 252, 251);
                else
                {
                    if (whichColor == 2)
                        color = new Color(192, 224, 221);
                    else
                        color = new Color(199, 235, 231);
                }
            }


            // The chosen colour is given alpha 150 here, so every branch produces a partly
            // transparent particle.
            return new Particle(texture, position, velocity, angle, angularVelocity, new Color(color, 150), .8f, lifeTime);
        }
    }







    /// <summary>
    /// Same as AirplaneSmoke except that it passes .5f instead of .8f as the seventh argument.
    /// </summary>
    public class BuddyplaneSmoke : ParticleEffect
    {
        public BuddyplaneSmoke(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Black);
            Textures.Add(ParticleEngine.Confetti_Gray);
            // Seconds between bursts of 7.
            SecondsBetweenEmits = 0.3f;
            IsConstant = true;
        }
        

        public override void Update(GameTime gameTime)
        {
            // Accumulates frame time until it passes 0.3 seconds, then emits a burst of seven and
            // resets to zero.
            EmitInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

            if (EmitInterval > SecondsBetweenEmits)
            {
                EmitInterval = 0;

                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            // The burst is already in the list when the base update runs.
            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            // Picks black or gray with equal chance from the two textures registered in the
            // constructor.
            var texture = Textures[Global.GlobalRandom.Next(Textures.Count)];
            var position = EmitterLocation;
            // The velocity ranges are the same as AirplaneSmoke: x in (-4,0] and y in [-2,1).
            var velocity = new Vector2(2*(float) (Global.GlobalRandom.NextDouble()*-2), 2*(float) (Global.GlobalRandom.NextDouble()*1.5 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            var color = new Color(Color.White, (byte) 150);
            var lifeTime = 50;

            // .5f is the only value that differs from AirplaneSmoke's generator.
            return new Particle(texture, position, velocity, angle, angularVelocity, color, .5f, lifeTime);
        }
    }




    /// <summary>
    /// 70-particle burst in which every particle gets its own random colour.
    /// </summary>
    public class BalloonExplosion : ParticleEffect
    {
        public BalloonExplosion(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            for (var i = 0; i < 70; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            var velocity = new Vector2(5*(float) (Global.GlobalRandom.NextDouble()*2 - 1),
                5*(float) (Global.GlobalRandom.NextDouble()*2 - 1));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            // The float constructor takes each channel in [0,1), and NextDouble supplies values in
            // that range, so every particle gets an independent random RGB colour with full alpha.
            Color color = new Color((float) Global.GlobalRandom.NextDouble(), (float) Global.GlobalRandom.NextDouble(),
                (float) Global.GlobalRandom.NextDouble());

            var lifeTime = 50;

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, .8f, lifeTime);
        }
    }










    public class RedHyperBeam : ParticleEffect
    {
        /// <summary>
        /// Public switch for the beam; Update adds particles only while it is true, so the beam
        /// stays off until outside code sets it.
        /// </summary>
        public bool Emit;

        public RedHyperBeam(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Red);
            // Zero, since this effect's Update has no timer.
            SecondsBetweenEmits = 0.0f;
            IsConstant = true;
            // Starts off, so constructing the beam emits nothing.
            Emit = false;
        }


        public override void Update(GameTime gameTime)
        {
            // Seven particles are added on every Update while Emit is set, with no time check, so
            // the particle rate follows the frame rate. SecondsBetweenEmits is set to zero and is
            // not read by this Update.
            if (Emit)
            {
                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // x is 15*(r*5), which lies in [0,75), so the beam streams toward positive x only. y
            // is 5*(r*0.7-0.4), which lies in [-2,1.5); for example, r=0.5 gives x=37.5 and
            // y=-0.25.
            var velocity = new Vector2(15*(float) (Global.GlobalRandom.NextDouble()*5), 5*(float) (Global.GlobalRandom.NextDouble()*0.7 - 0.4));
            var angle = 0f;
            var angularVelocity = 2*(float) (Global.GlobalRandom.NextDouble()*2 - 1);
            var color = Color.White;
            var lifeTime = 50;

            // The texture is taken straight from ParticleEngine rather than from Textures, so the
            // list entry added in the constructor is not read here.
            return new Particle(ParticleEngine.Confetti_Red, position, velocity, angle, angularVelocity, color, 1f, lifeTime);
        }
    }





    /// <summary>
    /// Slower version of RedHyperBeam with the same Emit switch, red texture and seven particles
    /// per Update.
    /// </summary>
    public class MenuHyperBeam : ParticleEffect
    {
        public bool Emit;

        public MenuHyperBeam(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Red);
            SecondsBetweenEmits = 0.0f;
            IsConstant = true;
            // Off until outside code sets Emit.
            Emit = false;
        }


        public override void Update(GameTime gameTime)
        {
            // Like RedHyperBeam, there is no time check here, so the emission rate follows the
            // frame rate while Emit is true.
            if (Emit)
            {
                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // x is 4*(r*2), which lies in [0,8), and y is 2*(r*0.7-0.4), which lies in [-0.8,0.6);
            // both ranges are far narrower than RedHyperBeam's.
            var velocity = new Vector2(4 * (float)(Global.GlobalRandom.NextDouble() * 2), 2 * (float)(Global.GlobalRandom.NextDouble() * 0.7 - 0.4));
            var angle = 0f;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            var color = Color.White;
            var lifeTime = 50;

            // Passes .6f, between the .5f and 1f used elsewhere in this file.
            return new Particle(ParticleEngine.Confetti_Red, position, velocity, angle, angularVelocity, color, .6f, lifeTime);
        }
    }




    /// <summary>
    /// Same as RedHyperBeam with the black texture: same velocity ranges, seven particles per
    /// Update while Emit is true, and 1f.
    /// </summary>
    public class BlackHyperBeam : ParticleEffect
    {
        public bool Emit;

        public BlackHyperBeam(Vector2 position) : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Black);
            SecondsBetweenEmits = 0.0f;
            IsConstant = true;
            // Starts off; nothing is emitted until Emit is set.
            Emit = false;
        }


        public override void Update(GameTime gameTime)
        {
            // Adds seven particles on each Update while Emit is true, with no timer.
            if (Emit)
            {
                for (var i = 0; i < 7; i++)
                    Particles.Add(GenerateNewParticles());
            }

            base.Update(gameTime);
        }


        public override Particle GenerateNewParticles()
        {
            var position = EmitterLocation;
            // x lies in [0,75) and y in [-2,1.5), the same as RedHyperBeam.
            var velocity = new Vector2(15 * (float)(Global.GlobalRandom.NextDouble() * 5), 5 * (float)(Global.GlobalRandom.NextDouble() * 0.7 - 0.4));
            var angle = 0f;
            var angularVelocity = 2 * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);
            var color = Color.White;
            var lifeTime = 50;

            // Uses ParticleEngine.Confetti_Black directly rather than reading the Textures list.
            return new Particle(ParticleEngine.Confetti_Black, position, velocity, angle, angularVelocity, color, 1f, lifeTime);
        }
    }
}
