/*
 * Holds one shared camera for the whole game as static state. Update applies any pending shake,
 * counts down a lock or scrolls right by a fixed step, then clamps Position to the play area.
 * GetCameraTransformation turns Position into a draw matrix that puts it at the viewport center,
 * and IsInView tests points against a box around that same center. ShakeCamera and LockCamera only
 * set fields, and their effect shows on later Update calls, which run their timers on elapsed game
 * time. When a lock runs out, Update also clears the event flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace PaperSky
{
    public static class Camera
    {
        //Position of the Camera in World.
        public static Vector2 Position = Vector2.Zero;
        public static Vector2 OldPosition = Vector2.Zero;

        public static bool IsLocked = false;
        public static float LockDuration = 0;

        public static bool Shake = false;
        public static float Zoom = 1f;

        public static int LeftSafeArea = 0;
        public static int RightSafeArea = 0;
        public static int TopSafeArea = 0;
        public static int BottomSafeArea = 0;
        public static Rectangle PlayArea = Rectangle.Empty;

        public static Rectangle TvViewPort = Rectangle.Empty;

        public static float ShakeInterval = 0f;
        public static float ShakeDuration = 0f;
        public static int ShakeStrength = 0;

        public static bool EventActive = false;
        public static bool EventReady = false;

        public static bool BossFight = false;
        public static bool LevelOver = false;

        public static bool StopInput = false;
        public static bool StopEnemies = false;

        public static bool StopEnemyCounter = false;

    

        public static void Update(GameTime gameTime)
        {

            if (Shake)
            {
                Vector2 shakeVector = Vector2.Zero;
                // Each axis jitters up to 1.25 * ShakeStrength either way. The offset is added to
                // Position and never undone, so a shake can leave the camera a little displaced.
                // The Y part is cleared by the clamp below.
                shakeVector.X += (float)((Global.GlobalRandom.NextDouble() - 0.5) * 2.5 * ShakeStrength);
                shakeVector.Y += (float)((Global.GlobalRandom.NextDouble() - 0.5) * 2.5 * ShakeStrength);

                Position += shakeVector;

                ShakeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (ShakeInterval > ShakeDuration)
                {
                    ShakeInterval = 0;
                    Shake = false;
                }
            }


            //keep camera stationary for a particular duration.
            if (IsLocked && LockDuration > 0)
            {

                // A lock started with a duration of zero or less skips this countdown, and because
                // it is locked it also gets no scroll below, so Update never releases it.
                LockDuration -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Release happens only once the countdown drops below zero. The extra unit and the
                // cleared event flags come in the same step as the unlock.
                if (LockDuration < 0)
                {
                    IsLocked = false;
                    LockDuration = 0;

                    Position.X += 1;
                    EventActive = false;
                    StopEnemyCounter = false;
                    EventReady = false;
                }
            }
            else
            {
                // Scroll speed is per call, not per second, so 60 updates move the camera 30 units
                // whatever the frame time.
                if (!IsLocked)
                    Position.X += 0.5f;
            }


            //limit the camera
            if (Position.X < 0) Position.X = 0;
            // Position is the screen center, so this stops the center half a screen width before
            // PlayArea.Right.
            if (Position.X > PlayArea.Right - Global.ScreenWidth / 2) Position.X = PlayArea.Right - Global.ScreenWidth / 2;
            if (Position.Y > 0) Position.Y = 0;
            if (Position.Y < 0) Position.Y = 0;

        }

        public static Matrix GetCameraTransformation(GraphicsDevice graphicsDevice)
        {
            // Moves Position to the origin, scales by Zoom, then moves the origin to the viewport
            // center. For example, Position (1000, 0), Zoom 1 and a 1280 by 720 viewport put world
            // point (1000, 0) at screen point (640, 360).
            return Matrix.CreateTranslation(new Vector3(-Position.X, -Position.Y, 0)) *
                   Matrix.CreateRotationZ(0f)*
                   Matrix.CreateScale(new Vector3(Zoom, Zoom, 0))*
                   Matrix.CreateTranslation(new Vector3(graphicsDevice.Viewport.Width*0.5f, graphicsDevice.Viewport.Height*0.5f, 0));
        }


        public static Vector2 GetScreenPostion(Vector2 worldPosition)
        {
            // Shifts only by half the screen size and does not use Position; on a 1280 by 720
            // screen, (640, 360) becomes (0, 0).
            return worldPosition + new Vector2(-Global.ScreenWidth / 2, -Global.ScreenHeight / 2);
        }

        //Shake Camera
        public static void ShakeCamera(float Duration, int strength)
        {
            // ShakeInterval is not reset here, so a call during a shake swaps the duration and
            // strength but keeps the time already run.
            ShakeDuration = Duration;
            ShakeStrength = strength;
            Shake = true;

        }

        public static void LockCamera(float Duration)
        {
            // A call while already locked is ignored, so it cannot lengthen or shorten a running
            // lock.
            if (!IsLocked)
            {
                IsLocked = true;
                LockDuration = Duration;
            }
        }

        public static bool IsInView(Vector2 position)
        {
            // The comparisons are strict, so a point exactly on an edge of the box counts as out
            // of view.
            if (position.X > (Camera.Position.X - 740) && position.X < (Camera.Position.X + 640) && position.Y > (Camera.Position.Y - 360) && position.Y < (Camera.Position.Y + 360))
                return true;
            else
                return false;
        }
    }
}
