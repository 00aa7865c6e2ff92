/*
 * A stationary enemy that spawns ahead of the camera, turns its head toward one player's airplane
 * and, every three seconds, fires a spread of three projectiles from the head's pivot. Initialize
 * picks the target. Update advances the shot timer, prunes dead projectiles and times the red hit
 * flash that Touch starts when a player shot lands. Draw rebuilds the collision box every frame,
 * and Die adds an explosion only when the death is not a cleanup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    class Ant : Enemy
    {
        /// <summary>
        /// Shared by every ant. LoadContent sets it and UnloadContent clears it, so ants can only
        /// be drawn between the two calls.
        /// </summary>
        public static Texture2D Texture;
        /// <summary>
        /// Seconds since the last volley. It keeps growing while CanShoot is false.
        /// </summary>
        public float ShootInterval;
        public bool CanShoot;
        /// <summary>
        /// Source rectangles on the one sheet: the body, head and shadow sit one above another,
        /// starting at y 0, 78 and 123.
        /// </summary>
        public Rectangle AntBody;
        public Rectangle AntHead;
        public Rectangle AntShadow;
        /// <summary>
        /// Touch sets this on each damaging hit; Update then tints the ant red and clears the flag
        /// after about 0.1 s.
        /// </summary>
        public bool GotHit;
        public float ShowHitInterval;
        public GameObject Target;

        public Ant()
        {
            AntBody = new Rectangle(0, 0, 120, 79);
            AntHead = new Rectangle(0, 78, 91, 46);
            AntShadow = new Rectangle(0, 123, 146, 27);

            // The pivot is the body's center, found by integer division: 120/2 = 60 and 79/2 = 39.
            Origin = new Vector2(AntBody.Width / 2, AntBody.Height / 2);
            CanShoot = true;
        }

        public override void Initialize()
        {
            // Only a dead ant is reset, so calling Initialize on a live ant leaves its state
            // alone.
            if (!IsAlive)
            {
                Behaviors.Clear();
                projectiles.Clear();

                Speed = 0f;
                Direction = Vector2.Zero;
                // Spawns 800 units right of the camera at a fixed height of 200, with no speed or
                // direction.
                Position = new Vector2(Camera.Position.X + 800, 200);
                CollideDamage = 1;
                HitPoints = 5;

                // With both airplanes alive, Next(2) yields 0 or 1, so either is picked with equal
                // odds. If only player 0's is alive it is chosen; otherwise player 1's is taken,
                // even if it is dead too.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        byte RandomTarget = (byte)Global.GlobalRandom.Next(2);

                        if (RandomTarget == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                            Target = Global.Players[0].PaperAirPlane;
                        else
                            Target = Global.Players[1].PaperAirPlane;
                    }
                    else if (Global.Players[0].PaperAirPlane.IsAlive)
                    {
                        Target = Global.Players[0].PaperAirPlane;
                    }
                    else
                    {
                        Target = Global.Players[1].PaperAirPlane;
                    }
                }
                else {
                    Target = Global.Players[0].PaperAirPlane;
                }

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Once the body's right edge (Position.X + 60) is more than 645 units left of the
            // camera, the ant dies as a cleanup, so no explosion is shown.
            if (Position.X + AntBody.Width/2 < Camera.Position.X - 645)
                Die(this, true);

            Vector2 LookAt = Target.Position - Position;
            // The head angle is atan2 of the offset to the target plus a quarter turn; a target
            // straight to the right gives 0 + π/2.
            Rotation = (float)Math.Atan2(LookAt.Y, LookAt.X) + (float)Math.PI * 0.5f;

            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Resetting the timer to zero drops any time past 3 s, so volleys are at least 3 s
            // apart.
            if (ShootInterval > 3f && CanShoot == true)
            {
                ShootInterval = 0;
                // The muzzle is the same point the head is drawn at, so shots leave from the
                // head's pivot.
                Vector2 Gun1 = new Vector2(Position.X - 24, Position.Y - 16);
                
                LookAt = Target.Position - Position;
                LookAt.Normalize();

                EnemyProjectile aimedShot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Gun1, LookAt);
                aimedShot.Initialize();
                projectiles.Add(aimedShot);

                // The upper shot tilts 0.2 up, and adding 0.4 puts the lower shot 0.2 below the
                // aim: an aim of (1,0) gives (1,-0.2) and (1,0.2).
                LookAt.Y -= 0.2f;

                EnemyProjectile upperShot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Gun1, LookAt);
                upperShot.Initialize();
                projectiles.Add(upperShot);

                LookAt.Y += 0.4f;

                EnemyProjectile lowerShot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Gun1, LookAt);
                lowerShot.Initialize();
                projectiles.Add(lowerShot);
            }

            // Dead projectiles are queued and removed after the loop, so the list does not change
            // while it is being indexed.
            for (int i = 0; i < projectiles.Count; ++i)
            {
                if (!projectiles[i].IsAlive)
                {
                    projectiles.QueuePendingRemoval(projectiles[i]);
                }
            }
            projectiles.ApplyPendingRemovals();

            if (GotHit == true)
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

            // After the target dies, the head returns to rotation 0 and shooting stops; in this
            // class only the constructor sets CanShoot to true.
            if (Target.IsAlive == false)
            {
                Rotation = 0f;
                CanShoot = false;
            }
        }
       
        public override void Draw(SpriteBatch spriteBatch)
        {
            // A 95×54 box starting 48 left of and 24 above Position, rebuilt each draw so it
            // follows the latest position.
            CollisionBox = new Rectangle((int)Position.X - 48, (int)Position.Y - 24, 95, 54);

            // The shadow sits 34 below the body at alpha 150. Depths .120, .400 and .410 place
            // shadow, body and head in that order when the batch sorts by depth.
            spriteBatch.Draw(Texture, new Vector2(Position.X - 6, Position.Y + 34), AntShadow, new Color(Color.White, 150), 0,
                new Vector2(AntShadow.Width / 2, AntShadow.Height / 2), Scale, spriteEffects, .120f);

            spriteBatch.Draw(Texture, Position, AntBody, Color, 0, Origin, Scale, spriteEffects, .400f);
            // The head rotates about point (23,36) of its own rectangle, which is placed at the
            // muzzle.
            spriteBatch.Draw(Texture, new Vector2(Position.X - 24, Position.Y - 16), AntHead, 
                Color, Rotation, new Vector2(23, 36), Scale, spriteEffects, .410f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            // An explosion appears only for a real kill; an off-screen cleanup removes the ant
            // silently.
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new AntExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                // Only player shots do damage; any other touch goes straight on to base.Touch.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile ||
                    projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= projectile.DamageAmount;
                    GotHit = true;

                    // On a kill, 150 points and 2 XP go to the owner only if it is a
                    // PaperAirplane. The killing projectile is removed as a cleanup, while a shot
                    // that does not kill dies normally.
                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;

                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(projectile.Owner, 2, Position);
                            xp.Initialize();
                        }

                        projectile.Die(target, true);
                        Die(this, false);

                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }
            }

            // Every touch, damaging or not, also reaches base.Touch, whose result is returned.
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Enemies\\Ant");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
