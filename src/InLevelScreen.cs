/*
 * Holds a full-size overlay image that is drawn at a fixed position and depth 0 only while
 * IsActive is true; it starts inactive.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace PaperSky
{
    public class InLevelScreen
    {
        public Texture2D ScreenTexture;
        public float Depth;
        public int ScreenWidth;
        public int ScreenHeight;
        public Vector2 Position;
        public bool IsActive;

        public InLevelScreen(Vector2 position, Texture2D screen)
        {
            ScreenTexture = screen;
            Depth = 0.0f;
            // Size is read from the texture here, so the screen argument must not be null.
            ScreenWidth = ScreenTexture.Width;
            ScreenHeight = ScreenTexture.Height;
            Position = position;
            IsActive = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (IsActive)
                spriteBatch.Draw(ScreenTexture, Position, null, Color.White, 
                    0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, Depth);
        }

        public void UnloadScreen()
        {
            // Only clears the reference; nothing is disposed here.
            if (ScreenTexture != null)
                ScreenTexture = null;
        }
    }
}
