/*
 * Options menu with music, high score, credits and back entries, each wired to a handler through
 * its Selected event. The handlers flip the global music flag and relabel its entry, push the high
 * score or credits screen on top, or exit. HandleInput polls each connected gamepad every frame,
 * wrapping the selection and calling the base menu's OnSelectEntry or OnCancel. Draw paints the
 * main menu's background and logo beneath the entries.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Media;

namespace BTZ {
    class OptionsScreen : MenuScreen {
        MenuEntry musicToggleEntry;
        MenuEntry highScoreEntry;
        MenuEntry creditsEntry;
        MenuEntry backEntry;

        public OptionsScreen() {
            // Hands each entry index 0 to 3 in the order the entries are added.
            int i = 0;

            musicToggleEntry = new MenuEntry("Music: " + GameHelper.getOnOffStringForBool(BTZ.MusicEnabled), i++);
            musicToggleEntry.Font = Fonts.Fixedsys24;
            musicToggleEntry.Position = new Vector2(500, 0);
            musicToggleEntry.Selected += new EventHandler<MenuEntrySelectedEventArgs>(MusicToggleSelected);
            MenuEntries.Add(musicToggleEntry);

            highScoreEntry = new MenuEntry("High Scores", i++);
            highScoreEntry.Font = Fonts.Fixedsys24;
            highScoreEntry.Position = new Vector2(500, 0);
            highScoreEntry.Selected += new EventHandler<MenuEntrySelectedEventArgs>(HighScoreSelected);
            MenuEntries.Add(highScoreEntry);

            creditsEntry = new MenuEntry("Credits", i++);
            creditsEntry.Font = Fonts.Fixedsys24;
            creditsEntry.Position = new Vector2(500, 0);
            creditsEntry.Selected += new EventHandler<MenuEntrySelectedEventArgs>(CreditsSelected);
            MenuEntries.Add(creditsEntry);

            backEntry = new MenuEntry("Back", i++);
            backEntry.Font = Fonts.Fixedsys24;
            backEntry.Position = new Vector2(500, 0);
            backEntry.Selected += new EventHandler<MenuEntrySelectedEventArgs>(BackSelected);
            MenuEntries.Add(backEntry);

            // Replaces the positions set above. Every entry sits 230 pixels left of screen centre,
            // 40 pixels apart from y 390, so Back, at counter 3, lands at 510.
            for (int counter = 0; counter < MenuEntries.Count; ++counter) {
                MenuEntries[counter].Position = new Vector2((int)GameProperties.ScreenCenterPoint.X - 230, 350 + (40 * (counter + 1)));
            }
        }

        /// <summary>
        /// The label is rebuilt from the flag after the toggle, so it shows the new state.
        /// </summary>
        public void MusicToggleSelected(object sender, MenuEntrySelectedEventArgs e) {
            BTZ.MusicEnabled = !BTZ.MusicEnabled;
            musicToggleEntry.Text = "Music: " + GameHelper.getOnOffStringForBool(BTZ.MusicEnabled);
        }

        public void CreditsSelected(object sender, EventArgs e) {
            ScreenManager.AddScreen(new CreditsScreen());
        }

        public void HighScoreSelected(object sender, EventArgs e) {
            ScreenManager.AddScreen(new HighScoreScreen());
        }

        public void BackSelected(Object sender, EventArgs e) {
            ExitScreen();
        }

        public override void HandleInput() {
            int oldIndex = selectedEntry;

            // All four player slots are checked, but only those with a connected gamepad are read.
            // Two pads pressing down in one frame each move the selection.
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++) {
                int pIndex = (int)player;
                bool hasGamePad = InputManagerMulti.IsGamePadConnected(pIndex);
                if (hasGamePad) {
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorUp, pIndex)) {
                        AudioManager.Play(BathSaltZombiesAudio.MenuMove, BathSaltZombiesAudio.Menu);
                        selectedEntry--;
                        // Moving up from the first entry wraps to the last, and moving down from
                        // the last wraps to 0.
                        if (selectedEntry < 0)
                            selectedEntry = menuEntries.Count - 1;

                        OnSelectMove(selectedEntry);
                    }

                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, pIndex)) {
                        AudioManager.Play(BathSaltZombiesAudio.MenuMove, BathSaltZombiesAudio.Menu);
                        selectedEntry++;
                        if (selectedEntry >= menuEntries.Count)
                            selectedEntry = 0;

                        OnSelectMove(selectedEntry);
                    }

                    // Ok wins: a Back or ExitGame press on the same pad in the same frame is
                    // ignored.
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, pIndex)) {
                        OnSelectEntry(selectedEntry);
                    } else if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, pIndex) ||
                        InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.ExitGame, pIndex)) {
                        OnCancel();
                    }
                }
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            spriteBatch.Draw(MainMenuScreen.menuBackground, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

            spriteBatch.Draw(MainMenuScreen.BTZLogo, MainMenuScreen.logoPostion, null, Color.White, 0, MainMenuScreen.logoOrigin, 1, SpriteEffects.None, 1);

            for (int i = 0; i < MenuEntries.Count; i++) {
                MenuEntry menuEntry = MenuEntries[i];

                // An entry is drawn as selected only while IsActive is true, so no highlight shows
                // otherwise.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);
            }
            spriteBatch.End();
        }
    }
}
