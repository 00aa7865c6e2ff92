/*
 * End-to-end tests for levels four and five, plus a check that a JumpingFish and an
 * OctopusTentacle can be used more than once. The level tests start a level through the shared
 * GameFixture and chain game.Play calls, each given a condition. The asserts after each call check
 * camera and boss state once that call returns. The calls follow the level's own sequence: camera
 * stop at 3200, boss fight at 6400, level over, exit, then the next screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class LevelFourFiveTests
    {
        readonly GameFixture game;

        /// <summary>
        /// xUnit passes in the one GameFixture shared by every class in the "game" collection, so
        /// Camera, Global.Players and the screen stack carry over between tests.
        /// </summary>
        public LevelFourFiveTests(GameFixture game) { this.game = game; }

        [Fact]
        public void LevelFourRunsThroughBatBallsAndAlligatorToLevelFive()
        {
            LevelFour level = game.StartLevel(new LevelFour());

            game.Play(level, () => GameObject.GameObjects.OfType<BatBall>().Any());
            // The camera must be held at 3200 while the bat balls are out; the next Play call
            // waits for it to be released and move past.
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

        /// <summary>A fish or a tentacle brought in again after its first run starts that run afresh.</summary>
        [Fact]
        public void FishAndTentacleUsedAgainStartAfresh()
        {
            game.StartLevel(new LevelFive());
            // 166667 ticks of 100 ns is about 16.7 ms, one sixtieth of a second, so each Update
            // advances one frame.
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(166667));

            JumpingFish fish = new JumpingFish();
            for (int jump = 0; jump < 2; jump++)
            {
                fish.Position = new Vector2(Camera.Position.X + 600, Camera.Position.Y + 330);
                fish.Initialize();
                float aim = fish.Rotation;
                fish.Update(step);
                Assert.Equal(aim, fish.Rotation, 4); // no gravity yet
                for (int i = 0; i < 60; i++)
                    fish.Update(step);
                // Killing the fish ends its run, so the next pass of the loop brings the same
                // object in again.
                fish.Die(fish, true);
            }

            OctopusTentacle tentacle = new OctopusTentacle();
            for (int appearance = 0; appearance < 2; appearance++)
            {
                tentacle.Initialize();
                tentacle.Position.X = Camera.Position.X;
                // The 600-frame cap ends the loop even if Ascend never turns false; the 60 frames
                // after it must still leave the tentacle at a Y of 25 or less.
                for (int i = 0; i < 600 && tentacle.Ascend; i++)
                    tentacle.Update(step);
                for (int i = 0; i < 60; i++)
                    tentacle.Update(step);
                Assert.True(tentacle.Position.Y <= 25, "the tentacle sank without holding at the top");
                // Capped again at 600 frames; nothing in the test hits the tentacle, so it must
                // end its appearance by itself.
                for (int i = 0; i < 600 && tentacle.IsAlive; i++)
                    tentacle.Update(step);
                Assert.False(tentacle.IsAlive);
            }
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
            // Level five has no next level: its exit must reach TheEndScreen, and that screen must
            // then give way to the title.
            game.WaitFor<TheEndScreen>();
            game.WaitFor<TitleScreen>();
        }
    }
}
