/*
 * Plays whole sessions through TestGame: StartGame joins pad 0 on the main menu, presses Start and
 * returns the play screen. The tests then drive a virtual pad by its axes or press buttons, and
 * inspect the players, projectiles, screen stack, save file and audio states. Static game flags
 * such as GamePlayScreen.PAUSED and isDemoMode persist across tests, so each test reads them only
 * after putting the game into a known screen state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;
using Xunit;

namespace BTZ.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Two frames after Start let the play screen reach the top of the stack; the result is
        /// null if it is not there.
        /// </summary>
        static GamePlayScreen StartGame()
        {
            TestGame.MainMenuJoined();
            TestGame.Press(Buttons.Start);
            TestGame.Frames(2);
            return TestGame.Top<GamePlayScreen>();
        }

        /// <summary>
        /// Pulls the trigger fully for one frame and releases it for one, so the next call is a
        /// fresh pull.
        /// </summary>
        static void Trigger(KeyboardGamePad.Axis trigger)
        {
            TestGame.Pad.SetAxis(trigger, 1f);
            TestGame.Frames(1);
            TestGame.Pad.SetAxis(trigger, 0f);
            TestGame.Frames(1);
        }

        [Fact]
        public void PlayersMoveAimFireAndSwitchGunsWhileZombiesCome()
        {
            GamePlayScreen play = StartGame();
            Player player = BTZ.localPlayers[0];
            Vector2 start = player.Position;

            // Twenty frames of full right stick must carry the player more than 40 units to the
            // right.
            TestGame.Pad.SetAxis(KeyboardGamePad.Axis.LeftX, 1f);
            TestGame.Frames(20);
            TestGame.Pad.SetAxis(KeyboardGamePad.Axis.LeftX, 0f);
            Assert.True(player.Position.X > start.X + 40);

            // Each gun in turn fires its own projectile; the triggers step through the guns.
            Type[] projectiles = { typeof(Projectile), typeof(Projectile), typeof(ChainProjectile),
                typeof(ParticleProjectile), typeof(FireProjectile), typeof(Grenade) };
            // Gun index, projectile class and projectile Id all line up: gun 2 fires
            // ChainProjectile with Id 2, gun 5 fires Grenade with Id 5.
            for (int gun = 0; gun < 6; gun++)
            {
                Assert.Same(player.AvailableGuns[gun], player.CurrentGun);
                player.ProjectileList.Clear();
                // Pushing the right stick fires the current gun; clearing the list first leaves
                // only this gun's shots.
                TestGame.Pad.SetAxis(KeyboardGamePad.Axis.RightY, 1f);
                TestGame.Frames(3);
                TestGame.Pad.SetAxis(KeyboardGamePad.Axis.RightY, 0f);
                Assert.NotEmpty(player.ProjectileList);
                Assert.All(player.ProjectileList, p => Assert.IsType(projectiles[gun], p));
                Assert.All(player.ProjectileList, p => Assert.Equal(gun, p.Id));
                TestGame.Frames(40);
                Trigger(KeyboardGamePad.Axis.LeftTrigger);
            }
            // Six left-trigger steps from gun 0 come back to gun 0, so stepping past the last gun
            // wraps.
            Assert.Same(player.AvailableGuns[0], player.CurrentGun);
            // One right-trigger step from gun 0 wraps backwards to gun 5.
            Trigger(KeyboardGamePad.Axis.RightTrigger);
            Assert.Same(player.AvailableGuns[5], player.CurrentGun);

            // 300 frames with drawing give the level timeline time to spawn enemies.
            TestGame.Frames(300, 20, drawAll: true);
            List<Enemy> enemies = TestGame.Field<List<Enemy>>(play, "enemies");
            Assert.NotEmpty(enemies);
            Assert.True(play.GAME_PLAY_TIME_ELAPSED > 0);
        }

        [Fact]
        public void StartPausesBackResumesAndQuitAsksFirst()
        {
            GamePlayScreen play = StartGame();
            // Start during play pushes the pause screen and sets the static PAUSED flag in the
            // same press.
            TestGame.Press(Buttons.Start);
            PauseScreen pause = TestGame.Top<PauseScreen>();
            Assert.NotNull(pause);
            Assert.True(GamePlayScreen.PAUSED);
            // The pauses of 40 frames let screen transitions finish before the next press is read.
            TestGame.Frames(40);

            TestGame.Press(Buttons.B);
            TestGame.Frames(40);
            Assert.Null(TestGame.Top<PauseScreen>());
            Assert.False(GamePlayScreen.PAUSED);

            TestGame.Press(Buttons.Start);
            TestGame.Frames(40);
            // The second pause entry is quit; choosing it asks for confirmation, and the play
            // screen stays underneath.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            Assert.Equal(PauseScreen.PauseMenuState.QuitAreYouSure, TestGame.Field<PauseScreen.PauseMenuState>(TestGame.Top<PauseScreen>(), "pauseState"));
            Assert.NotNull(TestGame.Top<GamePlayScreen>());
            // Confirming removes both pause and play screens and leaves the main menu last.
            TestGame.Press(Buttons.A);
            TestGame.Frames(40);
            Assert.Null(TestGame.Top<PauseScreen>());
            Assert.Null(TestGame.Top<GamePlayScreen>());
            Assert.IsType<MainMenuScreen>(TestGame.Screens.Last());
        }

        [Fact]
        public void GameOverSavesTheScoresIntoTheTable()
        {
            string save = Path.Combine(TestGame.SaveDir, "BathSaltZombies", "BathSaltZombies.dat");
            GamePlayScreen play = StartGame();
            Player player = BTZ.localPlayers[0];
            // A score above any stored one must land at index 0 of the table.
            player.Score = 9000000;
            player.HasMedPack = false;
            // With no med pack to revive the player, zero health ends the game within three
            // frames.
            player.Health = 0;
            TestGame.Frames(3);
            Assert.True(TestGame.Field<bool>(play, "gameOver"));

            TestGame.Press(Buttons.A);
            TestGame.Frames(5);
            Assert.Null(TestGame.Top<GamePlayScreen>());
            // The table keeps 30 records: the new score pushes one out instead of growing the
            // list.
            Assert.Equal(30, BTZ.saveData.scoreRecords.Count);
            Assert.Equal("Player 1", BTZ.saveData.scoreRecords[0].Name);
            Assert.Equal(9000000, BTZ.saveData.scoreRecords[0].Score);
            Assert.Equal(SavingState.NotSaving, StorageManager.getInstance().SavingState);
            // The saved file is read as text and must contain the score's digits.
            Assert.Contains("9000000", File.ReadAllText(save));
            // Scores for display are plain digits, with no separators.
            Assert.Equal("9000000", SaveScoreHelper.getScoresForDisplay()[0].ScoreStr);
        }

        [Fact]
        public void TrialShowsNoBuyingAndEndsAtTheDemoLevel()
        {
            GamePlayScreen play = StartGame();
            // Games started in these tests run in demo mode.
            Assert.True(GamePlayScreen.isDemoMode);

            // The banner and the world draw every frame with no new graphics resources.
            DemoModeComponent.demoTextShowDelay.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(50)));
            // The graphics device keeps weak references to every graphics resource it has created;
            // counting them shows whether drawing creates new ones.
            ICollection<WeakReference> resources = TestGame.Field<ICollection<WeakReference>>(TestGame.Game.GraphicsDevice, "_resources");
            TestGame.Frames(1);
            // The count is taken after one drawn frame, so resources built on first draw are
            // already included.
            int count = resources.Count;
            TestGame.Frames(10, drawAll: true);
            // Ten more drawn frames must not raise the count; a banner or world drawn by creating
            // a resource each frame would.
            Assert.True(resources.Count <= count);

            // The right shoulder opens an OK dialog and sets DIALOG_VISIBLE, and A clears both.
            TestGame.Press(Buttons.RightShoulder);
            Assert.NotNull(TestGame.Top<OkScreen>());
            Assert.True(GamePlayScreen.DIALOG_VISIBLE);
            TestGame.Press(Buttons.A);
            Assert.Null(TestGame.Top<OkScreen>());
            Assert.False(GamePlayScreen.DIALOG_VISIBLE);

            // Game play time runs on a wall clock, so the level timeline is stepped directly.
            Leveler leveler = TestGame.Field<Leveler>(play, "leveler");
            // One trigger fires per Update, so repeated calls at 400000 ms drain the timeline; 40
            // calls bound the loop if the demo level is never reached.
            for (int i = 0; i < 40 && !leveler.demoLevelReached; i++)
            {
                // new GameTime() has zero elapsed time, and a new Stopwatch is not running, so
                // only the 400000 ms game time moves the timeline.
                leveler.Update(new GameTime(), 400000, new List<Enemy>(), false, new System.Diagnostics.Stopwatch());
            }
            Assert.True(leveler.demoLevelReached);
            // The demo level is level 9, and reaching it pauses play within two frames.
            Assert.Equal(9, leveler.currentLevel);
            TestGame.Frames(2);
            Assert.True(GamePlayScreen.PAUSED);

            TestGame.Press(Buttons.X);
            TestGame.Frames(5);
            Assert.Null(TestGame.Top<GamePlayScreen>());
        }

        [Fact]
        public void ShotsAndMusicPlayThroughTheAudioManager()
        {
            GamePlayScreen play = StartGame();
            MusicManager music = TestGame.Field<MusicManager>(play, "musicManager");
            AudioInstance[] songs = TestGame.Field<AudioInstance[]>(music, "songs");
            // The first song plays as soon as play starts.
            Assert.Equal(SoundState.Playing, songs[0].Effect.State);

            TestGame.Pad.SetAxis(KeyboardGamePad.Axis.RightY, 1f);
            TestGame.Frames(2);
            TestGame.Pad.SetAxis(KeyboardGamePad.Axis.RightY, 0f);
            // Two frames of firing start at least one instance of the basic gunshot sound.
            Assert.True(AudioManager.CountPlaying(BathSaltZombiesAudio.BasicGunShot) > 0);

            TestGame.Press(Buttons.Start);
            // Pausing pauses the song instead of stopping it, so it can resume.
            Assert.Equal(SoundState.Paused, songs[0].Effect.State);
            TestGame.Frames(40);
            TestGame.Press(Buttons.B);
            TestGame.Frames(40);
            // The placeholder song is 0.2 s long, so once resumed it may already have ended.
            Assert.NotEqual(SoundState.Paused, songs[0].Effect.State);
        }
    }
}
