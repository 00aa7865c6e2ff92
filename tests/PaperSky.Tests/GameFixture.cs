using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PaperSky.Tests
{
    /// <summary>
    /// One running game for all tests (MonoGame runs one Game at a time), stepped a frame at a
    /// time. Input reaches the top screen as pad states, where a key can't be pressed.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly PaperSky Game = new PaperSky();
        public readonly ScreenManager Screens;

        /// <summary>The screens that came on, in order, from the start up to the title.</summary>
        public readonly List<Type> StartSequence = new List<Type>();

        /// <summary>Starts the game and runs it until the title screen is on, as a player waits.</summary>
        public GameFixture()
        {
            Screens = Game.Components.OfType<ScreenManager>().Single();
            for (int i = 0; i < 1200 && StartSequence.LastOrDefault() != typeof(TitleScreen); i++)
            {
                Game.RunOneFrame();
                foreach (GameScreen screen in Screens.GetScreens())
                    if (screen.ScreenState == ScreenState.Active && StartSequence.LastOrDefault() != screen.GetType())
                        StartSequence.Add(screen.GetType());
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public GameScreen Top { get { return Screens.GetScreens().Last(); } }

        /// <summary>Runs frames until a screen of type T is fully on, and returns it.</summary>
        public T WaitFor<T>(int maxFrames = 600) where T : GameScreen
        {
            for (int i = 0; i < maxFrames; i++)
            {
                T screen = Screens.GetScreens().OfType<T>().FirstOrDefault(s => s.ScreenState == ScreenState.Active && !s.IsExiting);
                if (screen != null)
                    return screen;
                Game.RunOneFrame();
            }
            throw new Xunit.Sdk.XunitException(typeof(T).Name + " did not come on; screens: " +
                string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name)));
        }

        /// <summary>Hands the top screen one frame in which these buttons went down.</summary>
        public void Press(Buttons buttons, PlayerIndex player = PlayerIndex.One)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[(int)player] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            Top.HandleInput(input);
            Game.RunOneFrame();
        }

        /// <summary>Clears every screen and opens this one, as the game's own screens do.</summary>
        public T Open<T>(T screen) where T : GameScreen
        {
            LoadingScreen.Load(Screens, false, null, screen);
            for (int i = 0; i < 600 && !(screen.ScreenState == ScreenState.Active && Screens.GetScreens().Contains(screen)); i++)
                Game.RunOneFrame();
            Assert.Equal(ScreenState.Active, screen.ScreenState);
            return screen;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
