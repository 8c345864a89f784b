/*
 * Maintains the high-score table in BTZ.saveData: seeds 30 sample records, merges new records and
 * trims to the best MAX_SAVE_RECORDS before requesting a save, and lays out 30 records in two
 * columns of 15 for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dreamwagon.axe;

namespace BTZ
{
    class SaveScoreHelper
    {
        /// <summary>
        /// Both trimming and display read exactly 30 entries, so the list must hold at least this
        /// many.
        /// </summary>
        public static int MAX_SAVE_RECORDS = 30;

        public static SaveData createDummyScores() {
            SaveData retSaveData = new SaveData();
            retSaveData.scoreRecords.Add(new ScoreRecord("Tom", 1900 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Mike", 5500 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Billy", 11231 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Eric", 12512 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Brad", 146123 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Maria", 151355 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Brooke", 12442 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Jason", 124512 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Becky", 253553 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Jean", 354525 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Ann", 53233 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Beth", 64236 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Nick", 73474));
            retSaveData.scoreRecords.Add(new ScoreRecord("Peter", 347347 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Willie", 82585 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Paul", 525585 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Brain", 45344 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Martin", 785845));
            retSaveData.scoreRecords.Add(new ScoreRecord("Sue", 858383 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Lisa", 66727 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Golgalath", 2493669 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Bart", 58583 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Teckla", 698300 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Chuckie", 124214 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Arnie", 525125 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Neal", 21512 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Laura", 8683 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Jon", 27552 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Jeremy", 8528 ));
            retSaveData.scoreRecords.Add(new ScoreRecord("Jimbo", 88528 ));

            // Ascending sort then Reverse yields highest score first; OrderBy is stable, so tied
            // scores end up in reverse insertion order.
            retSaveData.scoreRecords = retSaveData.scoreRecords.OrderBy(x => x.Score).ToList();
            retSaveData.scoreRecords.Reverse();


            return retSaveData;
        }

        /// <summary>
        /// Requires at least 30 records after adding, since the trim reads exactly MAX_SAVE_RECORDS
        /// entries.
        /// </summary>
        public static void AddScoresSortAndSave(List<ScoreRecord> scoresToAdd) {

            foreach (ScoreRecord record in scoresToAdd) {
                BTZ.saveData.scoreRecords.Add(record);
            }
            List<ScoreRecord> newScoreRecords = new List<ScoreRecord>();
            // A new record tied with an older one sorts after it ascending, so after Reverse it
            // ranks above it and survives a tie at the cut.
            List<ScoreRecord> retList = BTZ.saveData.scoreRecords.OrderBy(x => x.Score).ToList();
            retList.Reverse();
            for (int i = 0; i < MAX_SAVE_RECORDS; i++) {
                newScoreRecords.Add(retList[i]);
            }

            BTZ.saveData.scoreRecords = newScoreRecords;
            // The save is requested only after the trimmed list replaces the stored one.
            StorageManager.getInstance().CreateStorageRequest(StorageOperation.Save);

        }

        /// <summary>
        /// Indices 0 to 14 go in the left column, 15 to 29 in the right, rows 24 apart from y 200;
        /// index 16 is right column, row 1, y 224.
        /// </summary>
        public static List<ScoreRecordDisplay> getScoresForDisplay() {
            List<ScoreRecordDisplay> retList = new List<ScoreRecordDisplay>();
            for (int i = 0; i < 15; i++) {
                ScoreRecordDisplay srd = new ScoreRecordDisplay(BTZ.saveData.scoreRecords[i]);
                srd.NamePosition = new Microsoft.Xna.Framework.Vector2(300, 200 + (i * 24));
                srd.ScorePosition = new Microsoft.Xna.Framework.Vector2(470, 200 + (i * 24));
                retList.Add(srd);
            }

             for (int i = 15; i < 30; i++) {
                ScoreRecordDisplay srd = new ScoreRecordDisplay(BTZ.saveData.scoreRecords[i]);
                srd.NamePosition = new Microsoft.Xna.Framework.Vector2(700, 200 + ((i-15) * 24));
                srd.ScorePosition = new Microsoft.Xna.Framework.Vector2(870, 200 + ((i - 15) * 24));
                retList.Add(srd);
            }

            return retList;
        }
    }
}
