/*
 * Shows an in-game pause popup that slides a menu down from above the screen and lets playing
 * gamepads choose between resuming and quitting, with a confirmation step for quitting. It then
 * slides the menu back up and reports the choice. Update drives everything through pauseState:
 * TransIn moves the menu down until TransInComplete switches to Resume, the menu states run
 * HandleMenuInput, and TransOut moves it up until TransOutComplete raises Resume or Quit and exits
 * the screen. The wasResumePressed and wasQuitAreYouSurePressed flags carry the choice from input
 * handling to the end of the slide, and Draw reads the same state to pick between the menu and the
 * confirmation view. LoadContent copies textures from BTZ and MainMenuScreen fields, so those need
 * to be set before it runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using com.dreamwagon.axe;

namespace BTZ
{
    /// <summary>
    /// This screen buttons uh, pauses the in-game screen. natch
    /// </summary>
    class PauseScreen : GameScreen
    {
        /// <summary>
        /// The first two values double as menu selections: selectCounter % 2 is cast straight to
        /// this enum, so Resume must stay at 0 and Quit at 1.
        /// </summary>
        public enum PauseMenuState
        {
            Resume,
            Quit,
            QuitAreYouSure,
            TransIn,
            TransOut
        }
        /// <summary>
        /// The constructor subscribes to both transition events, and Update raises them without a
        /// null check.
        /// </summary>
        public event EventHandler<EventArgs> TransInComplete;
        public event EventHandler<EventArgs> TransOutComplete;
        /// <summary>
        /// HandleMenuInput only starts the slide-out for a choice whose event has a subscriber, so
        /// an unsubscribed choice does nothing.
        /// </summary>
        public event EventHandler<EventArgs> Resume;
        public event EventHandler<EventArgs> Quit;

        /// <summary>
        /// Set when the slide-out starts and read by transitionOutComplete to pick the event; Draw
        /// also reads wasQuitAreYouSurePressed so the confirmation stays visible while it slides
        /// away.
        /// </summary>
        bool wasResumePressed = false;
        bool wasQuitAreYouSurePressed = false;
        /// <summary>
        /// Counts up/down presses, and its parity picks the highlighted entry: 0 gives Resume, 1
        /// gives Quit, 2 gives Resume again.
        /// </summary>
        float selectCounter = 0;
        /// <summary>
        /// Starting in TransIn makes the first Update begin the slide-down.
        /// </summary>
        PauseMenuState pauseState = PauseMenuState.TransIn;

        Color resumeTextColor = Color.White;
        Color quitTextColor = Color.White;
        Color selectedTextColor = Color.White;
        /// <summary>
        /// Highlight colours that Draw cycles through on the selected entry.
        /// </summary>
        Color purple = new Color(255, 0, 255);
        Color blue = new Color(0, 255, 255);

        /// <summary>
        /// Milliseconds accumulated by Draw for the highlight colour cycle.
        /// </summary>
        float changeCounter = 0;

        Texture2D AButton, BButton;
        Vector2 AOffset, BOffset, CancelTextOffset, QuitTextOffset;

        Texture2D background, controls;
        Texture2D quitTexture, quitConfirmTexture;
        Texture2D resumeTexture;

        Vector2 pauseMenuPosition;
        /// <summary>
        /// Offsets from pauseMenuPosition; QUIT sits 40 pixels below RESUME.
        /// </summary>
        Vector2 quitOffset = new Vector2(170, 200);
        Vector2 resumeOffset = new Vector2(170, 160);
        /// <summary>
        /// Slide end points: Max is the screen centre, and Min is 300 pixels above the top edge,
        /// where the menu starts and ends.
        /// </summary>
        Vector2 pauseMenuMaxPosition;
        Vector2 pauseMenuMinPosition;

        /// <summary>
        /// Scale for the quit confirmation texture, between 0.97 and 1.1; Update resets it whenever
        /// it completes so it keeps repeating.
        /// </summary>
        com.dreamwagon.axe.Tween areYouSureScaleTween = new com.dreamwagon.axe.Tween(0.97f, 1.1f, 1.2f, new Function(Function.PingPong));

        /// <summary>
        /// Indexed by pad number 0 to 3 in HandleMenuInput, so it needs at least four entries; pads
        /// marked false are ignored.
        /// </summary>
        bool[] allPlaying;

        /// <summary>
        /// Constructor. Constructs method.
        /// </summary>
        public PauseScreen(bool[] allPlaying)
            : base()
        {
            this.allPlaying = allPlaying;
            IsPopup = true;

            pauseMenuMaxPosition = new Vector2(GameProperties.ScreenCenterPoint.X, GameProperties.ScreenCenterPoint.Y);
            pauseMenuMinPosition = new Vector2(GameProperties.ScreenCenterPoint.X, -300);
            pauseMenuPosition = new Vector2(pauseMenuMinPosition.X, pauseMenuMinPosition.Y);

            // Base transitions are instant; the visible slide comes from this class's own TransIn
            // and TransOut states.
            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(0);

            TransInComplete += transitionInComplete;
            TransOutComplete += transitionOutComplete;
        }

        /// <summary>
        /// Once the trans in is complete, set the pause state to Resume so we can actually see it and it can update.
        /// </summary>
        public void transitionInComplete(object sender, EventArgs e)
        {
            // Only from this state on does Update pass control to HandleMenuInput.
            pauseState = PauseMenuState.Resume;
            
        }
        /// <summary>
        /// Once the trans out is complete, figure out if we had selected to resume or quit
        /// </summary>
        public void transitionOutComplete(object sender, EventArgs e)
        {
            if (wasResumePressed)
            {
                if (Resume != null)
                {
                    Resume(this, EventArgs.Empty);
                }
            }
            else if (wasQuitAreYouSurePressed)
            {
                if (Quit != null)
                {
                    // Audio is paused only when a Quit handler exists, and before that handler
                    // runs.
                    AudioManager.Pause(0, MatchType.ALL); // For the menu. 
                    Quit(this, EventArgs.Empty);
                }
            }

            // The screen exits after the slide-out whether or not an event was raised.
            ExitScreen();
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // The screen reuses textures held by BTZ and MainMenuScreen instead of loading its
            // own.
            background = BTZ.darkness;
            controls = MainMenuScreen.howToPlay;

            quitTexture = MainMenuScreen.quitTexture;
            quitConfirmTexture = MainMenuScreen.quitConfirmTexture;
            resumeTexture = MainMenuScreen.resumeTexture;

            AButton = MainMenuScreen.AButton;
            BButton = MainMenuScreen.BButton;

            // The A and B buttons sit 150 pixels below the confirmation origin, mirrored by its X;
            // an origin of (200, 100) puts A at (-200, 250) and B at (200, 250) from the menu
            // position.
            AOffset = new Vector2(-MainMenuScreen.quitConfirmOrigin.X, MainMenuScreen.quitConfirmOrigin.Y + 150);
            BOffset = new Vector2(MainMenuScreen.quitConfirmOrigin.X, MainMenuScreen.quitConfirmOrigin.Y + 150);

            // "Quit" sits 85 pixels left of A and "Back" 65 pixels right of B, both 5 pixels
            // lower.
            QuitTextOffset = new Vector2(AOffset.X - 85, AOffset.Y + 5);
            CancelTextOffset = new Vector2(BOffset.X + 65, BOffset.Y + 5);
        }

        /// <summary>
        /// Slides the pause menu in or out, or handles the menu input once it is fully shown.
        /// </summary>
        /// <param name="gameTime">Elapsed game time.</param>
        /// <param name="otherScreenHasFocus">Whether another screen has focus.</param>
        /// <param name="coveredByOtherScreen">Whether another screen covers this one.</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The tween advances in every state, so the confirmation pulse never stalls.
            areYouSureScaleTween.Update(gameTime);
            if (areYouSureScaleTween.IsComplete())
            {
                areYouSureScaleTween.Reset();
            }

            if (pauseState == PauseMenuState.TransIn)
            {
                // The menu moves 25 pixels per update and can overshoot; with a centre Y of 360 it
                // reaches 350 after 26 steps, then 375, and the next update fires TransInComplete.
                if (pauseMenuPosition.Y < pauseMenuMaxPosition.Y)
                    pauseMenuPosition.Y += 25;
                else
                    TransInComplete(this, EventArgs.Empty);
            }
            else if (pauseState == PauseMenuState.TransOut)
            {
                // Moves up in 25-pixel steps until Y is at or above... at or below -300, then
                // TransOutComplete raises the chosen event.
                if (pauseMenuPosition.Y > pauseMenuMinPosition.Y)
                    pauseMenuPosition.Y -= 25;
                else
                    TransOutComplete(this, EventArgs.Empty);
            }
            else
                HandleMenuInput();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// There is no HandleInput here, but no HandleMenuInput in any other GameScreen...
        /// </summary>
        public override void HandleInput()
        {
            

        }

        /// <summary>
        /// Handles the menu input of every connected, playing gamepad. Up/down toggles between RESUME and QUIT, OK/Start
        /// confirms the selection (QUIT first asks for confirmation), and Back/B resumes the game, or
        /// on the confirmation goes back to QUIT.
        /// </summary>
        public void HandleMenuInput()
        {
            // Pads are polled in order, and each can change the state in the same update; a later
            // pad sees the state an earlier one left.
            for (int i = 0; i <= 3; i++)
            {
                if (!InputManagerMulti.IsGamePadConnected(i) || !allPlaying[i])
                    continue;

                // This is checked before every other branch, so Back or B on a playing pad starts
                // the resume slide from any menu state but the confirmation, where B goes back.
                if ((InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, i) || InputManagerMulti.IsGamePadBTriggered(i)) && pauseState != PauseMenuState.QuitAreYouSure)
                {
                    if (Resume != null)
                    {
                        pauseState = PauseMenuState.TransOut;
                        wasResumePressed = true;
                    }
                }

                else if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, i) || InputManagerMulti.IsGamePadStartTriggered(i))
                {
                    if (pauseState == PauseMenuState.Resume)
                    {
                        if (Resume != null)
                        {
                            pauseState = PauseMenuState.TransOut;
                            wasResumePressed = true;
                        }
                    }
                    else if (pauseState == PauseMenuState.Quit)
                    {
                        // The first OK on QUIT only opens the confirmation, so a second OK is
                        // needed to quit.
                        pauseState = PauseMenuState.QuitAreYouSure;
                    }

                    else if (pauseState == PauseMenuState.QuitAreYouSure)
                    {
                        if (Quit != null)
                        {
                            wasQuitAreYouSurePressed = true;
                            pauseState = PauseMenuState.TransOut;
                        }
                    }
                }
                else if (InputManager.IsActionTriggered(InputManager.Action.Back) || InputManager.IsGamePadBTriggered())
                {
                    // Back on the confirmation restores the entry the counter points to, which is
                    // Quit, since the counter is odd whenever Quit was chosen. Unlike the other
                    // branches, this reads InputManager instead of pad i.
                    if (pauseState == PauseMenuState.QuitAreYouSure)
                        pauseState = (PauseMenuState)((int)(selectCounter % 2));
                }
                else if (InputManagerMulti.IsGamePadLeftStickUpTriggered(i) || InputManagerMulti.IsGamePadDPadUpTriggered(i) ||
                    InputManagerMulti.IsGamePadLeftStickDownTriggered(i) || InputManagerMulti.IsGamePadDPadDownTriggered(i) ||
                    InputManagerMulti.IsKeyTriggered(Keys.Up) || InputManagerMulti.IsKeyTriggered(Keys.Down))
                {
                    // With only two entries, up and down both flip the selection.
                    if (pauseState != PauseMenuState.QuitAreYouSure)
                    {
                        selectCounter += 1;
                        pauseState = (PauseMenuState)((int)(selectCounter % 2));
                        // The Up and Down keys belong to no pad, so one press moves once, not once
                        // per playing pad.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the pause menu.
        /// </summary>
        /// <param name="gameTime">Elapsed game time.</param>
        public override void Draw(GameTime gameTime)
        {
           
            // Adds the millisecond part of this frame's elapsed time.
            changeCounter += gameTime.ElapsedGameTime.Milliseconds;

            // Under 50 ms the highlight is purple, from 50 to 99 ms it is blue, then white until
            // the counter passes 150 and restarts; at 16 ms per frame that gives three purple,
            // three blue and four white frames.
            if (changeCounter >= 0 && changeCounter < 50)
            {
                selectedTextColor = purple;
            }
            else if (changeCounter >= 50 && changeCounter < 100)
            {
                selectedTextColor = blue;
            }
            else
            {
                selectedTextColor = Color.White;
                if (changeCounter > 150)
                {
                    changeCounter = 0;
                }
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // The flag keeps the confirmation drawn during the slide-out after quitting, when
            // pauseState is already TransOut.
            if (pauseState == PauseMenuState.QuitAreYouSure || wasQuitAreYouSurePressed)
            {

                spriteBatch.Draw(background, Vector2.Zero, null, BTZ.WhiteAlpha, 0.0f, Vector2.Zero, 256.0f, SpriteEffects.None, 0);
                // Drawn around its origin at the menu position and scaled by the tween so it
                // pulses.
                spriteBatch.Draw(quitConfirmTexture, pauseMenuPosition, null, Color.White, 0.0f, MainMenuScreen.quitConfirmOrigin, areYouSureScaleTween.Value, SpriteEffects.None, 0);
                spriteBatch.Draw(AButton, pauseMenuPosition + AOffset, null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.Draw(BButton, pauseMenuPosition + BOffset, null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Fonts.Fixedsys24, "Quit", pauseMenuPosition + QuitTextOffset, Color.White);
                spriteBatch.DrawString(Fonts.Fixedsys24, "Back", pauseMenuPosition + CancelTextOffset, Color.White);
            }
            else
            {
                // In TransIn and TransOut neither branch runs, so the colours from the last menu
                // state stay during the slide.
                if (pauseState == PauseMenuState.Quit)
                {
                    quitTextColor = selectedTextColor;
                    resumeTextColor = Color.White;
                }
                else if (pauseState == PauseMenuState.Resume)
                {
                    quitTextColor = Color.White;
                    resumeTextColor = selectedTextColor;
                }


                // The background texture is drawn scaled 256 times from the top-left corner with
                // BTZ.WhiteAlpha.
                spriteBatch.Draw(background, Vector2.Zero, null, BTZ.WhiteAlpha, 0.0f, Vector2.Zero, 256.0f, SpriteEffects.None, 0);
                spriteBatch.Draw(background, Vector2.Zero, null, BTZ.WhiteAlpha, 0.0f, Vector2.Zero, 256.0f, SpriteEffects.None, 0);
                spriteBatch.Draw(background, Vector2.Zero, null, BTZ.WhiteAlpha, 0.0f, Vector2.Zero, 256.0f, SpriteEffects.None, 0);
                // The selected entry takes the cycling colour, and the other stays white.
                spriteBatch.Draw(resumeTexture, pauseMenuPosition + resumeOffset, resumeTextColor);
                spriteBatch.Draw(quitTexture, pauseMenuPosition + quitOffset, quitTextColor);
                // The controls image is centred on the menu position by its origin, so it slides
                // with the menu.
                spriteBatch.Draw(controls, Vector2.Zero + pauseMenuPosition, null, BTZ.WhiteAlpha, 0.0f, MainMenuScreen.howToPlayOrigin, 1f, SpriteEffects.None, 0);

            }

            spriteBatch.End();
        }
    }
}
