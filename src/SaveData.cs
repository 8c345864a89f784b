using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace BTZ
{
    /// @class SaveData
    /// @brief A class that represents all the information that is stored to file
    /// 
    /// All the information in this class gets written to the save file.
    
    [Serializable]
    public class SaveData
    {
        /// <summary>
        /// This list is the only content written to the save file. Scores are added to it when a
        /// game finishes.
        /// </summary>
        public List<ScoreRecord> scoreRecords = new List<ScoreRecord>();
    }
}
