/*
 * Tests the static InputManagerMulti and InputManager by feeding each Update call a frame of four
 * pad states and one keyboard state, then asking for edge-triggered presses and actions. A press
 * counts only when the previous frame lacked it, so every test opens with an idle frame. Because
 * the managers are static, their previous-frame state and the controlling player carry across
 * tests. That is why the controlling player is put back afterwards.
 */
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BTZ.Tests
{
    public class InputTests
    {
        /// <summary>
        /// Both sticks centred, both triggers at zero and no buttons held: the neutral pad for
        /// every slot that a test is not driving.
        /// </summary>
        private static readonly GamePadState Idle = Pad(Vector2.Zero);

        /// <summary>
        /// Pads 0 to 3, all idle except the given one.
        /// </summary>
        private static GamePadState[] Pads(int player, GamePadState state)
        {
            // Slots are indexed by player 0 to 3, so any other player value throws
            // IndexOutOfRangeException on the next line.
            GamePadState[] pads = { Idle, Idle, Idle, Idle };
            pads[player] = state;
            return pads;
        }

        private static GamePadState Pad(Vector2 leftStick, params Buttons[] buttons)
        {
            // Arguments are left stick, right stick, left trigger, right trigger and held buttons,
            // so these helpers only ever vary the left stick and the buttons.
            return new GamePadState(leftStick, Vector2.Zero, 0f, 0f, buttons);
        }

        [Fact]
        public void APressIsTriggeredOnceWhileHeld()
        {
            // The idle frame clears any A or Up left held by an earlier test, so the next frame
            // reads as a fresh press.
            InputManagerMulti.Update(Pads(0, Idle), new KeyboardState());
            InputManagerMulti.Update(Pads(0, Pad(Vector2.Zero, Buttons.A)), new KeyboardState(Keys.Up));
            Assert.True(InputManagerMulti.IsGamePadATriggered(0));
            Assert.True(InputManagerMulti.IsKeyTriggered(Keys.Up));

            // Both the previous and the current frame now hold A and Up, so neither counts as
            // triggered.
            InputManagerMulti.Update(Pads(0, Pad(Vector2.Zero, Buttons.A)), new KeyboardState(Keys.Up));
            Assert.False(InputManagerMulti.IsGamePadATriggered(0));
            Assert.False(InputManagerMulti.IsKeyTriggered(Keys.Up));
        }

        [Fact]
        public void ActionsComeFromPadButtonsAndTheLeftStick()
        {
            InputManagerMulti.Update(Pads(1, Idle), new KeyboardState());
            // Keyboard Down in the same frame does not give player 1 a CursorDown, so that
            // player's actions here come from pad 1 alone.
            InputManagerMulti.Update(Pads(1, Pad(Vector2.Zero, Buttons.A)), new KeyboardState(Keys.Down));
            Assert.True(InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, 1));
            Assert.False(InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, 1));

            // The previous frame held A but not DPadDown, so the d-pad press is new.
            InputManagerMulti.Update(Pads(1, Pad(Vector2.Zero, Buttons.DPadDown)), new KeyboardState());
            Assert.True(InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, 1));

            InputManagerMulti.Update(Pads(1, Idle), new KeyboardState());
            // Negative Y is down on an XNA stick; a push of 0.3 stays below the CursorDown
            // threshold, and 0.9 passes it.
            InputManagerMulti.Update(Pads(1, Pad(new Vector2(0f, -0.3f))), new KeyboardState());
            Assert.False(InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, 1));
            // The frame before did not count as down, so crossing the threshold now triggers.
            InputManagerMulti.Update(Pads(1, Pad(new Vector2(0f, -0.9f))), new KeyboardState());
            Assert.True(InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, 1));
        }

        [Fact]
        public void TheControllingPlayersPadAnswersB()
        {
            // PlayerIndex.Three has enum value 2, so pad slot 2 becomes the one that InputManager
            // reads.
            InputManager.setControllingPlayer(PlayerIndex.Three);
            try
            {
                InputManager.Update(Pads(0, Idle), new KeyboardState());
                // B on pad 0 is ignored because pad 0 no longer belongs to the controlling player.
                InputManager.Update(Pads(0, Pad(Vector2.Zero, Buttons.B)), new KeyboardState());
                Assert.False(InputManager.IsGamePadBTriggered());

                // Pad 2 was idle in both earlier frames, so this B is a new press, and it also
                // counts as the Back action.
                InputManager.Update(Pads(2, Pad(Vector2.Zero, Buttons.B)), new KeyboardState());
                Assert.True(InputManager.IsGamePadBTriggered());
                Assert.True(InputManager.IsActionTriggered(InputManager.Action.Back));
            }
            finally
            {
                // Restored in finally so that a failed assertion cannot leave later tests reading
                // pad slot 2.
                InputManager.setControllingPlayer(PlayerIndex.One);
            }
        }
    }
}
