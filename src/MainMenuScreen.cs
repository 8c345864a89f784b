/*
 * Runs the title flow as a small state machine held in mainMenuState. A studio logo plays first,
 * then a fading press-start prompt, then a lobby where up to four gamepads join or leave, plus an
 * overlay that asks the player to confirm quitting. Update advances the tweens and switches from
 * logo to press-start once the logo finishes. HandleInput moves from press-start to the lobby when
 * any pad presses Ok or Start, and that pad becomes the controlling player. In the lobby, Start
 * launches GamePlayScreen with the ready flags, X opens options, and Back or Y opens the quit
 * overlay, where A exits and B returns.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using com.dreamwagon.axe;

namespace BTZ
{
    class MainMenuScreen : MenuScreen
    {
        //Environment
        public static Texture2D menuBackground;

        /// <summary>
        /// Static, so it reads ScreenCenterPoint once when the type is first used: the logo is
        /// centred horizontally at a height of 230.
        /// </summary>
        public static Vector2 logoPostion = new Vector2(GameProperties.ScreenCenterPoint.X, 230);

        public static Texture2D BTZLogo;
        public static Vector2 logoOrigin;
        /// <summary>
        /// Updated and drawn only while the state is DWLogo; its completion is the only exit from
        /// that state.
        /// </summary>
        private DWLogoScreen dwLogoScreen = new DWLogoScreen();

        //Press start when ready
        private Texture2D startWhenReadyTexture;
        private Vector2 startWhenReadyOrigin;
        private Vector2 startWhenReadyPosition;

        public static Texture2D XButton;
        public static Texture2D YButton;
        public static Texture2D AButton;
        public static Texture2D BButton;

        /// <summary>
        /// These four offsets are measured from the screen centre and are filled in LoadContent,
        /// once the confirm texture's size is known.
        /// </summary>
        private Vector2 AOffset;
        private Vector2 BOffset;
        private Vector2 CancelTextOffset;
        private Vector2 QuitTextOffset;

        public static Texture2D howToPlay;
        public static Texture2D quitTexture;
        public static Texture2D quitConfirmTexture;
        public static Vector2 quitConfirmOrigin;
        public static Texture2D resumeTexture;
        public static Texture2D highScoreTexture;
        public static Texture2D creditsTexture;
        
        public static Vector2 howToPlayOrigin;

        public static Texture2D gameOverTexture;
        public static Vector2 gameOverOrigin;

        /// <summary>
        /// The private state changes only inside this class: DWLogo to PressStart, PressStart to
        /// MainMenu, and back and forth between MainMenu and QuitAreYouSure. PressStart is
        /// therefore entered and left at most once per instance.
        /// </summary>
        private MainMenuState mainMenuState = MainMenuState.DWLogo;

        private Color selectedTextColor = Color.White;
        private ColorUtil colorUtil = new ColorUtil();

        public MainMenuScreen()
            : base()
        {            
            // There are four lobby columns, 200 pixels apart, one for each PlayerIndex. The
            // gamertag row sits 30 pixels lower, and the A-button icon sits 60 pixels to the right
            // of the "Press" text.
            controllerSelectPositions[0] = new Vector2(280, 420);
            controllerSelectPositions[1] = new Vector2(480, 420);
            controllerSelectPositions[2] = new Vector2(680, 420);
            controllerSelectPositions[3] = new Vector2(880, 420);
            
            gamerTagPositions[0] = new Vector2(280, 450);
            gamerTagPositions[1] = new Vector2(480, 450);
            gamerTagPositions[2] = new Vector2(680, 450);
            gamerTagPositions[3] = new Vector2(880, 450);
                       
            gamerTagAPositions[0] = new Vector2(340, 450);
            gamerTagAPositions[1] = new Vector2(540, 450);
            gamerTagAPositions[2] = new Vector2(740, 450);
            gamerTagAPositions[3] = new Vector2(940, 450);

            startWhenReadyPosition = new Vector2(640, 580);
            
        }

        /// <summary>
        /// Reset the players to false, reserve first controller
        /// </summary>
        public void Reset()
        {
            // A new array is allocated rather than the old one being cleared. Any GamePlayScreen
            // already given the old array therefore keeps its own flags. Only the current
            // controlling player is left marked as joined.
            controllersReady = new bool[4];
            controllersReady[(int)InputManager.controllingPlayer] = true;
        }

        /// <summary>
        /// These arrays are declared below the constructor, but field initialisers run before the
        /// constructor body, so they already exist when the constructor fills them.
        /// </summary>
        private Vector2[] controllerSelectPositions = new Vector2[4];
        private Vector2[] gamerTagPositions = new Vector2[4];
        private Vector2[] gamerTagAPositions = new Vector2[4];

        /// <summary>
        /// The Options and Quit labels sit at x 1040, with their X and Y button icons 40 pixels to
        /// the left, on rows 580 and 620.
        /// </summary>
        private Vector2 optionsTxtPosition = new Vector2(1040, 580);
        private Vector2 optionsBtnPosition = new Vector2(1000, 580);

        private Vector2 quitTxtPosition = new Vector2(1040, 620);
        private Vector2 quitBtnPosition = new Vector2(1000, 620);

        /// <summary>
        /// Scale of the "press start when ready" image, between 1 and 1.15. Update resets the tween
        /// whenever it completes, so the pulse keeps repeating.
        /// </summary>
        private Tween startWhenReadyTween = new Tween(1f, 1.15f, 1.2f, new Function(Function.PingPong));
        /// <summary>
        /// Indexed by the PlayerIndex value, 0 to 3; true means that pad has joined the lobby.
        /// </summary>
        private bool[] controllersReady = new bool[4];

        public override void LoadContent()
        {
            
            ContentManager content = ScreenManager.Game.Content;
               
            dwLogoScreen.LoadContent(content);
            
            BTZLogo = content.Load<Texture2D>("UI\\Menu\\BTZLogo");
            // The origin is half of each dimension (integer division), so draws that use it are
            // centred on their position. The same pattern is used for the other origins below.
            logoOrigin = new Vector2(BTZLogo.Width / 2, BTZLogo.Height / 2);

            XButton = content.Load<Texture2D>("UI\\Buttons\\XButton");
            YButton = content.Load<Texture2D>("UI\\Buttons\\YButton");
            AButton = content.Load<Texture2D>("UI\\Buttons\\AButton");
            BButton = content.Load<Texture2D>("UI\\Buttons\\BButton");

            startWhenReadyTexture = content.Load<Texture2D>("UI\\Text\\PressStartWhenReady");
            startWhenReadyOrigin = new Vector2(startWhenReadyTexture.Width / 2, startWhenReadyTexture.Height / 2);

            howToPlay = content.Load<Texture2D>("UI\\Text\\HowToPlay");
            howToPlayOrigin = new Vector2(howToPlay.Width / 2, howToPlay.Height / 2);
            quitTexture = content.Load<Texture2D>("UI\\Text\\Quit");

            quitConfirmTexture = content.Load<Texture2D>("UI\\Text\\QuitConfirm");
            quitConfirmOrigin = new Vector2(quitConfirmTexture.Width / 2, quitConfirmTexture.Height / 2);
            resumeTexture = content.Load<Texture2D>("UI\\Text\\Resume");
            // The A icon is placed half the confirm image's width to the left of centre, and B
            // half its width to the right. Both sit half its height plus 150 pixels below centre.
            // The "Quit" text is then 85 pixels left of A, "Back" is 65 pixels right of B, and
            // both are 5 pixels lower.
            AOffset = new Vector2(-quitConfirmOrigin.X, quitConfirmOrigin.Y + 150);
            BOffset = new Vector2(quitConfirmOrigin.X, quitConfirmOrigin.Y + 150);
            QuitTextOffset = new Vector2(AOffset.X - 85, AOffset.Y + 5);
            CancelTextOffset = new Vector2(BOffset.X + 65, BOffset.Y + 5);

            gameOverTexture = content.Load<Texture2D>("UI\\Text\\GameOver");
            gameOverOrigin = new Vector2(gameOverTexture.Width / 2, gameOverTexture.Height / 2);

            pressStartTexture = content.Load<Texture2D>("UI\\Menu\\pressStart");
            highScoreTexture = content.Load<Texture2D>("UI\\Menu\\HighScores");
            creditsTexture = content.Load<Texture2D>("UI\\Menu\\Credits");
            pressStartOrigin = new Vector2(pressStartTexture.Width / 2, pressStartTexture.Height / 2);
            menuBackground = content.Load<Texture2D>("UI\\Menu\\MenuBG");

            //Setup Menu
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                
                // Entries are stacked 60 pixels apart starting at y 380 (320 + 60 for i = 0), 200
                // pixels left of screen centre.
                MenuEntries[i].Position = new Vector2((int)GameProperties.ScreenCenterPoint.X - 200, 320 + (60 * (i + 1)));
            }
            
        }

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        public void StartGameSelected()
        {
            // Passes the ready-flag array by reference, together with the platform's trial-mode
            // flag.
            this.ScreenManager.AddScreen(new GamePlayScreen(controllersReady, Guide.IsTrialMode));
        }

        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        public void ExitGame(object sender, EventArgs e)
        {

            ScreenManager.Game.Exit();
        }

        public override void HandleInput()
        {
            // Pads are checked from One to Four, and the break means only the first pad pressing
            // Ok or Start in a frame claims control.
            if (mainMenuState == MainMenuState.PressStart)
            {
                for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
                {
                    //Check for start upon any controller
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, (int)p) || InputManagerMulti.IsGamePadStartTriggered((int)p))
                    {
                        AudioManager.Play(BathSaltZombiesAudio.Grunt0, BathSaltZombiesAudio.Zombie);
                        InputManager.setControllingPlayer(p);
                        mainMenuState = MainMenuState.MainMenu;
                        controllersReady[(int)p] = true;
                        // Asks the storage manager to load or create save data as soon as a
                        // controlling player is known.
                        StorageManager.getInstance().CreateStorageRequest(StorageOperation.LoadOrCreate);

                        // Because PressStart is left on this same press and is never re-entered,
                        // the demo-mode component is added at most once per menu instance.
                        if (Guide.IsTrialMode)
                            BTZ.getInstance().Components.Add(new DemoModeComponent(BTZ.getInstance()));

                        break;
                    }
                }
            }
            else if (mainMenuState == MainMenuState.QuitAreYouSure)
            {
                // Every pad is checked, so any controller can answer the quit prompt: B goes back
                // to the lobby, and A exits the game.
                for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
                {
                    int i = (int)p;

                    if (InputManagerMulti.IsGamePadBTriggered(i))
                        mainMenuState = MainMenuState.MainMenu;
                    else if (InputManagerMulti.IsGamePadATriggered(i))
                        ExitGame(null, null);
                }
            }
            else if (mainMenuState != MainMenuState.DWLogo)
            {
                // While the logo plays, all input is ignored.
                HandleMenuInput();
            }
        }

        /// <summary>
        /// Alpha of the press-start image, moving between 40 and 255. While in PressStart, Update
        /// copies it into pressStartColor each frame.
        /// </summary>
        private Tween pressStartTween = new Tween(40, 255, 1.2f, new Function(Function.PingPong));
        /// <summary>
        /// The starting alpha of 80 shows only until the first PressStart update overwrites it.
        /// </summary>
        private Color pressStartColor = new Color(255, 255, 255, 80);
        private Vector2 pressStartPosition = new Vector2(GameProperties.ScreenCenterPoint.X, 490);
        private Texture2D pressStartTexture;
        private Vector2 pressStartOrigin;

        /// <summary>
        /// Scale pulse for the quit-confirm image, kept running by the reset in Update.
        /// </summary>
        private Tween areYouSureScaleTween = new Tween(0.97f, 1.1f, 1.2f, new Function(Function.PingPong));

        public void HandleMenuInput()
        {
                for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
                {
                    int i = (int)p;
                
                    // Only connected pads are read. The else-if chain lets each pad trigger at
                    // most one action per frame, in this order: join, leave, options, start, quit.
                    if (InputManagerMulti.IsGamePadConnected(i))
                    {
                        if (InputManagerMulti.IsGamePadATriggered(i))
                        { controllersReady[i] = true; }
                        else if (InputManagerMulti.IsGamePadBTriggered(i) || InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, i))
                        { controllersReady[i] = false; }
                        else if (InputManagerMulti.IsGamePadXTriggered(i))
                        { this.ScreenManager.AddScreen(new OptionsScreen()); }
                        else if (InputManagerMulti.IsGamePadStartTriggered(i) && controllersReady[i] == true)
                        {
                            //if start is pressed check for any players that are ready
                            bool playerReady = false;
                            // Scans every slot for at least one joined player before starting.
                            for (int j = 0; j < controllersReady.Length; j++)
                            {
                                if (controllersReady[j])
                                {
                                    playerReady = true;
                                    break;
                                }
                            }
                            if (playerReady)
                            { StartGameSelected(); }
                            else { AudioManager.Play(BathSaltZombiesAudio.ZombieEtherQueue.GetAudio(), BathSaltZombiesAudio.Zombie); }
                        }
                        else if (InputManagerMulti.IsGamePadBackTriggered(i) || InputManagerMulti.IsGamePadYTriggered(i))
                        { mainMenuState = MainMenuState.QuitAreYouSure; }
                    }
                }
        }


        /// <summary>
        /// Both pulse tweens advance every frame whatever the state, and each is reset on
        /// completion so that it loops.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            colorUtil.Update(gameTime);
            // The colour cycler is advanced every frame and its current colour is stored.
            selectedTextColor = colorUtil.CurrentColor;

            areYouSureScaleTween.Update(gameTime);
            if (areYouSureScaleTween.IsComplete())
            {
                areYouSureScaleTween.Reset();
            }

            startWhenReadyTween.Update(gameTime);
            if (startWhenReadyTween.IsComplete())
            {
                startWhenReadyTween.Reset();
            }
            
            // The only path out of DWLogo is the logo screen reporting completion.
            if (mainMenuState == MainMenuState.DWLogo)
            {
                dwLogoScreen.Update(gameTime);
                if (dwLogoScreen.IsComplete())
                {
                    mainMenuState = MainMenuState.PressStart;
                }
            }

            else if (mainMenuState == MainMenuState.PressStart)
            {
                pressStartTween.Update(gameTime);
                // The tween value stays between 40 and 255, so the byte cast keeps it whole.
                pressStartColor.A = (byte)pressStartTween.Value;

                if (pressStartTween.IsComplete())
                {
                    pressStartTween.Reset();
                }
            }

            // The base update runs after this screen's own state has been advanced.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            // The logo state replaces the whole menu; every other state draws the menu first.
            if (mainMenuState == MainMenuState.DWLogo)
            {
                dwLogoScreen.Draw(gameTime, this.ScreenManager.SpriteBatch);
            }

            else
            {
                DrawMainMenu(gameTime);

                // The overlay is drawn in its own Begin/End after the menu, so it appears on top.
                if (mainMenuState == MainMenuState.QuitAreYouSure)
                {
                    DrawQuitAreYouSure();
                }
            }
        }

        public void DrawQuitAreYouSure()
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            
            spriteBatch.Begin();
            // The darkness texture is stretched 256 times from the top-left corner and drawn three
            // times over the same area, so any transparency in it stacks up.
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 256f, SpriteEffects.None, 0);
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 256f, SpriteEffects.None, 0);
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 256f, SpriteEffects.None, 0);
            // Centred on the screen through its origin, with the pulsing scale from
            // areYouSureScaleTween.
            spriteBatch.Draw(quitConfirmTexture, GameProperties.ScreenCenterPoint, null, Color.White, 0, quitConfirmOrigin, areYouSureScaleTween.Value, SpriteEffects.None, 0);
            // The button icons are drawn unscaled at the centre-relative offsets computed in
            // LoadContent.
            spriteBatch.Draw(AButton, GameProperties.ScreenCenterPoint + AOffset, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(BButton, GameProperties.ScreenCenterPoint + BOffset, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(Fonts.Fixedsys24, "Quit", GameProperties.ScreenCenterPoint + QuitTextOffset, Color.White);
            spriteBatch.DrawString(Fonts.Fixedsys24, "Back", GameProperties.ScreenCenterPoint + CancelTextOffset, Color.White);
            spriteBatch.End();
        }

        public void DrawMainMenu(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            
            // The background and logo use a batch with default settings, which is closed before
            // the state-specific part is drawn.
            spriteBatch.Begin();

            // Draw Menu Background
            spriteBatch.Draw(menuBackground, Vector2.Zero, Color.White);

            //Draw logo
            spriteBatch.Draw(BTZLogo, logoPostion, null, Color.White, 0, logoOrigin, 1, SpriteEffects.None, 1);
            // The batch is closed here because the press-start branch needs different sort and
            // blend settings.
            spriteBatch.End(); 
                        
            //Draw the richtext PRESS START
            if (mainMenuState == MainMenuState.PressStart)
            {
                // NonPremultiplied blending lets the alpha-only change in pressStartColor fade the
                // image. The default premultiplied blend expects the RGB values to be scaled by
                // alpha as well.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
                spriteBatch.Draw(pressStartTexture, pressStartPosition, null, pressStartColor, 0, pressStartOrigin, 1, SpriteEffects.None, 1);
                spriteBatch.End();
            }
            else
            {
                // The lobby view uses a plain batch again.
                spriteBatch.Begin(); 
 
                //Draw the rich text with a, x, and y buttons
                for (int i = 0; i < 4; i++)
                {
                    // Every column always shows its label, "Player1" to "Player4".
                    spriteBatch.DrawString(Fonts.Fixedsys18, "Player" + (i+1), controllerSelectPositions[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

                    // A joined pad shows its gamertag; an empty slot shows "Press" followed by a
                    // 0.7-scale A icon.
                    if (controllersReady[i])
                    {
                        spriteBatch.DrawString(Fonts.Fixedsys18, ((PlayerIndex)i).ValidGamerTag(), gamerTagPositions[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                    }
                    else
                    {
                        spriteBatch.DrawString(Fonts.Fixedsys18, "Press", gamerTagPositions[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

                        spriteBatch.Draw(AButton, gamerTagAPositions[i], null, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
                    }
                }

                //Draw the rich text stating press start to continue
                spriteBatch.Draw(startWhenReadyTexture, startWhenReadyPosition, null, Color.White, 0, startWhenReadyOrigin, startWhenReadyTween.Value, SpriteEffects.None, 1);

                //styling for xbox 360, not zune
                spriteBatch.DrawString(Fonts.Fixedsys18, "Options", optionsTxtPosition, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                // The X and Y icons match the buttons that HandleMenuInput uses for options and
                // quit.
                spriteBatch.Draw(XButton, optionsBtnPosition, null, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
                spriteBatch.DrawString(Fonts.Fixedsys18, "Quit", quitTxtPosition, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                spriteBatch.Draw(YButton, quitBtnPosition, null, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
               
                spriteBatch.End();
            }
            
        }

    }
}
