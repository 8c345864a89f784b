/*
 * Drives a round's progression from elapsed play time. Each frame Update fires at most one due
 * level trigger, which sets the level whose precomputed spawn list feeds the timed zombie waves
 * and may start an on-screen message. It also fires at most one due map trigger, which fades the
 * ground tile out, swaps it and fades it back in. Fired triggers are removed so they play once,
 * except the demo cap, which pauses play and stays pending. Tweens shared between Update and
 * DrawToLightMap hold the colours, alphas and text scale, so drawing only renders what the last
 * Update left.
 */
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BTZ
{
    /// <summary>
    /// Fires once play time passes TriggerTime, setting the current level and optionally showing
    /// LevelInfo; hasInfo is set only by the three-argument constructor.
    /// </summary>
    class LevelTrigger
    {
        public float TriggerTime;
        public int Level;
        public LevelInfo LevelInfo;
        public bool hasInfo = false;

        public LevelTrigger(float triggerTime, int level)
        {
            this.TriggerTime = triggerTime;
            this.Level = level;
        }

        public LevelTrigger(float triggerTime, int level, LevelInfo LevelInfo)
        {
            this.TriggerTime = triggerTime;
            this.Level = level;
            this.LevelInfo = LevelInfo;
            this.hasInfo = true;
        }
    }

    class LevelInfo
    {
        /// <summary>
        /// Default position for the one-argument constructor, in unscaled coordinates that
        /// DrawToLightMap multiplies by BTZ._SCALE and shifts by BTZ._OFFSET.
        /// </summary>
        public static Vector2 center = new Vector2(1000, 562);

        public string message;
        public Vector2 position;
        /// <summary>
        /// True selects the large stage-title style with scale bounce, fade-out and boundary colour
        /// flash; false selects the smaller pulsing message shown for a fixed time. Only the
        /// three-argument constructor can set it false.
        /// </summary>
        public bool isLevelMessage = true;

        public LevelInfo(string message)
        {
            this.message = message;
            this.position = center;
        }

        public LevelInfo(string message, Vector2 position)
        {
            this.message = message;
            this.position = position;
        }

        public LevelInfo(string message, Vector2 position, bool isLevelMessage)
        {
            this.message = message;
            this.position = position;
            this.isLevelMessage = isLevelMessage;
        }
    }


    /// <summary>
    /// Schedules a ground-tile change: once play time passes triggerTime, Leveler fades the map out
    /// over outTimeSeconds, switches to mapIndex, then fades it in over inTimeSeconds.
    /// </summary>
    public class MapTrigger
    {
        public float triggerTime;
        public int mapIndex;
        public float outTimeSeconds = 2f;
        public float inTimeSeconds = 2f;

        public MapTrigger(float triggerTime, int nextMapIndex, float outTimeSeconds, float inTimeSeconds)
        {
            this.triggerTime = triggerTime;
            this.mapIndex = nextMapIndex;
            this.inTimeSeconds = inTimeSeconds;
            this.outTimeSeconds = outTimeSeconds;
        }

        public MapTrigger(float triggerTime, int nextMapIndex, float inOutTimeSeconds)
        {
            this.triggerTime = triggerTime;
            this.mapIndex = nextMapIndex;
            this.inTimeSeconds = inOutTimeSeconds;
            this.outTimeSeconds = inOutTimeSeconds;
        }


    }

    public class Leveler
    {
        int playerCount;

        //MAP
        int currentMapIndex = 0;
        /// <summary>
        /// Index the map switches to once MapTransitionOut completes; currentMapIndex copies it
        /// every frame after that, so both must stay within 0 to 4 for groundTiles.
        /// </summary>
        int targetMapIndex = 0;
        public Texture2D CurrentMapTexture
        {
            get { return groundTiles[currentMapIndex]; }
        }

        public Color MapDrawColor = new Color(255, 255, 255, 255);

        /// <summary>
        /// Both start as constant 255 tweens so the map is drawn opaque before any map trigger; a
        /// map trigger replaces them with real fades.
        /// </summary>
        public Tween MapTransitionOut = new Tween(255, 255f, 2f);
        public Tween MapTransitionIn = new Tween(255, 255, 2f);

        Texture2D[] groundTiles = new Texture2D[5];

        //BATHSALT
        public Vector2[] bathSaltBoundPosition = new Vector2[4];
        /// <summary>
        /// Boundary rectangle in unscaled coordinates; its width and height set the lengths of the
        /// four edge strips.
        /// </summary>
        public static Rectangle bathSaltBoundRect = new Rectangle(400, 200, 1200, 725);
        /// <summary>
        /// Source rectangles 15 pixels wide and as long as the boundary's width (X) or height (Y);
        /// the X strips are drawn turned about a quarter turn so they lie horizontal.
        /// </summary>
        public Rectangle bathSaltBoundDestX;
        public Rectangle bathSaltBoundDestY;

        /// <summary>
        /// Ping-pong alpha pulses for the boundary (0 to 255) and small messages (16 to 96); Update
        /// restarts both when the boundary pulse completes, keeping them in step since both last 3.
        /// </summary>
        Tween boundFadeTween = new Tween(0, 255, 3f, new Function(Function.PingPong));
        Tween messageFadeTween = new Tween(16, 96, 3, new Function(Function.PingPong));

        Color bathSaltBoundColor = Color.White;
        ColorUtil levelChangeBoundColor = new ColorUtil();
        /// <summary>
        /// Runs from 0 to 0, so it serves only as a 1.7 timer: while incomplete, the boundary and
        /// stage text take their colour from levelChangeBoundColor.
        /// </summary>
        Tween levelChangeColorTween = new Tween(0f, 0f, 1.7f);

        //LEVEL
        public int currentLevel = 0;
        public bool demoLevelReached = false;
        /// <summary>
        /// In demo mode, reaching a trigger for this level pauses the game instead of advancing.
        /// </summary>
        public int demoMaxLevel = 10;

        /// <summary>
        /// Level at which the survival stopwatch passed to Update is restarted.
        /// </summary>
        public const int SURVIVAL_LEVEL = 25;

        List<LevelTrigger> levelTriggers = new List<LevelTrigger>();
        /// <summary>
        /// Fired triggers are collected here and removed after the scan of levelTriggers.
        /// </summary>
        List<LevelTrigger> levelToRemove = new List<LevelTrigger>();

        List<MapTrigger> mapTriggers = new List<MapTrigger>();
        List<MapTrigger> mapToRemove = new List<MapTrigger>();

        //SPAWN
        List<Spawn>[] spawnLevel = new List<Spawn>[27];
        /// <summary>
        /// spawnLevel holds one spawn list per level 0 to 26, built once in the constructor by this
        /// helper; the 27 entries cover every level a trigger sets, including 26.
        /// </summary>
        SpawnHelper spawnHelper = new SpawnHelper();

        LightingManager lightingManager = new LightingManager();

        public ZombieFactory zombieFactory = new ZombieFactory();
        /// <summary>
        /// A wave starts when the counter exceeds this, then the counter resets to 0 and drops any
        /// overshoot; with 16 ms frames that is 126 frames, 2016 ms, per wave.
        /// </summary>
        float spawnIncrement = 2000;
        float spawnIncrementCounter = 0;

        //TEXT
        LevelInfo currentInfo = new LevelInfo("", startMessagePosition, false);
        /// <summary>
        /// Static fields are initialised before instance fields, so currentInfo above already sees
        /// this position even though it is declared earlier.
        /// </summary>
        public static Vector2 startMessagePosition = new Vector2(1000, 870);
        /// <summary>
        /// Stage titles first scale with a bounce from 1 to 1.7, then fade alpha 96 to 0 over 0.7;
        /// levelMessageTween runs 0 to 0, only timing small messages for 7.
        /// </summary>
        Tween levelInfoTween = new Tween(1, 1.7f, 1.7f, new Function(Function.Bounce));
        Tween levelAlphaTween = new Tween(96, 0, 0.7f);
        Tween levelMessageTween = new Tween(0, 0, 7f);

        /// <summary>
        /// Both start at alpha 96, the value they are reset to when a message fires.
        /// </summary>
        Color levelInfoColor = new Color(255, 255, 255, 96);
        Color messageColor = new Color(255, 255, 255, 96);

        /// <summary>
        /// Builds the fixed schedule of level and map triggers, caches the five ground textures and
        /// precomputes every level's spawns for the given player count.
        /// </summary>
        public Leveler(int playerCount)
        {
            this.playerCount = playerCount;
            bathSaltBoundDestX = new Rectangle(0, 0, 15, bathSaltBoundRect.Width);
            bathSaltBoundDestY = new Rectangle(0, 0, 15, bathSaltBoundRect.Height);

            
            // Start point of each rotated edge strip, in order top, right, bottom, left; the 7 and
            // 8 offsets shift each strip along or across its edge.
            bathSaltBoundPosition[0] = new Vector2(bathSaltBoundRect.X, bathSaltBoundRect.Y + 8);
            bathSaltBoundPosition[1] = new Vector2(bathSaltBoundRect.Right - 7, bathSaltBoundRect.Y);
            bathSaltBoundPosition[2] = new Vector2(bathSaltBoundRect.Right, bathSaltBoundRect.Bottom - 8);
            bathSaltBoundPosition[3] = new Vector2(bathSaltBoundRect.X + 7, bathSaltBoundRect.Bottom);

            // Update fires only the first due trigger in list order per frame, so keeping times
            // ascending makes triggers fire in time order, one per frame when several are due.
            levelTriggers.Add(new LevelTrigger(1900, 0, new LevelInfo("Don't let the zombies get the bath salts!", startMessagePosition, false)));
            levelTriggers.Add(new LevelTrigger(10900, 1, new LevelInfo("Bath salts make zombies faster stronger and MEANER!", startMessagePosition, false)));
            levelTriggers.Add(new LevelTrigger(17900, 1, new LevelInfo("Use the Left/Right triggers to toggle between ammo.", startMessagePosition, false)));
            levelTriggers.Add(new LevelTrigger(24900, 1, new LevelInfo("Good Luck!", startMessagePosition, false)));
            levelTriggers.Add(new LevelTrigger(27900, 1, new LevelInfo("Stage 1")));
            // Triggers without LevelInfo change the level silently, leaving the current message
            // state untouched.
            levelTriggers.Add(new LevelTrigger(57000, 2));
            levelTriggers.Add(new LevelTrigger(61000, 26));
            levelTriggers.Add(new LevelTrigger(77000, 3, new LevelInfo("Stage 2")));
            levelTriggers.Add(new LevelTrigger(87000, 4));
            levelTriggers.Add(new LevelTrigger(107000, 5, new LevelInfo("Stage 3")));
            levelTriggers.Add(new LevelTrigger(137000, 6));
            levelTriggers.Add(new LevelTrigger(177000, 7, new LevelInfo("Stage 4")));
            levelTriggers.Add(new LevelTrigger(247000, 8, new LevelInfo("Stage 5")));
            levelTriggers.Add(new LevelTrigger(307000, 9, new LevelInfo("Stage 6")));
            levelTriggers.Add(new LevelTrigger(367000, 10, new LevelInfo("Stage 7")));
            levelTriggers.Add(new LevelTrigger(427000, 11, new LevelInfo("Stage 8")));
            levelTriggers.Add(new LevelTrigger(487000, 12, new LevelInfo("Stage 9")));
            levelTriggers.Add(new LevelTrigger(547000, 13, new LevelInfo("Stage 10")));
            levelTriggers.Add(new LevelTrigger(601000, 14, new LevelInfo("Stage 11")));
            levelTriggers.Add(new LevelTrigger(659000, 15, new LevelInfo("Stage 12")));
            levelTriggers.Add(new LevelTrigger(720000, 16, new LevelInfo("Stage 13")));
            levelTriggers.Add(new LevelTrigger(777000, 17, new LevelInfo("Stage 14")));
            levelTriggers.Add(new LevelTrigger(833700, 18, new LevelInfo("Stage 15")));
            levelTriggers.Add(new LevelTrigger(897700, 19, new LevelInfo("Stage 16")));
            levelTriggers.Add(new LevelTrigger(948000, 20, new LevelInfo("Stage 17")));
            levelTriggers.Add(new LevelTrigger(1017000, 21, new LevelInfo("Stage 18")));
            levelTriggers.Add(new LevelTrigger(1080000, 22, new LevelInfo("Stage 19")));
            levelTriggers.Add(new LevelTrigger(1145000, 23, new LevelInfo("Stage 20")));
            levelTriggers.Add(new LevelTrigger(1205000, 24, new LevelInfo("Stage 21")));
            levelTriggers.Add(new LevelTrigger(1245000, 0));
            levelTriggers.Add(new LevelTrigger(1260000, 0, new LevelInfo("THIS IS THE END")));
            levelTriggers.Add(new LevelTrigger(1265000, 0, new LevelInfo("YOU HAVE WON")));
            levelTriggers.Add(new LevelTrigger(1270000, 0, new LevelInfo("UNFORTUNATELY")));
            levelTriggers.Add(new LevelTrigger(1275000, 0, new LevelInfo("NOW YOU DIE!!!")));

            // The last trigger switches to SURVIVAL_LEVEL, which restarts the survival stopwatch.
            levelTriggers.Add(new LevelTrigger(1280000, SURVIVAL_LEVEL, new LevelInfo("INSANITY")));

            // Map triggers are scanned apart from level triggers, so one due at the same time as a
            // level trigger fires in the same frame.
            mapTriggers.Add(new MapTrigger(249000, 1, 3f, 3f));
            mapTriggers.Add(new MapTrigger(570000, 2, 3f, 3f));
            mapTriggers.Add(new MapTrigger(720000, 3, 3f, 3f));
            mapTriggers.Add(new MapTrigger(948000, 4, 3f, 3f));

            // References are copied from BTZ's static textures, so those must be loaded before a
            // Leveler is created.
            groundTiles[0] = BTZ.slateTile;
            groundTiles[1] = BTZ.checkerTile;
            groundTiles[2] = BTZ.blueBlockTile;
            groundTiles[3] = BTZ.grassTile;
            groundTiles[4] = BTZ.redStoneTile;

            for (int i = 0; i < spawnLevel.Length; i++) {
                spawnLevel[i] = spawnHelper.CreateSpawnsForLevel(i, playerCount);
            }
        }

        /// <summary>
        /// Advances one frame, comparing gamePlayTimeElapsed directly with trigger times; while
        /// gameOver is true, spawning, triggers and fades freeze and only lighting advances.
        /// </summary>
        public void Update(GameTime gameTime, float gamePlayTimeElapsed, List<Enemy> enemies, bool gameOver, System.Diagnostics.Stopwatch survivalTimer)
        {
            if (!gameOver)
            {
                spawnIncrementCounter += gameTime.ElapsedGameTime.Milliseconds;
                boundFadeTween.Update(gameTime);
                messageFadeTween.Update(gameTime);

                levelChangeColorTween.Update(gameTime);
                // While the level-change timer runs, the stage text copies the boundary's RGB but
                // keeps its own alpha; afterwards the boundary returns to white while the text
                // keeps its last RGB.
                if (!levelChangeColorTween.IsComplete())
                {
                    levelChangeBoundColor.Update(gameTime);
                    bathSaltBoundColor = levelChangeBoundColor.CurrentColor;
                    levelInfoColor.R = bathSaltBoundColor.R;
                    levelInfoColor.G = bathSaltBoundColor.G;
                    levelInfoColor.B = bathSaltBoundColor.B;
                }
                else
                {
                    bathSaltBoundColor = Color.White;
                }

                // Alpha is applied after the colour is chosen, so the pulse overrides whatever
                // alpha that colour had.
                bathSaltBoundColor.A = (byte)boundFadeTween.Value;
                messageColor.A = (byte)messageFadeTween.Value;
                if (boundFadeTween.IsComplete())
                {
                    boundFadeTween.Reset();
                    messageFadeTween.Reset();
                }


                if (spawnIncrementCounter > spawnIncrement)
                {
                    spawnIncrementCounter = 0;
                    // currentLevel indexes spawnLevel, so every trigger level must lie within 0 to
                    // 26.
                    zombieFactory.CreateWave(gameTime, enemies, spawnLevel[currentLevel], playerCount);
                }


                levelToRemove.Clear();
                levelInfoTween.Update(gameTime);
                // The stage text fades only after its scale bounce completes; DrawToLightMap stops
                // drawing it once the fade completes.
                if (levelInfoTween.IsComplete())
                {
                    levelAlphaTween.Update(gameTime);
                    levelInfoColor.A = (byte)levelAlphaTween.Value;
                }
                levelMessageTween.Update(gameTime);

                // The break after the first due trigger means at most one fires per frame; several
                // overdue triggers fire on successive frames.
                for (int i = 0; i < levelTriggers.Count; i++)
                {

                    if (gamePlayTimeElapsed > levelTriggers[i].TriggerTime)
                    {
                        // The demo cap trigger is neither removed nor applied, so while paused it
                        // matches again every frame and currentLevel keeps the previous level.
                        if (GamePlayScreen.isDemoMode && levelTriggers[i].Level == demoMaxLevel)
                        {
                            GamePlayScreen.PAUSED = true;
                            demoLevelReached = true;
                        }
                        else
                        {
                            levelToRemove.Add(levelTriggers[i]);
                            currentLevel = levelTriggers[i].Level;

                            if (currentLevel == SURVIVAL_LEVEL)
                            {
                                survivalTimer.Reset();
                                survivalTimer.Start();
                            }

                            if (levelTriggers[i].hasInfo)
                            {
                                // Restarting all three text tweens and resetting both alphas to 96
                                // restarts whichever message style currentInfo uses.
                                levelInfoTween.Reset();
                                levelAlphaTween.Reset();
                                levelMessageTween.Reset();
                                currentInfo = levelTriggers[i].LevelInfo;

                                levelInfoColor.A = 96;
                                messageColor.A = 96;

                                // Only stage titles restart the boundary colour cycle.
                                if (currentInfo.isLevelMessage)
                                {
                                    levelChangeColorTween.Reset();
                                }
                            }

                        }
                        break;
                    }
                }


                for (int i = 0; i < levelToRemove.Count; i++)
                {
                    levelTriggers.Remove(levelToRemove[i]);
                }


                // Fade-out runs first; only once it completes does the map index switch and the
                // fade-in advance, so the tile changes at the fade-in's starting alpha of 0.
                MapTransitionOut.Update(gameTime);
                if (MapTransitionOut.IsComplete())
                {
                    MapDrawColor.A = (byte)MapTransitionIn.Value;
                    currentMapIndex = targetMapIndex;
                    MapTransitionIn.Update(gameTime);
                }
                else
                {
                    MapDrawColor.A = (byte)MapTransitionOut.Value;
                }



                for (int i = 0; i < mapTriggers.Count; i++)
                {

                    if (gamePlayTimeElapsed > mapTriggers[i].triggerTime)
                    {
                        // A due map trigger replaces both tweens with its own durations, 3 out and
                        // 3 in for all four scheduled changes, restarting the sequence from alpha
                        // 255.
                        MapTransitionOut = new Tween(255, 0, mapTriggers[i].outTimeSeconds);
                        MapTransitionIn = new Tween(0, 255, mapTriggers[i].inTimeSeconds);

                        MapTransitionOut.Reset();
                        MapTransitionIn.Reset();
                        targetMapIndex = mapTriggers[i].mapIndex;

                        mapToRemove.Add(mapTriggers[i]);
                        break;
                    }
                }

                for (int i = 0; i < mapToRemove.Count; i++)
                {
                    mapTriggers.Remove(mapToRemove[i]);
                }



                // Called every frame, independent of the wave timer above.
                zombieFactory.Spawn(gameTime, enemies);
            }

            // Lighting updates even after game over.
            lightingManager.Update(gameTime, gamePlayTimeElapsed);
        }

        /// <summary>
        /// Draws lighting first, then the four boundary strips and the active message, all scaled
        /// by BTZ._SCALE and shifted by BTZ._OFFSET from unscaled coordinates.
        /// </summary>
        public void DrawToLightMap(SpriteBatch spriteBatch)
        {
            lightingManager.DrawToLightMap(spriteBatch);
            // Rotations of about minus and plus a quarter turn lay the width-long strips along the
            // top and bottom; 0 and about a half turn draw the height-long strips down the right
            // and up the left.
            spriteBatch.Draw(BTZ.line, bathSaltBoundPosition[0] * BTZ._SCALE + BTZ._OFFSET, bathSaltBoundDestX , bathSaltBoundColor, -1.57f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);
            spriteBatch.Draw(BTZ.line, bathSaltBoundPosition[1] * BTZ._SCALE + BTZ._OFFSET, bathSaltBoundDestY, bathSaltBoundColor, 0f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);
            spriteBatch.Draw(BTZ.line, bathSaltBoundPosition[2] * BTZ._SCALE + BTZ._OFFSET, bathSaltBoundDestX, bathSaltBoundColor, 1.57f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);
            spriteBatch.Draw(BTZ.line, bathSaltBoundPosition[3] * BTZ._SCALE + BTZ._OFFSET, bathSaltBoundDestY, bathSaltBoundColor, -3.14f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);

            if (currentInfo.isLevelMessage)
            {

                if (!levelAlphaTween.IsComplete())
                {
                    // Stage titles use the large font, scaled by the bounce tween, until their
                    // fade completes.
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Fixedsys72, currentInfo.message, currentInfo.position * BTZ._SCALE + BTZ._OFFSET, levelInfoColor, BTZ._SCALE * levelInfoTween.Value);
                }
            } else {
                if (!levelMessageTween.IsComplete())
                {
                    // Other messages use fixed scale and the pulsing alpha until the 7-long timer
                    // ends.
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Fixedsys36, currentInfo.message, currentInfo.position * BTZ._SCALE + BTZ._OFFSET, messageColor, BTZ._SCALE);
                }
            }
            
        }
    }
}
