/*
 * Two facing directions, with Left stored as 0 and Right as 1.
 */
namespace PaperSky
{
    public enum Orientation
    {
        Left = 0,
        Right = 1
    }
}
