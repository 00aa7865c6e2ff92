/*
 * Tests for level one: a full playthrough in both trial and full mode, and two checks on single
 * enemies placed by hand. The playthrough follows the level's stops in order: UFO boss at camera
 * 3200, parachuters at 4500, fan boss at 6400, then the screen the trial flag picks.
 * Guide.IsTrialMode is shared by every test, so a test that changes it puts it back to true in a
 * finally block.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace PaperSky.Tests
{
    [Collection("game")]
    public class LevelOneTests
    {
        readonly GameFixture game;

        public LevelOneTests(GameFixture game) { this.game = game; }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LevelOnePlaysThroughBothBossesToItsEnd(bool trial)
        {
            LevelOne level = game.StartLevel(new LevelOne());
            // Taken before play starts so the level-up check at the end reads this same plane.
            PaperAirplane plane = Global.Players[0].PaperAirPlane;
            Guide.IsTrialMode = trial;
            try
            {
                game.Play(level, () => GameObject.GameObjects.OfType<UFOBoss>().Any());
                Assert.Equal(3200, Camera.Position.X);
                // The UFO boss's death frees the stop and the level scrolls on.
                game.Play(level, () => Camera.Position.X > 3200);

                game.Play(level, () => Camera.Position.X == 4500 && GameObject.GameObjects.OfType<PaperParachuter>().Any());

                game.Play(level, () => Camera.BossFight);
                FanBoss boss = GameObject.GameObjects.OfType<FanBoss>().Single();
                Assert.True(Camera.Position.X == 6400 && boss.IsHarmful);
                game.Play(level, () => Camera.LevelOver);
                Assert.False(boss.IsAlive);
                Assert.True(plane.PlayerLevel > 1, "the kills' experience never levelled the plane up");

                game.Play(level, () => level.IsExiting);
                // A trial run stops after level one at EndOfTrialScreen; a full run goes on to
                // LevelTwo.
                if (trial)
                    game.WaitFor<EndOfTrialScreen>();
                else
                    game.WaitFor<LevelTwo>();
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void AHelicopterRightOnThePlayerStillFlies()
        {
            game.StartLevel(new LevelOne());
            PaperHelicopter enemy = new PaperHelicopter();
            enemy.Initialize();
            // Placed exactly on the plane, so any direction taken from the gap between them is a
            // zero vector, which Vector2.Normalize turns into NaN; one update must leave both
            // position and direction as numbers.
            enemy.Position = Global.Players[0].PaperAirPlane.Position;

            enemy.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromTicks(166667)));

            Assert.False(float.IsNaN(enemy.Position.X) || float.IsNaN(enemy.Direction.X));
        }

        [Fact]
        public void ShotPlusOneUfoSendsTwoXpToItsKiller()
        {
            game.StartLevel(new LevelOne());
            PaperAirplane plane = Global.Players[0].PaperAirPlane;
            PaperUFO_PlusOne ufo = new PaperUFO_PlusOne();
            ufo.Initialize();
            ufo.Position = plane.Position + new Vector2(400, 0);

            // The projectile is a player projectile fired by the plane, which makes the plane the
            // killer; the 120 frames after it give the kill and its reward time to finish.
            ufo.Touch(new PaperBallProjectile(Projectile.ProjectileType.PlayerProjectile, plane, ufo.Position, Vector2.UnitX, 5));
            game.Frames(120);

            Assert.False(ufo.IsAlive);
            Assert.Equal(2, plane.ExpPoints);
            // No XpPoint may be left lying in the world, so both points must already be counted on
            // the plane.
            Assert.Empty(GameObject.GameObjects.OfType<XpPoint>());
        }
    }
}
