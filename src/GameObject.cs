using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky {
    /// <summary>
    /// Base for everything in play. Initialize registers the object in GameObjects and
    /// CollisionManager.Collection, and Die unregisters it; subclasses override the empty hooks.
    /// </summary>
    public class GameObject {

        public static List<GameObject> GameObjects = new List<GameObject>();

        public BatchRemovalColletion<Projectile> projectiles = new BatchRemovalColletion<Projectile>();

        public float Scale;
        public float Rotation;
        public SpriteEffects spriteEffects;
        public Orientation Orientation;
        public float LayerDepth;

        public Color Color;

        public Vector2 Position;
        public Vector2 Origin;

        public ObjectType TypeOfObject;
        
        public bool IsBoss;
        public bool IsCannon;
        public bool IsHarmless;
        public bool IsAlive;

        public bool IsCollidable;

        public Vector2 Direction;

        public Rectangle CollisionBox;

        public int CollideDamage;

        public int HitPoints;
        public int MaxHitPoints;

        public int ExpPoints;
        public int ExpPointsNeeded;

        public int SpPoints;
        public int MaxSpPoints;

        /// <summary>
        /// IsAlive starts false, so the object is in neither shared list until Initialize is
        /// called.
        /// </summary>
        public GameObject(ObjectType type, Vector2 position) {
            this.TypeOfObject = type;
            this.Position = position;
            Scale = 1f;
            LayerDepth = 1f;
            Rotation = 0f;
            Origin = Vector2.Zero;
            Color = Color.White;
            spriteEffects = SpriteEffects.None;
            this.Orientation = Orientation.Right;
            CollisionBox = Rectangle.Empty;
            IsAlive = false;

            IsBoss = false;
            IsCannon = false;
            IsHarmless = false;
            IsCollidable = true;
        }

        /// <summary>
        /// The IsAlive check makes repeated calls harmless, so the object is added to each list at
        /// most once.
        /// </summary>
        public virtual void Initialize() {
            if (!IsAlive) {
                IsAlive = true;
                CollisionManager.Collection.Add(this);
                GameObjects.Add(this);
            }
        }

        public virtual void Update(GameTime gameTime) {
        }

        public virtual void Draw(SpriteBatch spriteBatch) {
        }

        public virtual bool Touch(GameObject target) {
            // If we want to apply a damage from the object then the target
            // will receive some damage and we return true so a projectile destroyes itself.
            // Otherwise we return false so the projectile doesn't destroy.
            //In order to avoid having to call the base class' Touch method we always return true...

            return true;
        }

        public virtual bool Damage(GameObject source, byte damageAmount) {
            return false;
        }

        /// <summary>
        /// Only the first call while alive has any effect; later calls do nothing.
        /// </summary>
        public virtual void Die(GameObject source, bool cleanupOnly) {
            if (IsAlive) {
                IsAlive = false;
                projectiles.Clear();

                GameObjects.Remove(source);
                CollisionManager.Collection.Remove(this);
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so X is in [0, rangeX) and Y is in [0, rangeY).
        /// </summary>
        public static Vector2 GetRandomPosition(int rangeX, int rangeY) {
            return new Vector2(
                Global.GlobalRandom.Next(rangeX),
                Global.GlobalRandom.Next(rangeY));
        }

        /// <summary>
        /// Returns a unit vector at a uniform random angle in [0, 2π); for example, angle = π/2 gives
        /// (0, 1).
        /// </summary>
        public static Vector2 GetRandomDirection() {
            double angle = Global.GlobalRandom.NextDouble() * MathHelper.TwoPi;

            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }
    }
}
