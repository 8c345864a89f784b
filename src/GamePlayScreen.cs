using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;
using MatchType = com.dreamwagon.axe.MatchType;
using System.Text;
namespace BTZ
{
    /// @class GamePlayScreen
    /// @brief The screen of the actual game play
    /// 
    /// GamePlayScreen is what controls the screen of the actual game play. It contains the core update
    /// and draw functionality for when the game is being played.
	internal class GamePlayScreen : GameScreen
	{
        public static bool PAUSED = false;
        public static bool DIALOG_VISIBLE = false;
        private bool gameOver = false;
        private PauseScreen pauseScreen;
        private HUD HUD = new HUD();
        private Random rnd = new Random();
        private MusicManager musicManager;
        public const int FLOCK_CALC_LIMIT = 1000;
        private int FLOCK_CALC_LIMIT_COUNT = 0;
        public int playerCount = 0;
        Leveler leveler;
        public float GAME_PLAY_TIME_ELAPSED;
        public static Color transparentBlack = new Color(0, 0, 0, 0);
        List<PlayerItem> groundItems = new List<PlayerItem>();
        private Cache cache = new Cache();
        private List<Enemy> enemies = new List<Enemy>();
        private List<Enemy> enemiesToRemove = new List<Enemy>();
        private List<BathSalt> bathSalts = new List<BathSalt>();
        private List<PlayerItem> playerItems = new List<PlayerItem>();
        private List<BathSalt> bathSaltsToRemove = new List<BathSalt>();
        private List<PlayerItem> playerItemsToRemove = new List<PlayerItem>();

        private ItemVending itemVending;
        Stopwatch stopWatch = new Stopwatch();
        Stopwatch survivalTimer = new Stopwatch();
        public bool[] allPlaying;

        float TIME_PER_ENEMY_CHANGE_TARGET = 300;

        StringBuilder survivalStringBuilder = new StringBuilder(20);
        public static Vector2 survivalTimerPosition = new Vector2(100, 600);

        private Tween gameOverScaleTween = new Tween(.97f, 1.05f, 2.8f, Function.PingPong);
		protected Vector2 offset = Vector2.Zero;
        public static Vector2[] mapTilePositions = new Vector2[2];

        bool gameSaved = false;
        public static bool isDemoMode = false;
        #region Initialization

        /// @method GamePlayScreen(bool[] allPlaying, bool isDemoMode)
        /// @brief The constructor to the GamePlayScreen
        /// 
        /// The constructor initializes the list of which player join the game, the maps
        /// for the background, and cache. It also starts a new
        /// game with a fresh player and prepares all the screen elements.
        /// @param allPlaying The array of bools representing which players joined
        /// @param isDemoMode Whether the game is played in demo mode
        public GamePlayScreen(bool[] allPlaying, bool isDemoMode)
        {
            GamePlayScreen.isDemoMode = isDemoMode;
            if (isDemoMode)
                DemoModeComponent.demoTextShowDelay.Reset();
            this.allPlaying = allPlaying;
            PAUSED = false;
            // Update the players
            HUD.Reset();
            foreach (Player p in BTZ.loadedPlayers)
            {
                p.Reset();
            }
            BTZ.localPlayers.Clear();
            int active = 0;
            for (int i = 0; i < 4; i++) // 0-3
            {
                if (allPlaying[i])
                {
                    BTZ.loadedPlayers[i].PlayerName = ((PlayerIndex)i).ValidGamerTag();
                    BTZ.localPlayers.Add(BTZ.loadedPlayers[i]);
                    active++;
                }
            }
            playerCount = active;

            itemVending = new ItemVending(playerCount);


            leveler = new Leveler(playerCount);
            mapTilePositions[0] = new Vector2(0, 0);
            mapTilePositions[1] = new Vector2(1000, 0);
            cache.initialize();

            musicManager = new MusicManager();
            musicManager.Play();
            stopWatch.Reset();
            stopWatch.Start();


        }
        #endregion
        #region properties
        public Vector2 Offset
        {
            get
            {
                return offset * BTZ._SCALE;
            }
            set
            {
                offset = value;
            }
        }
        #endregion
        BlendState lightingState;
        public override void LoadContent()
        {
            lightingState = new BlendState();
            lightingState.ColorSourceBlend = Blend.DestinationColor;
            lightingState.ColorDestinationBlend = Blend.SourceColor;
        }
        public void pauseGame()
        {
            PAUSED = true;
            pauseScreen = new PauseScreen(allPlaying);
            pauseScreen.Resume += new EventHandler<EventArgs>(unpauseGame);
            pauseScreen.Quit += new EventHandler<EventArgs>(quitToMainMenu);
            ScreenManager.AddScreen(pauseScreen);
        }

