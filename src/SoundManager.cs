/*
 * Holds the game's sound effects, and every field stays null until LoadContent runs, so it must
 * come before any play call. Shared SoundEffects are played fire-and-forget through the two Play
 * methods. The named instances are reusable voices whose volume is fixed when they are created.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// The game's sound effects, loaded once by the ScreenManager and played at
    /// Global.SoundEffectVolume. The instances play one at a time; the two Play methods may overlap.
    /// </summary>
    static class SoundManager
    {
        /// <summary>
        /// PlayerBeam is exposed as the raw SoundEffect, so callers choose how to play it.
        /// </summary>
        public static SoundEffect PlayerBeam;

        static SoundEffect EnemyExplosion;
        static SoundEffect PlayerShoot;

        public static SoundEffectInstance PlayerLevelUpInstance;
        public static SoundEffectInstance PowerUpInstance;
        public static SoundEffectInstance PlayerHitInstance;
        public static SoundEffectInstance PlayerDiesInstance;
        public static SoundEffectInstance OutOfAmmoInstance;
        public static SoundEffectInstance MenuClickInstance;

        public static void LoadContent(ContentManager content)
        {
            PlayerBeam = content.Load<SoundEffect>(@"Sounds\PlayerBeam");
            EnemyExplosion = content.Load<SoundEffect>(@"Sounds\EnemyExplosion");
            PlayerShoot = content.Load<SoundEffect>(@"Sounds\PlayerShoot");

            PlayerLevelUpInstance = CreateInstance(content, @"Sounds\PlayerLevelUp");
            PowerUpInstance = CreateInstance(content, @"Sounds\PowerUp");
            PlayerHitInstance = CreateInstance(content, @"Sounds\PlayerHit");
            PlayerDiesInstance = CreateInstance(content, @"Sounds\PlayerDies");
            OutOfAmmoInstance = CreateInstance(content, @"Sounds\OutOfAmmo");
            MenuClickInstance = CreateInstance(content, @"Sounds\MenuClick");
        }

        /// <summary>
        /// Volume is copied in here, so later changes to Global.SoundEffectVolume do not reach
        /// instances that already exist. The Play methods, by contrast, read the volume on every
        /// call.
        /// </summary>
        static SoundEffectInstance CreateInstance(ContentManager content, string assetName)
        {
            SoundEffectInstance instance = content.Load<SoundEffect>(assetName).CreateInstance();
            instance.Volume = Global.SoundEffectVolume;
            return instance;
        }

        public static void PlayEnemyExplosion()
        {
            // Pitch 0 and pan 0 play the sound unshifted and centred.
            EnemyExplosion.Play(Global.SoundEffectVolume, 0f, 0f);
        }

        public static void PlayPlayerShoot()
        {
            PlayerShoot.Play(Global.SoundEffectVolume, 0f, 0f);
        }
    }
}
