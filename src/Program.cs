/*
 * Entry point: creates the game, runs its loop, and disposes it on exit.
 */
namespace PaperSky
{
    static class Program
    {
        static void Main()
        {
            using (PaperSky game = new PaperSky())
            {
                game.Run();
            }
        }
    }
}
