using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BTZ.Tests
{
    /// <summary>
    /// Runs the one game window the program makes and steps it frame by frame with a chosen frame
    /// time: each frame pumps the window's events, then runs the game's own Update and Draw.
    /// </summary>
    static class TestGame
    {
        static BTZ game;
        static TimeSpan total;
        static MethodInfo update = typeof(Game).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        static MethodInfo draw = typeof(Game).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        static object platform;
        static MethodInfo pump;

        public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "btz-tests-" + Environment.ProcessId);

        public static BTZ Game
        {
            get
            {
                if (game == null)
                {
                    Environment.SetEnvironmentVariable("BTZ_SAVE_DIR", SaveDir);
                    game = BTZ.getInstance();
                    game.RunOneFrame();
                    platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                    pump = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
                }
                return game;
            }
        }

        public static KeyboardGamePad Pad
        {
            get { return Game.Components.OfType<KeyboardGamePad>().First(); }
        }

        /// <summary>
        /// Runs count frames of ms milliseconds each; only the last one is drawn unless drawAll.
        /// </summary>
        public static void Frames(int count, double ms = 1000.0 / 60, bool drawAll = false)
        {
            BTZ g = Game;
            for (int i = 0; i < count; i++)
            {
                pump.Invoke(platform, null);
                TimeSpan elapsed = TimeSpan.FromMilliseconds(ms);
                total += elapsed;
                GameTime gameTime = new GameTime(total, elapsed);
                update.Invoke(g, new object[] { gameTime });
                if (drawAll || i == count - 1)
                {
                    draw.Invoke(g, new object[] { gameTime });
                }
            }
        }

        /// <summary>
        /// Presses a button on player one's pad for one frame and releases it.
        /// </summary>
        public static void Press(Buttons button)
        {
            Pad.SetButton(button, true);
            Frames(1);
            Pad.SetButton(button, false);
            Frames(1);
        }

        public static GameScreen[] Screens
        {
            get { return BTZ.screenManager.GetScreens(); }
        }

        public static T Top<T>() where T : GameScreen
        {
            return Screens.OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// Clears the screen stack and starts a fresh main menu, as the program does at start.
        /// </summary>
        public static MainMenuScreen NewMainMenu()
        {
            Frames(1);
            foreach (GameComponent c in Game.Components.OfType<DemoModeComponent>().ToList())
            {
                Game.Components.Remove(c);
            }
            BTZ.screenManager.RemoveAllScreens();
            MainMenuScreen menu = new MainMenuScreen();
            BTZ.screenManager.AddScreen(menu);
            return menu;
        }

        /// <summary>
        /// A fresh main menu, past its logo, with Start pressed: player one is joined.
        /// </summary>
        public static MainMenuScreen MainMenuJoined()
        {
            MainMenuScreen menu = NewMainMenu();
            Frames(160, 100);
            Press(Buttons.Start);
            Frames(5);
            return menu;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
        }
    }
}
