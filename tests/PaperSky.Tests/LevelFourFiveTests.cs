using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PaperSky.Tests
{
    /// <summary>
    /// Levels Four and Five driven fast: the level's own Update at 60 steps a second, the player
    /// kept in lives and everything in view shot with the player's paper balls.
    /// </summary>
    [Collection("game")]
    public class LevelFourFiveTests
    {
        readonly GameFixture game;
        static readonly GameTime Step60 = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
        static PaperAirplane Plane { get { return Global.Players[0].PaperAirPlane; } }

        public LevelFourFiveTests(GameFixture game) { this.game = game; }

        /// <summary>Opens the level for one player whose plane came through an earlier level.</summary>
        T Start<T>(T level) where T : GameScreen
        {
            Global.Players.Clear();
            Global.IsTwoPlayers = false;
            Global.Players.Add(new Player("Player 1", PlayerIndex.One));
            Plane.Initialize();
            Plane.Die(Plane, true);
            return game.Open(level);
        }

        static void Run(GameScreen level, Func<bool> until, Buttons held = 0)
        {
            for (int i = 0; !until(); i++)
            {
                Assert.True(i < 30000, "stuck at camera X " + Camera.Position.X);
                Plane.PlayerLives = 2;
                if (i % 30 == 0)
                    foreach (GameObject enemy in GameObject.GameObjects.OfType<Enemy>().Where(e => Camera.IsInView(e.Position)).ToList())
                        for (int shot = 0; shot < 10 && enemy.IsAlive; shot++)
                            enemy.Touch(new PaperBallProjectile(Projectile.ProjectileType.PlayerProjectile, Plane, enemy.Position, Vector2.UnitX, 5));
                InputState input = new InputState();
                input.CurrentGamePadStates[0] = input.LastGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, held);
                level.HandleInput(input);
                level.Update(Step60, false, false);
                FrameworkDispatcher.Update(); // frees finished sounds, as a game frame does
            }
        }

        [Fact]
        public void LevelFourRunsThroughBatBallsAndAlligatorToLevelFive()
        {
            LevelFour level = Start(new LevelFour());

            Run(level, () => GameObject.GameObjects.OfType<BatBall>().Any());
            Assert.True(Camera.Position.X == 3200 && Camera.IsLocked);
            Run(level, () => Camera.Position.X > 3200);

            Run(level, () => Camera.BossFight);
            AlligatorBoss boss = GameObject.GameObjects.OfType<AlligatorBoss>().Single();
            Assert.True(Camera.Position.X == 6400 && boss.IsHarmful);
            Run(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            Run(level, () => level.IsExiting, Buttons.DPadRight);
            game.WaitFor<LevelFive>();
        }

        [Fact]
        public void LevelFiveRunsThroughTentaclesAndOctopusToTheEndThenTitle()
        {
            LevelFive level = Start(new LevelFive());

            Run(level, () => GameObject.GameObjects.OfType<Orca>().Any());
            Run(level, () => GameObject.GameObjects.OfType<OctopusTentacle>().Any());
            Assert.True(Camera.Position.X == 3200 && Camera.IsLocked);

            Run(level, () => Camera.BossFight);
            OctopusBoss boss = GameObject.GameObjects.OfType<OctopusBoss>().Single();
            Assert.True(Camera.Position.X == 6400 && boss.IsHarmful);
            Run(level, () => Camera.LevelOver);
            Assert.False(boss.IsAlive);

            Run(level, () => level.IsExiting);
            game.WaitFor<TheEndScreen>();
            game.WaitFor<TitleScreen>();
        }
    }
}
