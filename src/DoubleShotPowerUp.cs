/*
 * Pickup that drifts left one unit per frame and, on touching a player, tops up or replaces that
 * player's weapon. Its collision box is rebuilt in Draw around the sprite centre, so touches test
 * against the box from the last drawn frame. Drifting far behind the camera removes it quietly,
 * while a pickup plays a sound and adds a gold burst.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class DoubleShotPowerUp : PowerUp
    {
        private Rectangle SheetBox;

        public DoubleShotPowerUp(Vector2 position) : base(position)
        {
            SheetBox = new Rectangle(0, 0, 49, 46);

            // Centre of the 49×46 cell; integer division gives (24, 23).
            Origin = new Vector2(SheetBox.Width / 2, SheetBox.Height / 2);
        }

        public override void Update(GameTime gameTime)
        {
            Position.X -= 1.0f;

            // More than 800 units left of the camera it dies with cleanupOnly true, which skips
            // the sound and particles.
            if (Position.X < Camera.Position.X - 800)
                Die(this, true);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            CollisionBox = new Rectangle((int)Position.X - SheetBox.Width / 2, (int)Position.Y - SheetBox.Height / 2, SheetBox.Width, SheetBox.Height);
            spriteBatch.Draw(PowerUp.Texture, Position, SheetBox, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.45f);
        }


        /// <summary>
        /// Returns true for every target; only a player target triggers the weapon change and the
        /// audible death.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Player)
            {
                var player = target as PaperAirplane;

                // A player whose weapon type is D_Shot gets 300 more ammo; any other weapon
                // is replaced by a fresh DoubleShotWeapon that keeps the old projectile speed.
                if (player.weapon.weaponType == Weapon.WeaponType.D_Shot)
                {
                    player.weapon.AmmoCapacity += 300;
                }
                else
                {
                    player.weapon = new DoubleShotWeapon(player, player.FireDelay, player.weapon.ProjectileSpeed);
                }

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
