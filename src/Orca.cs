using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// Orca boss enemy with Hyper Beam attack pattern
    /// </summary>
    class Orca : Enemy
    {
        public static Texture2D Texture;
        public bool Ascend;
        public bool Descend;
        public OrcaHyperBeam Beam;
        public Rectangle BeamCollisionBox;
        public float RiseTargetY;
        public bool WarningShot;
        public bool BeamActive;
        public float BeamInterval;
        public float BeamDuration;

        public Orca() { }

        public override void Initialize()
        {
            // Setup runs only when the object is not alive, so calling this on a living Orca
            // leaves its state untouched.
            if (!this.IsAlive)
            {
                Behaviors.Clear();
                projectiles.Clear();

                this.Speed = 1.0f;
                this.Direction = new Vector2(-1, 0);
                this.Position = new Vector2(Camera.Position.X, 300);
                this.CollideDamage = 100;
                this.HitPoints = 5000;
                this.RiseTargetY = 240;
                this.IsBoss = true;
                this.Ascend = true;
                this.Descend = false;
                this.WarningShot = false;
                this.Beam = new OrcaHyperBeam(Vector2.Zero);
                ParticleEngine.Collection.Add(this.Beam);
                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The boss rises 2 units per update until it reaches RiseTargetY. From a start of 300 to
            // 240 that takes 30 updates. No beam timing runs until the rise ends.
            if (this.Ascend)
            {
                if (this.Position.Y > this.RiseTargetY)
                {
                    this.Position.Y -= 2;

                }
                else
                {
                    this.Ascend = false;

                }

            }
            else
            {
                this.BeamInterval += (float)(gameTime.ElapsedGameTime.TotalSeconds);

                // One attack cycle: a warning burst once BeamInterval passes 0.8 s and the beam at
                // 2.0 s. BeamInterval keeps growing while the beam fires, so BeamDuration times
                // the beam on its own, for 3 s, giving a cycle of about 5 s.
                if (this.BeamInterval > 0.8f && this.WarningShot == false)
                {
                    ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(this.Position.X - 110, this.Position.Y)));
                    this.WarningShot = true;
                }

                if (this.BeamInterval > 2.0f)
                {
                    if (this.BeamActive == false)
                    {
                        // The box spans, so it is centred near the emitter at X-110.
                        // Vertically it runs from Y-600 to Y+100.
                        this.BeamCollisionBox = new Rectangle((int)(Position.X) - 140, (int)(Position.Y) - 600, 50, 700);
                        this.Beam.EmitterLocation = new Vector2(this.Position.X - 110, this.Position.Y);
                        this.Beam.Emit = true;
                        this.BeamActive = true;

                    }
                    else
                    {
                        // The box and emitter are recomputed every frame so the beam follows the
                        // moving boss.
                        this.BeamCollisionBox = new Rectangle((int)(Position.X) - 140, (int)(Position.Y) - 600, 50, 700);
                        this.Beam.EmitterLocation = new Vector2(this.Position.X - 110, this.Position.Y);
                    }
                    BeamDuration += (float)(gameTime.ElapsedGameTime.TotalSeconds);

                    // Resetting all four fields together restarts the cycle from the warning shot.
                    if (this.BeamDuration > 3.0f)
                    {
                        this.BeamActive = false;
                        this.WarningShot = false;
                        this.Beam.Emit = false;
                        this.BeamDuration = 0.0f;
                        this.BeamInterval = 0.0f;
                    }

                }
            }


            // Invincible or dead planes are skipped, so respawn invincibility protects against the
            // beam.
            if (BeamActive)
            {
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible && Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                    {
                        Global.Players[0].PaperAirPlane.LevelDeath(false);
                    }
                    if (Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible && Global.Players[1].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                    {
                        Global.Players[1].PaperAirPlane.LevelDeath(false);
                    }
                }
                else
                {
                    if (Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible && Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox))
                    {
                        Global.Players[0].PaperAirPlane.LevelDeath(false);
                    }
                }



            }

            // Once the right edge (centre plus half the texture width) is more than 645 units left
            // of the camera, the boss is removed with cleanupOnly set. That means no explosions
            // and no reward.
            if (this.Position.X + (Orca.Texture.Width / 2) < Camera.Position.X - 645)
            {
                Die(this, true);
                // The beam stays in ParticleEngine.Collection after Initialize adds it. It is
                // deactivated here before the reference is dropped, so it stops drawing.
                this.Beam.IsActive = false;
                this.Beam.IsConstant = false;
                this.Beam = null;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            this.Origin = new Vector2(Orca.Texture.Width / 2, Orca.Texture.Height / 2);
            // The collision box is set here, so it only reflects the current position after a
            // Draw.
            this.CollisionBox = new Rectangle((int)Position.X + 20, (int)Position.Y - 110, 30, 283);
            spriteBatch.Draw(Orca.Texture, this.Position, null, Color.White, this.Rotation, Origin, this.Scale, this.spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new OrcaExplosion(this.Position));
                // The death explosions are spaced 100 units apart, running left from the boss.
                ParticleEngine.Collection.Add(new OrcaExplosion(new Vector2(this.Position.X - 400, this.Position.Y)));
                ParticleEngine.Collection.Add(new OrcaExplosion(new Vector2(this.Position.X - 300, this.Position.Y)));
                ParticleEngine.Collection.Add(new OrcaExplosion(new Vector2(this.Position.X - 200, this.Position.Y)));
                ParticleEngine.Collection.Add(new OrcaExplosion(new Vector2(this.Position.X - 100, this.Position.Y)));
            }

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
                    // Any player hit restarts the timer and cuts an active beam, so steady fire
                    // keeps delaying the next beam.
                    BeamInterval = 0f;
                    if (BeamActive)
                    {
                        this.BeamActive = false;
                        this.WarningShot = false;
                        this.Beam.Emit = false;
                        this.BeamDuration = 0.0f;
                        this.BeamInterval = 0.0f;
                    }

                    if (HitPoints <= 0)
                    {

                        // Score and XP are granted only when the projectile's owner is a
                        // PaperAirplane.
                        PaperAirplane owner = proj.Owner as PaperAirplane;
                        if (owner != null)
                        {
                            owner.PlayerScore += 150;
                            XpPoint points = new XpPoint(proj.Owner, 4, this.Position);
                            points.Initialize();
                        }

                        // The killing shot is removed with cleanupOnly set. Non-lethal shots die
                        // normally.
                        proj.Die(target, true);
                        Die(this, false);
                        this.Beam.IsActive = false;
                        this.Beam.IsConstant = false;
                        this.Beam = null;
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
            Orca.Texture = content.Load<Texture2D>("Enemies\\Orca");
        }

        public static void UnloadContent()
        {
            Orca.Texture = null;
        }
    }
}
