/*
 * Drives the menus by feeding gamepad presses to the top screen, then checking which screen comes
 * next, where the title's selection marker sits, and how sign-in, trial mode and the player list
 * change. Private fields of the game and of the signed-in gamer list are reached by reflection,
 * both to read menu state and to reset sign-in. The fixture, Global.Players, the signed-in gamers
 * and Guide.IsTrialMode all carry over between tests. So each test first sets the state it needs
 * through SignOutAll, OnePlayer or Open, and puts trial mode back to true when it changed it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class MenuTests
    {
        /// <summary>
        /// Private instance members: the binding used for every field read or written by reflection
        /// here.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly GameFixture game;

        public MenuTests(GameFixture game) { this.game = game; }

        /// <summary>The LIVE stand-in has no sign-out: empties its list of signed-in gamers.</summary>
        static void SignOutAll()
        {
            ((IList)typeof(SignedInGamerCollection).GetField("gamers", Private).GetValue(Gamer.SignedInGamers)).Clear();
        }

        /// <summary>Player one signed in and in the game, as the title's Start Game leaves it.</summary>
        static void OnePlayer()
        {
            // Clearing first keeps gamers signed in by earlier tests from staying on alongside
            // player one.
            SignOutAll();
            Guide.ShowSignIn(1, false);
            // Clearing before Add leaves exactly one player, whatever earlier tests left in the
            // list.
            Global.Players.Clear();
            Global.Players.Add(new Player("Player 1", PlayerIndex.One));
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T; GetField returns null for an
        /// unknown name, so a misspelt name fails here with a NullReferenceException.
        /// </summary>
        static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Private).GetValue(o); }

        /// <summary>Hands the top screen one frame in which these buttons are held down.</summary>
        void Hold(Buttons buttons)
        {
            InputState input = new InputState();
            // Current and last states get the same buttons, so the buttons read as held through
            // both frames rather than as a fresh press; the slider test depends on a held button.
            input.CurrentGamePadStates[0] = input.LastGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            game.Top.HandleInput(input);
            game.Frames(1);
        }

        [Fact]
        public void TitleMenuMovesTheAirplaneAndPurchaseIsOnlyInTheTrial()
        {
            TitleScreen title = game.Open(new TitleScreen());
            game.Press(Buttons.DPadUp);
            // Marker positions are compared exactly, so any change to the title's layout must be
            // matched here.
            Assert.Equal(new Vector2(385, 625), Get<Vector2>(title, "MiniAirplanePosition"));
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.DPadDown);
            Assert.Equal(new Vector2(510, 430), Get<Vector2>(title, "MiniAirplanePosition"));
            game.Press(Buttons.A);
            game.WaitFor<OptionsScreen>();

            Guide.IsTrialMode = false;
            try
            {
                title = game.Open(new TitleScreen());
                game.Press(Buttons.DPadUp);
                // Out of trial mode the same single DPadUp lands on a different position, because
                // the purchase entry is no longer in the menu.
                Assert.Equal(new Vector2(540, 530), Get<Vector2>(title, "MiniAirplanePosition"));
            }
            finally { Guide.IsTrialMode = true; }
        }

        [Fact]
        public void StartGameSignsInFirstThenOpensPlayerSelect()
        {
            SignOutAll();
            game.Open(new TitleScreen());
            // From signed out, the first A only signs player one in, without adding anyone to
            // Global.Players.
            game.Press(Buttons.A);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            Assert.Empty(Global.Players);
            // The second A, now signed in, adds the player and opens the selection screen.
            game.Press(Buttons.A);
            game.WaitFor<PlayerSelectScreen>();
            Assert.Equal(PlayerIndex.One, Global.Players.Single().PlayerIndex);
        }

        [Fact]
        public void PlayerTwoGetsTheCoOpBoxInTheTrialAndJoinsWhenBought()
        {
            OnePlayer();
            game.Open(new PlayerSelectScreen());
            // Player two's first Start only signs them in; the second Start is the attempt to
            // join.
            game.Press(Buttons.Start, PlayerIndex.Two);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.Two]);
            game.Press(Buttons.Start, PlayerIndex.Two);
            game.WaitFor<CoOpNotAvailableMessageBox>();
            game.Press(Buttons.A);
            // Ten frames let the message box close before checking that the selection screen is
            // back on top.
            game.Frames(10);
            Assert.IsType<PlayerSelectScreen>(game.Top);
            Assert.Single(Global.Players);

            Guide.IsTrialMode = false;
            try
            {
                // Out of trial mode the same Start adds player two at once, with no message box.
                game.Press(Buttons.Start, PlayerIndex.Two);
                Assert.Equal(2, Global.Players.Count);
                game.Press(Buttons.A, PlayerIndex.Two);
                game.WaitFor<HowToPlayScreen>();
                Assert.True(Global.IsTwoPlayers);
            }
            finally { Guide.IsTrialMode = true; }
        }

        [Fact]
        public void PlayerSelectBGoesBackToTheTitle()
        {
            OnePlayer();
            game.Open(new PlayerSelectScreen());
            game.Press(Buttons.B);
            game.WaitFor<TitleScreen>();
            // Going back empties the player list, so the title starts with nobody joined.
            Assert.Empty(Global.Players);
        }

        [Fact]
        public void HowToPlayBGoesBackAndALoadsLevelOneBehindTheLoadingScreen()
        {
            OnePlayer();
            game.Open(new HowToPlayScreen());
            game.Press(Buttons.B);
            game.WaitFor<TitleScreen>();
            Assert.Empty(Global.Players);

            OnePlayer();
            game.Open(new HowToPlayScreen());
            game.Press(Buttons.A);
            // Checked before waiting: right after A the loading screen is already on the stack,
            // before LevelOne shows up.
            Assert.Contains(game.Screens.GetScreens(), s => s is LoadingScreen);
            game.WaitFor<LevelOne>();
        }

        [Fact]
        public void OptionsSlidersSetTheVolumesWithin480To790()
        {
            game.Open(new TitleScreen());
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            game.WaitFor<OptionsScreen>();
            // Starting two units short of the right end, two held frames must end exactly on 790
            // with the music at full volume.
            Global.SliderMusicPos.X = 788;
            Hold(Buttons.DPadRight);
            Hold(Buttons.DPadRight);
            Assert.Equal(790, Global.SliderMusicPos.X);
            Assert.Equal(1, Global.MusicVolume);

            // DPadDown moves the options focus from the music slider to the sound slider.
            game.Press(Buttons.DPadDown);
            // Mirrors the music check at the left end: two held frames from 482 must reach 480 and
            // make the level-up sound silent.
            Global.SliderSoundPos.X = 482;
            Hold(Buttons.DPadLeft);
            Hold(Buttons.DPadLeft);
            Assert.Equal(480, Global.SliderSoundPos.X);
            Assert.Equal(0, SoundManager.PlayerLevelUpInstance.Volume);
            game.Press(Buttons.B);
            game.WaitFor<TitleScreen>();
        }

        [Fact]
        public void CreditsOpenFromTheTitleAndBGoesBack()
        {
            game.Open(new TitleScreen());
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            game.WaitFor<CreditScreen>();
            game.Press(Buttons.B);
            game.WaitFor<TitleScreen>();
        }

        /// <summary>Exit asks the game to close; the request is taken back so the shared game lives on.</summary>
        [Fact]
        public void ExitClosesTheGame()
        {
            game.Open(new TitleScreen());
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.DPadUp);
            InputState input = new InputState();
            // Unlike Hold, only the current state has A down and the last state keeps its default
            // with no buttons, so A is down now and was up before.
            input.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);
            game.Top.HandleInput(input);
            FieldInfo shouldExit = typeof(Game).GetField("_shouldExit", Private);
            Assert.True((bool)shouldExit.GetValue(game.Game));
            shouldExit.SetValue(game.Game, false);
            FontManager.LoadContent(game.Game.Content);
        }

        [Fact]
        public void PurchaseSignsInThenShowsTheUnableToPurchaseBox()
        {
            SignOutAll();
            game.Open(new TitleScreen());
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.A);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            // The first A only signs in, so the title must still be on top; the box comes only
            // with the second A.
            Assert.IsType<TitleScreen>(game.Top);
            game.Press(Buttons.A);
            game.WaitFor<UnableToPurchaseMessageBox>();
            game.Press(Buttons.A);
            game.Frames(10);
            Assert.IsType<TitleScreen>(game.Top);
        }

        [Fact]
        public void PauseResumesAndQuitsToTheTitle()
        {
            OnePlayer();
            LevelOne level = game.Open(new LevelOne());
            game.Press(Buttons.Start);
            game.WaitFor<PauseMenuScreen>();
            game.Press(Buttons.A);
            // Forty frames give the pause menu time to close, so the level is back on top and
            // active.
            game.Frames(40);
            Assert.Same(level, game.Top);
            Assert.Equal(ScreenState.Active, level.ScreenState);

            // Back opens the same pause menu as Start.
            game.Press(Buttons.Back);
            game.WaitFor<PauseMenuScreen>();
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            game.WaitFor<TitleScreen>();
            Assert.Empty(Global.Players);
        }

        [Fact]
        public void LosingTheLastLifeShowsGameOverThenTheTitle()
        {
            OnePlayer();
            LevelOne level = game.Open(new LevelOne());
            PaperAirplane plane = Global.Players[0].PaperAirPlane;
            plane.PlayerLives = 0;
            plane.LevelDeath(false);
            // One update carrying 3.1 seconds of game time, in place of many frames, must take the
            // level from the lost last life to the game-over screen.
            level.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(3.1)), false, false);
            GameOverScreen over = game.WaitFor<GameOverScreen>();
            over.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(3.6)), false, false);

            // One load takes it to the title, though the screen is still updated while it fades.
            var loads = new System.Collections.Generic.HashSet<GameScreen>();
            // For up to 600 frames, every LoadingScreen on the stack is gathered. The set keeps
            // each instance once, so one screen seen over many frames counts once, and
            // Assert.Single fails if a second load was started.
            for (int i = 0; i < 600 && !game.Screens.GetScreens().OfType<TitleScreen>().Any(); i++)
            {
                loads.UnionWith(game.Screens.GetScreens().OfType<LoadingScreen>());
                game.Frames(1);
            }
            game.WaitFor<TitleScreen>();
            Assert.Single(loads);
        }

        [Fact]
        public void EndOfTrialPurchaseSellsNothingAndExitGoesToTheTitle()
        {
            SignOutAll();
            EndOfTrialScreen end = game.Open(new EndOfTrialScreen());
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            // Now signed in, A attempts the purchase; the end screen must stay on top and trial
            // mode must stay on.
            game.Press(Buttons.A);
            game.Frames(10);
            Assert.Same(end, game.Top);
            Assert.True(Guide.IsTrialMode);

            // DPadUp moves back to the exit entry.
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.A);
            game.WaitFor<TitleScreen>();
        }
    }
}
