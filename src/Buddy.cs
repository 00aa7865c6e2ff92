/*
 * Models a companion plane tied to an owner that fires paper balls through its own weapon and
 * expires after a countdown. The constructor registers it in GameObjects. Each Update ticks the
 * weapon, updates or drops projectiles and subtracts elapsed seconds from LifeTime. Below 30 a
 * smoke emitter trails it, and below zero it leaves the owning PaperAirplane's Buddies and calls
 * Die, which spawns a colored explosion and releases the smoke.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky {
    public class Buddy : GameObject {
        private Rectangle RedSheetBox;
        private Rectangle BlackSheetBox;

        public Weapon BuddyWeapon;

        public GameObject Owner;

        public Color BuddyColor;

        public float LifeTime;

        // This is the smoke that is emitted by a burning buddyplane
        public BuddyplaneSmoke Smoke;

        public Buddy(GameObject owner, Color buddyColor) :
            base(ObjectType.Obstacle, Vector2.Zero) {
            this.Owner = owner;
            // Counted in seconds: at 60 frames per second each Update subtracts about 0.0167, so
            // smoke starts after roughly 70 seconds and death comes after 100.
            this.LifeTime = 100f;
            this.BuddyColor = buddyColor;
            // Two 38 by 20 regions side by side on row 173 of the HUD texture; Draw uses the red
            // one only when BuddyColor equals Color.Red and the black one for any other color.
            this.RedSheetBox = new Rectangle(0, 173, 38, 20);
            this.BlackSheetBox = new Rectangle(41, 173, 38, 20);

            BuddyWeapon = new PaperBallWeapon(this, 0.15f, 5f);

            // Computes the origin point for drawing
            Origin = new Vector2(RedSheetBox.Width / 2, RedSheetBox.Height / 2);

            // Setting IsAlive here instead of calling Initialize puts the buddy only in
            // GameObjects, not in CollisionManager.Collection.
            IsAlive = true;

            Smoke = null;

            GameObjects.Add(this);
        }

        public void Fire() {
            BuddyWeapon.Fire(new Vector2(2, 0));
        }

        public override void Update(GameTime gameTime) {
            // Handle firing of buddy weapon
            BuddyWeapon.Update(gameTime);

            for (int i = 0; i < projectiles.Count; i++) {
                // Rewritten every frame so each projectile reports the buddy's owner instead of
                // the buddy.
                projectiles[i].Owner = this.Owner;
                // If projectile is alive then update it
                if (projectiles[i].IsAlive) {
                    projectiles[i].Update(gameTime);
                }
                        // Otherwise cleanup the projectile
                else {
                    // Queued rather than removed in place so indices stay valid during the loop;
                    // ApplyPendingRemovals below commits it.
                    this.projectiles.QueuePendingRemoval(projectiles[i]);
                }
            }
            this.projectiles.ApplyPendingRemovals();

            this.LifeTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (LifeTime < 30) {
                // The emitter is created on the first frame below 30 and afterwards only moved to
                // 5 units left of the buddy.
                if (Smoke == null) {
                    this.Smoke = new BuddyplaneSmoke(this.Position);
                    ParticleEngine.Collection.Add(this.Smoke);
                } else {
                    this.Smoke.EmitterLocation = new Vector2(this.Position.X - 5, this.Position.Y);
                }
            } else {
                ParticleEffect.Release(ref this.Smoke);
            }

            // Check if the Buddies LifeTime has run off
            if (LifeTime < 0) {
                // Cast back to PaperAirplane
                PaperAirplane pAirplane = this.Owner as PaperAirplane;
                // Remove the buddy from the Buddies system of paperairplane
                pAirplane.Buddies.Remove(this);
                // Call on die function
                Die(this, false);
            }
        }

        public override void Draw(SpriteBatch spriteBatch) {
            if (BuddyColor == Color.Red) {
                // Rotation comes from the owner, so the buddy turns with it; origin (19, 10)
                // centers the region.
                spriteBatch.Draw(
                        PlayerHUD.HudTexture,
                        Position,
                        RedSheetBox,
                        Color.White,
                        this.Owner.Rotation,
                        Origin,
                        1f,
                        SpriteEffects.None,
                        0.4f);
            } else {
                spriteBatch.Draw(
                        PlayerHUD.HudTexture,
                        Position,
                        BlackSheetBox,
                        Color.White,
                        this.Owner.Rotation,
                        Origin,
                        1f,
                        SpriteEffects.None,
                        0.4f);
            }
        }

        /// <summary>
        /// Unlike the base Die it has no IsAlive check and leaves CollisionManager alone; it
        /// removes source from GameObjects, which Update passes as this.
        /// </summary>
        public override void Die(GameObject source, bool cleanupOnly) {
            //Die method is called here, mainly for cleanup, however you could spawn explosions
            // and effects here as well

            if (!cleanupOnly) {
                if (BuddyColor == Color.Red) {
                    ParticleEngine.Collection.Add(new RedBuddyExplosion(Position));
                } else {
                    ParticleEngine.Collection.Add(new BlackBuddyExplosion(Position));
                }
            }

            ParticleEffect.Release(ref this.Smoke);

            IsAlive = false;
            projectiles.Clear();

            BuddyWeapon = null;

            GameObjects.Remove(source);
        }
    }
}
