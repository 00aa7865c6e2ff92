/*
 * Holds one shared sprite font that LoadContent fills from the content pipeline and UnloadContent
 * clears, so it is null before loading and after unloading.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky {
    public class FontManager {

        public static SpriteFont ComicSansMS_20pt_Bold;

        public static void LoadContent(ContentManager content) {
            FontManager.ComicSansMS_20pt_Bold = content.Load<SpriteFont>(@"FontManager\ComicSansMS_20pt_Bold");
        }

        public static void UnloadContent() {
            FontManager.ComicSansMS_20pt_Bold = null;
        }
    }
}
