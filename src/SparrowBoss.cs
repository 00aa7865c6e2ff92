/*
 * Runs a sparrow boss enemy: a four-frame flapping sprite with a health-bar intro, timed attack
 * patterns, a repositioning loop and damage handling. Draw slides the HUD up and fills the health
 * bar one step per call. Only when the bar is full does isHarmful turn on, and from then on Update
 * runs the attacks and movement and Touch accepts player damage. Update chooses which attacks are
 * active from the ratio of HitPoints to MaxHitPoints, so the pattern changes as health drops.
 * Touch adds smoke trails at health thresholds and, on death, spawns explosions and hands control
 * of the camera back to the level. LoadContent must set the shared Texture before any instance is
 * drawn.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    /// <summary>
    /// Boss enemy whose behaviour is split between per-frame timers in Update, the HUD intro in
    /// Draw and damage in Touch; the isHarmful flag links the three.
    /// </summary>
    public class SparrowBoss : Enemy
    {
        // the sparrow
        #region Field Region
        byte level;
        /// <summary>
        /// Seconds per animation frame: 1/9 gives nine frames per second. Update lowers it to 1/12
        /// while the boss repositions, for a faster flap, and restores 1/9 when it arrives.
        /// </summary>
        float frameRate = 1f / 9;
        float frameInterval;
        /// <summary>
        /// Number of columns on the sprite sheet; frameX cycles from 0 to frameCount - 1.
        /// </summary>
        byte frameCount = 4;
        /// <summary>
        /// Size of one frame on the sheet; Draw also uses it for the sprite origin, which puts the
        /// origin at the frame centre, 240 by 263.
        /// </summary>
        int frameWidth = 480;
        int frameHeight = 526;
        int frameX;
        int frameY;
        int sheetX;
        int sheetY;

        /// <summary>
        /// Set from outside to start the HUD intro; Draw clears it once the bar has filled.
        /// </summary>
        bool showBar;
        /// <summary>
        /// Current drawn length of the health bar, from 0 up to 382. It grows during the intro and
        /// afterwards tracks the share of health left.
        /// </summary>
        int barWidth;
        /// <summary>
        /// Gate for the whole fight: until it is true, Update skips attacks, movement, smoke and
        /// hit flashing, and Touch ignores projectiles. Draw sets it when the intro bar finishes
        /// filling.
        /// </summary>
        bool isHarmful;
        /// <summary>
        /// Each attack pairs an enable flag with a duration timer that sets its active window and
        /// an interval timer that spaces the spawns within that window.
        /// </summary>
        bool shootEvent;
        float shootDuration;
        float shootInterval;
        /// <summary>
        /// Cleared while the boss repositions so the fan volley stops, and set again on arrival.
        /// </summary>
        bool canShoot;
        bool dropEggEvent;
        float dropEggDuration;
        float dropEggInterval;
        bool sendEggEvent;
        float sendEggDuration;
        float sendEggInterval;
        bool sendLeafEvent;
        float sendLeafDuration;
        /// <summary>
        /// Separate timers for the four leaf spawn corners, so each corner fires at its own period.
        /// </summary>
        float sendLeafInterval00;
        float sendLeafInterval01;
        float sendLeafInterval02;
        float sendLeafInterval03;
        /// <summary>
        /// Which leg of the repositioning loop runs next: true means the boss heads for the upper
        /// spot, false for the lower.
        /// </summary>
        bool movingUp;
        /// <summary>
        /// Seconds since the last repositioning finished; a new move starts after 10.
        /// </summary>
        float moveInterval;

        /// <summary>
        /// HUD slide-in state: hudPosition.Y starts at 370 and moves up to hudYpos, 225, in the
        /// intro; both X values are reset every draw to follow the camera.
        /// </summary>
        Vector2 hudPosition = new Vector2(550, 370);
        Vector2 barPosition = new Vector2(500, 319);
        float hudYpos = 225;

        /// <summary>
        /// Smoke trails added by Touch as health falls; null until their threshold is crossed, and
        /// released on death.
        /// </summary>
        AirplaneSmoke smoke0;
        AirplaneSmoke smoke1;
        AirplaneSmoke smoke2;

        /// <summary>
        /// Set by Touch on damage; Update then tints the sprite red for about a tenth of a second.
        /// </summary>
        bool gotHit;
        float showHitInterval;
        #endregion Field Region

        #region Property Region
        /// <summary>
        /// Shared by every instance and loaded once by LoadContent.
        /// </summary>
        public static Texture2D Texture { get; set; }

        public float FrameInterval { get { return frameInterval; } set { frameInterval = value; } }
        public int FrameX { get { return frameX; } set { frameX = value; } }
        public int FrameY { get { return frameY; } set { frameY = value; } }
        public int SheetX { get { return sheetX; } set { sheetX = value; } }
        public int SheetY { get { return sheetY; } set { sheetY = value; } }

        public bool ShowBar { get { return showBar; } set { showBar = value; } }
        public int BarWidth { get { return barWidth; } set { barWidth = value; } }
        public bool IsHarmful { get { return isHarmful; } set { isHarmful = value; } }
        public bool ShootEvent { get { return shootEvent; } set { shootEvent = value; } }
        public float ShootDuration { get { return shootDuration; } set { shootDuration = value; } }
        public float ShootInterval { get { return shootInterval; } set { shootInterval = value; } }
        public bool CanShoot { get { return canShoot; } set { canShoot = value; } }
        public bool DropEggEvent { get { return dropEggEvent; } set { dropEggEvent = value; } }
        public float DropEggDuration { get { return dropEggDuration; } set { dropEggDuration = value; } }
        public float DropEggInterval { get { return dropEggInterval; } set { dropEggInterval = value; } }
        public bool SendEggEvent { get { return sendEggEvent; } set { sendEggEvent = value; } }
        public float SendEggDuration { get { return sendEggDuration; } set { sendEggDuration = value; } }
        public float SendEggInterval { get { return sendEggInterval; } set { sendEggInterval = value; } }
        public bool SendLeafEvent { get { return sendLeafEvent; } set { sendLeafEvent = value; } }
        public float SendLeafDuration { get { return sendLeafDuration; } set { sendLeafDuration = value; } }
        public float SendLeafInterval00 { get { return sendLeafInterval00; } set { sendLeafInterval00 = value; } }
        public float SendLeafInterval01 { get { return sendLeafInterval01; } set { sendLeafInterval01 = value; } }
        public float SendLeafInterval02 { get { return sendLeafInterval02; } set { sendLeafInterval02 = value; } }
        public float SendLeafInterval03 { get { return sendLeafInterval03; } set { sendLeafInterval03 = value; } }
        public bool MovingUp { get { return movingUp; } set { movingUp = value; } }
        public float MoveInterval { get { return moveInterval; } set { moveInterval = value; } }

        public AirplaneSmoke Smoke0 { get { return smoke0; } set { smoke0 = value; } }
        public AirplaneSmoke Smoke1 { get { return smoke1; } set { smoke1 = value; } }
        public AirplaneSmoke Smoke2 { get { return smoke2; } set { smoke2 = value; } }

        public bool GotHit { get { return gotHit; } set { gotHit = value; } }
        public float ShowHitInterval { get { return showHitInterval; } set { showHitInterval = value; } }
        public byte Level { get { return level; } set { level = value; } }
        #endregion Property Region

        #region Constructor Region
        /// <summary>
        /// Two-player games get 750 hit points instead of 600. MaxHitPoints copies the start value
        /// so that every health ratio in Update, Draw and Touch divides by the starting total.
        /// </summary>
        public SparrowBoss(byte level)
        {
            this.level = level;
            if (Global.IsTwoPlayers)
                HitPoints = 750;
            else
                HitPoints = 600;
            MaxHitPoints = HitPoints;
            IsBoss = true;
            smoke0 = null;
            smoke1 = null;
            smoke2 = null;
            // The HUD intro stays idle until something sets ShowBar.
            showBar = false;
        }
        #endregion Constructor Region

        #region Method Region
        /// <summary>
        /// Resets only a boss that is not alive, so calling it on a live boss leaves the fight
        /// state as it is.
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                Behaviors.Clear();
                Position = Vector2.Zero;
                CollideDamage = 100;
                gotHit = false;
                // Clears leftover fan shots so a restarted fight begins with none on screen.
                this.projectiles.Clear();
                // A fight opens with only the fan volley enabled; the other attacks are turned on
                // later by the health ratio checks in Update.
                shootEvent = true;
                canShoot = true;

                dropEggEvent = false;
                sendEggEvent = false;
                sendLeafEvent = false;
                // The first repositioning goes to the upper spot.
                movingUp = true;
                base.Initialize();
            }
        }

        /// <summary>
        /// Updates the animation
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            #region Frame Sliding
            // Adds elapsed seconds, and once more than frameRate has passed resets to zero and
            // advances frameX. The overshoot is dropped rather than carried, and frameX wraps from
            // 3 back to 0.
            frameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (frameInterval > frameRate)
            {
                frameInterval = 0;
                if (++frameX > frameCount - 1)
                {
                    frameX = 0;
                }
            }
            #endregion Frame Sliding

            #region Projectile Update
            // Everything in this block waits for the intro in Draw to finish, so before then the
            // boss only animates.
            if (isHarmful)
            {
                #region Shoot
                // shootDuration runs a 13-second cycle: quiet for the first 5 seconds, then a
                // volley every 0.4 seconds until it passes 13 and resets to 0. That gives about 20
                // volleys per cycle, as long as canShoot stays true.
                if (shootEvent)
                {
                    shootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    shootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (shootDuration > 5 && canShoot)
                    {
                        if (shootInterval > 0.4f)
                        {
                            shootInterval = 0;
                            // Each volley is a fan of eleven shots from the boss position. All
                            // have x of -1, and y steps from -1 to 1 in 0.2 increments. The
                            // vectors are passed in as built, without normalizing.
                            Vector2 velocity = new Vector2(-1, 0);

                            Projectile eProjectile = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile.Initialize();
                            projectiles.Add(eProjectile);

                            velocity = new Vector2(-1, -0.2f);
                            Projectile eProjectile0 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile0.Initialize();
                            projectiles.Add(eProjectile0);

                            velocity = new Vector2(-1, -0.4f);
                            Projectile eProjectile1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile1.Initialize();
                            projectiles.Add(eProjectile1);

                            velocity = new Vector2(-1, -0.6f);
                            Projectile eProjectile2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile2.Initialize();
                            projectiles.Add(eProjectile2);

                            velocity = new Vector2(-1, -0.8f);
                            Projectile eProjectile3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile3.Initialize();
                            projectiles.Add(eProjectile3);

                            velocity = new Vector2(-1, -1f);
                            Projectile eProjectile4 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile4.Initialize();
                            projectiles.Add(eProjectile4);

                            velocity = new Vector2(-1, 0.2f);
                            Projectile eProjectile5 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile5.Initialize();
                            projectiles.Add(eProjectile5);

                            velocity = new Vector2(-1, 0.4f);
                            Projectile eProjectile6 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile6.Initialize();
                            projectiles.Add(eProjectile6);

                            velocity = new Vector2(-1, 0.6f);
                            Projectile eProjectile7 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile7.Initialize();
                            projectiles.Add(eProjectile7);

                            velocity = new Vector2(-1, 0.8f);
                            Projectile eProjectile8 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile8.Initialize();
                            projectiles.Add(eProjectile8);

                            velocity = new Vector2(-1, 1f);
                            Projectile eProjectile9 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, velocity);
                            eProjectile9.Initialize();
                            projectiles.Add(eProjectile9);
                        }
                        if (shootDuration > 13)
                        {
                            shootDuration = 0;
                        }
                    }
                    // Dead shots are queued during the scan and removed after it, so the list does
                    // not shift under the index while it is being walked. This cleanup only runs
                    // while shootEvent is on.
                    for (int i = 0; i < projectiles.Count; i++)
                        if (!projectiles[i].IsAlive)
                            projectiles.QueuePendingRemoval(projectiles[i]);
                    projectiles.ApplyPendingRemovals();
                }
                #endregion Shoot

                #region Drop Eggs
                // Egg drop cycle: quiet until dropEggDuration passes 5 seconds, then a row of eggs
                // every 0.8 seconds until it passes 15 and resets. That is a 10-second raining
                // window in every 15.
                if (dropEggEvent)
                {
                    dropEggDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    dropEggInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (dropEggDuration > 5)
                    {
                        if (dropEggInterval > 0.8f)
                        {
                            dropEggInterval = 0;
                            // Each egg falls straight down at 2 units per step from Y -420. Unlike
                            // the leaves, this height is fixed and not relative to the camera.
                            Vector2 velocity = new Vector2(0, 2);
                            Vector2 position = Vector2.Zero;

                            // Six drop columns at camera X offsets of -500, -300, -100, +100, +300
                            // and +500 give an even row spaced 200 apart.
                            position = new Vector2(Camera.Position.X - 500, -420);
                            EggProjectile eggProjectile0 = new EggProjectile(position, velocity);
                            // The eggs are flagged not to die out of view; they are built and
                            // initialized here without being stored on the boss.
                            eggProjectile0.DieOutOfView = false;
                            eggProjectile0.Initialize();

                            position = new Vector2(Camera.Position.X - 300, -420);
                            EggProjectile eggProjectile1 = new EggProjectile(position, velocity);
                            eggProjectile1.DieOutOfView = false;
                            eggProjectile1.Initialize();

                            position = new Vector2(Camera.Position.X - 100, -420);
                            EggProjectile eggProjectile2 = new EggProjectile(position, velocity);
                            eggProjectile2.DieOutOfView = false;
                            eggProjectile2.Initialize();

                            position = new Vector2(Camera.Position.X + 500, -420);
                            EggProjectile eggProjectile3 = new EggProjectile(position, velocity);
                            eggProjectile3.DieOutOfView = false;
                            eggProjectile3.Initialize();

                            position = new Vector2(Camera.Position.X + 300, -420);
                            EggProjectile eggProjectile4 = new EggProjectile(position, velocity);
                            eggProjectile4.DieOutOfView = false;
                            eggProjectile4.Initialize();

                            position = new Vector2(Camera.Position.X + 100, -420);
                            EggProjectile eggProjectile5 = new EggProjectile(position, velocity);
                            eggProjectile5.DieOutOfView = false;
                            eggProjectile5.Initialize();
                        }
                        if (dropEggDuration > 15)
                            dropEggDuration = 0;
                    }
                }
                #endregion Drop Eggs

                #region Sent Eggs
                // Egg shell cycle: quiet for the first 15 seconds, then a pair every 2 seconds
                // until sendEggDuration passes 30 and resets, which gives about 7 pairs per cycle.
                if (sendEggEvent)
                {
                    sendEggDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    sendEggInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (sendEggDuration > 15)
                    {
                        if (sendEggInterval > 2)
                        {
                            sendEggInterval = 0;
                            // With two players, each living player gets one shell. The shell for
                            // player 0 enters at the top right (Y -420) and the shell for player 1
                            // at the bottom right (Y 420). Only the top one gets SpeedUp and an
                            // explicit Target.
                            if (Global.IsTwoPlayers)
                            {
                                if (Global.Players[0].PaperAirPlane.IsAlive)
                                {
                                    EggShell eggShell0 = new EggShell(Color.Red);
                                    eggShell0.Initialize();
                                    // The shells only chase, with a seek behaviour of strength 0.5
                                    // aimed at the player's plane; they do not fire.
                                    eggShell0.CanShoot = false;
                                    eggShell0.SpeedUp = true;
                                    eggShell0.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                    eggShell0.Position = new Vector2(Camera.Position.X + 500, -420);
                                    eggShell0.Target = Global.Players[0].PaperAirPlane;
                                }
                                if (Global.Players[1].PaperAirPlane.IsAlive)
                                {
                                    EggShell eggShell1 = new EggShell(Color.Red);
                                    eggShell1.Initialize();
                                    eggShell1.CanShoot = false;
                                    eggShell1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                    eggShell1.Position = new Vector2(Camera.Position.X + 500, 420);
                                }
                            }
                            else
                            {
                                // With one player, both shells seek player 0, one entering from
                                // the top right and one from the bottom right.
                                EggShell eggShell0 = new EggShell(Color.Red);
                                eggShell0.Initialize();
                                eggShell0.CanShoot = false;
                                eggShell0.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                eggShell0.Position = new Vector2(Camera.Position.X + 500, -420);

                                EggShell eggShell1 = new EggShell(Color.Red);
                                eggShell1.Initialize();
                                eggShell1.CanShoot = false;
                                eggShell1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                eggShell1.Position = new Vector2(Camera.Position.X + 500, 420);
                            }
                        }
                        if (sendEggDuration > 30)
                            sendEggDuration = 0;
                    }
                }
                #endregion Sent Eggs

                #region Sent Leafs
                // Leaf storm: leaves fire only once sendLeafDuration passes 10. The four corner
                // timers advance only then, and each fires when its own period is reached.
                if (sendLeafEvent)
                {
                    sendLeafDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (sendLeafDuration > 10)
                    {
                        sendLeafInterval00 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        sendLeafInterval01 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        sendLeafInterval02 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        sendLeafInterval03 += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // Target choice: with both players alive, player 0 is fired on from the
                        // top-right and bottom-left corners and player 1 from the top-left and
                        // bottom-right. Otherwise all four corners aim at player 0 if that plane
                        // is alive, else at player 1.
                        if (Global.IsTwoPlayers)
                        {
                            if (Global.Players[0].PaperAirPlane.IsAlive && Global.Players[1].PaperAirPlane.IsAlive)
                            {

                                // The outer condition already requires both planes to be alive, so
                                // this branch and the one for player 1 both run here.
                                if (Global.Players[0].PaperAirPlane.IsAlive)
                                {
                                    // Corners sit 550 to the side and 420 above or below the
                                    // camera position, so the spawns move with the view on both
                                    // axes. The aim vector is recomputed every frame but only used
                                    // when the timer fires.
                                    Vector2 position = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                    Vector2 velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    if (sendLeafInterval00 > 0.8f)
                                    {
                                        sendLeafInterval00 = 0;
                                        // Normalizing first and then scaling by 2.8 gives every
                                        // leaf the same speed, whatever the distance to its
                                        // target. For example, a target 300 right and 400 below
                                        // becomes (0.6, 0.8) and then (1.68, 2.24).
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile0 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile0.DieOutOfView = false;
                                        deadlyLeafProjectile0.Initialize();
                                        deadlyLeafProjectile0.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    // Periods of 0.8, 1.0, 1.2 and 1.4 seconds keep the four
                                    // corners out of step, so their leaves arrive staggered
                                    // instead of as one wave.
                                    if (sendLeafInterval01 > 1)
                                    {
                                        sendLeafInterval01 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile1 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile1.DieOutOfView = false;
                                        deadlyLeafProjectile1.Initialize();
                                        deadlyLeafProjectile1.Velocity *= 2.8f;
                                    }
                                }

                                if (Global.Players[1].PaperAirPlane.IsAlive)
                                {
                                    Vector2 position = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                    Vector2 velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval02 > 1.2f)
                                    {
                                        sendLeafInterval02 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile2 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile2.DieOutOfView = false;
                                        deadlyLeafProjectile2.Initialize();
                                        deadlyLeafProjectile2.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval03 > 1.4f)
                                    {
                                        sendLeafInterval03 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile3 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile3.DieOutOfView = false;
                                        deadlyLeafProjectile3.Initialize();
                                        deadlyLeafProjectile3.Velocity *= 2.8f;
                                    }
                                }
                            }
                            else
                            {
                                // Reached when at least one plane is down: the survivor takes fire
                                // from all four corners at the same four periods.
                                if (Global.Players[0].PaperAirPlane.IsAlive)
                                {
                                    Vector2 position = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                    Vector2 velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    if (sendLeafInterval00 > 0.8f)
                                    {
                                        sendLeafInterval00 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile0 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile0.DieOutOfView = false;
                                        deadlyLeafProjectile0.Initialize();
                                        deadlyLeafProjectile0.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    if (sendLeafInterval01 > 1)
                                    {
                                        sendLeafInterval01 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile1 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile1.DieOutOfView = false;
                                        deadlyLeafProjectile1.Initialize();
                                        deadlyLeafProjectile1.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                    velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    if (sendLeafInterval02 > 1.2f)
                                    {
                                        sendLeafInterval02 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile2 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile2.DieOutOfView = false;
                                        deadlyLeafProjectile2.Initialize();
                                        deadlyLeafProjectile2.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[0].PaperAirPlane.Position - position;
                                    if (sendLeafInterval03 > 1.4f)
                                    {
                                        sendLeafInterval03 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile3 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile3.DieOutOfView = false;
                                        deadlyLeafProjectile3.Initialize();
                                        deadlyLeafProjectile3.Velocity *= 2.8f;
                                    }
                                }
                                else
                                {
                                    // This branch also covers the case where neither plane is
                                    // alive, and it still aims at player 1.
                                    Vector2 position = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                    Vector2 velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval00 > 0.8f)
                                    {
                                        sendLeafInterval00 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile0 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile0.DieOutOfView = false;
                                        deadlyLeafProjectile0.Initialize();
                                        deadlyLeafProjectile0.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval01 > 1)
                                    {
                                        sendLeafInterval01 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile1 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile1.DieOutOfView = false;
                                        deadlyLeafProjectile1.Initialize();
                                        deadlyLeafProjectile1.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                    velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval02 > 1.2f)
                                    {
                                        sendLeafInterval02 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile2 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile2.DieOutOfView = false;
                                        deadlyLeafProjectile2.Initialize();
                                        deadlyLeafProjectile2.Velocity *= 2.8f;
                                    }
                                    position = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                    velocity = Global.Players[1].PaperAirPlane.Position - position;
                                    if (sendLeafInterval03 > 1.4f)
                                    {
                                        sendLeafInterval03 = 0;
                                        velocity.Normalize();
                                        DeadlyLeafProjectile deadlyLeafProjectile3 = new DeadlyLeafProjectile(position, velocity);
                                        deadlyLeafProjectile3.DieOutOfView = false;
                                        deadlyLeafProjectile3.Initialize();
                                        deadlyLeafProjectile3.Velocity *= 2.8f;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With one player, all four corners aim at player 0.
                            Vector2 position = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                            Vector2 velocity = Global.Players[0].PaperAirPlane.Position - position;
                            if (sendLeafInterval00 > 0.8f)
                            {
                                sendLeafInterval00 = 0;
                                velocity.Normalize();
                                DeadlyLeafProjectile deadlyLeafProjectile0 = new DeadlyLeafProjectile(position, velocity);
                                deadlyLeafProjectile0.DieOutOfView = false;
                                deadlyLeafProjectile0.Initialize();
                                deadlyLeafProjectile0.Velocity *= 2.8f;
                            }
                            position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                            velocity = Global.Players[0].PaperAirPlane.Position - position;
                            if (sendLeafInterval01 > 1)
                            {
                                sendLeafInterval01 = 0;
                                velocity.Normalize();
                                DeadlyLeafProjectile deadlyLeafProjectile1 = new DeadlyLeafProjectile(position, velocity);
                                deadlyLeafProjectile1.DieOutOfView = false;
                                deadlyLeafProjectile1.Initialize();
                                deadlyLeafProjectile1.Velocity *= 2.8f;
                            }
                            position = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                            velocity = Global.Players[0].PaperAirPlane.Position - position;
                            if (sendLeafInterval02 > 1.2f)
                            {
                                sendLeafInterval02 = 0;
                                velocity.Normalize();
                                DeadlyLeafProjectile deadlyLeafProjectile2 = new DeadlyLeafProjectile(position, velocity);
                                deadlyLeafProjectile2.DieOutOfView = false;
                                deadlyLeafProjectile2.Initialize();
                                deadlyLeafProjectile2.Velocity *= 2.8f;
                            }
                            position = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                            velocity = Global.Players[0].PaperAirPlane.Position - position;
                            if (sendLeafInterval03 > 1.4f)
                            {
                                sendLeafInterval03 = 0;
                                velocity.Normalize();
                                DeadlyLeafProjectile deadlyLeafProjectile3 = new DeadlyLeafProjectile(position, velocity);
                                deadlyLeafProjectile3.DieOutOfView = false;
                                deadlyLeafProjectile3.Initialize();
                                deadlyLeafProjectile3.Velocity *= 2.8f;
                            }
                        }
                        // Resets after 30 seconds, but while health sits between 50% and 75% the
                        // ratio check below forces sendLeafDuration back to 11 each frame. The
                        // duration then never climbs from there, and leaves keep firing without a
                        // quiet gap.
                        if (sendLeafDuration > 30)
                            sendLeafDuration = 0;
                    }
                }
                #endregion Sent Lwafs

                #region Moving
                // A move starts only once 10 seconds have passed since the last one and the shoot
                // cycle is in its quiet first 4 seconds. The move then zeroes shootDuration every
                // frame and clears canShoot, so no fan fires while the boss travels. moveInterval
                // stays above 10 until arrival resets it, so the move continues frame after frame.
                moveInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (moveInterval > 10 && shootDuration < 4)
                {
                    shootDuration = 0;
                    canShoot = false;
                    // A faster flap marks the boss as repositioning; the arrival branch below puts
                    // back the normal 1/9.
                    frameRate = 1f / 12;
                    if (movingUp)
                    {
                        // Upward leg: it slides right to X 7300, climbs to Y -175, then slides
                        // left to X 6800. Arriving flips movingUp and restores the normal pace and
                        // shooting. Each step is 2 units per frame, so speed depends on frame
                        // rate.
                        if (Position.X < 7300 && Position.Y > -174)
                            Position.X += 2;
                        else if (Position.Y > -175)
                            Position.Y -= 2;
                        else if (Position.X > 6800)
                            Position.X -= 2;
                        else
                        {
                            movingUp = false;
                            moveInterval = 0;
                            frameRate = 1f / 9;
                            canShoot = true;
                        }
                    }
                    // This is a separate check rather than an else, so on the frame the upward leg
                    // arrives and flips movingUp, the downward leg also takes its first 2-unit
                    // step.
                    if (!movingUp)
                    {
                        // Downward leg, the mirror of the one above. It goes right to 7300,
                        // descends to Y 175, then goes back left to 6800 and flips movingUp again. The
                        // boss therefore alternates between the upper and lower positions every
                        // cycle.
                        if (Position.X < 7300 && Position.Y < 174)
                            Position.X += 2;
                        else if (Position.Y < 175)
                            Position.Y += 2;
                        else if (Position.X > 6800)
                            Position.X -= 2;
                        else
                        {
                            movingUp = true;
                            moveInterval = 0;
                            frameRate = 1f / 9;
                            canShoot = true;
                        }
                    }
                }
                #endregion Moving

                #region Enable Attack Type
                // Attack phases are picked by the health ratio. For 600 hit points: below 450
                // (under 75%) leaves replace the fan; below 300 (under 50%) the fan returns with
                // egg drops; below 240 (under 40%) egg shells are added. Between 30% and 40% the
                // second and third checks both apply, and below 30% only the third does. At
                // exactly 75% or 50% neither of the first two checks matches, so the flags stay as
                // they were.
                double ratio = (double)HitPoints / (double)MaxHitPoints;
                if (ratio < 0.75 && ratio > 0.5)
                {
                    shootEvent = false;
                    sendLeafEvent = true;
                    // Forcing the duration past the 10-second threshold makes leaves start on the
                    // next frame instead of after the usual wait.
                    sendLeafDuration = 11;
                }
                if (ratio < 0.5 && ratio > 0.3)
                {
                    sendLeafEvent = false;
                    shootEvent = true;
                    dropEggEvent = true;
                }
                if (ratio < 0.4)
                {
                    shootEvent = true;
                    dropEggEvent = true;
                    sendEggEvent = true;
                }
                #endregion Enable Attack Type

                #region Death Animation Update

                // Smoke emitters follow the boss each frame at fixed offsets from its centre; a
                // trail that has not been created yet, or has been released, is null and is
                // skipped.
                if (smoke0 != null)
                    smoke0.EmitterLocation = new Vector2(Position.X - 84, Position.Y + 124);
                if (smoke1 != null)
                    smoke1.EmitterLocation = new Vector2(Position.X + 67, Position.Y + 141);
                if (smoke2 != null)
                    smoke2.EmitterLocation = new Vector2(Position.X - 116, Position.Y - 45);

                #endregion Death Animation Update

                #region Hit Update
                // Flash red when hit and return to white once more than 0.1 seconds have passed; a
                // hit during the flash sets gotHit again but does not restart the timer.
                if (gotHit)
                {
                    Color = Color.Red;
                    showHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (showHitInterval > 0.1)
                    {
                        showHitInterval = 0;
                        Color = Color.White;
                        gotHit = false;
                    }
                }
                #endregion Hit Update
            }
            #endregion Projectile Update

            // Base update runs every frame, even before the boss is harmful.
            base.Update(gameTime);
        }
        /// <summary>
        /// Get current frame from sheet
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            // The sheet is read as a single row: the source X is frameX times 480, so frame 2
            // starts at X 960, while sheetY stays as set from outside.
            sheetX = 0;
            sheetX += (frameX * frameWidth);

            return new Rectangle(sheetX, sheetY, frameWidth, frameHeight);
        }

        /// <summary>
        /// Draws the animated enemy
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Centring the origin makes Position the middle of the sprite, which the collision
            // box, smoke offsets and explosion offsets are all measured from.
            Origin = new Vector2(frameWidth / 2, frameHeight / 2);
            // The hit box is rebuilt every draw as a fixed 400 by 300 rectangle starting 68 left
            // of and 107 above the centre, so it covers X -68 to +332 and Y -107 to +193 relative
            // to Position. Collisions before the first draw use whatever box was set before.
            CollisionBox = new Rectangle((int)Position.X - 68, (int)Position.Y - 107, 400, 300);
            // Layer depth 0.35 sets the boss's place in the draw order relative to other sprites.
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, 1.0f, spriteEffects, 0.35f);

            #region Hud Update
            Rectangle barRec0 = new Rectangle(0, 211, 420, 124);
            // barRec1's width of 382 is the full bar length, both as the intro's fill target and
            // as the base for the live health width below.
            Rectangle barRec1 = new Rectangle(0, 82, 382, 18);

            // The HUD X positions are set from the camera on every draw, so the bar stays fixed on
            // screen while the camera scrolls.
            hudPosition.X = Camera.Position.X - 270;
            barPosition.X = Camera.Position.X - 251;
            int fullBarWidth = 0;
            #region Show Hud Bar
            // Intro sequence, one step per draw: the HUD slides up 5 units until it reaches Y 225,
            // which from 370 takes 29 draws, and is then clamped there. The bar then grows 5 per
            // draw. From 0 it passes 382 after 77 steps (385), is clamped to 382, and that same
            // step ends the intro and switches the boss to harmful.
            if (showBar)
            {
                if (hudPosition.Y > hudYpos)
                {
                    hudPosition.Y -= 5;
                }
                else
                {
                    hudPosition.Y = hudYpos;
                    fullBarWidth = 382;
                    if (barWidth < fullBarWidth)
                    {
                        barWidth += 5;
                        if (barWidth > fullBarWidth)
                        {
                            barWidth = fullBarWidth;
                            showBar = false;
                            isHarmful = true;
                        }
                    }
                }
            }
            #endregion Show Hud Bar

            #region Show Hitting Point
            // Once the fight is live, the bar width is recomputed from health every draw. For
            // example, 450 of 600 hit points gives 382 * 0.75, which truncates to 286.
            if (isHarmful)
            {
                double ratio = (double)HitPoints / (double)MaxHitPoints;
                barWidth = (int)(barRec1.Width * ratio);
            }
            #endregion Show Hitting Point

            #endregion Hud Update
        }

        public override bool Touch(GameObject target)
        {
            // Only projectiles count, only once the boss is harmful, and never enemy or boss
            // shots, so the boss's own fan cannot hurt it.
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                if (isHarmful)
                {
                    Projectile projectile = target as Projectile;
                    if (projectile.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile &&
                        projectile.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                    {
                        // Health can go below zero here, since the death branch only checks for
                        // zero or less.
                        HitPoints -= projectile.DamageAmount;
                        gotHit = true;
                        if (HitPoints <= 0)
                        {
                            // The 2000-point kill bonus goes to the shooter only when the
                            // projectile's owner is a PaperAirplane; otherwise no score is
                            // awarded.
                            PaperAirplane player = projectile.Owner as PaperAirplane;
                            if (player != null)
                                player.PlayerScore += 2000;
                            // Seven explosions spread along a diagonal through the boss centre,
                            // from 120 up and left to 90 down and right.
                            ParticleEngine.Collection.Add(new SparrowExplosion(Position));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X - 30, Position.Y - 30)));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X - 120, Position.Y - 120)));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X - 60, Position.Y - 60)));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X - 90, Position.Y - 90)));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X + 90, Position.Y + 90)));
                            ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2(Position.X + 30, Position.Y + 30)));

                            projectile.Die(target, true);

                            // The boss dies before its smoke is released, so the IsAlive check
                            // below fails and no new smoke trail is created on the killing hit.
                            this.Die(this, false);
                        
                            // Releasing through ref clears the boss's own references, which stops
                            // Update from moving their emitters.
                            ParticleEffect.Release(ref smoke0);
                            ParticleEffect.Release(ref smoke1);
                            ParticleEffect.Release(ref smoke2);

                            // These camera flags end the boss-fight state and mark the level as
                            // over.
                            Camera.StopEnemies = false;
                            Camera.BossFight = false;
                            Camera.IsLocked = false;
                            Camera.EventActive = false;
                            Camera.EventReady = false;
                            Camera.LevelOver = true;
                            Camera.Position.X += 1;
                        }
                        else
                            projectile.Die(projectile, false);
                    }


                    // Smoke trails are added once each as health crosses 75%, 50% and 25%; with
                    // 600 hit points that is below 450, 300 and 150. The null checks keep a trail
                    // from being added twice, and a single large hit can cross several thresholds
                    // and add more than one trail at once.
                    if (this.IsAlive)
                    {
                        double ratio = (double)HitPoints / (double)MaxHitPoints;
                        if (ratio < 0.75 && smoke0 == null)
                        {
                            smoke0 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(smoke0);
                        }
                        if (ratio < 0.5 && smoke1 == null)
                        {
                            smoke1 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(smoke1);
                        }
                        if (ratio < 0.25 && smoke2 == null)
                        {
                            smoke2 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(smoke2);
                        }

                    }
                }
            }
            // The return value is true whether or not the hit was applied.
            return true;
        }
        public static void LoadContent(ContentManager content)
        {

            // Must run before the first Draw of any instance, because every instance draws with
            // this shared texture.
            Texture = content.Load<Texture2D>(@"Bosses\Sparrow");
        }

        public static void UnloadContent()
        {
            // Drops the shared reference; LoadContent has to run again before any instance is
            // drawn.
            Texture = null;
        }

        #endregion Method Region
    }
}
