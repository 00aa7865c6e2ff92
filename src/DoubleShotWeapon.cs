#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace PaperSky
{
    /// <summary>
    /// Fires two paper balls side by side from one trigger pull.
    /// </summary>
    public class DoubleShotWeapon : Weapon
    {
        #region Fields

        public GameObject Owner;

        #endregion Fields

        public DoubleShotWeapon(GameObject owner, float fireDelay, float bulletSpeed)
        {
            this.Owner = owner;

            this.FireDelay = fireDelay;
            this.ProjectileSpeed = bulletSpeed;

            // With two balls per shot this allows 150 shots.
            this.AmmoCapacity = 300;

            this.weaponType = WeaponType.D_Shot;
        }

        protected override void CreateProjectile(Vector2 direction)
        {
            this.AmmoCapacity -= 2;

            SoundManager.PlayPlayerShoot();

            // Both balls start 40 px ahead of the owner, 10 px above and below it, and fly
            // straight right.
            PaperBallProjectile proj = new PaperBallProjectile(
                Projectile.ProjectileType.PlayerProjectile, this.Owner,
                new Vector2(this.Owner.Position.X + 40, this.Owner.Position.Y - 10),
                new Vector2(1, 0),
                this.ProjectileSpeed);

            PaperBallProjectile proj2 = new PaperBallProjectile(
                Projectile.ProjectileType.PlayerProjectile, this.Owner,
                new Vector2(this.Owner.Position.X + 40, this.Owner.Position.Y + 10),
                new Vector2(1, 0),
                this.ProjectileSpeed);

            proj.Initialize();
            proj2.Initialize();

            this.Owner.projectiles.Add(proj);
            this.Owner.projectiles.Add(proj2);
        }
    }
}
