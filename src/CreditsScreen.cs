/*
 * Shows the credits as a popup over the screen below. It draws three translucent dark layers, the
 * credits image centred on creditsPosition, outlined credit text, and an Ok prompt with the
 * A-button image. Any connected gamepad pressing Ok, Back or the left trigger closes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
namespace BTZ
{
    class CreditsScreen : GameScreen
    {
        #region Fields
            /// <summary>
            /// Set to half the texture's size, so creditsPosition is where the image's centre
            /// lands.
            /// </summary>
            Vector2 creditsOrigin;
            Vector2 okTxtPosition = new Vector2(1040,580);
            Vector2 okBtnPosition = new Vector2(1000,580);
            Vector2 creditsPosition = new Vector2(640,120);
            Vector2 creditsTextPosition = new Vector2(270,220);
        #endregion

        #region Initialization
        public CreditsScreen()
        {
            IsPopup = true;
            // MainMenuScreen.creditsTexture must be loaded before this screen is built. Integer
            // division rounds odd sizes down.
            creditsOrigin = new Vector2(MainMenuScreen.creditsTexture.Width / 2, MainMenuScreen.creditsTexture.Height / 2);
        }
        #endregion

        #region Load Content
        /// <summary>
        /// Gets the content manager for the credits screen
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
        }
        #endregion

        #region Update
        /// <summary>
        /// Processes the input for the credits screen 
        /// </summary>
        public override void HandleInput()
        {
            // Checks pads One to Four, which are passed to InputManagerMulti as 0 to 3.
            for (PlayerIndex plyrIndex = PlayerIndex.One; plyrIndex <= PlayerIndex.Four; plyrIndex++)
            {
                int plyrIndexInt = (int)plyrIndex;
                if (InputManagerMulti.IsGamePadConnected(plyrIndexInt))
                {
                    if ((InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, plyrIndexInt) || 
                        InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, plyrIndexInt) || InputManagerMulti.IsGamePadLeftTriggerTriggered(plyrIndexInt)))
                    {
                        // TransitionOffTime is never set here, so it stays zero and ExitScreen
                        // removes the screen at once.
                        ExitScreen();
                    }
                }
            }
        }

        #endregion

        #region Draw
        /// <summary>
        /// Draws the credits screen
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Turn on the alpha-blended.
            SpriteBatch sp = ScreenManager.SpriteBatch;
            // NonPremultiplied blending applies the 0.85 alpha of the dark layers directly.
            // Immediate mode draws in call order, so the layer depth of 1 on the Ok prompt does
            // not change ordering.
            sp.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            // Each layer lets 15% of what is below show through, so three stacked layers leave
            // about 0.3% visible.
            sp.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1, 1, 1, 0.85f),0f,Vector2.Zero,256, SpriteEffects.None, 0);
            sp.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1, 1, 1, 0.85f), 0, Vector2.Zero, 256, SpriteEffects.None, 0);
            sp.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1, 1, 1, 0.85f), 0, Vector2.Zero, 256, SpriteEffects.None, 0);
            sp.Draw(MainMenuScreen.creditsTexture,creditsPosition,null,Color.White,0,creditsOrigin,1,SpriteEffects.None,0);
            // The black outline goes first, and the white string is drawn over it at the same
            // position.
            Fonts.DrawTextOutline(sp, Fonts.Fixedsys18, Constants.creditStr, creditsTextPosition, Color.Black, 1, 4);
            sp.DrawString(Fonts.Fixedsys18, Constants.creditStr, creditsTextPosition, Color.White);
            sp.DrawString(Fonts.Fixedsys18, "Ok", okTxtPosition, Color.White,0,Vector2.Zero,1,SpriteEffects.None,1);
            sp.Draw(MainMenuScreen.AButton, okBtnPosition, null, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
            sp.End();
        }
        #endregion
    }
}
