/*
 * A base steering rule holding a Weight; subclasses override Update to nudge an object's Direction
 * each frame.
 */
using Microsoft.Xna.Framework;

namespace PaperSky
{
    public class Behavior
    {
        public float Weight;

        public Behavior(float weight)
        {
            Weight = weight;
        }

        public virtual void Update(GameObject gameObject, GameTime gameTime)
        {
        }
    }
}