        public void quitToMainMenu(object sender, EventArgs e)
        {
            BTZ.ResetPlayers();
            ExitScreen();
        }

        public void unpauseGame(object sender, EventArgs e)
        {
            PAUSED = false;
        }
        #region Update and Draw

        /// @method Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        /// @brief Allows the player to update itself.
        /// 
        /// The update method will calculate all updates relating to the gameplay. It will
        /// perform player/enemy/map updates and cache operations. It updates the gameOver
        /// screen when all players have died and allows the players to leave the gameOver screen.
        /// The update also checks to see if all equipment is done being used and removes it. 
        /// When the user requests the game pause, it will also pause all music.
        /// @param gameTime The current GameTime 
        /// @param otherScreenHasFocus Whether another screen while this screen is active
        /// @param coveredByOtherScreen Whether another screen is on top of this one
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            FLOCK_CALC_LIMIT_COUNT = 0;

            for (int i = 0; i < BTZ.loadedPlayers.Count; i++)
            {
                if (isDemoMode && leveler.demoLevelReached)
                {
                    if (InputManagerMulti.IsGamePadXTriggered(BTZ.loadedPlayers[i].Index) && allPlaying[i])
                    {
                        AudioManager.Stop(BathSaltZombiesAudio.Music, MatchType.Contains);
                        ExitScreen();
                    }
                }
                if (gameOver)
                {
                    gameOverScaleTween.Update(gameTime);
                    if (gameOverScaleTween.IsComplete())
                    {
                        gameOverScaleTween.Reset();
                    }
                    survivalTimer.Stop();
                    if (InputManagerMulti.IsGamePadStartTriggered(BTZ.loadedPlayers[i].Index) || InputManagerMulti.IsGamePadBackTriggered(BTZ.loadedPlayers[i].Index) ||
                        InputManagerMulti.IsGamePadATriggered(BTZ.loadedPlayers[i].Index) || InputManager.IsKeyTriggered(Keys.P))
                    {
                        musicManager.Stop();
                        if (!gameSaved)
                        {
                            List<ScoreRecord> scoreList = new List<ScoreRecord>();
                            foreach (Player p in BTZ.localPlayers)
                            {
                                scoreList.Add(new ScoreRecord(p.PlayerName, p.Score));
                            }
                            SaveScoreHelper.AddScoresSortAndSave(scoreList);
                            gameSaved = true;
                        }
                        ExitScreen();
                    }
                }
                else
                {
                    if (InputManagerMulti.IsGamePadStartTriggered(BTZ.loadedPlayers[i].Index) && allPlaying[i])
                    {
                        if (!PAUSED)
                        {
                            pauseGame();
                        }
                    }
                }
            }

