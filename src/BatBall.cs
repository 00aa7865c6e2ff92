/*
 * A boss built from five SewerBat enemies around a carrier object that deals no collision damage.
 * The carrier flies in from the right, then bounces inside bounds around the camera and changes
 * heading every five seconds, either at random or toward a player. Each update it places four bats
 * on circles around its centre in mirrored pairs, keeps the fifth at the centre and rebuilds its
 * collision box. When the five bats together have lost more than 275 hit points, the carrier
 * removes itself from the shared GameObject list and calls Die on every bat.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    class BatBall: Enemy 
    {
        /// <summary>
        /// Orbit radius, in pixels, of the four circling bats around the carrier's centre.
        /// </summary>
        public float BatRadius0;
        public float BatRadius1;
        /// <summary>
        /// Orbit angles in radians. Bat0 and Bat1 use SpinAngle0 and its negation, and Bat2 and
        /// Bat3 use SpinAngle1 and its negation. Because cos(-a) = cos a and sin(-a) = -sin a, each
        /// pair mirrors across the horizontal line through the centre.
        /// </summary>
        public float SpinAngle0;
        public float SpinAngle1;
        SewerBat Bat0;
        SewerBat Bat1;
        SewerBat Bat2;
        SewerBat Bat3;
        SewerBat Bat4;
        /// <summary>
        /// False while the carrier is still entering from the right; once true, the edge bouncing
        /// in Update applies.
        /// </summary>
        public bool Bounce;
        /// <summary>
        /// Seconds since the last heading change; it resets to zero each time it exceeds five.
        /// </summary>
        public float ResetDirectionInterval;
        public bool GotNewDirection;
        public BatBall()
        {
            // Starts 800 px right of the camera and 100 px above the world origin, heading left at
            // speed 3.
            this.Position = new Vector2(Camera.Position.X + 800, -100);
            this.CollisionBox = new Rectangle((int)this.Position.X, (int)this.Position.Y,
                260, 258);
            this.Direction = new Vector2(-1, 0);
            this.Speed = 3.0f;
            this.CollideDamage = 0;

            // The carrier's own HitPoints depend on the player count, but the defeat test in
            // Update sums only the five bats' points.
            if(Global.IsTwoPlayers == true)
            {
                this.HitPoints = 650;
            }
            else
            {
                this.HitPoints = 350;
            }
            this.BatRadius0 = 100.0f;
            this.BatRadius1 = 100.0f;
            this.SpinAngle0 = 0.5f;
            this.SpinAngle1 = 0.4f;
            this.Bounce = false;
            this.IsHarmless = true;
            this.GotNewDirection = false;

            // Every bat gets 1000 hit points, so the five start at 5000 in total, which is the sum
            // the defeat check in Update reads. All bats start at the carrier's position until the
            // first Update places them.
            this.Bat0 = new SewerBat(Color.Red);
            this.Bat0.Initialize();
            this.Bat0.HitPoints = 1000;
            this.Bat0.CollideDamage = 100;
            this.Bat0.IsBoss = true;
            this.Bat0.CanShoot = false;
            this.Bat0.ShowHit = true;
            this.Bat0.Position = new Vector2(this.Position.X, this.Position.Y);

            this.Bat1 = new SewerBat(Color.Black);
            this.Bat1.Initialize();
            this.Bat1.HitPoints = 1000;
            this.Bat1.CollideDamage = 100;
            this.Bat1.IsBoss = true;
            this.Bat1.CanShoot = false;
            this.Bat1.ShowHit = true;
            this.Bat1.Position = new Vector2(this.Position.X, this.Position.Y);

            this.Bat2 = new SewerBat(Color.Purple);
            this.Bat2.Initialize();
            this.Bat2.HitPoints = 1000;
            this.Bat2.CollideDamage = 100;
            this.Bat2.IsBoss = true;
            this.Bat2.CanShoot = false;
            this.Bat2.ShowHit = true;
            this.Bat2.Position = new Vector2(this.Position.X, this.Position.Y);

            this.Bat3 = new SewerBat(Color.Red);
            this.Bat3.Initialize();
            this.Bat3.HitPoints = 1000;
            this.Bat3.CollideDamage = 100;
            this.Bat3.CanShoot = false;
            this.Bat3.IsBoss = true;
            this.Bat3.ShowHit = true;
            this.Bat3.Position = new Vector2(this.Position.X, this.Position.Y);

            // The centre bat is the only one whose CanShoot is not set to false here.
            this.Bat4 = new SewerBat(Color.Red);
            this.Bat4.Initialize();
            this.Bat4.HitPoints = 1000;
            this.Bat4.CollideDamage = 100;
            this.Bat4.IsBoss = true;
            this.Bat4.ShowHit = true;
            this.Bat4.Position = new Vector2(this.Position.X, this.Position.Y);


            this.IsAlive = true;
            // Registers itself in the shared GameObject list, from which Update removes it on
            // defeat.
            GameObject.GameObjects.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Entry ends when the carrier's right edge passes 580 px right of the camera. For
            // example, starting at camera + 800 with width 260, the edge begins at camera + 1060,
            // so the carrier travels 480 px relative to the camera before bouncing starts.
            if (this.Position.X + this.CollisionBox.Width < Camera.Position.X + 580 && Bounce == false)
            {
                this.Bounce = true;
                this.Direction = GetRandomDirection();
            }


            if (this.Bounce == true)
            {
                // Bounds are 638 px either side of the camera horizontally and 358 px vertically,
                // tested against the box's edges.
                if (this.Position.X < Camera.Position.X - 638f
          || this.Position.X + this.CollisionBox.Width > Camera.Position.X + 638f)
                {
                    // Multiplying by -1.5 reverses the heading and tilts it toward this axis. Enemy.Update
                    // normalises Direction before each move, so the speed stays at Speed.
                    this.Direction.X *= -1.5f;
                }
                if (this.Position.Y < Camera.Position.Y - 358f
                    || this.Position.Y + this.CollisionBox.Height > Camera.Position.Y + 358f)
                {
                    this.Direction.Y *= -1.5f;
                }
            }


            this.ResetDirectionInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (ResetDirectionInterval > 5.0f)
            {
                this.ResetDirectionInterval = 0;
                // Next(2) returns 0 or 1, giving an even split between a random heading and
                // charging at a player.
                byte randomDirection = (byte)Global.GlobalRandom.Next(2);
                if(randomDirection == 0)
                {
                    this.Direction = GetRandomDirection();

                }
                else
                {
                    if(Global.IsTwoPlayers == true)
                    {
                        // In two-player mode a coin flip picks player 0 if that plane is alive;
                        // any other outcome charges player 1.
                        byte playerToTrack = (byte)Global.GlobalRandom.Next(2);
                        if(playerToTrack == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            // Enemy.Update normalises this heading before the move, so a far player
                            // is charged at the same speed as a near one.
                            this.Direction = Global.Players[0].PaperAirPlane.Position - this.Bat4.Position;
                        }
                        else
                        {
                            this.Direction = Global.Players[1].PaperAirPlane.Position - this.Bat4.Position;
                        }
                    }
                    else
                    {
                        // The aim is taken from Bat4, which sits at the carrier's centre, so the
                        // whole formation heads for the player.
                        this.Direction = Global.Players[0].PaperAirPlane.Position - this.Bat4.Position;
                    }
                }

            }
            // The angles advance per update, not per elapsed second. At 0.03 rad per update, Bat0
            // and Bat1 complete a turn about every 209 updates (2π / 0.03).
            this.SpinAngle0 += 0.03f;
            this.SpinAngle1 += 0.025f;
            if(this.Bat0.IsAlive)
            {
                // The centre is the box's top-left corner plus half its size, using the box from
                // the previous update. With the 271 by 268 box set below, integer division gives
                // an offset of (135, 134).
                this.Bat0.Position = new Vector2(this.Position.X + (this.CollisionBox.Width /2) + (this.BatRadius0 * (float)Math.Cos(this.SpinAngle0)),
                this.Position.Y + (this.CollisionBox.Height / 2) + (this.BatRadius0 * (float)Math.Sin(this.SpinAngle0)));
            }
            if(this.Bat1.IsAlive)
            {
                this.Bat1.Position = new Vector2(this.Position.X + (this.CollisionBox.Width / 2) + (this.BatRadius0 * (float)Math.Cos(-(this.SpinAngle0))),
                this.Position.Y + (this.CollisionBox.Height / 2) + (this.BatRadius0 * (float)Math.Sin(-(this.SpinAngle0))));
            }
            if(this.Bat2.IsAlive)
            {
                this.Bat2.Position = new Vector2(this.Position.X + (this.CollisionBox.Width / 2) + (this.BatRadius0 * (float)Math.Cos(this.SpinAngle1)),
                this.Position.Y + (this.CollisionBox.Height / 2) + (this.BatRadius0 * (float)Math.Sin(this.SpinAngle1)));
            }
            if(this.Bat3.IsAlive)
            {
                this.Bat3.Position = new Vector2(this.Position.X + (this.CollisionBox.Width / 2) + (this.BatRadius0 * (float)Math.Cos(-(this.SpinAngle1))),
                this.Position.Y + (this.CollisionBox.Height / 2) + (this.BatRadius0 * (float)Math.Sin(-(this.SpinAngle1))));
            }
            if(this.Bat4.IsAlive)
            {
                this.Bat4.Position = new Vector2(this.Position.X + (this.CollisionBox.Width / 2), this.Position.Y + (this.CollisionBox.Height / 2));
            }
            // Rebuilt each update at the new position. Its size differs from the constructor's 260
            // by 258, so the first update places the bats with the smaller box.
            this.CollisionBox = new Rectangle((int)this.Position.X, (int)this.Position.Y,
            271, 268);

            // Summed fresh each update from the bats' current points.
            int TotalHp = 0;
            TotalHp += this.Bat0.HitPoints;
            TotalHp += this.Bat1.HitPoints;
            TotalHp += this.Bat2.HitPoints;
            TotalHp += this.Bat3.HitPoints;
            TotalHp += this.Bat4.HitPoints;
            // Since 5000 - 4725 = 275, the boss falls once the bats have together lost 276 or more
            // points, spread across any of them.
            if(TotalHp < 4725)
            {
                this.IsAlive = false;
                GameObject.GameObjects.Remove(this);
                // Each bat receives Die with false as the second argument, which is the
                // non-cleanup path.
                this.Bat0.Die(this.Bat0, false);
                this.Bat1.Die(this.Bat1, false);
                this.Bat2.Die(this.Bat2, false);
                this.Bat3.Die(this.Bat3, false);
                this.Bat4.Die(this.Bat4, false);
            }
        }
    }
}
