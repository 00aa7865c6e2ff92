using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky {
    /// <summary>
    /// A projectile.
    /// </summary>
    /// <remarks>
    /// The various GameObjects may spawn these.
    /// </remarks>
    public class Projectile : GameObject {
        // Simple projectile metadata
        public enum ProjectileType {
            PlayerProjectile,
            EnemyProjectile,

            PlayerBeam,

            BossProjectile,
        }
        public ProjectileType TypeOfProjectile;

        public int DamageAmount;

        public float LifeTime;

        public GameObject Owner;

        public float Speed;

        public bool DieOutOfView;
        /// <summary>
        /// LifeTime is not set here and starts at 0, so unless a subclass sets it, the first Update
        /// makes it negative and shrinking begins right away.
        /// </summary>
        protected Projectile(ObjectType objectType, ProjectileType type, GameObject owner, Vector2 position, float speed) :
            base(objectType, position) {
            this.Owner = owner;
            this.TypeOfProjectile = type;
            this.Speed = speed;

            // Projectiles like lasers may want to stick around even if they are not in view of the camera.
            // By default this is set to true so when a projectile gets out of the players view it just vanishes.
            DieOutOfView = true;
        }

        /// <summary>
        /// Updates this projectile.
        /// </summary>
        /// <param name="gameTime">The shared game clock time.</param>
        public override void Update(GameTime gameTime) {
            LifeTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // With DieOutOfView true, leaving the camera view removes the projectile at once.
            if (!Camera.IsInView(this.Position) && DieOutOfView) {
                Die(this, true);
            }

            // Shrinking is per frame, not per second: from Scale 1 at 0.05 a frame, the projectile
            // dies after about 21 frames. A second Die in the same frame does nothing.
            if (this.LifeTime < 0) {
                this.Scale -= 0.05f;
                if (this.Scale < 0) {
                    Die(this, true);
                }
            }
        }
    }
}
