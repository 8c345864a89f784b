using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    /// @class Constants
    /// @brief Provides constant variables
    /// 
    /// The Constants class is used to store simple constant variables that majority of the game
    /// uses at some point in time.
	public class Constants
	{

        /// @var detectionDefault
        /// @brief Default detection level
		public const float detectionDefault = 70;
        /// @var separationDefault
        /// @brief Default separation distance between zombies
		public const float separationDefault = 50;
        /// @var moveInOldDirInfluenceDefault
        /// @brief Default movement influence of a zombies old direction travelled
		public const float moveInOldDirInfluenceDefault = 0.2f;
        /// @var moveInFlockDirInfluenceDefault
        /// @brief Default movement influence of a zombies movement to another zombie
		public const float moveInFlockDirInfluenceDefault = 0.2f;
        /// @var moveInRandomDirInfluenceDefault
        /// @brief Default movement influence of a zombies random movement
		public const float moveInRandomDirInfluenceDefault = 0.05f;
        /// @var maxTurnRadiansDefault
        /// @brief Default maximum turn degree of a zombies movement
		public const float maxTurnRadiansDefault = 6;
        /// @var perMemberWeightDefault
        /// @brief Default weight of a zombie to all of the zombies around it
		public const float perMemberWeightDefault = 1;
        /// @var perDangerWeightDefault
        /// @brief Default weight of a zombie based on the player density.
		public const float perDangerWeightDefault = 50;

        /// <summary>
        /// This is the credits text. Embedded \n characters and leading spaces control the line
        /// breaks and the indentation when it is shown.
        /// </summary>
        public static string creditStr = "Alex Harlow - Producer, Developer and Artwork \n" +

            "\nSam Whitcombe - Axe Game Engine \n " +

        "\nMusic written and performed by Kit Ravel\n" +
            "www.kitravel.example\n" +
            "   Strike The Stars\n   Remembrance\n" +

            "\nSound Effects by Nightlamp Studio \n" +
            "\nTesting - Sam Whitcombe, Dana Pell, Corin Mayes, Theo Vance, \n" +
            "               Nell Arden, Ivo Brant, Rory Quill, Ned Harlow\n";
	}
}
