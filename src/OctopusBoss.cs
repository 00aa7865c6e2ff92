/*
 * Runs an octopus boss whose hit points depend on whether two players are playing. Update does all
 * of its work only while IsHarmful is true. That work includes a short red flash after each hit,
 * and a repeating beam cycle that charges an animation and then fires three emitters along one of
 * three lanes. It also respawns two arms, spawns a tentacle under a player at intervals, and calls
 * LevelDeath on any player plane that touches the beam box or one of three body boxes. Touch
 * applies damage from player shots and adds smoke as health falls. On death it releases the boss's
 * effects and resets camera flags to end the level. Draw renders the head, plus the charge sprite
 * while a beam is charging.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    public class OctopusBoss : Enemy
    {
        /// <summary>
        /// Shared by every instance and set by the static LoadContent, which must run before Draw.
        /// </summary>
        public static Texture2D Texture, BeamCharge;

        #region Object Modifications

        /// <summary>
        /// Each emitter stays null until health falls below its threshold in Touch. Update then
        /// keeps it placed on the body.
        /// </summary>
        public AirplaneSmoke Smoke0, Smoke1, Smoke2;

        public bool GotHit;
        public float ShowHitInterval;

        /// <summary>
        /// While false, Update skips all boss logic and Touch ignores every projectile.
        /// </summary>
        public bool IsHarmful;

        public Rectangle BeamCollisionBox;
        public Vector2 ActualBeamPosition;
        public Vector2 BeamPosition1, BeamPosition2, BeamPosition3;
        /// <summary>
        /// ShootBeamInterval drives one beam cycle. Past 8 seconds a charge starts, and past 13
        /// seconds the beam stops and the timer resets.
        /// </summary>
        public float ShootBeamInterval, BeamDuration;
        public bool BeamActive, ChargeUpActive;
        /// <summary>
        /// Starts at 0, so the first beam always uses lane 1 or lane 2.
        /// </summary>
        public byte LastBeamLane;

        /// <summary>
        /// Empty until the first harmful Update, so nothing can collide with them before that.
        /// </summary>
        public Rectangle LowCollisionBox, MidCollisionBox, HighCollisionBox;

        public OctopusArm ArmOne, ArmTwo;
        /// <summary>
        /// Initialize sets both timers to 20, above their 9 and 10 second limits. An arm that is
        /// not alive therefore spawns on the first harmful Update.
        /// </summary>
        public float ArmOneRespawnInterval, ArmTwoRespawnInterval;

        public float SpawnTentacleInterval;
        public byte TentacleCount;

        #endregion

        #region Animation Modifications

        /// <summary>
        /// About one seventh of a second, so seven frames take roughly one second. That is how long
        /// a charge lasts.
        /// </summary>
        public float FrameRate = .14285715f;
        public byte FrameCount = 7;
        public int FrameWidth = 135;
        public int FrameHeight = 131;

        public float FrameInterval;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;

        /// <summary>
        /// Uses a single row: SheetY is never changed, and the x offset is FrameX times 135.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;

            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        #endregion

        /// <summary>
        /// Created once with the boss and added to the particle engine in Initialize. Update turns
        /// them on and off through Emit.
        /// </summary>
        private InkHyperBeam Beam0 = new InkHyperBeam(Vector2.Zero);
        private InkHyperBeam Beam1 = new InkHyperBeam(Vector2.Zero);
        private InkHyperBeam Beam2 = new InkHyperBeam(Vector2.Zero);

        public OctopusBoss()
        {
            // Chosen when the boss is constructed, from the player count at that moment.
            // MaxHitPoints keeps the starting value for the health ratio used in Touch.
            if (Global.IsTwoPlayers) { HitPoints = 1200; }
            else { HitPoints = 850; }
            
            MaxHitPoints = HitPoints;
            IsBoss = true;

            Smoke0 = null;
            Smoke1 = null;
            Smoke2 = null;

            IsHarmful = false;

            LowCollisionBox = Rectangle.Empty;
            MidCollisionBox = Rectangle.Empty;
            HighCollisionBox = Rectangle.Empty;

            ArmOne = new OctopusArm();
            ArmTwo = new OctopusArm();
        }

        public override void Initialize()
        {
            // Setup runs only for a dead boss, so the beams are added to the particle engine once
            // for each spawn.
            if (!IsAlive)
            {
                Behaviors.Clear();
                projectiles.Clear();

                CollideDamage = 100;

                GotHit = false;

                ChargeUpActive = false;
                BeamActive = false;

                ArmOneRespawnInterval = 20;
                ArmTwoRespawnInterval = 20;
                
                // Only the emitters are set in Update, so the beams must be registered here before
                // any cycle starts.
                ParticleEngine.Collection.Add(Beam0);
                ParticleEngine.Collection.Add(Beam1);
                ParticleEngine.Collection.Add(Beam2);

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (IsHarmful)
            {

                if (Smoke0 != null)
                {
                    // The smoke points are fixed offsets from the body, so the smoke follows the
                    // boss as it moves.
                    Smoke0.EmitterLocation = new Vector2(Position.X - 84, Position.Y + 124);
                }
                if (Smoke1 != null)
                {
                    Smoke1.EmitterLocation = new Vector2(Position.X + 67, Position.Y + 141);
                }
                if (Smoke2 != null)
                {
                    Smoke2.EmitterLocation = new Vector2(Position.X - 116, Position.Y - 45);
                }

                #region Show Hit Update

                if (GotHit)
                {
                    Color = Color.Red;
                    ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // The red tint lasts a little over 0.1 seconds after the most recent hit.
                    if (ShowHitInterval > (float).1)
                    {
                        ShowHitInterval = 0;
                        Color = Color.White;
                        GotHit = false;
                    }
                }

                #endregion

                #region Beam Update

                // The charge sprite plays once through. When FrameX wraps past 6, the beam turns
                // on and charging stops.
                if (ChargeUpActive) // Generate
                    {
                        FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (FrameInterval > FrameRate)
                        {
                            FrameInterval = 0;
                            if (++FrameX > (FrameCount - 1)) 
                                { 
                                    FrameX = 0; 
                                    BeamActive = true;
                                    ChargeUpActive = false;
                                    Beam0.Emit = true;
                                    Beam1.Emit = true;
                                    Beam2.Emit = true;
                                }
                        }
                    }

                // The three lane anchors are recomputed every frame. The emitters and the beam box
                // are set only when a charge starts, so a beam stays where it began even if the
                // boss moves.
                BeamPosition1 = new Vector2(Position.X - 200, Position.Y);
                BeamPosition2 = new Vector2(Position.X - 175, Position.Y - 150);
                BeamPosition3 = new Vector2(Position.X, Position.Y - 280);

                ShootBeamInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                byte beamLane;

                // Timeline from a reset: idle until 8 seconds, charge for about 1 second, beam on
                // until 13 seconds, then reset. The check against both flags means a cycle starts
                // only one charge.
                if (ShootBeamInterval > 8) // Fire the beam
                {
                    if (!BeamActive && !ChargeUpActive)
                    {
                        ChargeUpActive = true;

                        beamLane = LastBeamLane;
                        // Next(3) returns 0 to 2. The draw repeats until it differs from the
                        // previous lane, so no lane is used twice in a row.
                        while (beamLane == LastBeamLane)
                        {
                            beamLane = (byte)Global.GlobalRandom.Next(3);
                        } //Make sure you get a uniquely different position

                        if (beamLane == 0)
                            {
                                ActualBeamPosition = BeamPosition1;

                                Beam0.EmitterLocation = new Vector2(BeamPosition1.X - 25, BeamPosition1.Y - 25);
                                Beam1.EmitterLocation = new Vector2(BeamPosition1.X, BeamPosition1.Y);
                                Beam2.EmitterLocation = new Vector2(BeamPosition1.X - 25, BeamPosition1.Y + 25);

                                // The box reaches 1100 to the left of the lane anchor and spans 25
                                // above and below it. Example: with the boss at (1000, 0), lane
                                // 0's anchor is (800, 0), so the box is (-300, -25, 1100, 50).
                                BeamCollisionBox = new Rectangle((int)BeamPosition1.X - (1100), (int)BeamPosition1.Y - 25, 1100, 50);
                            }
                        else if (beamLane == 1)
                            {
                                ActualBeamPosition = BeamPosition2;

                                Beam0.EmitterLocation = new Vector2(BeamPosition2.X - 25, BeamPosition2.Y - 25);
                                Beam1.EmitterLocation = new Vector2(BeamPosition2.X, BeamPosition2.Y);
                                Beam2.EmitterLocation = new Vector2(BeamPosition2.X - 25, BeamPosition2.Y + 25);

                                BeamCollisionBox = new Rectangle((int)BeamPosition2.X - (1100), (int)BeamPosition2.Y - 25, 1100, 50);
                            }
                        else
                            {
                                ActualBeamPosition = BeamPosition3;

                                Beam0.EmitterLocation = new Vector2(BeamPosition3.X - 25, BeamPosition3.Y - 25);
                                Beam1.EmitterLocation = new Vector2(BeamPosition3.X, BeamPosition3.Y);
                                Beam2.EmitterLocation = new Vector2(BeamPosition3.X - 25, BeamPosition3.Y + 25);

                                BeamCollisionBox = new Rectangle((int)BeamPosition3.X - (1100), (int)BeamPosition3.Y - 25, 1100, 50);
                            }

                        LastBeamLane = beamLane;

                    }


                    // Stops all three emitters together and restarts the cycle from zero.
                    if (ShootBeamInterval > 13)
                    {
                        ShootBeamInterval = 0;
                        BeamActive = false;

                        Beam0.Emit = false;
                        Beam1.Emit = false;
                        Beam2.Emit = false;
                    }
                }

                #endregion

                #region Octopus Arm Update

                // Once dead, arm one comes back 9 seconds later and arm two 10 seconds later. Each
                // appears below the boss, with its own layer depth and rise height.
                if (!ArmOne.IsAlive)
                {
                    ArmOneRespawnInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ArmOneRespawnInterval > 9)
                    {
                        ArmOneRespawnInterval = 0;
                        ArmOne.Initialize();
                        ArmOne.LayerDepth = .1f;
                        ArmOne.RiseTargetY = 150f;
                        ArmOne.Position = new Vector2(Position.X - 275, Position.Y + 300);
                    }
                }
                if (!ArmTwo.IsAlive)
                {
                    ArmTwoRespawnInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ArmTwoRespawnInterval > 10)
                    {
                        ArmTwoRespawnInterval = 0;
                        ArmTwo.Initialize();
                        ArmTwo.LayerDepth = .16f;
                        ArmTwo.RiseTargetY = 250f;
                        ArmTwo.Reversed = true;
                        // Placed after Initialize, so this position applies on top of whatever
                        // Initialize sets.
                        ArmTwo.Position = new Vector2(Position.X - 200, Position.Y + 300);
                    }
                }

                #endregion

                #region Tentacle Update

                // Every 6.5 seconds a tentacle is placed at a player's X. With two players, a coin
                // flip picks the player. If player 0 is picked but dead, player 1 is used if
                // alive. If player 1 is picked but dead, no tentacle spawns.
                SpawnTentacleInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SpawnTentacleInterval > 6.5f)
                {
                    SpawnTentacleInterval = 0;
                    if (Global.IsTwoPlayers)
                    {
                        byte playerTarget = (byte)Global.GlobalRandom.Next(2);
                        if (playerTarget == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            OctopusTentacle tentacle = new OctopusTentacle();
                            tentacle.Initialize();
                            tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                        }
                        else
                        {
                            if (Global.Players[1].PaperAirPlane.IsAlive)
                            {
                                OctopusTentacle tentacle = new OctopusTentacle();
                                tentacle.Initialize();
                                tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                            }
                        }
                    }
                    else
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            OctopusTentacle tentacle = new OctopusTentacle();
                            tentacle.Initialize();
                            tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                        }
                    }
                }

                #endregion

                // The body is covered by three boxes stacked from bottom to top. For example, with
                // the boss at (1000, 0) the low box is (802, 20, 366, 193).
                LowCollisionBox = new Rectangle((int)Position.X - 198, (int)Position.Y + 20, 366, 193);
                MidCollisionBox = new Rectangle((int)Position.X - 149, (int)Position.Y - 66, 317, 85);
                HighCollisionBox = new Rectangle((int)Position.X, (int)Position.Y - 116, 233, 116);

                // While the beam is on, any living, non-invincible plane that overlaps the beam
                // box gets LevelDeath(false).
                if (BeamActive)
                {
                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                        {
                            if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                            {
                                Global.Players[0].PaperAirPlane.LevelDeath(false);
                            }
                        }
                        if (Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible)
                        {
                            if (Global.Players[1].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                            {
                                Global.Players[1].PaperAirPlane.LevelDeath(false);
                            }
                        }
                    }
                    else
                    {
                        if(Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                        {
                            if(Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                            {
                                Global.Players[0].PaperAirPlane.LevelDeath(false);
                            }
                        }
                    }
                }

                // Touching any of the three body boxes has the same lethal effect. The beam and
                // body checks are separate, so a plane can be hit by both in one frame.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(LowCollisionBox) ||
                            Global.Players[0].PaperAirPlane.CollisionBox.Intersects(MidCollisionBox) ||
                            Global.Players[0].PaperAirPlane.CollisionBox.Intersects(HighCollisionBox))
                        {
                           Global.Players[0].PaperAirPlane.LevelDeath(false); 
                        }
                    }
                    if (Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible)
                    {
                        if (Global.Players[1].PaperAirPlane.CollisionBox.Intersects(LowCollisionBox) ||
                            Global.Players[1].PaperAirPlane.CollisionBox.Intersects(MidCollisionBox) ||
                            Global.Players[1].PaperAirPlane.CollisionBox.Intersects(HighCollisionBox))
                        {
                           Global.Players[1].PaperAirPlane.LevelDeath(false); 
                        }
                    }
                }
                else
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(LowCollisionBox) ||
                            Global.Players[0].PaperAirPlane.CollisionBox.Intersects(MidCollisionBox) ||
                            Global.Players[0].PaperAirPlane.CollisionBox.Intersects(HighCollisionBox))
                        {
                           Global.Players[0].PaperAirPlane.LevelDeath(false); 
                        }
                    }
                }
            }

            // Runs every frame, even when the boss is not harmful.
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture's center. The thin 54 by 372 hit box is rebuilt only when
            // the boss is drawn.
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            CollisionBox = new Rectangle((int)Position.X - 36, (int)Position.Y - 156, 54, 372);
            spriteBatch.Draw(Texture, Position, null, Color, Rotation, Origin, 1f, spriteEffects, .11f);
            // The charge sprite is tinted purple and drawn at layer 0.3, while the head is drawn
            // at 0.11.
            if (ChargeUpActive)
            {
                Vector2 frameOrigin = new Vector2(FrameWidth / 2, FrameHeight / 2);
                spriteBatch.Draw(BeamCharge, ActualBeamPosition, GetFrameFromSheet(), Color.Purple, 
                                Rotation, frameOrigin, 1f, spriteEffects, .3f);
            }
        }

        public override bool Touch(GameObject target)
        {
            // Damage is taken only while harmful, and only from projectiles that are neither enemy
            // nor boss types.
            if (target.TypeOfObject == ObjectType.Projectile && IsHarmful)
            {
                Projectile proj = target as Projectile;

                if (proj.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile && 
                    proj.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    HitPoints -= proj.DamageAmount;
                    GotHit = true;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = proj.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 100000;
                        }

                        // Seven explosions are placed at random points inside the head texture's
                        // bounds around the position.
                        for (int i = 0; i < 7; i++)
                            {
                                float randX = Global.GlobalRandom.Next((int)(Position.X - Texture.Width / 2), (int)(Position.X + Texture.Width / 2));
                                float randY = Global.GlobalRandom.Next((int)(Position.Y - Texture.Height / 2), (int)(Position.Y + Texture.Height / 2));
                                ParticleEngine.Collection.Add(new AlligatorExplosion(new Vector2(randX, randY)));
                            }

                        proj.Die(target, true);
                        Die(this, false);

                        // All three smoke references are passed by ref to the particle system's
                        // Release, whether or not each was ever created.
                        ParticleEffect.Release(ref Smoke0);
                        ParticleEffect.Release(ref Smoke1);
                        ParticleEffect.Release(ref Smoke2);

                        // Each beam is set inactive and non-constant before its reference is
                        // dropped.
                        Beam0.IsActive = false;
                        Beam0.IsConstant = false;
                        Beam0 = null;

                        Beam1.IsActive = false;
                        Beam1.IsConstant = false;
                        Beam1 = null;

                        Beam2.IsActive = false;
                        Beam2.IsConstant = false;
                        Beam2 = null;

                        // These flags end the boss fight and mark the level as over, and the
                        // camera is nudged forward by one unit.
                        Camera.StopEnemies = false;
                        Camera.BossFight = false;
                        Camera.IsLocked = false;

                        Camera.EventActive = false;
                        Camera.EventReady = false;
                        Camera.LevelOver = true;

                        Camera.Position.X += 1f;// Speed it up a bit
                    }
                    else
                    {
                        // A shot that does not kill is destroyed without cleanupOnly.
                        proj.Die(proj, false);
                    }
                }

                if (IsAlive)
                {
                    // Each smoke emitter is added once, when health first falls below 75, 50 and
                    // 25 percent. Example: with 850 hit points, 637 left gives about 0.749, which
                    // adds the first emitter.
                    double healthPercent = (double)HitPoints / (double)MaxHitPoints;

                    if (healthPercent < .75 && Smoke0 == null)
                    {
                        Smoke0 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke0);
                    }
                    if (healthPercent < .5 && Smoke1 == null)
                    {
                        Smoke1 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke1);
                    }
                    if (healthPercent < .25 && Smoke2 == null)
                    {
                        Smoke2 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke2);
                    }
                }
            }
            // Always returns true, and the base Touch is never called here.
            return true;
        }

        /// <summary>
        /// Both textures are shared statically, so one call serves every boss instance.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Bosses/OctopusHead");
            BeamCharge = content.Load<Texture2D>("Bosses/AlligatorCharge");
        }

        public static void UnloadContent()
        {
            Texture = null;
            BeamCharge = null;
        }

    }
}
