/*
 * Defines a power-up game object whose single texture is shared by every instance and stays null
 * until LoadContent runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky {
    public class PowerUp : GameObject {
        public static Texture2D Texture;

        /// <summary>
        /// Starts with IsAlive false; the inherited Initialize adds it to CollisionManager and
        /// GameObjects.
        /// </summary>
        public PowerUp(Vector2 position) :
            base(
                ObjectType.Obstacle,
                position) {
        }

        public static void LoadContent(ContentManager content) {
            Texture = content.Load<Texture2D>(@"Misc\PowerUps");
        }

        public static void UnloadContent() {
            Texture = null;
        }
    }
}
