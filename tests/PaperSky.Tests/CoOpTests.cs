using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class CoOpTests
    {
        readonly GameFixture game;

        public CoOpTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TwoPlayersFlyLevelOneEachWithOwnAirplaneHudAndLives()
        {
            Guide.IsTrialMode = false;
            try
            {
                Guide.ShowSignIn(2, false);
                game.Open(new TitleScreen());
                game.Press(Buttons.A);
                game.WaitFor<PlayerSelectScreen>();
                game.Press(Buttons.Start, PlayerIndex.Two);
                game.Press(Buttons.A);
                game.WaitFor<HowToPlayScreen>();
                Assert.True(Global.IsTwoPlayers);
                game.Press(Buttons.A);
                LevelOne level = game.WaitFor<LevelOne>();

                PaperAirplane one = Global.Players[0].PaperAirPlane, two = Global.Players[1].PaperAirPlane;
                Assert.Equal(PaperAirplane.ShipColor.Red, one.AirPlaneColor);
                Assert.Equal(PaperAirplane.ShipColor.Black, two.AirPlaneColor);
                Assert.NotSame(one.HUD, two.HUD);
                Assert.True(one.IsAlive && two.IsAlive);

                // Player two's stick moves player two's airplane alone.
                InputState input = new InputState();
                input.CurrentGamePadStates[1] = input.LastGamePadStates[1] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadDown);
                level.HandleInput(input);
                Assert.True(two.MoveDown);
                Assert.False(one.MoveDown);

                int lives = one.PlayerLives;
                two.PlayerLives--;
                Assert.Equal(lives, one.PlayerLives);
            }
            finally
            {
                Guide.IsTrialMode = true;
                game.Open(new TitleScreen());
            }
        }
    }
}
