/*
 * Builds the players and each zombie and boss type, with their animations ready to use. Every
 * builder makes a list of Frame entries and wraps it in an Animation over a texture taken from
 * BTZ.playerSprites or BTZ.zombieSprites. It stores that Animation in a dictionary keyed by int
 * and passes the dictionary and the origin to the entity's constructor. The sprite collections are
 * read at call time, so they must be filled before any builder runs. Each call creates a fresh
 * frame list and dictionary, so built entities share no animation collections.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using com.dreamwagon.axe;
using System.Collections.Generic;

namespace BTZ
{
    /// <summary>
    /// Holds only static members; the two static fields below are its only shared data.
    /// </summary>
    class AnimationBuilder
    {
        /// <summary>
        /// Clip shared by both player animations: a 150 by 150 region starting at the texture's
        /// top-left. It is public and static, so changing it affects every player built afterwards.
        /// Rectangle is a struct, so animations already built keep the copy they were given.
        /// </summary>
        public static Rectangle playerClipRect = new Rectangle(0, 0, 150, 150);
        /// <summary>
        /// Centre of the 150 by 150 clip, half of each side. The same value goes to each animation
        /// and to the Player, so the two stay in agreement.
        /// </summary>
        public static Vector2 playerOrigin = new Vector2(75.0f, 75.0f);

        /// <summary>
        /// index must be a valid position in BTZ.playerSprites, and it is also cast straight to
        /// PlayerIndex, so 0 to 3 become PlayerIndex.One to Four. Nothing checks the range here.
        /// </summary>
        public static Player buildPlayerForIndex(int index, ContentManager content)
        {
            List<Frame> moveFrames = new List<Frame>();
            // First walk run: eight frames with X from 0 to 7 and Y 0, each given 40.0f.
            for (int i = 0; i < 8; ++i)
            {
                moveFrames.Add(new Frame(new Vector2(i, 0), 40.0f, 0));

            }
            // Then seven more with Y 1 and X from 0 to 6, giving 15 walk frames in all; this run
            // is one shorter than the first.
            for (int i = 0; i < 7; ++i)
            {
                moveFrames.Add(new Frame(new Vector2(i, 1), 40.0f, 0));
            }

            //Idle Animation
            List<Frame> idleFrames = new List<Frame>();
            // Idle is a single frame that reuses the vector (3, 1), which also appears among the
            // walk frames, but holds 90.0f instead of 40.0f.
            Frame idle = new Frame(new Vector2(3, 1), 90.0f, 0);
            idleFrames.Add(idle);

            // Key 0 holds idle and key 1 holds walk, so code that picks a player animation by
            // number must use this pairing. Dictionary.Add throws on a repeated key, so each id
            // can be added only once.
            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            // Both animations use the same texture entry, clip and origin; only their frame lists
            // differ.
            Animation walkAnimation = new Animation(BTZ.playerSprites[index], playerClipRect, playerOrigin, moveFrames, 0);
            Animation idleAnimation = new Animation(BTZ.playerSprites[index], playerClipRect, playerOrigin, idleFrames, 0);
            animations.Add(0, idleAnimation);
            animations.Add(1, walkAnimation);

            // The Player gets the same origin as its animations.
            Player player = new Player(animations, playerOrigin, (PlayerIndex)index);
            return player;
        }

        /// <summary>
        /// Builds from zombieSprites[0] with a 120 by 120 clip centred at (60, 60).
        /// </summary>
        public static BasicZombie buildBasicZombie(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 120, 120);
            Vector2 origin = new Vector2(60.0f, 60.0f);

            List<Frame> frames = new List<Frame>();
            // Forward run of eight frames, with X from 0 to 7 on Y 0, each given 70.0f.
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            // Steps back through 6, 5 and 4 after the forward run, so the list holds 11 entries:
            // 0,1,2,3,4,5,6,7,6,5,4. If the animation repeats, it goes from the final 4 straight
            // to 0.
            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[0], shape, origin, frames, 0);

            // Zombies get only key 0; unlike the player, they have no key 1.
            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            // Each builder passes the same number it used to index zombieSprites.
            BasicZombie zombie = new BasicZombie(animations, origin, 0);

            return zombie;
        }

        /// <summary>
        /// Same 11-frame pattern as the basic zombie, but with a 150 by 150 clip, origin (75, 75),
        /// sprite 1 and 90.0f per frame instead of 70.0f.
        /// </summary>
        public static LargeZombie buildLargeZombie(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 150, 150);
            Vector2 origin = new Vector2(75.0f, 75.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 90.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 90.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 90.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 90.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[1], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            LargeZombie zombie = new LargeZombie(animations, origin, 1);

            return zombie;
        }

        /// <summary>
        /// Same 11-frame pattern with a 130 by 130 clip centred at (65, 65), sprite 2 and 70.0f per
        /// frame.
        /// </summary>
        public static SkeletonZombie buildSkeletonZombie(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 130, 130);
            Vector2 origin = new Vector2(65.0f, 65.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[2], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            SkeletonZombie zombie = new SkeletonZombie(animations, origin, 2);

            return zombie;
        }

        /// <summary>
        /// Matches the skeleton zombie in size and timing, but uses sprite 3 and passes 3 to the
        /// constructor.
        /// </summary>
        public static FemaleSkeletonZombie buildFemaleSkeletonZombie(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 130, 130);
            Vector2 origin = new Vector2(65.0f, 65.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[3], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            FemaleSkeletonZombie zombie = new FemaleSkeletonZombie(animations, origin, 3);

            return zombie;
        }

        /// <summary>
        /// Unlike the fixed-sprite builders, the caller picks spriteIndex. It selects the texture
        /// and is passed on to the constructor unchanged, so it must be a valid index into
        /// BTZ.zombieSprites. The clip is 120 by 120 with origin (60, 60).
        /// </summary>
        public static PunkZombie buildPunkZombie(ContentManager content, int spriteIndex)
        {
            Rectangle shape = new Rectangle(0, 0, 120, 120);
            Vector2 origin = new Vector2(60.0f, 60.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[spriteIndex], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            PunkZombie zombie = new PunkZombie(animations, origin, spriteIndex);

            return zombie;
        }

        /// <summary>
        /// Same as the punk builder except for the type constructed; spriteIndex again selects both
        /// the texture and the constructor argument.
        /// </summary>
        public static FemalePunkZombie buildFemalePunkZombie(ContentManager content, int spriteIndex)
        {
            Rectangle shape = new Rectangle(0, 0, 120, 120);
            Vector2 origin = new Vector2(60.0f, 60.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[spriteIndex], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            FemalePunkZombie zombie = new FemalePunkZombie(animations, origin, spriteIndex);

            return zombie;
        }

        /// <summary>
        /// Takes a caller-chosen sprite like the punk builders, but uses the 130 by 130 clip and
        /// (65, 65) origin.
        /// </summary>
        public static BusinessZombie buildBusinessZombie(ContentManager content, int spriteIndex)
        {
            Rectangle shape = new Rectangle(0, 0, 130, 130);
            Vector2 origin = new Vector2(65.0f, 65.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[spriteIndex], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            BusinessZombie zombie = new BusinessZombie(animations, origin, spriteIndex);

            return zombie;
        }

        /// <summary>
        /// Takes a caller-chosen sprite with the 120 by 120 clip and (60, 60) origin, the same
        /// layout as the punk builders.
        /// </summary>
        public static RaverZombie buildRaverZombie(ContentManager content, int spriteIndex)
        {
            Rectangle shape = new Rectangle(0, 0, 120, 120);
            Vector2 origin = new Vector2(60.0f, 60.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 70.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 70.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 70.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[spriteIndex], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            RaverZombie zombie = new RaverZombie(animations, origin, spriteIndex);

            return zombie;
        }

        /// <summary>
        /// Bosses use the largest clip here, 200 by 200 centred at (100, 100), and the largest
        /// per-frame value, 100.0f. This one uses sprite 14.
        /// </summary>
        public static Boss1 buildBoss1(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 200, 200);
            Vector2 origin = new Vector2(100.0f, 100.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 100.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 100.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[14], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            Boss1 boss1 = new Boss1(animations, origin, 14);

            return boss1;
        }

        /// <summary>
        /// Boss layout as above with sprite 15.
        /// </summary>
        public static SkeletonBoss buildSkeletonBoss(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 200, 200);
            Vector2 origin = new Vector2(100.0f, 100.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 100.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 100.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[15], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            SkeletonBoss boss = new SkeletonBoss(animations, origin, 15);

            return boss;
        }

        /// <summary>
        /// Boss layout with sprite 16.
        /// </summary>
        public static RaveBoss buildRaveBoss(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 200, 200);
            Vector2 origin = new Vector2(100.0f, 100.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 100.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 100.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[16], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            RaveBoss boss = new RaveBoss(animations, origin, 16);

            return boss;
        }


        /// <summary>
        /// Boss layout with sprite 17.
        /// </summary>
        public static FootballBoss buildFootballBoss(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 200, 200);
            Vector2 origin = new Vector2(100.0f, 100.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 100.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 100.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[17], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            FootballBoss boss = new FootballBoss(animations, origin, 17);

            return boss;
        }

        /// <summary>
        /// Boss layout with sprite 18, the highest fixed index used here, so BTZ.zombieSprites must
        /// hold at least 19 entries before this is called.
        /// </summary>
        public static EvilBoss buildEvilBoss(ContentManager content)
        {
            Rectangle shape = new Rectangle(0, 0, 200, 200);
            Vector2 origin = new Vector2(100.0f, 100.0f);

            List<Frame> frames = new List<Frame>();
            for (int i = 0; i < 8; ++i)
            {
                frames.Add(new Frame(new Vector2(i, 0), 100.0f, 0));
            }

            frames.Add(new Frame(new Vector2(6, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(5, 0), 100.0f, 0));
            frames.Add(new Frame(new Vector2(4, 0), 100.0f, 0));

            Animation moveAnimation = new Animation(BTZ.zombieSprites[18], shape, origin, frames, 0);

            Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
            animations.Add(0, moveAnimation);

            EvilBoss boss = new EvilBoss(animations, origin, 18);

            return boss;
        }
    }
}
