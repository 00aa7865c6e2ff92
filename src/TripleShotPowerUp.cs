using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Pickup that either gives triple shot or, if the player already has it, adds ammo.
    /// </summary>
    public class TripleShotPowerUp : PowerUp
    {

        private Rectangle SheetBox;

        public TripleShotPowerUp(Vector2 position) : base(position)
        {
            // This is the icon's fixed rectangle on the shared sheet. Origin at its centre lines
            // the sprite up with the centred collision box built in Draw.
            SheetBox = new Rectangle(50,0,61,54);
            this.Origin = new Vector2(this.SheetBox.Width/2, this.SheetBox.Height/2);
        }

        public override void Update(GameTime gameTime)
        {
            // Moves one pixel left on every update, whatever the frame time. Base Update is not
            // called.
            Position.X -= 1;

            if (Position.X < Camera.Position.X - 800)
            {
                Die(this, true);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            this.CollisionBox = new Rectangle((int)Position.X - this.SheetBox.Width / 2, (int)Position.Y - this.SheetBox.Height / 2, this.SheetBox.Width, this.SheetBox.Height);

            spriteBatch.Draw(Texture, Position, SheetBox,Color ,Rotation, Origin, Scale, SpriteEffects.None, 0.45f);
        }

        /// <summary>
        /// Handles the collisions for this powerup object
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public override bool Touch(GameObject target)
        {
            // Determine what type of object this target is
            if (target.TypeOfObject == ObjectType.Player)
            {
                // Check to see if the target is a paper airplane. Cast target as paper airplane
                var airplane = target as PaperAirplane;

                //If the player already has triple shot, add ammo; otherwise replace the weapon with triple shot
                if (airplane.weapon.weaponType == Weapon.WeaponType.T_Shot)
                {

                    // Increase the ammo capacity
                    airplane.weapon.AmmoCapacity += 450;

                }
                else {
                    // The new weapon keeps the player's fire delay and the old weapon's projectile
                    // speed.
                    airplane.weapon = new TripleShotWeapon(airplane, airplane.FireDelay, airplane.weapon.ProjectileSpeed);
                }

                // Destroy this powerup instance
                Die(this, false);

            }

            // It returns true for every target, including ones that are not the player.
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
