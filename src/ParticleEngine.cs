/*
 * Holds the particle effects in one shared list, updates and draws them each frame, and loads the
 * six shared confetti textures. Effects are added through the static Collection property. Update
 * advances active effects, totals their particles into ParticleCount and queues inactive ones for
 * removal. It applies those removals after the loop, so indices do not shift mid-iteration. Draw
 * skips inactive effects, which covers any that are still in the list before the next Update
 * removes them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    public class ParticleEngine : BatchRemovalColletion<ParticleEffect>
    {
        #region Globals

        public static Texture2D Confetti_Black;
        public static Texture2D Confetti_Gray;
        public static Texture2D Confetti_Orange;
        public static Texture2D Confetti_Yellow;
        public static Texture2D Confetti_Red;
        public static Texture2D Confetti_White;
        /// <summary>
        /// Total particles across the active effects, as counted in the last Update.
        /// </summary>
        public static int ParticleCount;

        /// <summary>
        /// A single static instance is created when the type loads, and the private constructor
        /// prevents any other.
        /// </summary>
        private static ParticleEngine particleEngine = new ParticleEngine();

        #endregion

        #region Properties

        public static BatchRemovalColletion<ParticleEffect> Collection
        {
            get { return particleEngine; }
        }

        #endregion

        #region Constructors

        private ParticleEngine()
        { }

        #endregion

        #region Methods

        public static void Update(GameTime gameTime)
        {
            if (particleEngine == null)
                throw new InvalidOperationException("The particle engine has not yet been initialized.");

            int particleCount = 0;
            for (int effectIndex = 0; effectIndex < particleEngine.Count; effectIndex++)
            {
                if (particleEngine[effectIndex].IsActive)
                {
                    particleEngine[effectIndex].Update(gameTime);
                    // The count is taken after the effect's Update, so the total reflects the
                    // particles left after this frame's step.
                    particleCount += particleEngine[effectIndex].Particles.Count;
                }
                else
                    ParticleEngine.Collection.QueuePendingRemoval(particleEngine[effectIndex]);
            }

            // The public count is replaced only once the whole loop is done, so readers never see
            // a partial sum.
            ParticleCount = particleCount;

            ParticleEngine.Collection.ApplyPendingRemovals();
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particleEngine.Count; i++)
            {
                if (particleEngine[i].IsActive)
                    particleEngine[i].Draw(spriteBatch);
            }
        }

        public static void LoadContent(ContentManager content)
        {
            Confetti_Black = content.Load<Texture2D>(@"Particles\Confetti_Black");
            Confetti_Gray = content.Load<Texture2D>(@"Particles\Confetti_Gray");
            Confetti_Orange = content.Load<Texture2D>(@"Particles\Confetti_Orange");
            Confetti_Yellow = content.Load<Texture2D>(@"Particles\Confetti_Yellow");
            Confetti_Red = content.Load<Texture2D>(@"Particles\Confetti_Red");
            Confetti_White = content.Load<Texture2D>(@"Particles\Confetti_White");
        }

        public static void UnloadContent()
        {
            Confetti_Black = null;
            Confetti_Gray = null;
            Confetti_Orange = null;
            Confetti_Yellow = null;
            Confetti_Red = null;
            Confetti_White = null;
        }

        #endregion
    }
}
