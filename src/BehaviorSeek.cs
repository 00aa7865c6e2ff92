/*
 * Pulls an object toward a target by Weight each frame and flips it to face the target.
 */
using Microsoft.Xna.Framework;

namespace PaperSky
{
    class BehaviorSeek:Behavior
    {
        public GameObject Target;

        public BehaviorSeek(float weight, GameObject target)
            : base(weight)
        {
            this.Target = target;
        }

        public override void Update(GameObject gameObject, GameTime gameTime)
        {
            Vector2 direction = Target.Position - gameObject.Position;
            // The pull stops within 20 pixels, which also keeps Normalize away from a zero-length
            // vector.
            if (direction.Length() > 20)
            {
                direction.Normalize();
                gameObject.Direction += direction * Weight;
            }

            // Facing is still set inside that radius; equal X counts as Right.
            if (gameObject.Position.X > Target.Position.X)
            {
                gameObject.Orientation = Orientation.Left;
            }
            else
            {
                gameObject.Orientation = Orientation.Right;
            }
        }
    }
}
