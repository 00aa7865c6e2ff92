using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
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

        /// <summary>
        /// One player, or two in co-op, whose planes are set up as an earlier level leaves them, in
        /// this level.
        /// </summary>
        public T StartLevel<T>(T level, int players = 1) where T : GameScreen
        {
            Global.Players.Clear();
            Global.IsTwoPlayers = players == 2;
            PaperAirplane.Red_PaperAirplane_InUse = false;
            for (int i = 0; i < players; i++)
            {
                Global.Players.Add(new Player("Player " + (i + 1), (PlayerIndex)i));
                PaperAirplane plane = Global.Players[i].PaperAirPlane;
                plane.Initialize();
                plane.Die(plane, true);
            }
            return Open(level);
        }

        /// <summary>
        /// Plays a level faster than real time, in 1/60 s steps of its own HandleInput, Update and
        /// Draw, until the condition holds. The player is kept alive, and twice a second every
        /// enemy in view (all, while a stop waits for them) is shot with the player's paper balls
        /// through its own Touch. Once the
        /// level is over the plane flies right.
        /// </summary>
        public void Play(GameScreen level, Func<bool> until)
        {
            PaperAirplane plane = Global.Players[0].PaperAirPlane;
            for (int i = 0; !until(); i++)
            {
                Assert.True(i < 40000, "stuck at camera X " + Camera.Position.X);
                plane.PlayerLives = 2;
                if (plane.IsAlive)
                    plane.HitPoints = 1000;
                if (i % 30 == 0)
                    foreach (Enemy enemy in GameObject.GameObjects.OfType<Enemy>().Where(e => Camera.IsInView(e.Position) || Camera.IsLocked && !Camera.EventReady).ToList())
                        for (int shot = 0; shot < 10 && enemy.IsAlive; shot++)
                            enemy.Touch(new PaperBallProjectile(Projectile.ProjectileType.PlayerProjectile, plane, enemy.Position, Vector2.UnitX, 5));

                InputState input = new InputState();
                input.CurrentGamePadStates[0] = input.LastGamePadStates[0] =
                    new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Camera.LevelOver ? Buttons.DPadRight : Buttons.A);
                level.HandleInput(input);
                GameTime step = new GameTime(TimeSpan.FromTicks(i * 166667L), TimeSpan.FromTicks(166667));
                level.Update(step, false, false);

                // Draw places the collision boxes; a tiny viewport keeps the software renderer quick.
                if (i % 2 == 0)
                {
                    Viewport viewport = Game.GraphicsDevice.Viewport;
                    Game.GraphicsDevice.Viewport = new Viewport(0, 0, 8, 8);
                    level.Draw(step);
                    Game.GraphicsDevice.Viewport = viewport;
                }
                FrameworkDispatcher.Update(); // frees finished sounds, as a game frame does
            }
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
