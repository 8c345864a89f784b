using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// The previous and current state of the four pads and the keyboard. A control is triggered
    /// when it is down in the current state and was not in the previous one, so a held control
    /// counts once.
    /// </summary>
    internal class InputStates
    {
        /// <summary>
        /// Sticks and triggers count as pressed past this value.
        /// </summary>
        public const float Threshold = 0.5f;

        private GamePadState[] previousPads = new GamePadState[4];
        private GamePadState[] currentPads = new GamePadState[4];
        private KeyboardState previousKeys;
        private KeyboardState currentKeys;

        public static GamePadState[] ReadPads()
        {
            GamePadState[] pads = new GamePadState[4];
            for (int i = 0; i < pads.Length; i++)
            {
                pads[i] = GamePad.GetState((PlayerIndex)i);
            }
            return pads;
        }

        public void Update(GamePadState[] pads, KeyboardState keys)
        {
            previousPads = currentPads;
            currentPads = pads;
            previousKeys = currentKeys;
            currentKeys = keys;
        }

        /// <summary>
        /// Takes the devices' present state as both previous and current, so a control already
        /// held is not a press.
        /// </summary>
        public void Start()
        {
            GamePadState[] pads = ReadPads();
            KeyboardState keys = Keyboard.GetState();
            Update(pads, keys);
            Update(pads, keys);
        }

        public bool IsConnected(int player)
        {
            return currentPads[player].IsConnected;
        }

        public bool IsTriggered(int player, Func<GamePadState, bool> isDown)
        {
            return isDown(currentPads[player]) && !isDown(previousPads[player]);
        }

        public bool IsButtonTriggered(int player, Buttons button)
        {
            return IsTriggered(player, state => state.IsButtonDown(button));
        }

        public bool IsKeyTriggered(Keys key)
        {
            return currentKeys.IsKeyDown(key) && !previousKeys.IsKeyDown(key);
        }
    }

    /// <summary>
    /// Input of the controlling player, the one who pressed start.
    /// </summary>
    public static class InputManager
    {
        public enum Action
        {
            Back
        }

        private static InputStates states = new InputStates();

        public static PlayerIndex controllingPlayer { get; private set; } = PlayerIndex.One;

        public static void Initialize()
        {
            states.Start();
        }

        public static void Update(GameTime gameTime)
        {
            Update(InputStates.ReadPads(), Keyboard.GetState());
        }

        /// <summary>
        /// Moves the given pad and keyboard states in as the current ones.
        /// </summary>
        internal static void Update(GamePadState[] pads, KeyboardState keys)
        {
            states.Update(pads, keys);
        }

        public static void setControllingPlayer(PlayerIndex player)
        {
            controllingPlayer = player;
        }

        /// <summary>
        /// Back is the B button of the controlling player's pad.
        /// </summary>
        public static bool IsActionTriggered(Action action)
        {
            return action == Action.Back && IsGamePadBTriggered();
        }

        public static bool IsGamePadBTriggered()
        {
            return states.IsButtonTriggered((int)controllingPlayer, Buttons.B);
        }

        public static bool IsKeyTriggered(Keys key)
        {
            return states.IsKeyTriggered(key);
        }
    }

    /// <summary>
    /// Input of every player; player i plays with pad i. Actions map to pad buttons only: the
    /// keyboard is read only through IsKeyTriggered.
    /// </summary>
    public static class InputManagerMulti
    {
        public enum Action
        {
            Ok,
            Back,
            CursorUp,
            CursorDown,
            ExitGame
        }

        private static InputStates states = new InputStates();
        private static float[] vibrationMsLeft = new float[4];

        public static void Initialize()
        {
            states = new InputStates();
            vibrationMsLeft = new float[4];
        }

        /// <summary>
        /// Player i plays with pad i, so there is nothing to pair: this takes the pads' present
        /// state as the start, so a button held while the game starts is not a press.
        /// </summary>
        public static void setUpControllingPlayers()
        {
            states.Start();
        }

        public static void Update(GameTime gameTime)
        {
            for (int i = 0; i < vibrationMsLeft.Length; i++)
            {
                if (vibrationMsLeft[i] > 0)
                {
                    vibrationMsLeft[i] -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (vibrationMsLeft[i] <= 0)
                    {
                        GamePad.SetVibration((PlayerIndex)i, 0f, 0f);
                    }
                }
            }
            Update(InputStates.ReadPads(), Keyboard.GetState());
        }

        /// <summary>
        /// Moves the given pad and keyboard states in as the current ones.
        /// </summary>
        internal static void Update(GamePadState[] pads, KeyboardState keys)
        {
            states.Update(pads, keys);
        }

        /// <summary>
        /// Runs the pad's motors for durationMs milliseconds, then stops them.
        /// </summary>
        public static void setVibration(float leftMotor, float rightMotor, float durationMs, int player)
        {
            GamePad.SetVibration((PlayerIndex)player, leftMotor, rightMotor);
            vibrationMsLeft[player] = durationMs;
        }

        public static bool IsGamePadConnected(int player)
        {
            return states.IsConnected(player);
        }

        public static bool IsActionTriggered(Action action, int player)
        {
            switch (action)
            {
                case Action.Ok:
                    return IsGamePadATriggered(player);
                case Action.Back:
                    return IsGamePadBTriggered(player);
                case Action.CursorUp:
                    return IsGamePadDPadUpTriggered(player) || IsGamePadLeftStickUpTriggered(player);
                case Action.CursorDown:
                    return IsGamePadDPadDownTriggered(player) || IsGamePadLeftStickDownTriggered(player);
                case Action.ExitGame:
                    return IsGamePadBackTriggered(player);
            }
            return false;
        }

        public static bool IsKeyTriggered(Keys key)
        {
            return states.IsKeyTriggered(key);
        }

        public static bool IsGamePadATriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.A);
        }

        public static bool IsGamePadBTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.B);
        }

        public static bool IsGamePadXTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.X);
        }

        public static bool IsGamePadYTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.Y);
        }

        public static bool IsGamePadBackTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.Back);
        }

        public static bool IsGamePadStartTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.Start);
        }

        public static bool IsGamePadLeftShoulderTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.LeftShoulder);
        }

        public static bool IsGamePadRightShoulderTriggered(int player)
        {
            return states.IsButtonTriggered(player, Buttons.RightShoulder);
        }

        public static bool IsGamePadDPadUpTriggered(int player)
        {
            return states.IsTriggered(player, state => state.DPad.Up == ButtonState.Pressed);
        }

        public static bool IsGamePadDPadDownTriggered(int player)
        {
            return states.IsTriggered(player, state => state.DPad.Down == ButtonState.Pressed);
        }

        public static bool IsGamePadLeftStickUpTriggered(int player)
        {
            return states.IsTriggered(player, state => state.ThumbSticks.Left.Y > InputStates.Threshold);
        }

        public static bool IsGamePadLeftStickDownTriggered(int player)
        {
            return states.IsTriggered(player, state => state.ThumbSticks.Left.Y < -InputStates.Threshold);
        }

        public static bool IsGamePadLeftTriggerTriggered(int player)
        {
            return states.IsTriggered(player, state => state.Triggers.Left > InputStates.Threshold);
        }

        public static bool IsGamePadRightTriggerTriggered(int player)
        {
            return states.IsTriggered(player, state => state.Triggers.Right > InputStates.Threshold);
        }
    }
}
