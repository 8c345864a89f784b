using System;
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BTZ {
    /// <summary>
    /// Owns the stack of game screens: the last entry in the list is the topmost screen, updated
    /// first and drawn last.
    /// </summary>
    public class ScreenManager : DrawableGameComponent {
        #region winstuff
        static public Texture2D menuBG;
        static public Texture2D screenBG;
        static public Vector2 screenBGOrigin;
        static public Vector2 screenBGPosition = new Vector2(GameProperties.ScreenCenterPoint.X, 420);

        SpriteBatch spriteBatch;

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

            bool isInitialized;

            bool traceEnabled;

            public SpriteBatch SpriteBatch {
                get { return spriteBatch; }
            }

            public bool TraceEnabled {
                get { return traceEnabled; }
                set { traceEnabled = value; }
            }

            /// <summary>
            /// Initializes a new instance of this class, which manages GameScreen instances.
            /// </summary>
            public ScreenManager(Game game)
                : base(game) {}

        /// <summary>
            /// Initializes the screen manager component.
            /// </summary>
            public override void Initialize() {
                base.Initialize();
                isInitialized = true;
            }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent() {

            ContentManager content = Game.Content;
           

            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens) {
                screen.LoadContent();
            }
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent() {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens) {
                screen.UnloadContent();
            }
        }

        #endregion
        
        #region updating

        public override void Update(GameTime gameTime) {

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();
            foreach (GameScreen screen in screens) {
                screensToUpdate.Add(screen);
            }

            // Starting as "focused elsewhere" when the game window is inactive means no screen
            // gets input that frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0) {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Popping from the end walks the stack top-down, so the topmost visible screen is
                // the first one offered input.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens transitioning on or active can take input or cover those beneath;
                // screens transitioning off or hidden pass both flags through unchanged.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active) {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus) {
                        screen.HandleInput();

                        // Once one screen has handled input, every screen below it sees
                        // otherScreenHasFocus and gets no input this frame.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Trace the screens?
            if (traceEnabled)
                TraceScreens();
        }

        /// <summary>
        /// Collects the names of all the screens, for debugging.
        /// </summary>
        void TraceScreens() {
            List<string> screenNames = new List<string>();

            // The collected names are not output anywhere, so turning tracing on has no visible
            // effect.
            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

        }

        #endregion
        #region drawing

        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            spriteBatch.End();

            bool drawGameLogo = true;

            // Drawn bottom-up in list order so upper screens paint over lower ones; hidden screens
            // are skipped.
            foreach (GameScreen screen in screens) {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
                
                // Ends holding the flag of the last non-hidden screen.
                drawGameLogo = screen.DrawGameLogo;
            }
        }

        #endregion
        #region screenstuff

        /// <summary>
        /// Adds a new screen to the screen manamger.
        /// </summary>
        public void AddScreen(GameScreen screen) {
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized) {
                // Before Initialize has run, the screen is only registered; LoadContent later
                // loads every listed screen.
                screen.LoadContent();
            }

            // Guards against adding the same screen twice, which would update and draw it twice
            // per frame.
            if (!screens.Contains(screen)) {
                screens.Add(screen);
            }
        }
        
        /// <summary>
        /// Same setup as AddScreen, but the screen is not put on the stack; pair with
        /// AddScreenImmediate to add it later.
        /// </summary>
        public void InitializeScreen(GameScreen screen) {
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized) {
                screen.LoadContent();
            }
        }

        

        /// <summary>
        /// Adds with no setup and no duplicate check; the screen must already be initialized or it
        /// runs without its manager or content.
        /// </summary>
        public void AddScreenImmediate(GameScreen screen) {
            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen) {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized) {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from this frame's pending list, so a screen removed during Update is
            // not updated after removal.
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// Removes all screens
        /// </summary>
        public void RemoveAllScreens() {
            // Unlike RemoveScreen, no UnloadContent is called on the cleared screens.
            screens.Clear();
            screensToUpdate.Clear();
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens() {
            return screens.ToArray();
        }

        #endregion
    }
}
