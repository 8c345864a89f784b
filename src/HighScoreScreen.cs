/*
 * Shows the saved high scores as a popup over the current screen. It dims what lies beneath and
 * lists each name and score in outlined text above an Ok prompt. The score list is read once in
 * the constructor, so scores saved while the screen is open only appear in a new instance. Any
 * connected gamepad closes it with Ok, Back or its left trigger.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Input;

namespace BTZ {
    public class HighScoreScreen : GameScreen {

        public HighScoreScreen() {
            this.IsPopup = true;

            // Centering the origin places the title texture by its middle at scorePosition.
            scoreOrigin = new Vector2(MainMenuScreen.highScoreTexture.Width / 2, MainMenuScreen.highScoreTexture.Height / 2);
            // grab scores too

            scoreDisplays = SaveScoreHelper.getScoresForDisplay();
            
        }

        public override void LoadContent() {
            ContentManager content = ScreenManager.Game.Content;
        }

        public override void HandleInput() {

            // PlayerIndex.Four + 1 makes the loop cover all four pads, which are passed on as
            // ports 0 to 3.
            for (PlayerIndex i = PlayerIndex.One; i < PlayerIndex.Four + 1; i++) {
                int port = (int)i;
                // Disconnected pads are skipped, so only connected pads can close the screen.
                if (InputManagerMulti.IsGamePadConnected(port)) {
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, port) || InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, port) || InputManagerMulti.IsGamePadLeftTriggerTriggered(port)) {
                        this.ExitScreen();
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime) {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Immediate mode draws in call order, so the layer depths passed below do not reorder
            // anything.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            // Three 85% passes of the darkness texture stack up. If the texture is opaque, only
            // about 0.15³, roughly 0.3%, of the screen beneath shows through.
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1f, 1f, 1f, 0.85f), 0.0f, Vector2.Zero, 256, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1f, 1f, 1f, 0.85f), 0.0f, Vector2.Zero, 256, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(BTZ.darkness, Vector2.Zero, null, new Color(1f, 1f, 1f, 0.85f), 0.0f, Vector2.Zero, 256, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(MainMenuScreen.highScoreTexture, scorePosition, null, Color.White, 0f, scoreOrigin, 1f, SpriteEffects.None, 0f);
            
            foreach (ScoreRecordDisplay sr in scoreDisplays) {
                // The black outline is drawn first so the white text lands on top of it.
                Fonts.DrawTextOutline(spriteBatch, Fonts.Fixedsys18, sr.Name, sr.NamePosition, Color.Black, 1f, 4f);
                spriteBatch.DrawString(Fonts.Fixedsys18, sr.Name, sr.NamePosition, Color.White);

                Fonts.DrawTextOutline(spriteBatch, Fonts.Fixedsys18, sr.ScoreStr, sr.ScorePosition, Color.Black, 1f, 4f);
                spriteBatch.DrawString(Fonts.Fixedsys18, sr.ScoreStr, sr.ScorePosition, Color.White);
            }

            // The Ok label and button show even when there are no scores.
            spriteBatch.DrawString(Fonts.Fixedsys18, "Ok", okTxtPosition, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            spriteBatch.Draw(MainMenuScreen.AButton, okBtnPosition, null, Color.White, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 1f);

            spriteBatch.End();
        }

        private Vector2 scoreOrigin;
        private List<ScoreRecordDisplay> scoreDisplays;
        private Vector2 okTxtPosition = new Vector2(1040, 580);
        private Vector2 okBtnPosition = new Vector2(1000, 580);
        private Vector2 scorePosition = new Vector2(640, 120);
        private Vector2 scoreTextPosition = new Vector2(270, 260);
    }
}
