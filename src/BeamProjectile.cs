/*
 * A player beam's hit area: a 40-pixel-tall box reaching one screen width from where it is
 * created. Its own Update and Die do nothing, so something else must move it. When it touches an
 * enemy projectile, it removes that projectile with cleanupOnly true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class BeamProjectile : Projectile
    {

        public BeamProjectile(Projectile.ProjectileType type, GameObject owner, Vector2 position, Vector2 direction)
            : base(ObjectType.Projectile, type, owner, position, 0)
        {
            this.DamageAmount = 1;
            // The box is centred vertically on the spawn point, spanning Y - 20 to Y + 20.
            this.CollisionBox = new Rectangle((int)position.X, (int)position.Y - 20, Global.ScreenWidth, 40);
        }

        public override void Update(GameTime gameTime)
        {

        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                var projectile = target as Projectile;

                if (projectile.TypeOfProjectile == ProjectileType.EnemyProjectile)
                {
                    projectile.Die(projectile, true);
                }
            }

            // Always returns true, whatever the target was.
            return true;
        }
    }
}