            bool visibleDialog = false;
#if !NINTENDO
            visibleDialog = Guide.IsVisible;
#endif
            if (!visibleDialog && !PAUSED &&
                BTZ.getInstance().IsActive && !DIALOG_VISIBLE)
            {

                if (!stopWatch.IsRunning)
                {
                    stopWatch.Start();
                    survivalTimer.Start();
                    musicManager.Resume();
                }
                GAME_PLAY_TIME_ELAPSED = stopWatch.ElapsedMilliseconds;
                musicManager.Update(GAME_PLAY_TIME_ELAPSED);

                HUD.Update(gameTime);

                gameOver = true;

                #region clear cache
                cache.Clear();
                for (int i = 0; i < enemies.Count; i++)
                {

                    int cacheX = Math.Min(Math.Abs((int)enemies[i].Position.X) / Cache.CELL_WIDTH, 3);
                    int cacheY = Math.Min(Math.Abs((int)enemies[i].Position.Y) / Cache.CELL_HEIGHT, 3);
                    cache.EnemySpacialList[cacheX][cacheY].Add(enemies[i]);
                }
                #endregion



                for (int playerCounter = 0; playerCounter < BTZ.localPlayers.Count; playerCounter++)
                {
                    BTZ.localPlayers[playerCounter].Update(gameTime, enemies, cache);
                    if (BTZ.localPlayers[playerCounter].Health > 0 || BTZ.localPlayers[playerCounter].HasMedPack)
                    {
                        gameOver = false;
                    }
                }
                enemiesToRemove.Clear();
                for (int enemyCounter = 0; enemyCounter < enemies.Count; enemyCounter++)
                {
                    #region clear cache and remove
                    if (enemies[enemyCounter].IsReadyToRemove)
                    {
                        enemiesToRemove.Add(enemies[enemyCounter]);
                    }

                    enemies[enemyCounter].ResetThink();
                    if (FLOCK_CALC_LIMIT_COUNT < FLOCK_CALC_LIMIT)
                    {
                        int cacheX = Math.Min(Math.Abs((int)enemies[enemyCounter].Position.X) / Cache.CELL_WIDTH, 3);
                        int cacheY = Math.Min(Math.Abs((int)enemies[enemyCounter].Position.Y) / Cache.CELL_HEIGHT, 3);

                        for (int i = 0; i < cache.EnemySpacialList[cacheX][cacheY].Count; i++)
                        {
                            if (enemies[enemyCounter] != cache.EnemySpacialList[cacheX][cacheY][i])
                            {
                                FLOCK_CALC_LIMIT_COUNT++;
                                enemies[enemyCounter].ReactTo(cache.EnemySpacialList[cacheX][cacheY][i]);
                            }
                        }
                    }


                    #endregion

                    

                    if (enemies[enemyCounter].TargetChangeTime > TIME_PER_ENEMY_CHANGE_TARGET)
                    {
                        enemies[enemyCounter].TargetChangeTime = 0;
                        AIHelper.FindClosestPlayer(enemies[enemyCounter]);
                        AIHelper.FindClosestBathSalt(enemies[enemyCounter], bathSalts);
                    }

                    CollisionManager.CheckZombieAquiredBathSalt(enemies[enemyCounter], bathSalts);

                    enemies[enemyCounter].Update(gameTime);
                }
                bathSaltsToRemove.Clear();
                foreach (BathSalt bathSalt in bathSalts)
                {
                    bathSalt.Update(gameTime);

                    if (bathSalt.IsCompleted)
                    {
                        bathSaltsToRemove.Add(bathSalt);
                    }
                }
                foreach (BathSalt bathSalt in bathSaltsToRemove)
                {
                    bathSalts.Remove(bathSalt);
                }
                playerItemsToRemove.Clear();
                for (int i = 0; i < playerItems.Count; i++)
                {
                    playerItems[i].Update(gameTime);
                    if (playerItems[i].Completed)
                    {
                        playerItemsToRemove.Add(playerItems[i]);
                    }
                }
                for (int i = 0; i < playerItemsToRemove.Count; i++)
                {
                    playerItems.Remove(playerItemsToRemove[i]);
                }

                itemVending.Update(gameTime, bathSalts, playerItems);

                CollisionManager.playerHit(cache);

                CollisionManager.enemyHit(cache);

                CollisionManager.isSaltAquired(bathSalts);

                CollisionManager.isItemAquired(playerItems, enemies);

                foreach (Enemy ene in enemiesToRemove)
                {
                    enemies.Remove(ene);
                    ene.Reset();
                    leveler.zombieFactory.ZombiePool[ene.Id].free(ene);
                }
                leveler.Update(gameTime, GAME_PLAY_TIME_ELAPSED, enemies,gameOver, survivalTimer);
            }
            else
            {
                musicManager.Pause();
                stopWatch.Stop();
                survivalTimer.Stop();
            }
        }

        /// @method Draw(GameTime gameTime)
        /// @brief Draw
        /// 
        /// The draw method will complete most of the drawing to the screen for the gameplay.
        /// It will get the map and lighting done, which includes the maps background, any
        /// lighting induced by objects on the map, the lights of the players and all items
        /// in the game. It will then draw all the enemies, all the players, and the game
        /// play HUD. When the game is over, the method will inform
        /// it to the players and draw the effects of that.
        /// @param gameTime The current GameTime
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
#region do lighting
            BTZ.getInstance().GraphicsDevice.SetRenderTarget(BTZ.lightMap);
            BTZ.getInstance().GraphicsDevice.Clear(transparentBlack);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            spriteBatch.Draw(BTZ.ambientLight, Vector2.Zero, BTZ.screenRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);

