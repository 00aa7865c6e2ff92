using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// PaperUFO with its own sprite that is worth one XP more: the plane that shoots it down gets
    /// a second XpPoint.
    /// </summary>
    class PaperUFO_PlusOne : PaperUFO
    {
        public new static Texture2D Texture;

        public override void Draw(SpriteBatch spriteBatch)
        {
            CollisionBox = new Rectangle((int)Position.X + 10 - FrameWidth / 2, (int)Position.Y + 10 - FrameHeight / 2, FrameWidth - 20, FrameHeight - 20);

            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, .400f);
        }

        public override bool Touch(GameObject target)
        {
            bool wasAlive = IsAlive;
            base.Touch(target);

            // Only a lethal player shot kills it inside Touch, so target is that projectile.
            Projectile projectile = target as Projectile;
            if (wasAlive && !IsAlive && projectile.Owner is PaperAirplane)
            {
                XpPoint xp = new XpPoint(projectile.Owner, 1, Position);
                xp.Initialize();
            }

            return true;
        }

        public new static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Enemies\UFO_PlusOne");
        }

        public new static void UnloadContent()
        {
            Texture = null;
        }
    }
}
