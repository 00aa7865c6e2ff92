/*
 * A pickup that drifts left one unit per Update call and removes itself quietly once it is more
 * than 800 units left of the camera. When the player touches it, it gives the player a buddy and
 * dies with a sound and a gold burst.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class BuddyPowerUp : PowerUp
    {
        private Rectangle SheetBox;

        public BuddyPowerUp(Vector2 position)
            : base(position)
        {
            SheetBox = new Rectangle(64, 55, 58, 39);
            // Integer division puts the origin at (29, 19), the centre of the 58x39 sheet cell,
            // matching the collision box built in Draw.
            Origin = new Vector2(SheetBox.Width / 2, SheetBox.Height / 2);
        }

        public override void Update(GameTime gameTime)
        {
            Position.X -= 1f;
            if (Position.X < Camera.Position.X - 800f)
                Die(this, true);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The box is only refreshed here, so it follows Position as of the last draw.
            CollisionBox = new Rectangle((int)Position.X - SheetBox.Width / 2, (int)Position.Y - SheetBox.Height / 2, SheetBox.Width, SheetBox.Height);

            spriteBatch.Draw(Texture, Position, SheetBox, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.45f);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Player)
            {
                var hero = target as PaperAirplane;

                hero.AddBuddy();

                //Indicate we want the felling of the power up
                Die(this, false);
            }

            return true;
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                SoundManager.PowerUpInstance.Play();

                ParticleEngine.Collection.Add(new GoldExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }
    }
}
