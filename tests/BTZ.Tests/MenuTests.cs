/*
 * Runs the front-end screens through TestGame: it builds a main menu, advances frames, presses pad
 * buttons, then reads the menu's state values and the screen stack. The menu moves from the logo
 * to press-start, then to the joined main menu, which saves and adds the demo component. Pad
 * buttons map to join, leave, quit prompt, options and play. Options entries are checked for music
 * toggling, sub-screens and cursor wrap-around.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;
using Xunit;

namespace BTZ.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartPlaysTheLogoThenAsksForStart()
        {
            MainMenuScreen menu = TestGame.NewMainMenu();
            // Ten frames leave the logo showing; the next 150 move the menu on, so the logo phase
            // ends between those counts.
            TestGame.Frames(10, 100);
            Assert.Equal(MainMenuState.DWLogo, TestGame.Field<MainMenuState>(menu, "mainMenuState"));

            TestGame.Frames(150, 100);
            Assert.Equal(MainMenuState.PressStart, TestGame.Field<MainMenuState>(menu, "mainMenuState"));
            // By the press-start stage the back buffer is 1280 by 720.
            Assert.Equal(1280, TestGame.Game.GraphicsDevice.Viewport.Width);
            Assert.Equal(720, TestGame.Game.GraphicsDevice.Viewport.Height);
        }

        [Fact]
        public void PressStartTakesThatPadLoadsTheSaveAndOpensTheMenu()
        {
            string save = Path.Combine(TestGame.SaveDir, "BathSaltZombies", "BathSaltZombies.dat");
            // The save is removed first so that File.Exists below proves the join wrote it.
            File.Delete(save);
            MainMenuScreen menu = TestGame.MainMenuJoined();

            Assert.Equal(MainMenuState.MainMenu, TestGame.Field<MainMenuState>(menu, "mainMenuState"));
            Assert.Equal(PlayerIndex.One, InputManager.controllingPlayer);
            Assert.True(TestGame.Field<bool[]>(menu, "controllersReady")[0]);
            // NotSaving here means the save started by the join has finished writing.
            Assert.Equal(SavingState.NotSaving, StorageManager.getInstance().SavingState);
            Assert.True(File.Exists(save));
            // Single requires exactly one demo component among the game's components, not merely
            // at least one.
            Assert.Single(TestGame.Game.Components.OfType<DemoModeComponent>());
        }

        [Fact]
        public void MainMenuJoinsLeavesAsksToQuitOpensOptionsAndStarts()
        {
            MainMenuScreen menu = TestGame.MainMenuJoined();
            // Each check below reads this same array after a press, so it must be the menu's own
            // array for changes to show.
            bool[] ready = TestGame.Field<bool[]>(menu, "controllersReady");

            TestGame.Press(Buttons.B);
            Assert.False(ready[0]);
            TestGame.Press(Buttons.A);
            Assert.True(ready[0]);

            TestGame.Press(Buttons.Y);
            Assert.Equal(MainMenuState.QuitAreYouSure, TestGame.Field<MainMenuState>(menu, "mainMenuState"));
            // B at the quit prompt only backs out: the next lines show the state returns to
            // MainMenu and pad 0 stays joined.
            TestGame.Press(Buttons.B);
            Assert.Equal(MainMenuState.MainMenu, TestGame.Field<MainMenuState>(menu, "mainMenuState"));
            Assert.True(ready[0]);

            TestGame.Press(Buttons.X);
            OptionsScreen options = TestGame.Top<OptionsScreen>();
            Assert.NotNull(options);
            TestGame.Press(Buttons.B);
            // The extra frames let the options screen finish leaving before the stack is checked.
            TestGame.Frames(30);
            Assert.Null(TestGame.Top<OptionsScreen>());

            TestGame.Press(Buttons.Start);
            GamePlayScreen play = TestGame.Top<GamePlayScreen>();
            Assert.NotNull(play);
            // Only pad 0 joined, so play starts with exactly one local player, named by slot.
            Assert.Single(BTZ.localPlayers);
            Assert.Equal("Player 1", BTZ.localPlayers[0].PlayerName);
        }

        [Fact]
        public void OptionsToggleMusicAndOpenHighScoresAndCredits()
        {
            TestGame.MainMenuJoined();
            TestGame.Press(Buttons.X);
            OptionsScreen options = TestGame.Top<OptionsScreen>();
            // Kept so the toggles can be checked against it and the shared setting put back at the
            // end.
            bool music = BTZ.MusicEnabled;

            TestGame.Press(Buttons.A);
            Assert.Equal(!music, BTZ.MusicEnabled);
            // The label shows the setting after the toggle: music on before the press gives
            // "Music: Off".
            Assert.Equal("Music: " + (music ? "Off" : "On"), options.MenuEntries[0].Text);
            TestGame.Press(Buttons.A);
            Assert.Equal(music, BTZ.MusicEnabled);

            // Entries run Music, High Scores, Credits, Back, so one step down reaches High Scores.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            HighScoreScreen scores = TestGame.Top<HighScoreScreen>();
            Assert.NotNull(scores);
            // The high-score screen builds one display row for each of the 30 stored records.
            Assert.Equal(30, TestGame.Field<System.Collections.Generic.List<ScoreRecordDisplay>>(scores, "scoreDisplays").Count);
            TestGame.Press(Buttons.A);
            Assert.Null(TestGame.Top<HighScoreScreen>());

            // The cursor is still on High Scores after returning, so one more step down selects
            // Credits.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            Assert.NotNull(TestGame.Top<CreditsScreen>());
            TestGame.Press(Buttons.B);
            Assert.Null(TestGame.Top<CreditsScreen>());

            // Down past Back wraps to the top entry, up from the top wraps to Back.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            Assert.Equal(!music, BTZ.MusicEnabled);
            BTZ.MusicEnabled = music;

            // From Music at the top, up wraps to Back, and A on Back closes options and leaves the
            // main menu last on the stack.
            TestGame.Press(Buttons.DPadUp);
            TestGame.Press(Buttons.A);
            TestGame.Frames(30);
            Assert.Null(TestGame.Top<OptionsScreen>());
            Assert.IsType<MainMenuScreen>(TestGame.Screens.Last());
        }
    }
}
