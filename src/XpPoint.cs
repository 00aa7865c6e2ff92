using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Experience dropped by a killed enemy. It homes in on the plane that made the kill, faster
    /// every frame, and adds Amount to its ExpPoints on arrival.
    /// </summary>
    public class XpPoint : GameObject
    {
        public GameObject Owner;
        public int Amount;
        public float Speed = 1f;

        public XpPoint(GameObject owner, int amount, Vector2 position)
            : base(ObjectType.Obstacle, position)
        {
            Owner = owner;
            Amount = amount;
            Origin = new Vector2(PlayerHUD.XpRect.Width / 2, PlayerHUD.XpRect.Height / 2);
        }

        public override void Update(GameTime gameTime)
        {
            Direction = Owner.Position - Position;

            // Collected once the owner is within one step, so it never overshoots.
            if (Direction.Length() <= Speed)
            {
                Owner.ExpPoints += Amount;
                Die(this, false);
            }
            else
            {
                Direction.Normalize();
                Position += Direction * Speed;
                Speed += 0.3f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(PlayerHUD.HudTexture, Position, PlayerHUD.XpRect, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.5f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
                ParticleEngine.Collection.Add(new XpExplosion(Position));

            base.Die(source, cleanupOnly);
        }
    }
}
