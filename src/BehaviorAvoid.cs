using Microsoft.Xna.Framework;

namespace PaperSky
{
    class BehaviorAvoid:Behavior
    {
        public GameObject Target;
        public float Radius;

        public BehaviorAvoid(GameObject target, float weight, float radius)
            : base(weight)
        {
            this.Target = target;
            this.Radius = radius;
        }

        public override void Update(GameObject gameObject, GameTime gameTime)
        {
            if (Target != null)
            {
                // This vector points away from the target, so adding it pushes the object off.
                Vector2 direction = gameObject.Position - Target.Position;

                // Only objects inside Radius are pushed. At zero distance there is no way to push,
                // and normalising a zero vector would give NaN.
                float distance = direction.Length();
                if (distance < Radius && distance > 0)
                {
                    direction.Normalize();
                    gameObject.Direction += direction * Weight;
                    
                }
            }
        }
    }
}