            leveler.DrawToLightMap(spriteBatch);

            foreach (Player player in BTZ.localPlayers)
            {
                player.DrawToLightMap(spriteBatch);
            }

            foreach (Enemy enemy in enemies)
            {
                enemy.DrawToLightMap(spriteBatch);
            }
            foreach (BathSalt bathSalt in bathSalts)
            {
                bathSalt.DrawToLightMap(spriteBatch);
                
            }
            for (int i = 0; i < playerItems.Count; i++)
            {
                playerItems[i].DrawToLightMap(spriteBatch);
            }
            survivalStringBuilder.Length = 0;
            survivalStringBuilder.Append("SURVIVAL: ");
            survivalStringBuilder.ConcatFormat("{0}:{1}.{2}", survivalTimer.Elapsed.Minutes, survivalTimer.Elapsed.Seconds, (survivalTimer.Elapsed.Milliseconds/100));
            if (leveler.currentLevel == Leveler.SURVIVAL_LEVEL)
            {
                spriteBatch.DrawString(Fonts.Fixedsys36, survivalStringBuilder, survivalTimerPosition, Color.White);
            }
            spriteBatch.End();
#endregion
            BTZ.getInstance().GraphicsDevice.SetRenderTarget(null);
#region draw the world and objects
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.LinearWrap, DepthStencilState.Default, RasterizerState.CullNone);
            BTZ.getInstance().GraphicsDevice.Clear(Color.Black);
            spriteBatch.Draw(leveler.CurrentMapTexture, mapTilePositions[0]+BTZ._OFFSET, null, leveler.MapDrawColor, 0f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);
            spriteBatch.Draw(leveler.CurrentMapTexture, (mapTilePositions[1] * BTZ._SCALE) + BTZ._OFFSET, null, leveler.MapDrawColor, 0f, Vector2.Zero, BTZ._SCALE, SpriteEffects.None, 1f);
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Immediate, lightingState);
            spriteBatch.Draw(BTZ.lightMap, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
            spriteBatch.End();
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].Draw(gameTime, spriteBatch);
            }

            spriteBatch.Begin();
            foreach (Player player in BTZ.localPlayers)
            {
                player.Draw(gameTime, spriteBatch);
            }
            foreach (BathSalt bathSalt in bathSalts)
            {
                bathSalt.Draw(gameTime, spriteBatch);
            }
            for (int i = 0; i < playerItems.Count; i++)
            {
                playerItems[i].Draw(gameTime, spriteBatch);
            }

#endregion
            HUD.Draw(spriteBatch, gameOver);

            if (gameOver)
            {
                spriteBatch.Draw(MainMenuScreen.gameOverTexture, GameProperties.ScreenCenterPoint, null, Color.White, 0, MainMenuScreen.gameOverOrigin, gameOverScaleTween.Value, SpriteEffects.None, 1);
            }

            if (isDemoMode && leveler.demoLevelReached)
            {
                spriteBatch.Draw(BTZ.darkness,
                    Vector2.Zero,
                    null,
                    BTZ.WhiteAlpha,
                    0f,
                    Vector2.Zero,
                    256,
                    SpriteEffects.None,
                    0f);
                spriteBatch.Draw(BTZ.darkness,
                    Vector2.Zero,
                    null,
                    BTZ.WhiteAlpha,
                    0f,
                    Vector2.Zero,
                    256,
                    SpriteEffects.None,
                    0f);
                spriteBatch.Draw(BTZ.darkness,
                    Vector2.Zero,
                    null,
                    BTZ.WhiteAlpha,
                    0f,
                    Vector2.Zero,
                    256,
                    SpriteEffects.None,
                    0f);
                spriteBatch.Draw(BTZ.demoTimerOverMessage, GameProperties.ScreenCenterPoint, null, Color.White, 0, BTZ.demoTimerOverOrigin, 1, SpriteEffects.None, 1);
            }

            spriteBatch.End();
            
        }

		
        #endregion
	}
}
