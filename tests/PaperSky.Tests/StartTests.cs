/*
 * Checks the screens shown at start-up, as recorded in the fixture's StartSequence: loading
 * screens aside, exactly logo, developer and title, in that order.
 */
using System.Linq;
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
            Assert.Equal(new[] { typeof(LogoScreen), typeof(DeveloperScreen), typeof(TitleScreen) }, game.StartSequence.Where(t => t != typeof(LoadingScreen)));
        }
    }
}
