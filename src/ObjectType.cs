/*
 * Categories of game object; the projectiles here pass Projectile.
 */
namespace PaperSky
{
    public enum ObjectType
    {
        Player,
        Enemy,
        Projectile,
        Obstacle
    }
}
