/*
 * Runs a bee enemy that flies in from the right, chases one player plane, and steers away from
 * other enemies. Initialize sets up a dead bee for reuse. It picks a random entry height, hit
 * points that depend on the bee's color, and a seek target. Update, called each frame, steps the
 * wing animation, points the avoid behavior at another enemy, and removes the bee once it leaves
 * the camera bounds. It also makes the bee fly straight left when its target dies and speeds it up
 * over time. Touch takes damage from player shots and awards score and an XpPoint on a kill.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    class HoneyBee : Enemy
    {
        /// <summary>
        /// One texture shared by every bee. It is set by the static LoadContent and must be loaded
        /// before any bee is drawn.
        /// </summary>
        public static Texture2D Texture;

        #region Object Modifications

        public float FrameRate = .025f;
        public byte FrameCount = 2;
        public int FrameWidth = 96;
        public int FrameHeight = 79;

        public Color BeeColor;

        public bool SpeedUp;
        /// <summary>
        /// Seconds since the last speed increase, used only while SpeedUp is true.
        /// </summary>
        public float SpeedUpInterval;

        public GameObject Target;
        /// <summary>
        /// Created in the constructor with no target. Update fills in its target every frame.
        /// </summary>
        public BehaviorAvoid AvoidMembers;
        #endregion

        #region Animation Modifications

        public float FrameInterval;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;

        public Rectangle GetFrameFromSheet()
        {
            // Each color uses its own sheet row: black at y 0, red at y 78, green at y 156. Any
            // other color leaves SheetY as it was.
            if (BeeColor == Color.Red) { SheetY = 78; }
                      if (BeeColor == Color.Black) { SheetY = 0; }
                     if (BeeColor == Color.Green) { SheetY = 156; }
            SheetX = 0;

            // Example for a red bee with FrameX = 1: SheetX = 96, so the source rectangle is (96,
            // 78, 96, 79).
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }
        #endregion

        public HoneyBee(Color beeColor)
        {
            // Integer division puts the origin at (48, 39), the center of one 96 by 79 frame.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

            AvoidMembers = new BehaviorAvoid(null, 3.5f, 150f);

            BeeColor = beeColor;

            SpeedUp = true;
        }

        public override void Initialize()
        {
            // Only a dead bee is set up again. Calling Initialize on a live bee changes nothing.
            if (!IsAlive)
            {
                //Clear ALL Behaviors
                Behaviors.Clear();
                projectiles.Clear();

                Speed = 2f;

                Direction = GetRandomDirection();

                //Enters from right
                Position = new Vector2((Camera.Position.X + 800), (Global.GlobalRandom.Next(670)-300));

                CollideDamage = 1;

                Behaviors.Add(AvoidMembers);

                // Red bees die in one hit, black in two and green in three, given one damage per
                // hit.
                if (BeeColor == Color.Red) { HitPoints = 1; }
                if (BeeColor == Color.Black) { HitPoints = 2; }
                if (BeeColor == Color.Green) { HitPoints = 3; }

                // With two players alive, a coin flip picks whom to chase. If only player 0 is
                // alive, that player is chased. Otherwise player 1 is chosen.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        byte playerTarget = (byte)Global.GlobalRandom.Next(2);

                        if (playerTarget == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                            {
                                Behaviors.Add(new BehaviorSeek(.05f, Global.Players[0].PaperAirPlane));
                                Target = Global.Players[0].PaperAirPlane;
                            }
                        else
                            {
                                Behaviors.Add(new BehaviorSeek(.05f, Global.Players[1].PaperAirPlane));
                                Target = Global.Players[1].PaperAirPlane;
                            }
                    }
                    else if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Behaviors.Add(new BehaviorSeek(.05f, Global.Players[0].PaperAirPlane));
                            Target = Global.Players[0].PaperAirPlane;
                        }
                    else
                        {
                            Behaviors.Add(new BehaviorSeek(.05f, Global.Players[1].PaperAirPlane));
                            Target = Global.Players[1].PaperAirPlane;
                        }
                }
                else
                {
                    Behaviors.Add(new BehaviorSeek(.05f, Global.Players[0].PaperAirPlane));
                    Target = Global.Players[0].PaperAirPlane;
                }

                // Called last, after position, speed, hit points and behaviors are all set.
                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            #region Animation Update

            // The frame advances once more than 0.025 seconds have built up. With two frames,
            // FrameX alternates between 0 and 1.
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > (FrameCount - 1)) { FrameX = 0; }
            }

            #endregion

            #region Avoid-Seek Update

            // The target is overwritten for each other enemy in turn, so after the loop it holds
            // the last other enemy in GameObjects. With no other enemy, it keeps the value it had
            // before.
            for (int i = 0; i < GameObjects.Count; ++i)
            {
                if (GameObjects[i].TypeOfObject == ObjectType.Enemy && GameObjects[i] != this)
                {
                    AvoidMembers.Target = GameObjects[i];
                }
            }

            #endregion
            
            #region Position-Driven Death
            // Removes the bee with cleanupOnly set, so no explosion plays, when its right edge is
            // 645 left of the camera or it is more than 500 above or below the camera.
            if (Position.X + (FrameWidth / 2) < Camera.Position.X - 645) 
                Die(this, true); //Die offscreen
                if (Position.Y < Camera.Position.Y - 500)
                    Die(this, true); //Die up top
                if (Position.Y > Camera.Position.Y + 500)
                    Die(this, true); //Die down south
            #endregion

            // Once the chased plane is dead, all behaviors are dropped, including avoidance. The
            // bee then flies straight left at its current speed.
            if (Target != null)
                {
                    if (!Target.IsAlive)
                        {
                            Behaviors.Clear();
                            Orientation = Orientation.Left;
                            Direction = new Vector2(-1f, 0f);;
                        }
                }

            if (SpeedUp)
                {
                    SpeedUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // Speed starts at 2 and rises by 2 every 15 seconds: 4 after 15 seconds, 6
                    // after 30 seconds.
                    if (SpeedUpInterval > 15)
                        {
                            SpeedUpInterval = 0;
                            Speed += 2;
                        }
                }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Orientation == Orientation.Right)
            { spriteEffects = SpriteEffects.None; }
            else
            { spriteEffects = SpriteEffects.FlipHorizontally; }
            // The hit box is rebuilt only when the bee is drawn. It is 83 by 30, starting 40 left
            // of and 5 above the position.
            CollisionBox = new Rectangle((int)Position.X - 40, (int)Position.Y - 5, 83, 30);
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            // The explosion appears only on a real kill, not on the cleanup removals that Update
            // makes.
            if (!cleanupOnly)
                ParticleEngine.Collection.Add(new BeeExplosion(Position));
            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile proj = target as Projectile;

                // Only player shots and beams do damage. All other objects go straight to the base
                // handling.
                if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || proj.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= proj.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        // Score and the XpPoint are given only when the killing shot's owner is a
                        // PaperAirplane.
                        PaperAirplane player = proj.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            XpPoint pickup = new XpPoint(proj.Owner, 2, Position);
                            pickup.Initialize();
                        }
                        proj.Die(target, true);
                        Die(this, false);
                    }
                    else
                    {
                        // A shot that does not kill is still destroyed, without cleanupOnly.
                        proj.Die(proj, false);
                    }
                }
            }
            // The base Touch runs for every touch, and its result is what this method returns.
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Enemies/Bee");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }

    }
}
