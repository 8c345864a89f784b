/*
 * Checks that a save request writes the score list to disk and a load request reads it back, and
 * that adding a high score keeps a sorted table of thirty. Each test sets the save folder variable
 * before any request, queues a StorageManager request, then steps UpdateStorage until the manager
 * reports NotSaving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BTZ.Tests
{
    /// <summary>
    /// Saving and loading through the game's StorageManager, and the top-30 score table. Each test
    /// points BTZ_SAVE_DIR at its own temp folder and puts the old save data back afterwards.
    /// </summary>
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance gives each test its own folder.
        /// </summary>
        private readonly string saveDir = Path.Combine(Path.GetTempPath(), "btz-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string oldSaveDir = Environment.GetEnvironmentVariable("BTZ_SAVE_DIR");
        /// <summary>
        /// Captured when the test object is built, before the test replaces BTZ.saveData.
        /// </summary>
        private readonly SaveData oldSaveData = BTZ.saveData;

        public StorageTests()
        {
            Environment.SetEnvironmentVariable("BTZ_SAVE_DIR", saveDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BTZ_SAVE_DIR", oldSaveDir);
            BTZ.saveData = oldSaveData;
            if (Directory.Exists(saveDir))
            {
                Directory.Delete(saveDir, true);
            }
        }

        /// <summary>
        /// Runs the pending request the way the game loop does, one step per frame.
        /// </summary>
        private static void RunStorage()
        {
            // The 100-frame cap keeps a stuck request from hanging the test; the assert below then
            // fails instead.
            for (int frame = 0; frame < 100 && StorageManager.getInstance().SavingState != SavingState.NotSaving; frame++)
            {
                StorageManager.getInstance().UpdateStorage();
            }
            Assert.Equal(SavingState.NotSaving, StorageManager.getInstance().SavingState);
        }

        [Fact]
        public void SavedScoresComeBackOnLoad()
        {
            BTZ.saveData = new SaveData();
            BTZ.saveData.scoreRecords.Add(new ScoreRecord("Ann", 4242));
            StorageManager.getInstance().CreateStorageRequest(StorageOperation.Save);
            RunStorage();

            Assert.True(File.Exists(Path.Combine(saveDir, "BathSaltZombies", "BathSaltZombies.dat")));

            // Clearing the data before loading means the record found afterwards can only have
            // come from the file.
            BTZ.saveData = new SaveData();
            StorageManager.getInstance().CreateStorageRequest(StorageOperation.LoadOrCreate);
            RunStorage();

            ScoreRecord loaded = Assert.Single(BTZ.saveData.scoreRecords);
            Assert.Equal("Ann", loaded.Name);
            Assert.Equal(4242, loaded.Score);
        }

        [Fact]
        public void NewHighScoreTakesItsPlaceAndTheLowestDrops()
        {
            BTZ.saveData = SaveScoreHelper.createDummyScores();
            List<ScoreRecord> before = BTZ.saveData.scoreRecords;
            ScoreRecord lowest = before.OrderBy(x => x.Score).First();
            // Counts the scores strictly above 600000; if four exceed it, the new record is
            // expected at index 4.
            int place = before.Count(x => x.Score > 600000);

            ScoreRecord added = new ScoreRecord("New", 600000);
            SaveScoreHelper.AddScoresSortAndSave(new List<ScoreRecord> { added });
            RunStorage();

            List<ScoreRecord> after = BTZ.saveData.scoreRecords;
            Assert.Equal(30, after.Count);
            // Assert.Same checks that the very object passed in was inserted.
            Assert.Same(added, after[place]);
            Assert.DoesNotContain(lowest, after);
            // The scores must already be in descending order.
            Assert.Equal(after.OrderByDescending(x => x.Score).Select(x => x.Score), after.Select(x => x.Score));
            Assert.True(File.Exists(Path.Combine(saveDir, "BathSaltZombies", "BathSaltZombies.dat")));
        }
    }
}
