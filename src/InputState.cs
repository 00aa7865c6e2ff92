/*
 * Tracks this frame's and last frame's keyboard and gamepad states for four players, so callers
 * can tell fresh presses from held buttons. Update must run once per frame before any query. It
 * shifts the current states into the last-state arrays, reads new ones, then folds the keyboard
 * into player one's pad state. Because of that merge, every query sees keyboard keys as pad
 * buttons for player one. The named helpers all reduce to IsNewButtonPress or IsHoldingDownButton
 * over one or two buttons, and a null player makes them check all four pads in order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    //An enhanced input state(keyboard/gp) class.

    public class InputState
    {
        /// <summary>
        /// Sets the size of every per-player array; slots 0 to 3 line up with PlayerIndex One to
        /// Four through the casts below.
        /// </summary>
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// A slot is set once its pad reports connected and is never cleared here, so false means
        /// that pad has not been seen since this object was made.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        /// <summary>
        /// The keys that stand for player one's pad buttons, each beside the button it presses.
        /// </summary>
        static readonly Keys[] PadKeys = { Keys.Space, Keys.Enter, Keys.Escape, Keys.Escape, Keys.X, Keys.Y, Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        /// <summary>
        /// Must be at least as long as PadKeys, because WithKeyboard indexes both arrays with one
        /// counter and a shorter array would throw.
        /// </summary>
        static readonly Buttons[] PadButtons = { Buttons.A, Buttons.Start, Buttons.B, Buttons.Back, Buttons.X, Buttons.Y, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            LastKeyboardStates = new KeyboardState[MaxInputs];

            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {

                // Copying before reading makes the last arrays hold the previous Update's values.
                // Player one's copy is the merged state, so keyboard presses get press and hold
                // detection too.
                LastGamePadStates[i] = CurrentGamePadStates[i];
                LastKeyboardStates[i] = CurrentKeyboardStates[i];

                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                // There is one keyboard, so all four slots get the same reading.
                CurrentKeyboardStates[i] = Keyboard.GetState();

                // Keep track of whether a gamepad has ever been
                // connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }

            // The keyboard counts as player one's pad. Set after the connection check, so keys
            // alone never mark a pad as connected.
            CurrentGamePadStates[0] = WithKeyboard(CurrentGamePadStates[0], CurrentKeyboardStates[0]);
        }

        /// <summary>
        /// The pad's state with the buttons of the pressed keys added; the pad's own when none is.
        /// </summary>
        static GamePadState WithKeyboard(GamePadState pad, KeyboardState keyboard)
        {
            Buttons buttons = 0;
            // Escape appears twice in PadKeys, so holding it sets both B and Back.
            for (int k = 0; k < PadKeys.Length; k++)
            {
                if (keyboard.IsKeyDown(PadKeys[k]))
                    buttons |= PadButtons[k];
            }

            // With no mapped key down, the pad state is passed back exactly as read.
            if (buttons == 0)
                return pad;

            // Adds every button the pad reports down, so pad and keyboard presses combine. For
            // example, Space and Up held while the pad holds X gives A, DPadUp and X.
            foreach (Buttons button in Enum.GetValues(typeof(Buttons)))
            {
                if (pad.IsButtonDown(button))
                    buttons |= button;
            }

            // The rebuilt state keeps the pad's stick and trigger values; only the button set
            // changes.
            return new GamePadState(pad.ThumbSticks.Left, pad.ThumbSticks.Right, pad.Triggers.Left, pad.Triggers.Right, buttons);
        }

        #region Member Methods

        /// <summary>
        /// True only on the Update where the button went from up to down. With a null player it
        /// tries One to Four and stops at the first match, leaving playerIndex set to that player.
        /// If none matches, playerIndex ends as Four, written by the last call.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// True only when the button was down on both of the last two Updates, so it stays false on
        /// the first frame of a press. A null player is handled as in IsNewButtonPress.
        /// </summary>
        public bool IsHoldingDownButton(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonDown(button));
            }
            else
            {
                return (IsHoldingDownButton(button, PlayerIndex.One, out playerIndex) || IsHoldingDownButton(button, PlayerIndex.Two, out playerIndex) || IsHoldingDownButton(button, PlayerIndex.Three, out playerIndex) || IsHoldingDownButton(button, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // With the keyboard merged into player one, Space or Enter also selects.
            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));
        }

        public bool IsPressStart(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }


        public bool IsPressLeft(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Arrow keys reach this method through the DPad buttons; the thumbstick test uses only
            // the pad's own stick.
            return (IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex));
        }

        public bool IsPressingLeft(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsHoldingDownButton(Buttons.DPadLeft, controllingPlayer, out playerIndex) || IsHoldingDownButton(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex));
        }

        public bool IsPressRight(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex));
        }

        public bool IsPressingRight(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsHoldingDownButton(Buttons.DPadRight, controllingPlayer, out playerIndex) || IsHoldingDownButton(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex));
        }

        public bool IsPressUp(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex));
        }

        public bool IsPressingUp(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsHoldingDownButton(Buttons.DPadUp, controllingPlayer, out playerIndex) || IsHoldingDownButton(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex));
        }

        public bool IsPressDown(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex));
        }

        public bool IsPressingDown(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsHoldingDownButton(Buttons.DPadDown, controllingPlayer, out playerIndex) || IsHoldingDownButton(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex));
        }

        public bool IsPressA(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        public bool IsPressB(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }

        public bool IsPressX(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.X, controllingPlayer, out playerIndex);
        }

        public bool IsPressingX(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsHoldingDownButton(Buttons.X, controllingPlayer, out playerIndex);
        }

        public bool IsPressingA(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsHoldingDownButton(Buttons.A, controllingPlayer, out playerIndex);
        }

        public bool IsPressY(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.Y, controllingPlayer, out playerIndex);
        }


        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape maps to both B and Back, so it cancels through the first test.
            return (IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) || IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex));
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            // The matching player is discarded; callers learn only whether an allowed pad pressed.
            return (IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out p) || IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out p));
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out p) || IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out p));
        }


        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            // From the keyboard, either Escape or Enter pauses.
            return (IsNewButtonPress(Buttons.Back, controllingPlayer, out p) || IsNewButtonPress(Buttons.Start, controllingPlayer, out p));
        }

        #endregion


    }
}
