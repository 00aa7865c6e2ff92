/*
 * A boss tentacle enemy that rises out of the sea, holds at the top, then sinks back and removes
 * itself. Update runs the movement as a small state machine driven by Ascend and the interval
 * timers, while Touch lowers HitPoints and sets GotHit, which Update turns into a brief red flash.
 * Draw rebuilds the collision box from Position every frame, and Die adds explosion particles
 * unless it is called as cleanup only. The static Texture is shared by all tentacles and must be
 * set by LoadContent before any Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    public class OctopusTentacle : Enemy
    {
        public static Texture2D Texture;
        public bool GotHit;
        /// <summary>
        /// Seconds the red hit colour has been shown; Update resets it to zero once it passes 0.1.
        /// </summary>
        public float ShowHitInterval;
        /// <summary>
        /// Seconds spent paused at the first stop of the rise, and later the time before the fast
        /// climb ends.
        /// </summary>
        public float StallInterval;
        /// <summary>
        /// Seconds since the rise finished; sinking starts once it passes 2.5.
        /// </summary>
        public float DescendInterval;
        public bool Ascend;
        public bool Descend;
        public bool SplashedOnIntro;
        public bool Splashed;

        public OctopusTentacle()
        {
            this.IsBoss = true;
        }

        /// <summary>
        /// The reset runs only while the tentacle is not alive, so calling this on a live tentacle
        /// changes nothing. It restarts it below the water at Y 650 in the ascending state.
        /// </summary>
        public override void Initialize()
        {
            if (!this.IsAlive)
            {
                if (Global.IsTwoPlayers)
                {
                    this.HitPoints = 9;
                }
                else
                {
                    this.HitPoints = 6;
                }
                this.Behaviors.Clear();
                this.projectiles.Clear();
                this.CollideDamage = 100;
                this.Color = Color.White;
                this.Position = new Vector2(0, 650);
                this.GotHit = false;
                this.Splashed = false;
                this.SplashedOnIntro = false;
                this.Ascend = true;
                this.Descend = false;
                this.StallInterval = 0f;
                this.DescendInterval = 0f;
                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (this.GotHit)
            {
                this.Color = Color.Red;
                this.ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.ShowHitInterval > 0.1)
                {
                    this.ShowHitInterval = 0f;
                    this.Color = Color.White;
                    this.GotHit = false;
                }
            }
            // Starting from Y 650, the slow rise of 7 per frame stops at 524, because 531 is still
            // above 530. After a 1.2 second pause the fast rise of 15 per frame carries it from
            // 524 to 14, and then Ascend turns false.
            if (this.Ascend == true)
            {
                if (this.Position.Y > 530)
                {
                    this.Position.Y -= 7;
                    // Both splash flags make sure each pair of splashes is added only once per
                    // cycle, the first on the opening step and the second when the fast rise
                    // starts.
                    if (this.SplashedOnIntro == false)
                    {
                        ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(this.Position.X - 30, 350)));
                        ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(this.Position.X + 30, 350)));
                        this.SplashedOnIntro = true;
                    }
                }
                else
                {
                    this.StallInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.StallInterval > 1.2f)
                    {
                        if (this.Splashed == false)
                        {
                            ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(this.Position.X-30, 350)));
                            ParticleEngine.Collection.Add(new OceanExplosion(new Vector2(this.Position.X + 30, 350)));
                            this.Splashed = true;
                        }
                        if (this.Position.Y > 25)
                        {
                            this.Position.Y -= 15;
                        }
                        else
                        {
                            this.StallInterval = 0f;
                            this.Ascend = false;
                        }
                    }
                }
            }
            if (this.Ascend == false)
            {
                this.DescendInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.DescendInterval > 2.5f)
                {
                    // Starting from 14, the tentacle sinks 12 per frame and reaches 662 after 54
                    // frames. That is the first value above 650, so it is removed as cleanup only,
                    // with no explosion.
                    this.Position.Y += 12;
                    if (this.Position.Y > 650)
                    {
                        this.Die(this, true);
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so Position marks the sprite's middle and the box
            // below is offset from it.
            this.Origin = new Vector2(OctopusTentacle.Texture.Width / 2, OctopusTentacle.Texture.Height / 2);
            // This is a 33 by 650 strip running from X minus 26 and Y minus 340, recomputed each
            // frame so it follows the movement.
            this.CollisionBox = new Rectangle(((int)this.Position.X) - 26, ((int)this.Position.Y) - 340, 33, 650);
            spriteBatch.Draw(OctopusTentacle.Texture, this.Position, null, this.Color, this.Rotation, this.Origin, 1.0f, this.spriteEffects, 0.190f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                // The four bursts are spread along the tentacle's height, from 236 above the
                // centre to 324 below it.
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(this.Position.X - 9, this.Position.Y - 236)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(this.Position.X - 22, this.Position.Y - 91)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(this.Position.X - 30, this.Position.Y + 50)));
                ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(this.Position.X - 17, this.Position.Y + 324)));
            }
            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;
                // Only PlayerProjectile and PlayerBeam projectiles do damage. Any other object goes
                // straight to the base Touch.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    this.HitPoints -= projectile.DamageAmount;
                    this.GotHit = true;
                    // On the killing hit, a PaperAirplane owner gets 150 score and 25 XP. The
                    // projectile is then removed as cleanup only while the tentacle explodes,
                    // whereas a hit that does not kill removes the projectile with its own
                    // effects.
                    if (this.HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            var xp = new XpPoint(projectile.Owner, 25, Position);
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
            // Draw dereferences Texture, so this has to run before any tentacle is drawn.
            OctopusTentacle.Texture = content.Load<Texture2D>("Bosses\\OctopusTentacle");
        }

        public static void UnloadContent()
        {
            OctopusTentacle.Texture = null;
        }
    }
}
