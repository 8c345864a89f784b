// Stands in for a real gamepad, which no machine here has. It attaches an SDL virtual game
// controller through the SDL library that MonoGame ships, so GamePad.GetState sees a connected
// pad (PlayerIndex.One when no real pad is there), and the keyboard drives it:
// left stick W/A/S/D, right stick I/J/K/L, A Space, B B, X X, Y Y, Start Enter, Back Escape,
// shoulders Q/E, triggers Z/C, DPad the arrow keys.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BTZ
{
    public class KeyboardGamePad : GameComponent
    {
        /// <summary>
        /// The axes in SDL's numbering.
        /// </summary>
        public enum Axis
        {
            LeftX,
            LeftY,
            RightX,
            RightY,
            LeftTrigger,
            RightTrigger
        }

        private const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(Sdl)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(Sdl)]
        private static extern void SDL_JoystickUpdate();

        /// <summary>
        /// The buttons in SDL's numbering.
        /// </summary>
        private static readonly Buttons[] sdlButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.Back, Buttons.BigButton, Buttons.Start, Buttons.LeftStick, Buttons.RightStick,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown,
            Buttons.DPadLeft, Buttons.DPadRight };

        private static readonly Keys[] buttonKeys = { Keys.Space, Keys.B, Keys.X, Keys.Y, Keys.Enter,
            Keys.Escape, Keys.Q, Keys.E, Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        private static readonly Buttons[] keyButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.Start, Buttons.Back, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp,
            Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        /// <summary>
        /// Per axis, the keys that push it to -1 and to +1 (stick up is +Y, as GamePad.GetState
        /// reports it).
        /// </summary>
        private static readonly Keys[] axisMinusKeys = { Keys.A, Keys.S, Keys.J, Keys.K, Keys.None, Keys.None };
        private static readonly Keys[] axisPlusKeys = { Keys.D, Keys.W, Keys.L, Keys.I, Keys.Z, Keys.C };

        private IntPtr joystick;
        private HashSet<Keys> heldKeys = new HashSet<Keys>();

        /// <summary>
        /// Attaches the pad here rather than in Initialize: SDL needs an event pump before
        /// MonoGame sees it, and this way it is connected by the game's Initialize. Keys are
        /// taken from the window's key events, which arrive before the game's Update, so a key
        /// and the pad control it drives change in the same frame.
        /// </summary>
        public KeyboardGamePad(Game game)
            : base(game)
        {
            try
            {
                int device = SDL_JoystickAttachVirtual(1, 6, 15, 0);
                if (device >= 0)
                {
                    joystick = SDL_JoystickOpen(device);
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            game.Window.KeyDown += (sender, e) => OnKey(e.Key, true);
            game.Window.KeyUp += (sender, e) => OnKey(e.Key, false);
        }

        /// <summary>
        /// Presses or releases a button; the next GamePad.GetState sees it.
        /// </summary>
        public void SetButton(Buttons button, bool pressed)
        {
            int index = Array.IndexOf(sdlButtons, button);
            if (joystick != IntPtr.Zero && index >= 0)
            {
                SDL_JoystickSetVirtualButton(joystick, index, (byte)(pressed ? 1 : 0));
                SDL_JoystickUpdate();
            }
        }

        /// <summary>
        /// Sets an axis as GamePad.GetState reports it: sticks -1 to 1 with up positive, triggers
        /// 0 to 1. The next GamePad.GetState sees it.
        /// </summary>
        public void SetAxis(Axis axis, float value)
        {
            short raw;
            if (axis >= Axis.LeftTrigger)
            {
                raw = (short)(MathHelper.Clamp(value, 0f, 1f) * 65535f - 32768f);
            }
            else
            {
                float sign = (axis == Axis.LeftY || axis == Axis.RightY) ? -1f : 1f;
                raw = (short)(MathHelper.Clamp(value, -1f, 1f) * sign * 32767f);
            }
            if (joystick != IntPtr.Zero)
            {
                SDL_JoystickSetVirtualAxis(joystick, (int)axis, raw);
                SDL_JoystickUpdate();
            }
        }

        private void OnKey(Keys key, bool down)
        {
            if (key == Keys.None)
            {
                return;
            }
            if (down)
            {
                heldKeys.Add(key);
            }
            else
            {
                heldKeys.Remove(key);
            }
            int button = Array.IndexOf(buttonKeys, key);
            if (button >= 0)
            {
                SetButton(keyButtons[button], down);
            }
            for (int axis = 0; axis < axisPlusKeys.Length; axis++)
            {
                if (key == axisMinusKeys[axis] || key == axisPlusKeys[axis])
                {
                    float value = (heldKeys.Contains(axisPlusKeys[axis]) ? 1f : 0f) - (heldKeys.Contains(axisMinusKeys[axis]) ? 1f : 0f);
                    SetAxis((Axis)axis, value);
                }
            }
        }
    }
}
