using Microsoft.Xna.Framework;

namespace PaperSky
{
    /// <summary>
    /// Base of every player weapon. Fire makes a shot through CreateProjectile at most once per
    /// FireDelay seconds.
    /// </summary>
    public abstract class Weapon
    {
        #region Fields

        public enum WeaponType
        {
            Normal,
            D_Shot,
            T_Shot,
        }
        public WeaponType weaponType;

        // Seconds between shots.
        public float FireDelay;
        public float ProjectileSpeed;
        public int AmmoCapacity;

        // Seconds since the last shot.
        private float elapsedTime;

        #endregion Fields

        protected abstract void CreateProjectile(Vector2 direction);

        public virtual void Update(GameTime gameTime)
        {
            elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// Returns true when a shot was made.
        /// </summary>
        public virtual bool Fire(Vector2 direction)
        {
            if (elapsedTime < FireDelay)
                return false;

            elapsedTime = 0f;
            CreateProjectile(direction);
            return true;
        }
    }
}
