/*
 * A weapon that fires paper-ball projectiles from its owner's current position. Each shot plays
 * the player shoot sound and is added to the owner's projectile list. The fire delay and shot
 * speed come from the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    public class PaperBallWeapon : Weapon
    {
        public GameObject Owner;
        public PaperBallWeapon(GameObject owner, float fireDelay, float bulletSpeed)
        {
            this.Owner = owner;
            this.FireDelay = fireDelay;
            this.ProjectileSpeed = bulletSpeed;
            this.AmmoCapacity = 0;
            weaponType = WeaponType.Normal;
        }

        protected override void CreateProjectile(Vector2 direction)
        {
            SoundManager.PlayPlayerShoot();
            var projectile = new PaperBallProjectile(Projectile.ProjectileType.PlayerProjectile, Owner, Owner.Position, direction, ProjectileSpeed);
            // Initialize runs before the projectile joins the owner's list, which is what the
            // owner updates.
            projectile.Initialize();
            Owner.projectiles.Add(projectile);
        }
    }
}
