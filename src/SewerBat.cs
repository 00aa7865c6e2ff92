/*
 * Runs a colour-tiered bat enemy. Initialize resets it, picks a target airplane and installs seek
 * and avoid behaviours. Update either follows those behaviours or, when an acrobatic flag is set,
 * overrides Direction each frame to fly a loop. Update also animates, fires an aimed shot every
 * three seconds, prunes dead shots, flashes red after hits and removes the bat past the camera
 * bounds. Touch applies player damage and pays 150 points and 2 XP on a kill. The acrobatic flags,
 * FlipY and ShowHit are never set in this class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Sewer bat whose colour picks its sheet row and hit points: red 1, black 2, purple 3. It
    /// seeks a player and shoots; an acrobatic bat instead flies in and loops once, up or down.
    /// </summary>
    class SewerBat : Enemy
    {
        public static Texture2D Texture;
        /// <summary>
        /// A single avoid behaviour whose Target starts null. Update keeps repointing it at another
        /// enemy.
        /// </summary>
        public BehaviorAvoid AvoidMembers;
        public Color BatColor;
        public GameObject Target;

        public float ShootInterval;
        public bool CanShoot;

        public bool ShowHit;
        public bool GotHit;
        public float ShowHitInterval;

        public bool AcrobaticUp;
        public bool AcrobaticDown;
        public float LoopAngle;
        public bool FlipY;

        #region Animation
        public float FrameInterval;
        public float FrameRate = 0.05f;
        public byte FrameCount = 4;
        public int FrameX;
        public int FrameWidth = 100;
        public int FrameHeight = 60;
        public int SheetX;
        public int SheetY;

        /// <summary>
        /// One row per colour; frames run left to right.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            // Rows run red, purple, black, so purple, with 3 hit points, is the middle row. Any
            // other colour leaves SheetY at its last value, 0 by default.
            if (BatColor == Color.Red) SheetY = 0;
            if (BatColor == Color.Purple) SheetY = 60;
            if (BatColor == Color.Black) SheetY = 120;
            SheetX = FrameX * FrameWidth;
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }
        #endregion

        public SewerBat(Color batColor)
        {
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            AvoidMembers = new BehaviorAvoid(null, 2.5f, 50f);
            BatColor = batColor;
            CanShoot = true;
        }

        public override void Initialize()
        {
            if (!IsAlive)
            {
                // Behaviours and shots are cleared so a recycled bat does not stack entries from
                // its last life.
                Behaviors.Clear();
                projectiles.Clear();
                Speed = 3.0f;
                Direction = GetRandomDirection();
                // X is relative to the camera, but Y is absolute: Next(ScreenHeight) minus half
                // the height spans -h/2 to h/2 - 1.
                Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 1;
                LoopAngle = 0;
                Behaviors.Add(AvoidMembers);

                if (BatColor == Color.Red) HitPoints = 1;
                if (BatColor == Color.Black) HitPoints = 2;
                if (BatColor == Color.Purple) HitPoints = 3;

                // Player two is picked when player one is dead, or on a coin flip when both live.
                Target = Global.Players[0].PaperAirPlane;
                if (Global.IsTwoPlayers && Global.Players[1].PaperAirPlane.IsAlive
                    && (!Target.IsAlive || Global.GlobalRandom.Next(2) == 1))
                    Target = Global.Players[1].PaperAirPlane;
                // The seek and the second avoid both use Target, which is fixed here for the rest
                // of this life.
                Behaviors.Add(new BehaviorSeek(0.05f, Target));
                Behaviors.Add(new BehaviorAvoid(Target, 3.5f, 100f));

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Acrobatic bats fly straight left and, once 250 right of the camera centre, turn one
            // full loop (radius Speed / 0.04 = 75) up or down before flying on.
            if (AcrobaticUp || AcrobaticDown)
            {
                // Behaviours are cleared every frame in this mode, so nothing steers against the
                // loop.
                Behaviors.Clear();
                Orientation = Orientation.Left;
                // LoopAngle grows by 0.04 per frame, but only left of camera + 250, and it stops
                // once it reaches 2π after about 158 frames, heading almost straight left again.
                if (Position.X < Camera.Position.X + 250 && LoopAngle < MathHelper.TwoPi)
                    LoopAngle += 0.04f;
                // At π/2 an AcrobaticUp bat heads (0, -1) and an AcrobaticDown bat (0, 1). At π
                // both head right, (1, 0).
                Direction = new Vector2(-(float)Math.Cos(LoopAngle),
                    (AcrobaticUp ? -1 : 1) * (float)Math.Sin(LoopAngle));
            }

            base.Update(gameTime);

            FrameInterval += elapsed;
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > FrameCount - 1) FrameX = 0;
            }

            // The loop ends with the last other enemy in GameObjects as the avoid target, so only
            // that one is steered away from.
            for (int i = 0; i < GameObjects.Count; ++i)
            {
                if (GameObjects[i].TypeOfObject == ObjectType.Enemy && GameObjects[i] != this)
                    AvoidMembers.Target = GameObjects[i];
            }

            // One shot aimed at the target every 3 seconds.
            ShootInterval += elapsed;
            if (ShootInterval > 3.0f && CanShoot)
            {
                ShootInterval = 0;
                // The aim is taken at fire time, so each shot heads for where the target is now.
                Vector2 aim = Target.Position - Position;
                aim.Normalize();
                EnemyProjectile shot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, aim);
                shot.Initialize();
                projectiles.Add(shot);
            }

            // Dead shots are queued and removed after the loop, so the list is not changed while
            // it is being indexed.
            for (int i = 0; i < projectiles.Count; ++i)
            {
                if (!projectiles[i].IsAlive)
                    projectiles.QueuePendingRemoval(projectiles[i]);
            }
            projectiles.ApplyPendingRemovals();

            // Red for about 0.1 s after a hit.
            if (GotHit)
            {
                // GotHit is set only by Touch, and only when ShowHit is true.
                Color = Color.Red;
                ShowHitInterval += elapsed;
                if (ShowHitInterval > 0.1)
                {
                    ShowHitInterval = 0;
                    Color = Color.White;
                    GotHit = false;
                }
            }

            // The bat is removed once its right edge, Position.X + 50, is 645 behind the camera,
            // or once it is 500 above or below it. cleanupOnly means no explosion.
            if (Position.X + FrameWidth / 2 < Camera.Position.X - 645)
                Die(this, true);
            if (Position.Y < Camera.Position.Y - 500)
                Die(this, true);
            if (Position.Y > Camera.Position.Y + 500)
                Die(this, true);

            // With its target dead the bat stops shooting and flies straight left.
            if (!Target.IsAlive)
            {
                Behaviors.Clear();
                Orientation = Orientation.Left;
                // CanShoot stays false for the rest of this life. Only the constructor sets it
                // true, and Initialize does not.
                CanShoot = false;
                Direction = new Vector2(-1, 0);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Facing comes from Orientation, and FlipY ORs a vertical flip on top.
            spriteEffects = Orientation == Orientation.Right ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
            if (FlipY)
                spriteEffects |= SpriteEffects.FlipVertically;
            // A fixed 60 by 40 box centred on Position, smaller than the 100 by 60 frame.
            CollisionBox = new Rectangle((int)Position.X - 30, (int)Position.Y - 20, 60, 40);
            // Drawing with the Color field, not Color.White, is what makes the red hit flash
            // visible.
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, Scale, spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
                ParticleEngine.Collection.Add(new SewerBatExplosion(Position));
            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile proj = target as Projectile;
                if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || proj.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= proj.DamageAmount;
                    // ShowHit gates only the flash. Damage applies either way.
                    if (ShowHit)
                        GotHit = true;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = proj.Owner as PaperAirplane;
                        if (player != null)
                        {
                            // A kill pays 150 points and 2 XP, three times the parachuter's 50
                            // points.
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(proj.Owner, 2, Position);
                            xp.Initialize();
                        }
                        proj.Die(target, true);
                        Die(this, false);
                    }
                    else
                    {
                        proj.Die(proj, false);
                    }
                }
            }
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Enemies\Bat");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
