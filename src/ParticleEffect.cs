/*
 * Burst particle effects: each subclass fills Textures in its constructor, then calls its own
 * GenerateNewParticles a fixed number of times so every particle spawns at once at the emitter.
 * Update advances the particles and drops those whose scale has reached zero, and once none remain
 * on a non-constant effect it clears IsActive. Draw renders the particles in list order. The
 * subclasses differ only in particle count, texture choice and color table; every particle gets a
 * random velocity and spin, a starting angle of 0, the constant 0.8 after its color, and a
 * lifetime of 50.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using PaperSky;

namespace PaperSky
{
    public class ParticleEffect
    {
        #region Public Properties

        /// <summary>
        /// Start position handed to every particle a subclass generates; Vector2 is a struct, so
        /// moving it later affects only particles generated afterwards.
        /// </summary>
        public Vector2 EmitterLocation;

        /// <summary>
        /// Live particles; Update removes entries in place, so an index held into this list can
        /// point at a different particle after an Update.
        /// </summary>
        public List<Particle> Particles;

        /// <summary>
        /// Subclass constructors fill this before generating any particle, because the
        /// GenerateNewParticles overrides index straight into it and an empty list would throw.
        /// </summary>
        public List<Texture2D> Textures;

        /// <summary>
        /// True from construction; Update sets it false once the list is empty on a non-constant
        /// effect, and Release sets it false directly.
        /// </summary>
        public bool IsActive;
        /// <summary>
        /// When true, Update leaves IsActive set even with no particles left, so the effect stays
        /// alive while empty.
        /// </summary>
        public bool IsConstant;

        public float EffectLifeTime;

        public float EmitInterval;

        public float SecondsBetweenEmits;

        #endregion

        /// <summary>
        /// Starts active and non-constant with empty lists; particles come only from what a
        /// subclass constructor adds.
        /// </summary>
        public ParticleEffect(Vector2 location)
        {
            EmitterLocation = location;

            Textures = new List<Texture2D>();

            Particles = new List<Particle>();

            IsActive = true;

            IsConstant = false;
        }

        /// <summary>
        /// Each call advances every particle once, then checks whether the effect has run out;
        /// nothing here spawns new particles, so a burst only ever shrinks.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            //Update The existing particles
            for (int i = 0; i < Particles.Count; i++)
            {
                // The removal check below reads Scale after this update, so a particle whose scale
                // reaches zero during this call is dropped in the same frame.
                Particles[i].Update();

                //Removes Particles if its shrunk beyond visibility.
                if (Particles[i].Scale <= 0)
                {
                    Particles.RemoveAt(i);
                    // Stepping i back makes the next pass revisit this index, which now holds the
                    // particle that followed the removed one; for five particles with index 2
                    // removed, the list holds four, i drops to 1 and the loop resumes at 2.
                    // Without it that particle would skip both its update and its removal check
                    // this frame.
                    --i;
                }
            }

            //If there's nothing in this effect and it's not supposed to be constant, 
            //get rid of it.
            if (Particles.Count <= 0 && !IsConstant)
                IsActive = false;
        }

        /// <summary>
        /// The base returns null, so a subclass that spawns particles must override this; the
        /// subclass constructors add whatever it returns without a null check.
        /// </summary>
        public virtual Particle GenerateNewParticles()
        {
            //Override me to create my particles
            return null;
        }

        /// <summary>
        /// Draws in list order, index 0 first; particles removed by the last Update are no longer
        /// drawn.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            //Render all particles
            //Draw bottom up
            for (int i = 0; i < Particles.Count; i++)
                Particles[i].Draw(spriteBatch);
        }

        /// <summary>
        /// Switches off an emitter and clears the field that held it, so its owner holds none of
        /// it. A field that holds no emitter is left as it is.
        /// </summary>
        public static void Release<T>(ref T effect) where T : ParticleEffect
        {
            if (effect != null)
            {
                // Both flags are cleared so the instance reads as finished to any other holder of
                // it; the null assignment below changes only the caller's field or variable passed
                // by ref.
                effect.IsActive = false;
                effect.IsConstant = false;
                effect = null;
            }
        }
    }

    /// <summary>
    /// A 30-particle burst that mixes three confetti textures, each particle built with Color.White
    /// as its color.
    /// </summary>
    public class EnemyExplosion : ParticleEffect
    {
        public EnemyExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_Black);
            Textures.Add(ParticleEngine.Confetti_Gray);
            Textures.Add(ParticleEngine.Confetti_Red);

            for (int i = 0; i < 30; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            // Next(Count) returns 0 to Count - 1, so with the three textures added above each is
            // picked about one time in three.
            Texture2D texture = Textures[Global.GlobalRandom.Next(Textures.Count)];

            Vector2 position = EmitterLocation;

            // NextDouble is in [0, 1), so NextDouble * 2 - 1 is in [-1, 1) and each component
            // lands in [-5, 5); a draw of 0.75 gives 0.5 and a component of 2.5. The axes are
            // drawn separately, so the burst spreads over a square rather than a circle.
            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            // Spin uses the same mapping scaled by 2, giving [-2, 2); a draw of 0.25 maps to -0.5
            // and then -1.
            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            return new Particle(texture, position, velocity, angle, angularVelocity, Color.White, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on the single white confetti texture, with each particle's color picked
    /// three ways.
    /// </summary>
    public class GreenExplosion : ParticleEffect
    {
        public GreenExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);
            
            

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            // Next(3) returns 0, 1 or 2: 0 gives Green, 1 gives Black and 2 keeps the Gray
            // default, so each color turns up about one time in three.
            var color_id = Global.GlobalRandom.Next(3);
            var color = Color.Gray;

            if (color_id == 0)
                color = Color.Green;

            if (color_id == 1)
                color = Color.Black;

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// Same 40-particle white-confetti burst as GreenExplosion, but with a four-entry color table.
    /// </summary>
    public class EggExplosion : ParticleEffect
    {
        public EggExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default color, kept only when color_id is 3.
            var color = new Color(223, 207, 177);

            // Next(4) returns 0 to 3; 0, 1 and 2 replace the default and 3 keeps it, so each of
            // the four colors comes up about a quarter of the time.
            if (color_id == 0)
                color = new Color(139, 121, 91);

            if (color_id == 1)
                color = new Color(195, 176, 87);

            if (color_id == 2)
                color = new Color(235, 226, 207);


            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// Another 40-particle burst on white confetti, with its own four-color table chosen as in
    /// EggExplosion.
    /// </summary>
    public class LeafExplosion : ParticleEffect
    {
        public LeafExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3; the three checks below cover 0, 1 and 2.
            var color = new Color(89, 216, 3);

            if (color_id == 0)
                color = new Color(40, 122, 2);

            if (color_id == 1)
                color = new Color(61, 162, 2);

            if (color_id == 2)
                color = new Color(78, 146, 22);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti whose particles are drawn with reduced alpha.
    /// </summary>
    public class BubbleExplosion : ParticleEffect
    {
        public BubbleExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            
            var color_id = Global.GlobalRandom.Next(4);
            // Default color for color_id 3, before the alpha is lowered at the return.
            var color = new Color(199, 235, 231);

            if (color_id == 0)
                color = new Color(161, 209, 202);

            if (color_id == 1)
                color = new Color(245, 252, 251);

            if (color_id == 2)
                color = new Color(192, 224, 221);

            // The Color(Color, int) constructor keeps RGB and sets alpha to 125, about half of
            // 255. This is the only burst here with reduced alpha.
            return new Particle(Textures[0], position, velocity, angle, angularVelocity, (new Color(color, 125)), 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with a four-color table; it shares every motion value
    /// with the other bursts.
    /// </summary>
    public class BeeExplosion : ParticleEffect
    {
        public BeeExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when Next(4) returns 3, so it appears about one particle in four, roughly 10 of
            // the 40.
            var color = new Color(221, 176, 0);

            if (color_id == 0)
                color = new Color(128, 193, 187);

            if (color_id == 1)
                color = new Color(229, 197, 0);

            if (color_id == 2)
                color = new Color(125, 28, 27);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti; only the color table below sets it apart.
    /// </summary>
    public class AntExplosion : ParticleEffect
    {
        public AntExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3; the checks are independent ifs, but only one can match a
            // single color_id.
            var color = new Color(172, 64, 0);

            if (color_id == 0)
                color = new Color(159, 52, 0);

            if (color_id == 1)
                color = new Color(156, 99, 5);

            if (color_id == 2)
                color = new Color(113, 42, 0);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class DragonExplosion : ParticleEffect
    {
        public DragonExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3, so each of the four table entries has an equal chance.
            var color = new Color(118, 188, 183);

            if (color_id == 0)
                color = new Color(193, 103, 10);

            if (color_id == 1)
                color = new Color(216, 129, 5);

            if (color_id == 2)
                color = new Color(238, 173, 16);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class SpiderExplosion : ParticleEffect
    {
        public SpiderExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3; values 0 to 2 each swap in one of the colors below.
            var color = new Color(69, 126, 137);

            if (color_id == 0)
                color = new Color(135, 173, 176);

            if (color_id == 1)
                color = new Color(60, 60, 60);

            if (color_id == 2)
                color = new Color(90, 56, 97);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class SparrowExplosion : ParticleEffect
    {
        public SparrowExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3, about a quarter of the particles.
            var color = new Color(237, 229, 214);

            if (color_id == 0)
                color = new Color(169, 81, 11);

            if (color_id == 1)
                color = new Color(16, 135, 164);

            if (color_id == 2)
                color = new Color(10, 89, 125);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class WaspExplosion : ParticleEffect
    {
        public WaspExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3; adding a fifth color would need Next(5) as well as another
            // check, or the new entry would never be chosen.
            var color = new Color(51, 35, 24);

            if (color_id == 0)
                color = new Color(165, 0, 0);

            if (color_id == 1)
                color = new Color(122, 0, 0);

            if (color_id == 2)
                color = new Color(246, 147, 58);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class GardenHoseExplosion : ParticleEffect
    {
        public GardenHoseExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3; values 0 to 2 each replace it.
            var color = new Color(159, 180, 118);

            if (color_id == 0)
                color = new Color(178, 197, 142);

            if (color_id == 1)
                color = new Color(242, 203, 75);

            if (color_id == 2)
                color = new Color(176, 191, 132);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class AlligatorExplosion : ParticleEffect
    {
        public AlligatorExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3, so each of the four colors covers about 10 of the 40
            // particles.
            var color = new Color(171, 52, 0);

            if (color_id == 0)
                color = new Color(73, 83, 59);

            if (color_id == 1)
                color = new Color(90, 102, 72);

            if (color_id == 2)
                color = new Color(137, 39, 0);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class SewerDropExplosion : ParticleEffect
    {
        public SewerDropExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3; the three checks below handle 0, 1 and 2.
            var color = new Color(83, 94, 40);

            if (color_id == 0)
                color = new Color(104, 115, 66);

            if (color_id == 1)
                color = new Color(165, 170, 134);

            if (color_id == 2)
                color = new Color(214, 217, 193);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class VultureExplosion : ParticleEffect
    {
        public VultureExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3, giving each table entry an even share.
            var color = new Color(250, 214, 193);

            if (color_id == 0)
                color = new Color(255, 187, 154);

            if (color_id == 1)
                color = new Color(206, 191, 171);

            if (color_id == 2)
                color = new Color(59, 59, 60);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class SewerRatExplosion : ParticleEffect
    {
        public SewerRatExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when Next(4) returns 3; each of the other three values picks one override.
            var color = new Color(165, 135, 71);

            if (color_id == 0)
                color = new Color(226, 216, 122);

            if (color_id == 1)
                color = new Color(221, 182, 182);

            if (color_id == 2)
                color = new Color(157, 121, 64);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table.
    /// </summary>
    public class SewerSlimeExplosion : ParticleEffect
    {
        public SewerSlimeExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Default for color_id 3, about one particle in four.
            var color = new Color(132, 137, 110);

            if (color_id == 0)
                color = new Color(133, 125, 152);

            if (color_id == 1)
                color = new Color(149, 122, 122);

            if (color_id == 2)
                color = new Color(92, 97, 70);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }

    /// <summary>
    /// A 40-particle burst on white confetti with its own four-color table, spawned at once like
    /// every burst here.
    /// </summary>
    public class OctopusExplosion : ParticleEffect
    {
        public OctopusExplosion(Vector2 position)
            : base(position)
        {
            Textures.Add(ParticleEngine.Confetti_White);

            for (int i = 0; i < 40; i++)
                Particles.Add(GenerateNewParticles());
        }

        public override Particle GenerateNewParticles()
        {
            Vector2 position = EmitterLocation;

            Vector2 velocity = new Vector2(5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1),
                          5f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1));

            float angle = 0;

            float angularVelocity = 2f * (float)(Global.GlobalRandom.NextDouble() * 2 - 1);

            float lifeTime = 50f;

            var color_id = Global.GlobalRandom.Next(4);
            // Kept when color_id is 3; values 0, 1 and 2 each swap in one of the colors below.
            var color = new Color(167, 83, 34);

            if (color_id == 0)
                color = new Color(197, 116, 45);

            if (color_id == 1)
                color = new Color(102, 61, 56);

            if (color_id == 2)
                color = new Color(57, 36, 34);

            return new Particle(Textures[0], position, velocity, angle, angularVelocity, color, 0.8f, lifeTime);
        }
    }
}
