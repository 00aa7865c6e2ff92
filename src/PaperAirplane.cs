/*
 * Models a player's paper airplane: it turns controller input into movement flags, tilt, gunfire
 * and a hold-to-fire hyperbeam, then in Update applies those flags, charges and drains special
 * points, levels up from experience, trails up to two buddies and keeps the plane inside the
 * camera view. The first airplane built takes the red color and upper start point, later ones the
 * black color and lower start. Touch handles damage, smoke and death, after which a life is spent
 * and Respawn may be raised; Initialize restores default stats for a plane that is not alive and
 * ResetForNewLevel puts it back into the object and collision lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    public class PaperAirplane : GameObject
    {
        //PAPER AIRPLANE TYPES: RED, BLACK
        public static Texture2D Red_PaperAirplane_Texture;
        public static Texture2D Black_PaperAirplane_Texture;
        /// <summary>
        /// Set by the first constructor call so that airplane claims red; any airplane built while
        /// it is true becomes black.
        /// </summary>
        public static bool Red_PaperAirplane_InUse = false;

        /// <summary>
        /// Reads one controller's input into the Move flags, which Update applies on its own timer,
        /// and fires weapons directly; movement and tilt are skipped while Camera.StopInput is set.
        /// </summary>
        public void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (!Camera.StopInput)
            {

                if (input.IsPressingUp(ControllingPlayer, out playerIndex))
                {
                    MoveUp = true;
                    // Holding up tilts the nose 0.04 per call until the rotation passes -0.3;
                    // releasing it eases a negative tilt back by the same step.
                    if (Rotation > -0.3)
                        Rotation -= 0.04f;
                }
                else
                {
                    MoveUp = false;
                    if (Rotation < 0.0f)
                        Rotation += 0.04f;
                }


                if (input.IsPressingDown(ControllingPlayer, out playerIndex))
                {
                    MoveDown = true;
                    // Holding down tilts 0.05 per call up to about 0.6, a steeper and faster dive
                    // than the climb.
                    if (Rotation < 0.6)
                        Rotation += 0.05f;
                }
                else
                    MoveDown = false;

                // Without down held, a positive tilt returns by 0.05 per call and is clamped at 0
                // so it cannot overshoot into a climb, e.g. 0.12 goes to 0.07, then 0.02, then 0.
                if ((Rotation > 0.0f) && (!MoveDown))
                {
                    if (Rotation > 0.0f)
                        Rotation -= 0.05f;
                    if (Rotation < 0.0f)
                        Rotation = 0.0f;
                }

                if (input.IsPressingLeft(ControllingPlayer, out playerIndex))
                {
                    MoveLeft = true;               
                }
                else
                    MoveLeft = false;

                if (input.IsPressingRight(ControllingPlayer, out playerIndex))
                {
                    MoveRight = true;
                }
                else
                    MoveRight = false;
            }


            //Fire Player's Weapon:
            if ((input.IsPressingA(ControllingPlayer, out playerIndex)) && (IsAlive) && (!Camera.StopInput))
            {
                // Bullets always head to the right, and each buddy fires with the main weapon on
                // every call while A is held.
                Vector2 PlayerBulletDirection = new Vector2(2.0f, 0.0f);

                weapon.Fire(PlayerBulletDirection);
                
                //Fire Buddies if any:
                for (int i = 0; i < Buddies.Count; i++)
                {
                    Buddies[i].Fire();
                }
            }

            //fire players HyperBeam
            if ((input.IsPressingX(ControllingPlayer, out playerIndex) && (!Camera.StopInput)))
            {
                // The beam fires only with special points left, not depleted and while alive;
                // running out sets BeamDepleted, which stays until Update recharges enough points.
                if ((SpPoints > 0) && (!BeamDepleted) && (IsAlive))
                {
                    BeamInUse = true;

                    Hyperbeam.Fire(Vector2.Zero);
                }
                else
                {
                    if (SpPoints <= 0)
                    {
                        BeamDepleted = true;
                        BeamInUse = false;
                    }

                    //Set Beam Effect to NOT Emit
                    if (AirPlaneColor == ShipColor.Red)
                        Hyperbeam.RedBeam.Emit = false;
                    else
                        Hyperbeam.BlackBeam.Emit = false;

                    //Remove the collection box:
                    CollisionManager.Collection.Remove(Hyperbeam.BeamCollisionBox);
                    //Remove the Projectile box
                    projectiles.Remove(Hyperbeam.BeamCollisionBox);
                    //Also, remove it from the GameObjects, it will otherwise draw it
                    GameObjects.Remove(Hyperbeam.BeamCollisionBox);
                    //Set it as dying so it's removed from the system in the next cleanUp
                    Hyperbeam.BeamCollisionBox.IsAlive = false;
                }
            }
            else//Just turn off the hyperbeam if the X Key is not pressed:
            {
                // Releasing X tears the beam down the same way: the effect stops, and its
                // collision box leaves every list and is marked dead, which also lets Update start
                // recharging.
                BeamInUse = false;

                if (AirPlaneColor == ShipColor.Red)
                    Hyperbeam.RedBeam.Emit = false;
                else
                    Hyperbeam.BlackBeam.Emit = false;

                //Remove the collection box:
                CollisionManager.Collection.Remove(Hyperbeam.BeamCollisionBox);
                //Remove the Projectile box
                projectiles.Remove(Hyperbeam.BeamCollisionBox);
                //Also, remove it from the GameObjects, it will otherwise draw it
                GameObjects.Remove(Hyperbeam.BeamCollisionBox);
                //Set it as dying so it's removed from the system in the next cleanUp
                Hyperbeam.BeamCollisionBox.IsAlive = false;
            }
        }

        public enum ShipColor : int
        {
            Red = 0,
            Black = 1,
        }
        /// <summary>
        /// Chosen once in the constructor from the static red flag and used to pick the texture,
        /// beam, buddy color and explosion.
        /// </summary>
        public ShipColor AirPlaneColor;

        //Movement Properties
        public float MovementSpeed;
        public const float DEFAULT_MOVEMENTSPEED = 4.0f;

        public Weapon weapon;
        /// <summary>
        /// Copied into the weapon and buddy weapons every Update, so changing it here changes their
        /// fire rate.
        /// </summary>
        public float FireDelay;
        public float BulletSpeed;
        public HyperbeamWeapon Hyperbeam;
        /// <summary>
        /// Seconds accumulated toward the next recharge tick; it only grows while the beam's
        /// collision box is dead.
        /// </summary>
        public float ChargeInterval;
        /// <summary>
        /// Seconds per recharge tick of 3 special points; lower is faster, e.g. 1.0 gives 3 points
        /// a second and 0.6 at level 5 gives 5.
        /// </summary>
        public float ChargeRate;

        public const float DEFAULT_RESPAWN_TIMER = 1.0f;
        public const float DEFAULT_SAFE_TIMER = 3.0f;
        public const float DEFAULT_FIREDELAY = 0.17f;
        public const float DEFAULT_BULLETSPEED = 5f;
        public const float DEFAULT_CHARGE_RATE= 1.0f;

        public const byte MAX_LIVES = 5;

        public const byte DEFAULT_PLAYER_LEVEL = 1;
        public const int DEFAULT_HITPOINTS = 2;
        public const int DEFAULT_EXP_NEEDED= 100;
        public const int DEFAULT_MAXSP = 200;

        public float RespawnInterval;
        public Vector2 StartPosition;

        public List<Buddy> Buddies;

        public PlayerIndex ControllingPlayer;

        public AirplaneSmoke Smoke;
        public PlayerHUD HUD;

        public byte PlayerLevel;
        /// <summary>
        /// Counted down on each death; going below zero means the plane has run out, which
        /// ResetForNewLevel answers by restoring default gear.
        /// </summary>
        public int PlayerLives = 1;
        public float BuddyRadius = 75;
        public bool BeamDepleted;
        public bool BeamInUse = false;
        /// <summary>
        /// Seconds accumulated toward the next 2-point beam drain.
        /// </summary>
        public float BeamUsageInterval = 0f;
        public int PlayerScore = 0;

        /// <summary>
        /// Whether Draw shows the sprite; toggled while flickering and forced on once invincibility
        /// is over.
        /// </summary>
        bool visible;
        bool flicker;

        /// <summary>
        /// Total game time at which the flicker next toggles.
        /// </summary>
        private double nextFlickerUpdate;

        /// <summary>
        /// Seconds left of post-spawn invincibility, set to DEFAULT_SAFE_TIMER by Initialize and
        /// counted down in Update.
        /// </summary>
        private float invincibilityTime = 0f;

        /// <summary>
        /// Toggles per second while flickering, so the sprite hides or shows every 1/15 second.
        /// </summary>
        const float FLICKER_FREQUENCY = 15f;

        /// <summary>
        /// Raised when a death leaves PlayerLives at zero or above.
        /// </summary>
        public bool Respawn;

        /// <summary>
        /// Seconds accumulated toward the next movement step.
        /// </summary>
        public float MovementInterval;
        public bool MoveLeft;
        public bool MoveRight;
        public bool MoveUp;
        public bool MoveDown;
        public float BuddyTheta0;
        public float BuddyTheta1;
        /// <summary>
        /// Looping beam sound, started each Update while the beam is in use and stopped otherwise
        /// or on death.
        /// </summary>
        public SoundEffectInstance Sound_Beam;

        public bool IsInvincible
        {
            get { return invincibilityTime > 0; }
        }



        /// <summary>
        /// Starts with 2 lives at level 1; stats such as fire delay and maximum hit points are left
        /// to Initialize.
        /// </summary>
        public PaperAirplane(PlayerIndex playerIndex, ObjectType objectType)
            : base(objectType, Vector2.Zero)
        {
            ControllingPlayer = playerIndex;
            MovementSpeed = DEFAULT_MOVEMENTSPEED;
            LayerDepth = 0.4f;
            Smoke = null;
            HUD = new PlayerHUD(this);

            PlayerLevel = DEFAULT_PLAYER_LEVEL;
            PlayerLives = 2;
            ExpPoints = 0;
            Respawn = false;
            PlayerScore = 0;

            Buddies = new List<Buddy>();

            if (!Red_PaperAirplane_InUse)
            {
                AirPlaneColor = ShipColor.Red;
                StartPosition = new Vector2(200.0f , 250.0f);
                Hyperbeam = new HyperbeamWeapon(this, Color.Red);

                Position = Camera.GetScreenPostion(StartPosition);

                Red_PaperAirplane_InUse = true;
            }
            else
            {
                AirPlaneColor = ShipColor.Black;
                StartPosition = new Vector2(200.0f , 450.0f );
                Hyperbeam = new HyperbeamWeapon(this, Color.Black);

                Position = Camera.GetScreenPostion(StartPosition);
            }

            Sound_Beam = SoundManager.PlayerBeam.CreateInstance();
            Sound_Beam.Volume = Global.SoundEffectVolume;
            // The beam sound loops so it continues for as long as Update keeps the beam in use.
            Sound_Beam.IsLooped = true;
        }


        /// <summary>
        /// Restores default stats, weapon, invincibility and spawn position only for a plane that
        /// is not alive; base initialization runs in either case.
        /// </summary>
        public override void Initialize()
        {
            if (IsAlive == false)
            {
                FireDelay = DEFAULT_FIREDELAY;
                BulletSpeed = DEFAULT_BULLETSPEED;
                PlayerLevel = DEFAULT_PLAYER_LEVEL;
                HitPoints = DEFAULT_HITPOINTS;
                MaxHitPoints = DEFAULT_HITPOINTS;
                MaxSpPoints = DEFAULT_MAXSP;
                ChargeRate = DEFAULT_CHARGE_RATE;

                invincibilityTime = DEFAULT_SAFE_TIMER;
                MovementSpeed = DEFAULT_MOVEMENTSPEED;
                ExpPointsNeeded = DEFAULT_EXP_NEEDED;

                ExpPoints = 0;
                SpPoints = 0;
                // The beam starts depleted with zero points and unlocks only after enough recharge
                // in Update.
                BeamDepleted = true;

                Smoke = null;

                visible = true;
                // A fresh spawn starts flickering for the three safe seconds.
                flicker = true;

                Buddies.Clear();
                weapon = new PaperBallWeapon(this, DEFAULT_FIREDELAY, DEFAULT_BULLETSPEED);

                //Set it back to the normal spawning area
                Position = new Vector2(Camera.Position.X - 640 + StartPosition.X, Camera.Position.Y - 360 + StartPosition.Y);

                //clear all projectiles
                projectiles.Clear();
            }
            base.Initialize();
        }
        
        /// <summary>
        /// Puts the plane back into play at its start point, alive and at full health, and rebuilds
        /// its beam and each existing buddy in its color; stats reset to defaults only when the
        /// lives have run out.
        /// </summary>
        public void ResetForNewLevel()
        {
            //If run out of the 5 lives, reset 
            if (PlayerLives < 0)
            {
                // Running out gives a fresh start at zero lives with the basic weapon and level-1
                // stats.
                PlayerLives = 0;
                weapon = new PaperBallWeapon(this, DEFAULT_FIREDELAY, DEFAULT_BULLETSPEED);

                HitPoints = DEFAULT_HITPOINTS;
                MaxHitPoints = DEFAULT_HITPOINTS;
                MaxSpPoints = DEFAULT_MAXSP;
                PlayerLevel = DEFAULT_PLAYER_LEVEL;
                SpPoints = 0;
            }

            // StartPosition is measured from a corner 640 left and 360 above the camera position,
            // e.g. the red start 200, 250 lands 440 left and 110 above it.
            Position = new Vector2(Camera.Position.X - 640 + StartPosition.X, Camera.Position.Y - 360 + StartPosition.Y);

            IsAlive = true;
            GameObjects.Add(this);
            CollisionManager.Collection.Add(this);

            HitPoints = MaxHitPoints;

            if (AirPlaneColor == ShipColor.Red)
            {
                Hyperbeam = new HyperbeamWeapon(this, Color.Red);

                for (int i = 0; i < Buddies.Count; i++)
                {
                    Buddies[i] = new Buddy(this, Color.Red);
                }
            }
            else //Black Plane
            {
                Hyperbeam = new HyperbeamWeapon(this, Color.Black);

                for (int i = 0; i < Buddies.Count; i++)
                {
                    Buddies[i] = new Buddy(this, Color.Black);
                }
            }
        }

        /// <summary>
        /// Runs once per frame in a fixed order: leveling, invincibility and flicker, weapon and
        /// ammo, beam charge and drain, projectiles, buddies, movement, then clamping to the view
        /// and moving the smoke.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //Check for level up
            if (ExpPoints >= ExpPointsNeeded)
            {
                // Levels 1 to 4 advance by one; at level 5 full experience only refills health and
                // drops the smoke instead.
                if (PlayerLevel <= 4)
                    LevelUp(PlayerLevel+1);
                else
                {
                    //keep filling up lifebar
                    HitPoints = MaxHitPoints;

                    ExpPoints = 0;

                    ParticleEffect.Release(ref Smoke);
                }
            }

            if (IsInvincible)
            {
                // When the countdown crosses zero the flicker stops, and the next frame forces the
                // sprite visible.
                invincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (!IsInvincible)
                    flicker = false;
            }
            else
                visible = true;

            if (flicker)
            {
                // With 15 toggles per second the sprite changes state about every 0.067 seconds.
                if (gameTime.TotalGameTime.TotalSeconds > nextFlickerUpdate)
                {
                    visible = !visible;
                    nextFlickerUpdate = gameTime.TotalGameTime.TotalSeconds +
                        (1.0 / FLICKER_FREQUENCY);
                }
            }

            //Set States of the Weapon--note this is weapons themselves, not projectiles
            if (weapon != null)
            {
                weapon.Update(gameTime);
                weapon.FireDelay = FireDelay;

                //Check Ammo: if the ship has ammo in the machine weapon, make it shoot normal bullets after depleted
                if (weapon.weaponType != Weapon.WeaponType.Normal && weapon.AmmoCapacity <= 0)
                {
                    // A special weapon with no ammo left is replaced by the basic paper-ball
                    // weapon, keeping its projectile speed and playing the out-of-ammo sound.
                    SoundManager.OutOfAmmoInstance.Play();

                    weapon = new PaperBallWeapon(this, DEFAULT_FIREDELAY, this.weapon.ProjectileSpeed);
                }
            }

            if (Hyperbeam != null)
            {
                Hyperbeam.Update(gameTime);

                //Charge up your superBeam
                if (!Hyperbeam.BeamCollisionBox.IsAlive)
                {
                    ChargeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ChargeInterval > ChargeRate)
                    {
                        ChargeInterval = 0.0f;
                        SpPoints += 3;
                        // BeamDepleted clears only once the HUD's special bar is at least 37 wide,
                        // so an emptied beam needs a recharge before it fires again.
                        if (BeamDepleted && (HUD.SpWidth >=37))
                        {
                            BeamDepleted = false;
                        }
                    }

                    // Points are clamped to the range 0 to MaxSpPoints; falling below zero also
                    // marks the beam depleted.
                    if (SpPoints > MaxSpPoints)
                        SpPoints = MaxSpPoints;
                    if (SpPoints < 0)
                    {
                        SpPoints = 0;
                        BeamDepleted = true;
                    }
                }
            }

            //Keep deducting ammo
            if (BeamInUse)
            {
                //Play sound:
                Sound_Beam.Play(); 

                // Each interval over 0.015 seconds drains 2 points; at 60 frames a second every
                // frame of about 0.0167 seconds passes, draining about 120 points a second, so a
                // full 200 lasts under two seconds.
                BeamUsageInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (BeamUsageInterval > 0.015f)
                {
                    BeamUsageInterval = 0.0f;
                    SpPoints -= 2;
                }
            }
            else
                Sound_Beam.Stop();  

            // Living projectiles update; dead ones are queued and removed after the loop so the
            // list is not changed mid-walk.
            for (int i = 0; i < projectiles.Count; i++)
            {
                if (projectiles[i].IsAlive)
                    projectiles[i].Update(gameTime);
                else
                    projectiles.QueuePendingRemoval(projectiles[i]);
            }
            projectiles.ApplyPendingRemovals();

            //Moving the buddies behind the player...
            byte BuddyCount = (byte)Buddies.Count;

            // One buddy sits 50 to the left and 50 up; a second sits 50 to the left and 50 down,
            // and both copy the main weapon's fire delay and projectile speed.
            if (BuddyCount == 1)
            {
                Buddies[0].Position = new Vector2(Position.X  - 50, Position.Y - 50);
                Buddies[0].BuddyWeapon.FireDelay = FireDelay;
                Buddies[0].BuddyWeapon.ProjectileSpeed = weapon.ProjectileSpeed;
            }
            if (BuddyCount == 2)
            {
                Buddies[0].Position = new Vector2(Position.X - 50, Position.Y - 50);
                Buddies[1].Position = new Vector2(Position.X - 50, Position.Y + 50);

                Buddies[0].BuddyWeapon.FireDelay = FireDelay;
                Buddies[0].BuddyWeapon.ProjectileSpeed = weapon.ProjectileSpeed;
                Buddies[1].BuddyWeapon.FireDelay = FireDelay;
                Buddies[1].BuddyWeapon.ProjectileSpeed = weapon.ProjectileSpeed;
                
            }

            // Movement steps once over 0.01 seconds have gathered, which at 60 frames a second is
            // every frame; down moves MovementSpeed + 2, e.g. 6 at the default 4.
            MovementInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (MovementInterval > 0.01f)
            {
                MovementInterval = 0.0f;
                if (MoveUp)
                    Position.Y -= MovementSpeed;

                if (MoveDown)
                    Position.Y += (MovementSpeed + 2);

                if (MoveLeft)
                    Position.X -= MovementSpeed;

                if (MoveRight)
                    Position.X += MovementSpeed;
            }

            // Clamps the sprite's half-size edges to within 630 horizontally and 350 vertically of
            // the camera position, using the red texture's size for either color.
            if (Position.X - Red_PaperAirplane_Texture.Width / 2 < Camera.Position.X - 630)
            {
                Position.X = Camera.Position.X - 630 + Red_PaperAirplane_Texture.Width / 2;
            }

            if (Position.X + Red_PaperAirplane_Texture.Width / 2 > Camera.Position.X + 630)
            {
                Position.X = Camera.Position.X + 630 - Red_PaperAirplane_Texture.Width / 2;
            }

            if (Position.Y - Red_PaperAirplane_Texture.Height / 2 < Camera.Position.Y - 350)
            {
                Position.Y = Camera.Position.Y - 350 + Red_PaperAirplane_Texture.Height / 2;
            }

            if (Position.Y + Red_PaperAirplane_Texture.Height / 2 > Camera.Position.Y + 350)
            {
                Position.Y = Camera.Position.Y + 350 - Red_PaperAirplane_Texture.Height / 2;
            }

            if (Smoke != null)
                Smoke.EmitterLocation = new Vector2(Position.X - 15, Position.Y);
        }

        /// <summary>
        /// Recomputes the origin and collision box every draw before drawing the color's sprite
        /// only while visible; the box is inset 25 on the left, 30 on the right and 10 at top and
        /// bottom of the red texture's bounds.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //Origin=> Now have to create a new rectangle that is shifted by half in x and y
            Origin = new Vector2(Red_PaperAirplane_Texture.Width / 2, Red_PaperAirplane_Texture.Height / 2);

            //To shape the collision boundry accurately (of the airplane), always take out playerWidth/2 and playerHeight/2
            CollisionBox = new Rectangle((int)Position.X + 25 - Red_PaperAirplane_Texture.Width / 2,
                                         (int)Position.Y + 10 - Red_PaperAirplane_Texture.Height / 2,
                                         Red_PaperAirplane_Texture.Width - 55, 
                                         Red_PaperAirplane_Texture.Height-20);

            //Draw Different Color PaperAirplane:
            if (AirPlaneColor == ShipColor.Red)
            {
                if (visible)
                    spriteBatch.Draw(Red_PaperAirplane_Texture, Position, null, Color, Rotation, Origin, Scale,
                                     SpriteEffects.None, LayerDepth);
            }
            else
            {
                if (visible)
                    spriteBatch.Draw(Black_PaperAirplane_Texture, Position, null, Color, Rotation, Origin, Scale,
                                     SpriteEffects.None, LayerDepth);
            }
        }

        /// <summary>
        /// Applies the fixed stats of levels 2 to 5, each refilling health, zeroing experience,
        /// raising the next threshold by 100, adding 0.5 to movement and projectile speed and
        /// cutting 0.1 from the charge time; any other value only plays the sound and releases the
        /// smoke.
        /// </summary>
        public void LevelUp(int Level)
        {
            SoundManager.PlayerLevelUpInstance.Play();

            //Reset stuff:
            ParticleEffect.Release(ref Smoke);

            switch (Level)
            {
                case 2:
                    PlayerLevel = 2;
                    //restore health
                    ExpPoints = 0;
                    HitPoints = MaxHitPoints;
                    ExpPointsNeeded = 200;
                    weapon.ProjectileSpeed = 5.5f;
                    MovementSpeed = 4.5f;
                    ChargeRate = 0.9f;
                    break;

                case 3:
                    PlayerLevel = 3;
                    //restore health
                    ExpPoints = 0;
                    HitPoints = MaxHitPoints;
                    ExpPointsNeeded = 300;
                    MovementSpeed = 5.0f;
                    weapon.ProjectileSpeed = 6.0f;
                    ChargeRate = 0.8f;
                    break;

                case 4:
                    PlayerLevel = 4;
                    //restore health
                    MaxHitPoints = 3;
                    HitPoints = MaxHitPoints;
                    ExpPoints = 0;
                    ExpPointsNeeded = 400;
                    MovementSpeed = 5.5f;
                    weapon.ProjectileSpeed = 6.5f;
                    ChargeRate = 0.7f;
                    break;

                case 5:
                    PlayerLevel = 5;
                    //restore health
                    ExpPoints = 0;
                    HitPoints = MaxHitPoints;
                    ExpPointsNeeded = 500;
                    MovementSpeed = 6.0f;
                    weapon.ProjectileSpeed = 7.0f;
                    ChargeRate = 0.6f;
                    break;

                default:
                    break;
            }
        }

        //Buddy added by collecting a buddy powerup
        public void AddBuddy()
        {
            // Below two buddies a new one in the plane's color is added; at two, the one with the
            // lower LifeTime is reset to 100, and on a tie the second.
            if (Buddies.Count < 2)
            {
                if (AirPlaneColor == ShipColor.Red)
                {
                    Buddies.Add(new Buddy(this, Color.Red));
                }
                else
                {
                    Buddies.Add(new Buddy(this, Color.Black));
                }
            }
            else//already have 2 buddies, increase the life time of the"weak" one
            {
                if (Buddies[1].LifeTime > Buddies[0].LifeTime)
                {
                    Buddies[0].LifeTime = 100f;
                }
                else
                    Buddies[1].LifeTime = 100f;
            }
        }

        //Do something if player's airplane collides with an object
        public override bool Touch(GameObject target)
        {
            // Damage applies only when not invincible; colliding with a harmful enemy costs its
            // CollideDamage and kills it unless it is a boss, and an enemy or boss bullet costs
            // its DamageAmount and is destroyed.
            if (!IsInvincible)
            {
                //If hit an enemy, lose hitpoints
                if (target.TypeOfObject == ObjectType.Enemy && !target.IsHarmless)
                {
                    // The first hit starts the smoke trail.
                    if (Smoke == null)
                    {
                        Smoke = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke);
                    }
                    else
                    {
                        // Each extra hit shortens the time between smoke bursts by 0.1, down to 0.1.
                        Smoke.SecondsBetweenEmits -= .1f;
                    }

                    SoundManager.PlayerHitInstance.Play();
                    HitPoints -= target.CollideDamage;

                    if (!target.IsBoss)
                        target.Die(target, false);
                }

                //if it's an enemy projectile, then lose hitpoints too
                if (target.TypeOfObject == ObjectType.Projectile)
                {
                    Projectile projectile = target as Projectile;
                    if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile
                        || projectile.TypeOfProjectile == Projectile.ProjectileType.BossProjectile)
                    {
                        if (Smoke == null)
                        {
                            Smoke = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(Smoke);
                        }
                        else
                        {
                            Smoke.SecondsBetweenEmits -= .1f;
                        }

                        SoundManager.PlayerHitInstance.Play();
                        HitPoints -= projectile.DamageAmount;
                        projectile.Die(projectile, false);
                    }
                }

            }

            if ((Smoke != null) && (Smoke.SecondsBetweenEmits < .1f))
            {
                Smoke.SecondsBetweenEmits = 0.1f;
            }

            // The death check runs on every touch, even while invincible: buddies die first, then
            // the plane, its smoke is released and a life is spent, with Respawn raised if any
            // remain, e.g. 1 life left goes to 0 and still respawns.
            if (HitPoints <= 0)
            {
                //Stop the beam Sound if airplane dies...
                Sound_Beam.Stop();

                for (int i = 0; i < Buddies.Count; i++)
                {
                    Buddies[i].Die(Buddies[i], false);
                }
                this.Die(this, false);

                ParticleEffect.Release(ref Smoke);

                PlayerLives--;
                if (PlayerLives >= 0)
                {
                    Respawn = true;
                }
            }
            // Always reports the touch as handled.
            return true;
        }

        //Normally all bullets are removed when player dies in level
        //We don't want this so we do independently in this case
        public void LevelDeath(bool cleanUpOnly)
        {
            // Same death sequence as Touch, but the cleanUpOnly flag reaches the plane's Die, so a
            // cleanup-only call skips the sound and explosion; buddies still die normally.
            for (int i = 0; i < Buddies.Count; i++)
            {
                Buddies[i].Die(Buddies[i], false);
            }
            this.Die(this, cleanUpOnly);

            ParticleEffect.Release(ref Smoke);

            PlayerLives--;
            if (PlayerLives >= 0)
            {
                Respawn = true;
            }
        }

        //Do something if plaayer dies
        public override void Die(GameObject source, bool cleanupOnly)
        {
            // Sound and a color-matched explosion play only for a real death; base Die runs either
            // way.
            if (!cleanupOnly)
            {
                SoundManager.PlayerDiesInstance.Play();

                if (AirPlaneColor == ShipColor.Red)
                    ParticleEngine.Collection.Add(new RedPlayerExplosion(Position));
                else
                    ParticleEngine.Collection.Add(new BlackPlayerExplosion(Position));
            }
            
            base.Die(source, cleanupOnly);
        }

        public static void LoadContent(ContentManager content)
        {
            // Both color textures are static and shared by every airplane; Update and Draw also
            // use the red one's size for black planes.
            Red_PaperAirplane_Texture = content.Load<Texture2D>("PaperAirplanes\\Red_PaperAirplane");
            Black_PaperAirplane_Texture = content.Load<Texture2D>("PaperAirplanes\\Black_PaperAirplane");
        }

        public static void UnloadContent()
        {
            Red_PaperAirplane_Texture = null;
            Black_PaperAirplane_Texture = null;
        }
    }
}
