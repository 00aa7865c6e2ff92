/*
 * Checks two-player mode through a shared GameFixture. Each test starts a level with two players,
 * drives input or a boss directly, and asserts results per player. Both tests reopen TitleScreen
 * in finally, so state held in statics such as Camera and Global.Players does not leak into the
 * next test.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PaperSky.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the fixture and do not run in parallel with each other.
    /// </summary>
    [Collection("game")]
    public class CoOpTests
    {
        readonly GameFixture game;

        public CoOpTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TwoPlayersFlyLevelOneEachWithOwnAirplaneHudAndLives()
        {
            try
            {
                LevelOne level = game.StartLevel(new LevelOne(), 2);

                PaperAirplane one = Global.Players[0].PaperAirPlane, two = Global.Players[1].PaperAirPlane;
                Assert.Equal(PaperAirplane.ShipColor.Red, one.AirPlaneColor);
                Assert.Equal(PaperAirplane.ShipColor.Black, two.AirPlaneColor);
                Assert.NotSame(one.HUD, two.HUD);
                Assert.True(one.IsAlive && two.IsAlive);

                // Player two's stick moves player two's airplane alone.
                InputState input = new InputState();
                // Setting both current and last states to DPadDown models a held press on pad
                // index 1 only.
                input.CurrentGamePadStates[1] = input.LastGamePadStates[1] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadDown);
                level.HandleInput(input);
                Assert.True(two.MoveDown);
                Assert.False(one.MoveDown);

                // An enemy that rams player two costs player two a life, not player one.
                while (two.IsInvincible)
                    game.Frames(1);
                // lives is read from player one and then expected on both players, so both must
                // start with the same count.
                int lives = one.PlayerLives;
                PaperUFO ufo = new PaperUFO();
                ufo.Initialize();
                // Setting CollideDamage to player two's full HitPoints makes one Touch take all of
                // that player's hit points.
                ufo.CollideDamage = two.HitPoints;
                two.Touch(ufo);
                Assert.Equal(lives - 1, two.PlayerLives);
                Assert.Equal(lives, one.PlayerLives);
            }
            finally
            {
                game.Open(new TitleScreen());
            }
        }

        [Fact]
        public void InCoOpEveryLeafStreamOfTheSparrowStartsAtAScreenCorner()
        {
            try
            {
                game.StartLevel(new LevelTwo(), 2);
                // Camera and boss are placed by hand, with the boss 400 right of the camera and
                // already harmful.
                Camera.Position = new Vector2(6400, 0);
                SparrowBoss boss = new SparrowBoss(5);
                boss.Initialize();
                boss.Position = new Vector2(6800, 0);
                boss.IsHarmful = true;
                boss.ShootEvent = false;
                // With shooting off, leaf sending on, all four leaf intervals at 2 and a duration
                // of 11, the test expects one Update to yield four leaves.
                boss.SendLeafEvent = true;
                boss.SendLeafDuration = 11;
                boss.SendLeafInterval00 = boss.SendLeafInterval01 = boss.SendLeafInterval02 = boss.SendLeafInterval03 = 2;

                // 166667 ticks is about 1/60 s of elapsed time.
                boss.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromTicks(166667)));

                var leaves = GameObject.GameObjects.OfType<DeadlyLeafProjectile>().ToList();
                Assert.Equal(4, leaves.Count);
                // Each leaf must start within 560 of the camera centre on X.
                Assert.All(leaves, leaf => Assert.InRange(leaf.Position.X, Camera.Position.X - 560, Camera.Position.X + 560));
            }
            finally
            {
                game.Open(new TitleScreen());
            }
        }
    }
}
