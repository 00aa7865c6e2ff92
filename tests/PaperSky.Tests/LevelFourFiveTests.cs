using System.Linq;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class LevelFourFiveTests
    {
        readonly GameFixture game;

        public LevelFourFiveTests(GameFixture game) { this.game = game; }

        [Fact]
        public void LevelFourRunsThroughBatBallsAndAlligatorToLevelFive()
        {
            LevelFour level = game.StartLevel(new LevelFour());

            game.Play(level, () => GameObject.GameObjects.OfType<BatBall>().Any());
            Assert.True(Camera.Position.X == 3200 && Camera.IsLocked);
            game.Play(level, () => Camera.Position.X > 3200);

            game.Play(level, () => Camera.BossFight);
            AlligatorBoss boss = GameObject.GameObjects.OfType<AlligatorBoss>().Single();
            Assert.True(Camera.Position.X == 6400 && boss.IsHarmful);
            game.Play(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            game.Play(level, () => level.IsExiting);
            game.WaitFor<LevelFive>();
        }

        [Fact]
        public void LevelFiveRunsThroughTentaclesAndOctopusToTheEndThenTitle()
        {
            LevelFive level = game.StartLevel(new LevelFive());

            game.Play(level, () => GameObject.GameObjects.OfType<Orca>().Any());
            game.Play(level, () => GameObject.GameObjects.OfType<OctopusTentacle>().Any());
            Assert.True(Camera.Position.X == 3200 && Camera.IsLocked);

            game.Play(level, () => Camera.BossFight);
            OctopusBoss boss = GameObject.GameObjects.OfType<OctopusBoss>().Single();
            Assert.True(Camera.Position.X == 6400 && boss.IsHarmful);
            game.Play(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            game.Play(level, () => level.IsExiting);
            game.WaitFor<TheEndScreen>();
            game.WaitFor<TitleScreen>();
        }
    }
}
