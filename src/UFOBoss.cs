/*
 * Runs a boss enemy in two phases. While IsHarmful is false it slides in from the right and
 * ignores hits. After that it bobs on a sine wave, fires five-bullet fans in a timed cycle and
 * takes damage from projectiles. On a kill, Touch adds the score, spawns five explosions and
 * resets the Camera flags so scrolling can resume. Hit points depend on Global.IsTwoPlayers at
 * construction, so that flag must be set before the boss is created.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Level One's first boss: a big saucer that flies in from the right, bobs up and down and
    /// fires bullet fans. Its death frees the camera lock taken at 3200.
    /// </summary>
    public class UFOBoss : Enemy
    {
        #region Fields

        public static Texture2D Texture;

        public float FrameRate = 0.05f;
        public byte FrameCount = 4;

        public float FrameInterval;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;

        public int FrameWidth = 300;
        public int FrameHeight = 150;

        public float ShootDuration;
        public float ShootInterval;

        /// <summary>
        /// The sine phase for the bob, reset to 0 by Initialize.
        /// </summary>
        public float Theta;

        public bool GotHit;
        public float ShowHitInterval;

        /// <summary>
        /// Stays false during the entry slide, and Touch ignores projectiles until it turns true.
        /// </summary>
        public bool IsHarmful;
        public byte Level;

        #endregion

        #region Constructors
        public UFOBoss(byte level)
        {
            Level = level;

            // 200 hit points with two players, 150 with one. MaxHitPoints keeps this starting
            // value.
            if (Global.IsTwoPlayers)
                HitPoints = 200;
            else
                HitPoints = 150;
            MaxHitPoints = HitPoints;

            IsBoss = true;
            IsHarmful = false;
        }
        #endregion

        #region Methods

        /// <summary>
        /// LevelOne does not place it, so it starts 800 right of the camera on the centre line.
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                Behaviors.Clear();

                Position = new Vector2(Camera.Position.X + 800, 0);
                // A ram costs 100, against the 1 the smaller enemies deal.
                CollideDamage = 100;
                GotHit = false;
                Theta = 0;

                projectiles.Clear();

                base.Initialize();
            }
        }

        public Rectangle GetFrameFromSheet()
        {
            // SheetY is never changed, so frames always come from the top row. FrameX 2 reads x
            // 600.
            SheetX = 0;
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public override void Update(GameTime gameTime)
        {
            if (IsHarmful)
            {
                if (GotHit)
                {
                    Color = Color.Red;
                    ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ShowHitInterval > 0.1)
                    {
                        ShowHitInterval = 0;
                        Color = Color.White;
                        GotHit = false;
                    }
                }

                // Bobs 200 up and down around Y 0; the step is per frame like the siblings.
                Theta += 0.02f;
                // Y is set outright rather than stepped. At Theta π/2, about 79 frames in, the
                // boss sits at Y 200.
                Position.Y = 200 * (float)Math.Sin(Theta);

                // 2 s quiet, then a five-bullet fan every 0.8 s until the 8 s cycle restarts.
                ShootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Fans start after ShootDuration passes 2 s, then come about every 0.8 s, roughly
                // seven of them, until ShootDuration passes 8 and both timers reset.
                if (ShootDuration > 2)
                {
                    ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ShootInterval > 0.8f)
                    {
                        ShootInterval = 0;

                        Vector2 bulletPosition = new Vector2(Position.X - 60, Position.Y + 30);
                        // y takes the values -0.6, -0.3, 0, 0.3 and 0.6, giving five shots from
                        // just ahead of the saucer. The directions are passed unnormalised.
                        for (float y = -0.6f; y < 0.7f; y += 0.3f)
                        {
                            EnemyProjectile ep = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, new Vector2(-1f, y));
                            ep.Initialize();
                            projectiles.Add(ep);
                        }
                    }

                    if (ShootDuration > 8)
                    {
                        ShootInterval = 0;
                        ShootDuration = 0;
                    }
                }

                // Dead shots are pruned only in the harmful phase.
                for (int i = 0; i < projectiles.Count; i++)
                    if (!projectiles[i].IsAlive)
                        projectiles.QueuePendingRemoval(projectiles[i]);
                projectiles.ApplyPendingRemovals();
            }
            else
            {
                // Entry: slides in 2 per frame until it sits 400 right of the camera centre.
                if (Position.X > Camera.Position.X + 400)
                    Position.X -= 2;
                else
                    IsHarmful = true;
            }

            // The sprite animates in both phases.
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > FrameCount - 1)
                    FrameX = 0;
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is reset on every draw to the frame centre, (150, 75).
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            // The box is inset 20 px per side, giving 260 by 110 centred on Position.
            CollisionBox = new Rectangle((int)Position.X + 20 - FrameWidth / 2, (int)Position.Y + 20 - FrameHeight / 2, FrameWidth - 40, FrameHeight - 40);

            // Scale is fixed at 1 rather than using the Scale field, and the layer depth 0.35
            // differs from the 0.4 the other enemies use.
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, 1f, spriteEffects, 0.35f);
        }

        public override bool Touch(GameObject target)
        {
            // Projectiles that touch the boss during its entry, before IsHarmful, do nothing.
            if (target.TypeOfObject == ObjectType.Projectile && IsHarmful)
            {
                Projectile projectile = target as Projectile;
                // Any projectile except enemy and boss shots counts, a wider test than the smaller
                // enemies' check for player shots only.
                if (projectile.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile
                   && projectile.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    HitPoints -= projectile.DamageAmount;
                    GotHit = true;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        // A kill pays 2000 points, and unlike the smaller enemies no XP point is
                        // spawned.
                        if (player != null)
                            player.PlayerScore += 2000;

                        ParticleEngine.Collection.Add(new PurpleExplosion(Position));
                        ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 100, Position.Y - 20)));
                        ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 50, Position.Y + 20)));
                        ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 50, Position.Y - 20)));
                        ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 100, Position.Y + 20)));

                        projectile.Die(target, true);
                        Die(this, false);

                        // Frees the 3200 lock without ending the level; the nudge keeps the
                        // exact-equality stop from locking again.
                        Camera.BossFight = false;
                        Camera.IsLocked = false;
                        Camera.EventActive = false;
                        Camera.EventReady = false;
                        Camera.StopEnemyCounter = false;
                        Camera.Position.X += 0.5f;
                    }
                    else
                        projectile.Die(projectile, false);
                }
            }

            // Always returns true without calling base.Touch, unlike the smaller enemies.
            return true;
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Bosses\UFOBoss");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
        #endregion
    }
}
