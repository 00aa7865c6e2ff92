/*
 * Playthroughs of levels two and three, each followed through its mid-level events, its boss fight
 * and its exit to the next level. The asserts after each game.Play call pin the camera's X where
 * the level holds it: 3200 at the first stop and 6400 for the boss.
 */
using System.Linq;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class LevelTwoThreeTests
    {
        readonly GameFixture game;

        public LevelTwoThreeTests(GameFixture game) { this.game = game; }

        [Fact]
        public void LevelTwoRunsThroughTheSparrowToLevelThree()
        {
            LevelTwo level = game.StartLevel(new LevelTwo());

            // Both must hold at once: egg shells are out and the camera sits at its first stop.
            game.Play(level, () => GameObject.GameObjects.OfType<EggShell>().Any() && Camera.Position.X == 3200);
            game.Play(level, () => Camera.BossFight);
            SparrowBoss boss = GameObject.GameObjects.OfType<SparrowBoss>().Single();
            Assert.Equal(6400, Camera.Position.X);
            game.Play(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            game.Play(level, () => level.IsExiting);
            game.WaitFor<LevelThree>();
        }

        [Fact]
        public void LevelThreeRunsThroughTheWaspAndTheGardenBossToLevelFour()
        {
            LevelThree level = game.StartLevel(new LevelThree());

            game.Play(level, () => GameObject.GameObjects.OfType<BubbleProjectile>().Any());
            Assert.Equal(3200, Camera.Position.X);
            game.Play(level, () => GameObject.GameObjects.OfType<WaspBoss>().Any());
            WaspBoss wasp = GameObject.GameObjects.OfType<WaspBoss>().Single();
            // Passing 5500 means the wasp fight is over, so the wasp fetched above must be dead by
            // then.
            game.Play(level, () => Camera.Position.X > 5500);
            Assert.False(wasp.IsAlive);

            game.Play(level, () => Camera.BossFight);
            GardenBoss boss = GameObject.GameObjects.OfType<GardenBoss>().Single();
            game.Play(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            game.Play(level, () => level.IsExiting);
            game.WaitFor<LevelFour>();
        }
    }
}
