/*
 * Holds a name and score pair. The display variant keeps the score as text, along with screen
 * positions for laying out the name and score.
 */
using System;
using Microsoft.Xna.Framework;

namespace BTZ {
    public class ScoreRecord {
        private String name;
        private int score;
        #region Constructors
        public ScoreRecord() {
        }

        public ScoreRecord(String name,int score) {
            this.name = name;
            this.score = score;
        }
        #endregion

        #region Properties
        public String Name {
            get { return name; }
            set { name = value; }
        }
        public int Score {
            get { return score; }
            set { score = value; }
        }
        #endregion
    }

    public class ScoreRecordDisplay:ScoreRecord {
        #region Fields
        public Vector2 NamePosition;
        public Vector2 ScorePosition;
        public String ScoreStr;
        #endregion
        #region Constructors
        /// <summary>
        /// Only Name is copied into the base fields. The score is stored as ScoreStr, and the
        /// inherited Score stays at its default of 0.
        /// </summary>
        public ScoreRecordDisplay(ScoreRecord record) {
            this.Name = record.Name;
            this.ScoreStr = ""+record.Score;
        }

        #endregion
    }
}
