/*
 * Fires a three-way spread for its owner. Each shot creates three paper-ball player projectiles at
 * a point 40 units along X from the owner, moving along (1, -1), (1, 0) and (1, 1), and adds them
 * to the owner's projectile list.
 */
#region Using Statements
using Microsoft.Xna;
using Microsoft.Xna.Framework;
#endregion

namespace PaperSky
{
    public class TripleShotWeapon : Weapon
    {
        #region Fields

        /// <summary>
        /// Supplies the spawn position and receives the projectiles, so it must be set before
        /// firing.
        /// </summary>
        public GameObject Owner;

        #endregion Fields

        // Constructor
        public TripleShotWeapon(GameObject owner, float fireDelay, float bulletSpeed)
        {
            this.Owner = owner;

            this.FireDelay = fireDelay;
            this.ProjectileSpeed = bulletSpeed;

            // Each volley costs 3, so a full load of 450 allows 150 volleys.
            this.AmmoCapacity = 450;

            this.weaponType = WeaponType.T_Shot;
        }


        protected override void CreateProjectile(Vector2 direction)
        {
            this.AmmoCapacity -= 3;

            SoundManager.PlayPlayerShoot();

            PaperBallProjectile proj = new PaperBallProjectile(
                Projectile.ProjectileType.PlayerProjectile, this.Owner,
                new Vector2(this.Owner.Position.X + 40,
                    this.Owner.Position.Y),
                new Vector2(1, -1),
                this.ProjectileSpeed);

            PaperBallProjectile proj2 = new PaperBallProjectile(
                Projectile.ProjectileType.PlayerProjectile, this.Owner,
                new Vector2(this.Owner.Position.X + 40,
                    this.Owner.Position.Y),
                new Vector2(1, 0),
                this.ProjectileSpeed);

            PaperBallProjectile proj3 = new PaperBallProjectile(
                Projectile.ProjectileType.PlayerProjectile, this.Owner,
                new Vector2(this.Owner.Position.X + 40,
                    this.Owner.Position.Y),
                new Vector2(1, 1),
                this.ProjectileSpeed);

            // Each projectile is initialized before it joins the owner's list.
            proj.Initialize();
            proj2.Initialize();
            proj3.Initialize();

            this.Owner.projectiles.Add(proj);
            this.Owner.projectiles.Add(proj2);
            this.Owner.projectiles.Add(proj3);
        }
    }
}
