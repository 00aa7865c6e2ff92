/*
 * A pickup that drifts left and gives the player an extra life on contact. Update moves it and
 * removes it without effects once it falls far behind the camera. Draw both renders it and
 * refreshes its collision box. Touch passes a player contact to Die, which plays a sound and adds
 * a particle effect before the base cleanup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace PaperSky
{
    public class LifePowerUp : PowerUp
    {
        private Rectangle SheetBox;

        public LifePowerUp(Vector2 position)
            : base(position)
        {
            // Origin at the center of the sprite rectangle makes Position the sprite's center,
            // which the collision box in Draw also assumes.
            SheetBox = new Rectangle(1, 55, 62, 34);
            Origin = new Vector2(SheetBox.Width / 2, SheetBox.Height / 2);
        }

        public override void Update(GameTime gameTime)
        {

            // Moves one unit per call, whatever the elapsed time.
            Position.X -= 1;


            // Passing true for cleanupOnly skips the sound and explosion in Die.
            if (Position.X < Camera.Position.X - 800)
                Die(this, true);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // The collision box follows Position only when Draw runs.
            CollisionBox = new Rectangle((int)Position.X - SheetBox.Width / 2, (int)Position.Y - SheetBox.Height / 2, SheetBox.Width, SheetBox.Height);

            spriteBatch.Draw(Texture, Position, SheetBox, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.45f);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Player)
            {
                // Lives rise only from 4 or below, so they top out at 5: 4 becomes 5, and 5 stays
                // 5.
                PaperAirplane player = target as PaperAirplane;

                //increase life
                if (player.PlayerLives <= 4)
                    player.PlayerLives++;

                //Kill for real.
                Die(this, false);
            }

            // Returns true for every target, player or not.
            return true;
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                //play power up sound
                SoundManager.PowerUpInstance.Play();


                ParticleEngine.Collection.Add(new GoldExplosion(Position));
            }

            base.Die(source, cleanupOnly); //cleanup
        }


    }
}
