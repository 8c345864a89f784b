/*
 * Pops up a message over the current screen. LoadContent takes a shared dark texture as the
 * backdrop. Draw lays it over the view, prints the message centred with an outline and adds an Ok
 * prompt. In HandleInput, an Ok, Back or Start press from any loaded player raises the Ok event
 * and closes the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;

namespace BTZ {
    public class OkScreen : GameScreen {
        public event EventHandler Ok;
        Texture2D background;

        private Vector2 okTxtPosition = new Vector2(1040, 580);
        private Vector2 okBtnPosition = new Vector2(1000, 580);

        string message;
        SpriteFont font;

        public OkScreen(string message, SpriteFont font) {
            this.IsPopup = true;
            this.message = message;
            this.font = font;
        }

        public override void LoadContent() {
            ContentManager content = ScreenManager.Game.Content;
            background = BTZ.darkness;
        }

        public override void HandleInput() {
            // Only player indexes below BTZ.loadedPlayers.Count are polled, so controllers past
            // that count are ignored.
            for (int i = 0; i < BTZ.loadedPlayers.Count; i++) {
                if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, i) ||
                    InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, i) ||
                    InputManagerMulti.IsGamePadStartTriggered(i)) {
                    if (Ok != null) {
                        // Raised with a null sender and null args, so handlers can rely on
                        // neither.
                        Ok(null, null);
                    }
                    // The first player's press closes it, so Ok fires once even if several players
                    // press in one frame.
                    ExitScreen();
                    break;
                }
            }
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

            // The texture is stretched 256 times and drawn as white at 0.85 alpha through the
            // float Color constructor, leaving the screen behind faintly visible.
            spriteBatch.Draw(background, Vector2.Zero, null, new Color(1, 1, 1, 0.85f), 0, Vector2.Zero, 256, SpriteEffects.None, 0);

            // The outline is drawn first and the white text on top, so the black edge shows around
            // the glyphs.
            Fonts.DrawCenteredTextOutline(spriteBatch, font, message, GameProperties.ScreenCenterPoint, Color.Black, 1, 4);
            Fonts.DrawCenteredText(spriteBatch, font, message, GameProperties.ScreenCenterPoint, Color.White);

            spriteBatch.DrawString(Fonts.Fixedsys18, "Ok", okTxtPosition, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            spriteBatch.Draw(MainMenuScreen.AButton, okBtnPosition, null, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
            spriteBatch.End();
        }
    }
}
