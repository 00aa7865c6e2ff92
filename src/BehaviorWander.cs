/*
 * Adds a random heading, scaled by Weight, to the object's Direction on every call, drawing a new
 * heading every ChangeInterval calls.
 */
using Microsoft.Xna.Framework;

namespace PaperSky
{
    class BehaviorWander : Behavior
    {
        public int ChangeInterval;

        public int Tick;

		private Vector2 Direction;

        public BehaviorWander(float weight, int changeInterval)
            : base(weight)
        {
            this.ChangeInterval = changeInterval;
        }

        public override void Update(GameObject gameObject, GameTime gameTime)
        {
			if (this.Tick == 0)
			{
				this.Direction = GameObject.GetRandomDirection();

			}

            this.Tick++;
			// Tick cycles from 0 to ChangeInterval - 1; with 3, new headings are drawn on calls 1,
			// 4 and 7.
			this.Tick %= this.ChangeInterval;

			gameObject.Direction += this.Direction * this.Weight;
        }
    }
}
