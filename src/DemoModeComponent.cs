/*
 * Shows a demo-mode text overlay during gameplay and opens the marketplace for players who press a
 * shoulder button. The overlay cycles through a set of phrases. It flashes colors through
 * ColorUtil and then holds white in a repeating short-pause and long-pause rhythm, with a
 * ping-pong tween driving the fade. Update sets the color and alpha and advances the phrase index,
 * and Draw renders that state once the show delay has completed. The component shares the static
 * flags GamePlayScreen.isDemoMode, DIALOG_VISIBLE and PAUSED with the gameplay screen. About once
 * per demoCheckTween cycle it checks trial mode, and when the game is no longer a trial it clears
 * those flags and removes itself from the game's components.
 */
using System;
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace BTZ {
    public class DemoModeComponent : DrawableGameComponent {
        #region Fields
        /// <summary>
        /// Dialog shown to a player whose profile cannot buy the game. Its Ok event is wired in the
        /// constructor so the dialog flag is cleared when it is dismissed.
        /// </summary>
        public OkScreen cannotBuyOk = new OkScreen("Insufficient privileges to buy game. \n Please try a different profile.",Fonts.Fixedsys36);
        ColorUtil colorUtil = new ColorUtil();
        int currentPhraseIndex = 0;
        Color drawColor = Color.White;
        Color outlineColor = Color.Black;
        /// <summary>
        /// Public and static, so other code can see or reset this delay. Draw shows nothing until
        /// it completes.
        /// </summary>
        public static Tween demoTextShowDelay = new Tween(0f, 5f, 45f);
        Tween longPauseTween = new Tween(0f, 0f, 4f);
        Tween shortPauseTween = new Tween(0f, 0f, 1f);
        Vector2 DemoTextPos = new Vector2(GameProperties.TitleSafeRect.Left + 20, 630);
        String[] demoModePhrases = {
                                 "Press Left or Right Bumper to go to Marketplace",
                                 "Demo Mode",
                                 "Demo Mode",
                                 "Demo Mode",
                                 "Demo Mode"
                               };
        Tween demoTextTween = new Tween(0f, 8f, 6f);
        /// <summary>
        /// Its value is cast to a byte and used as the alpha of both the text and the outline, so
        /// the text fades in and out.
        /// </summary>
        Tween fadeTextTween = new Tween(255f, 0f, .8f, new Function(Function.PingPong));
        /// <summary>
        /// Built with a zero Duration. Update sets the Duration to .4 each time demoTextTween
        /// finishes, and sets it back to 0 once the phrase has advanced. This makes the phrase
        /// change only once per cycle.
        /// </summary>
        Tween textChangeTriggerTween = new Tween(0f, 8f, 0f);
        Tween demoCheckTween = new Tween(0, 0f, 1f);
        SpriteBatch spriteBatch;
        #endregion
        #region Constructor
        public DemoModeComponent(Game game)
            : base(game) {
                cannotBuyOk.Ok += new EventHandler(OkToErrorDialog);
        }
        #endregion
        #region Events
        /// <summary>
        /// Handler for the cannot-buy dialog's Ok event. It clears the shared flag that was set
        /// when the dialog was added.
        /// </summary>
        public void OkToErrorDialog(Object sender, EventArgs e) {
            GamePlayScreen.DIALOG_VISIBLE = false;
        }

        #endregion
        #region LoadContent
        protected override void LoadContent() {
            ContentManager Content = Game.Content;
            // Draw depends on this batch, so LoadContent must run before the first Draw.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }
        #endregion


        #region Update
        /// <summary>
        /// The show delay and the demo check advance every frame. All of the text animation and the
        /// input handling run only while demo mode is on.
        /// </summary>
        public override void Update(GameTime gameTime) {
            demoTextShowDelay.Update(gameTime);
            demoCheckTween.Update(gameTime);
            if (GamePlayScreen.isDemoMode) {
               
                demoTextTween.Update(gameTime);
                fadeTextTween.Update(gameTime);
                textChangeTriggerTween.Update(gameTime);
               
                // While the short pause runs, the text takes ColorUtil's flashing color. Once it
                // completes, the long pause runs with plain white, and when that ends both pauses
                // reset so the flashing starts again.
                if (shortPauseTween.IsComplete()) {
                    longPauseTween.Update(gameTime);
                    if (longPauseTween.IsComplete()) {
                        longPauseTween.Reset();
                        shortPauseTween.Reset();
                    }
                    drawColor = Color.White;
                } else {
                    shortPauseTween.Update(gameTime);
                    colorUtil.Update(gameTime);
                    drawColor = colorUtil.CurrentColor;
                }

                // Completing a text cycle restarts the fade and arms the phrase trigger with a .4
                // second duration.
                if (demoTextTween.IsComplete()) {
                    fadeTextTween.Reset();
                    textChangeTriggerTween.Reset();
                    textChangeTriggerTween.Duration = .4f;
                    demoTextTween.Reset();
                }
                if (textChangeTriggerTween.IsComplete() && textChangeTriggerTween.Duration > 0) {
                    textChangeTriggerTween.Duration = 0f;
                    currentPhraseIndex++;
                    // Wraps after the last phrase: with 5 phrases, index 4 goes to 5 and is reset
                    // to 0.
                    if (currentPhraseIndex > demoModePhrases.Length - 1) {
                        currentPhraseIndex = 0;
                    }
                }

                // This runs after drawColor has been chosen, because both ColorUtil's colors and
                // Color.White carry full alpha, which would otherwise replace the fade.
                drawColor.A = (byte)fadeTextTween.Value;
                outlineColor.A = (byte)fadeTextTween.Value;
                // The loop index is also used as the PlayerIndex. Any exception from input or
                // Guide calls is caught and ignored, which ends the loop for that frame.
                try {
                    for (int i = 0; i < BTZ.loadedPlayers.Count; i++) {
                        if (InputManagerMulti.IsGamePadRightShoulderTriggered(i) || InputManagerMulti.IsGamePadLeftShoulderTriggered(i)) {
                            // While the Guide is visible, nothing is opened. A profile that can
                            // buy gets the marketplace; any other profile gets the error dialog
                            // and sets the shared dialog flag.
                            if (!Guide.IsVisible) {
                                if (PlayerIndexExtensions.CanBuyGame((PlayerIndex)i)) {
                                    Guide.ShowMarketplace((PlayerIndex)i);
                                } else {
                                    GamePlayScreen.DIALOG_VISIBLE = true;
                                    BTZ.screenManager.AddScreen(cannotBuyOk);
                                }
                            }
                        }
                    }
                } catch(Exception) {

                }
            }
            // This check runs whether or not demo mode is on. Once the game is no longer a trial,
            // play is unpaused, demo mode is turned off, and the component is removed so its
            // Update and Draw stop being called.
            if (demoCheckTween.IsComplete()) {
                demoCheckTween.Reset();
                if (!Guide.IsTrialMode) {
                    GamePlayScreen.PAUSED = false;
                    GamePlayScreen.isDemoMode = false;
                
                    BTZ.getInstance().Components.Remove(this);
                } 
            }
      }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime) {
            if (GamePlayScreen.isDemoMode) {
                if (demoTextShowDelay.IsComplete()) {
                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);

                    // The outline is drawn first and the colored text second at the same position,
                    // so the text sits on top of its outline.
                    Fonts.DrawTextOutline(spriteBatch, Fonts.Fixedsys18,
                        demoModePhrases[currentPhraseIndex], DemoTextPos, outlineColor,
                        1,
                        2);
                    spriteBatch.DrawString(Fonts.Fixedsys18,
                         demoModePhrases[currentPhraseIndex],
                        DemoTextPos,
                        drawColor,//for the fade in and out logic
                         0,
                       Vector2.Zero, 1,
                       SpriteEffects.None, 0);

                    spriteBatch.End();
                }
            }
        }
        #endregion
    }
}
