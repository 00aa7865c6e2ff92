/*
 * Keeps one shared list of game objects and, once per frame, tests pairs of them for overlapping
 * collision boxes. On each overlap it calls Touch on the first object of the pair, passing the
 * second. Objects join through the static Collection property, and the private constructor with
 * its static instance means only one list exists. Pending removals are applied after all pair
 * tests, so the loop indices stay valid while Touch runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class CollisionManager : BatchRemovalColletion<GameObject>
    {
        /// <summary>
        /// Running counters for the current pass; they are copied into the public CollisionTests
        /// and Collisions fields, then cleared.
        /// </summary>
        static int collisionTests;
        public static int CollisionTests;
        static int collisions;
        public static int Collisions;

        static CollisionManager collisionManager =
            new CollisionManager();

        public static BatchRemovalColletion<GameObject> Collection
        {
            get { return collisionManager; }
        }

        private CollisionManager()
        { }

        public static void Update()
        {
            if (collisionManager == null)
                throw new InvalidOperationException("The collision manager" +
                    " has not yet been initialized.");
            // Each ordered pair is visited, so A against B and B against A are tested separately
            // and each side gets its own Touch call.
            for (int outer = 0; outer < collisionManager.Count; outer++)
            {
                if (collisionManager[outer].IsAlive && Camera.IsInView(new Vector2
                    (collisionManager[outer].CollisionBox.Left, collisionManager[outer].Position.Y)))
                {
                    //Optimzation for raw projectiles
                    if (collisionManager[outer].TypeOfObject == ObjectType.Projectile)
                    {
                        Projectile outerProjectile = collisionManager[outer] as Projectile;
                        // Projectiles other than player beams are never the outer object. They
                        // still take part as the inner target, so the other object's Touch sees
                        // the hit.
                        if (outerProjectile.TypeOfProjectile != Projectile.ProjectileType.PlayerBeam)
                            continue;
                    }
                    // The Count re-checks stop the loops if the collection shrinks while Touch
                    // calls run inside them.
                    if (outer < collisionManager.Count)
                    {
                        for (int inner = 0; inner < collisionManager.Count; inner++)
                        {
                            if (outer >= collisionManager.Count)
                                break;

                            if (collisionManager[inner] != collisionManager[outer] &&
                                collisionManager[inner].IsAlive)
                            {
                                collisionTests++;

                                // The inner object is checked for view by its Position, while the
                                // outer one uses the left edge of its box at its Y position.
                                if (Camera.IsInView(collisionManager[inner].Position) &&
                                    collisionManager[outer].CollisionBox.Intersects(
                                    collisionManager[inner].CollisionBox))
                                {
                                    collisions++;
                                    collisionManager[outer].Touch(collisionManager[inner]);
                                }
                            }
                        }

                        // The public totals are overwritten after every outer object that runs the
                        // inner loop, so after Update they hold the counts of the last such object
                        // only.
                        CollisionTests = collisionTests;
                        Collisions = collisions;
                        collisionTests = 0;
                        collisions = 0;
                    }
                }
            }

            Collection.ApplyPendingRemovals();
        }
    }
}
