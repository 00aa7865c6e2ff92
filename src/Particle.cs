/*
 * A single sprite particle that moves, spins and shrinks by fixed steps on each Update, and draws
 * centred on its position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class Particle
    {
        public Texture2D Texture;
        public Vector2 Position;
        public Vector2 Velocity;
        public float Angle;
        public float AngularVelocity;
        public float Scale;
        /// <summary>
        /// Counted in updates, since each Update subtracts one.
        /// </summary>
        public float LifeTime;
        public Color Color;

        public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle,
               float angularVelocity, Color color, float scale, float lifeTime)
        {
            this.Texture = texture;
            this.Position = position;
            this.Velocity = velocity;
            this.Angle = angle;
            this.AngularVelocity = angularVelocity;
            this.Scale = scale;
            this.LifeTime = lifeTime;
            this.Color = color;
        }

        public void Update()
        {
            this.LifeTime--;
            // Shrinks 0.01 per update whatever LifeTime is, so a particle starting at scale 0.5
            // reaches zero after 50 updates.
            this.Scale -= .01f;
            this.Position += this.Velocity;
            this.Angle += this.AngularVelocity;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 origin = new Vector2(this.Texture.Width / 2, this.Texture.Height / 2);
            spriteBatch.Draw(this.Texture, this.Position,
               null, this.Color,
               this.Angle, origin, this.Scale, SpriteEffects.None, 0.55f);
        }
    }
}
