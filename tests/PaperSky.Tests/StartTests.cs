using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game) { this.game = game; }

        [Fact]
        public void StartShowsLogoThenDeveloperThenTitle()
        {
            game.WaitFor<LogoScreen>();
            game.WaitFor<DeveloperScreen>();
            game.WaitFor<TitleScreen>();
        }
    }
}
