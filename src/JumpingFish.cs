/*
 * Defines a fish enemy that leaps toward a player, arcs down under growing gravity and is removed
 * once it leaves the camera area. The constructor picks one of three colour variants. Initialize
 * acts only while the fish is not alive: it resets the stats and aims the fish at a player. Update
 * adds a one-time splash, bends the direction downward and rotates the sprite to match. Draw
 * refreshes the collision box that CollisionManager tests, and Touch applies damage from player
 * shots and awards score on a kill.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    class JumpingFish : Enemy
    {
        #region Globals

        public static Texture2D Texture;
        public Color FishColor;
        public Rectangle FishRect;
        public float ApplyGravityInterval = 0f;
        public bool SplashOnIntro;
        public bool SplashOnExit;

        #endregion

        #region Constructors

        public JumpingFish() :
            base()
        {
            // Next(3) yields 0, 1 or 2, and each value picks a colour and a 56 by 108 source
            // rectangle at x 0, 55 or 110 in the shared texture.
            byte randSkin = (byte)Global.GlobalRandom.Next(3);
            if (randSkin == 0)
            {
                FishColor = Color.Red;
                FishRect = new Rectangle(0, 0, 56, 108);
            }
            else if (randSkin == 1)
            {
                FishColor = Color.Black;
                FishRect = new Rectangle(55, 0, 56, 108);
            }
            else
            {
                FishColor = Color.Blue;
                FishRect = new Rectangle(110, 0, 56, 108);
            }

            // Integer division puts the origin at (28, 54), the centre of the frame, so rotation
            // turns the fish about its middle.
            Origin = new Vector2(FishRect.Width / 2, FishRect.Height / 2);
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            if (!IsAlive)
            {
                Behaviors.Clear();

                projectiles.Clear();

                Speed = 10f;

                Direction = Vector2.Zero;

                CollideDamage = 1;

                HitPoints = 1;

                SplashOnIntro = false;
                SplashOnExit = false;
                ApplyGravityInterval = 0f;

                // With two players alive, one is chosen at random. If only the second is alive it
                // is chosen, and otherwise the first is aimed at.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive &&
                        Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        byte randomPlayer = (byte)Global.GlobalRandom.Next(2);
                        if (randomPlayer == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Direction = Global.Players[0].PaperAirPlane.Position - Position;
                            Direction.Normalize();
                        }
                        else
                        {
                            Direction = Global.Players[1].PaperAirPlane.Position - Position;
                            Direction.Normalize();
                        }
                    }
                    else if (Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        Direction = Global.Players[1].PaperAirPlane.Position - Position;
                        Direction.Normalize();
                    }
                    else
                    {
                        Direction = Global.Players[0].PaperAirPlane.Position - Position;
                        Direction.Normalize();
                    }
                }
                else
                {
                    Direction = Global.Players[0].PaperAirPlane.Position - Position;
                    Direction.Normalize();
                }

                // Adding a quarter turn makes a direction of (0, -1), straight up on screen, give
                // atan2 of -π/2 and a rotation of 0.
                Rotation = (float)(Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2);
            }

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The splash is added only on the first Update after a reset, at a fixed height of 360
            // and 30 pixels to one side depending on the flip.
            if (!SplashOnIntro)
            {
                if (spriteEffects == SpriteEffects.FlipHorizontally)
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X + 30, 360)));
                else
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(Position.X - 30, 360)));
                SplashOnIntro = true;
            }

            // The timer is never reset here, so once 0.8 s has passed every later Update adds 0.03
            // to Direction.Y, curving the path further downward each frame.
            ApplyGravityInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (ApplyGravityInterval > 0.8f)
                Direction.Y += 0.03f;

            Rotation = (float)(Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2);

            // Off-screen exits pass cleanupOnly true, so no explosion is spawned. The left test
            // uses the fish's right edge, Position.X plus 28.
            if (Position.X + FishRect.Width / 2 < Camera.Position.X - 645)
                this.Die(this, true);
            if (Position.Y < Camera.Position.Y - 500)
                this.Die(this, true);
            if (Position.Y > Camera.Position.Y + 500)
                this.Die(this, true);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The collision box is rebuilt on each draw as a 29 by 25 rectangle near the position,
            // so a fish that has not been drawn keeps its previous box.
            CollisionBox = new Rectangle((int)Position.X - 10, (int)Position.Y - 27, 29, 25);
            spriteBatch.Draw(Texture, Position, FishRect, Color.White, Rotation, Origin, Scale, spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new JumpingFishExplosion(this.Position));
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
                    // With HitPoints set to 1, any shot of at least 1 damage kills the fish. The
                    // projectile's Die gets cleanupOnly true on a kill and false otherwise.
                    HitPoints -= projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            // Score and a 4-point XpPoint go only to owners that are PaperAirplane
                            // instances.
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(projectile.Owner, 4, this.Position);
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
            Texture = content.Load<Texture2D>(@"Enemies\JumpingFish");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }

        #endregion
    }
}
