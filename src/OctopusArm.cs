/*
 * Drives a boss arm that rises out of the water, circles a fixed point and fires three-shot
 * spreads at a player. Each Update runs three separate parts before the base Enemy update: a short
 * red flash after a hit, the movement phase and the shooting timer. In the movement phase the arm
 * rises until RiseTargetY, then orbits the point where the rise stopped. Initialize resets the
 * stats only while the arm is not alive. Draw refreshes the collision box used by
 * CollisionManager, and Touch takes damage from player shots, awarding score and experience on a
 * kill.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    public class OctopusArm : Enemy
    {
        #region Globals

        public static Texture2D Texture;
        public bool GotHit = false;
        public float ShowHitInterval = 0f;

        public float ShootDuration = 0f;
        public float ShootInterval = 0f;
        public byte SpreadCount;

        public float RiseTargetY;

        public bool Ascend;
        public bool Splashed;

        public Vector2 OrbitPos;
        public bool Reversed;
        public float Theta;
        public float Radius = 50f;

        #endregion

        #region Constructors

        public OctopusArm() :
            base()
        {
            // The boss flag is set once here and is not changed by Initialize.
            IsBoss = true;
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            if (!IsAlive)
            {
                // Health is 35 with two players and 25 with one.
                if (Global.IsTwoPlayers)
                    HitPoints = 35;
                else
                    HitPoints = 25;

                Behaviors.Clear();

                projectiles.Clear();

                CollideDamage = 100;

                Color = Color.White;

                GotHit = false;
                Splashed = false;

                // Ascend and Splashed restart the rise and its splash. Theta, Reversed, Radius and
                // RiseTargetY are not reset here and keep their current values.
                Ascend = true;
                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // A hit turns the arm red; once more than 0.1 s has accumulated, it returns to white
            // and the flag clears.
            if (GotHit)
            {
                Color = Color.Red;

                ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (ShowHitInterval > 0.1)
                {
                    ShowHitInterval = 0.0f;
                    Color = Color.White;
                    GotHit = false;
                }
            }

            //Move to the screen
            if (Ascend)
            {
                // Five splashes at a fixed height of 340, spread from 150 px left to 40 px right
                // of the arm, are added once per rise.
                if (!Splashed)
                {
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X - 150, 340)));
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X - 100, 340)));
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X - 75, 340)));
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X - 30, 340)));
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X + 40, 340)));
                    Splashed = true;
                }

                // The arm rises 4 px per Update until Position.Y is at or above RiseTargetY, and
                // that point then becomes the orbit centre.
                if (this.Position.Y > RiseTargetY)
                    this.Position.Y -= 4f;
                else
                {
                    Ascend = false;
                    OrbitPos = Position;
                }
            }
            else
            {
                // Theta changes by 0.02 rad per Update, about 314 updates per full circle.
                // Reversed sets the direction.
                if (!Reversed)
                    Theta += 0.02f;
                else
                    Theta += -0.02f;

                // The orbit is centred where the rise ended, so with Theta at 0.02 the arm sits
                // about 50 px right of that point and 1 px below it.
                Position = new Vector2
                    (
                        OrbitPos.X + Radius * (float)Math.Cos(Theta),
                        OrbitPos.Y + Radius * (float)Math.Sin(Theta)
                    );
            }

            // ShootDuration builds a 1 s delay, after which a spread fires each time ShootInterval
            // passes 0.8 s. After four spreads both SpreadCount and ShootDuration reset, so the
            // cycle starts again with another 1 s delay.
            ShootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (ShootDuration > 1)
            {
                ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (ShootInterval > 0.8f)
                {
                    ShootInterval = 0f;

                    // Shots leave from a fixed point 177 px left of and 101 px above the arm's
                    // position.
                    Vector2 muzzlePosition = new Vector2(this.Position.X - 177, this.Position.Y - 101);
                    if (Global.IsTwoPlayers)
                    {
                        // In two-player mode, a random 0 aims at the first player only if that
                        // player is alive; every other case aims at the second player.
                        byte randomPlayer = (byte)Global.GlobalRandom.Next(2);

                        if (randomPlayer == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            SpreadCount++;
                            Vector2 aimDirection = Global.Players[0].PaperAirPlane.Position - muzzlePosition;
                            aimDirection.Normalize();
                            BabyOctopusProjectile projectile = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectile.Initialize();
                            projectiles.Add(projectile);

                            // The second shot's Y is 0.2 below the aimed value and the third's is
                            // 0.4 above the second's, giving three shots at Y, Y - 0.2 and Y +
                            // 0.2.
                            aimDirection.Y = aimDirection.Y - .2f;
                            BabyOctopusProjectile projectileTwo = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectileTwo.Initialize();
                            projectiles.Add(projectileTwo);

                            aimDirection.Y = aimDirection.Y + .4f;
                            BabyOctopusProjectile projectileThree = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectileThree.Initialize();
                            projectiles.Add(projectileThree);
                        }
                        else
                        {
                            SpreadCount++;
                            Vector2 aimDirection = Global.Players[1].PaperAirPlane.Position - muzzlePosition;
                            aimDirection.Normalize();
                            BabyOctopusProjectile projectile = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectile.Initialize();
                            projectiles.Add(projectile);

                            aimDirection.Y = aimDirection.Y - .2f;
                            BabyOctopusProjectile projectileTwo = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectileTwo.Initialize();
                            projectiles.Add(projectileTwo);

                            aimDirection.Y = aimDirection.Y + .4f;
                            BabyOctopusProjectile projectileThree = new
                                BabyOctopusProjectile(muzzlePosition, aimDirection);
                            projectileThree.Initialize();
                            projectiles.Add(projectileThree);
                        }
                    }
                    else if (Global.Players[0].PaperAirPlane.IsAlive)
                    {
                        // With one player, a spread fires only while that player is alive.
                        // Otherwise SpreadCount does not grow, and the arm keeps trying every 0.8
                        // s without a new 1 s pause.
                        SpreadCount++;
                        Vector2 aimDirection = Global.Players[0].PaperAirPlane.Position - muzzlePosition;
                        aimDirection.Normalize();
                        BabyOctopusProjectile projectile = new
                            BabyOctopusProjectile(muzzlePosition, aimDirection);
                        projectile.Initialize();
                        projectiles.Add(projectile);

                        aimDirection.Y = aimDirection.Y - .2f;
                        BabyOctopusProjectile projectileTwo = new
                            BabyOctopusProjectile(muzzlePosition, aimDirection);
                        projectileTwo.Initialize();
                        projectiles.Add(projectileTwo);

                        aimDirection.Y = aimDirection.Y + .4f;
                        BabyOctopusProjectile projectileThree = new
                            BabyOctopusProjectile(muzzlePosition, aimDirection);
                        projectileThree.Initialize();
                        projectiles.Add(projectileThree);
                    }
                }

                if (SpreadCount >= 4)
                {
                    SpreadCount = 0;
                    ShootDuration = 0f;
                }
            }

            // The base update runs after this frame's movement and shooting.
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            // The 98 by 69 collision box starts 233 px left of and 130 px above the position,
            // around the muzzle point, and is refreshed only when drawn.
            CollisionBox = new Rectangle((int)Position.X - 233, (int)Position.Y - 130, 98, 69);
            spriteBatch.Draw(Texture, Position, null, Color, Rotation,
                Origin, 1f, spriteEffects, LayerDepth);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                // Five explosions are placed along the arm on a kill and none when cleanupOnly is
                // true.
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(Position.X - 218, Position.Y - 104)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(Position.X - 136, Position.Y - 94)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(Position.X - 103, Position.Y - 52)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(Position.X - 73, Position.Y - 12)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(Position.X - 43, Position.Y + 31)));
            }

            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile ||
                    projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= projectile.DamageAmount;
                    // Every player hit starts the red flash, including the killing one.
                    GotHit = true;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            // A kill gives a PaperAirplane owner 150 score and a 25-point XpPoint.
                            XpPoint xp = new XpPoint(projectile.Owner, 25, this.Position);
                            xp.Initialize();
                        }
                        projectile.Die(target, true);
                        this.Die(this, false);
                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }
            }
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Bosses\OctopusArm");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }

        #endregion
    }
}
