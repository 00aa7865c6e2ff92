/*
 * Moves an enemy each update by running its behavior list, which may change its direction, then
 * stepping along that direction by Speed; dying plays an explosion sound unless the death is
 * cleanup only.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class Enemy : GameObject
    {
        public List<Behavior> Behaviors = new List<Behavior>();
        public float Speed;

        public Enemy()
            : base(ObjectType.Enemy, Vector2.Zero)
        {
            Speed = 0;
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < Behaviors.Count; i++)
            {
                Behaviors[i].Update(this, gameTime);
            }

            // Normalizing makes Speed the exact distance per update; a zero vector is skipped
            // because normalizing it yields NaN.
            if (Direction.Length() > 0)
                Direction.Normalize();

            Position += Direction * Speed;
        }

        //When Enemy dies, make a the explosion sound
        public override void Die(GameObject source, bool cleanupOnly)
        {
            if(!cleanupOnly)
                SoundManager.PlayEnemyExplosion();

            base.Die(source, cleanupOnly);
        }        
    }
}
