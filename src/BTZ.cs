/*
 * Runs the game as one shared instance and keeps its textures, templates and camera zoom state in
 * static fields that any screen or entity can read. The constructor sets up a 1280x720
 * multisampled back buffer, which every screen rectangle below assumes. Initialize sets up input,
 * audio, projection, the screen manager and the light map, and then calls base.Initialize, which
 * in turn runs LoadContent. LoadContent fills the statics and builds one enemy template per kind
 * and four players; the Create methods clone those templates by list index, so the order of the
 * adds in LoadContent must match them. Each Update reads input first, continues any storage save,
 * steps the zoom using the local players' screen positions, and finally runs the components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using com.dreamwagon.axe;

namespace BTZ
{
    /// <summary>
    /// The constructor is private, so the single instance comes only from getInstance, while assets
    /// and shared state sit in static fields reachable without a reference to the game.
    /// </summary>
    class BTZ : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// White with an alpha of 180 out of 255, about 70 percent opacity.
        /// </summary>
        public static Color WhiteAlpha = new Color(255, 255, 255, 180);
        /// <summary>
        /// 2000 by 1125 has the same 16:9 ratio as the 1280x720 back buffer (2000 / 1125 =
        /// 1.777...).
        /// </summary>
        public static Vector2 MAP_SIZE = new Vector2(2000, 1125);
        public static Texture2D demoTimerOverMessage;
        public static Vector2 demoTimerOverOrigin;
        public static bool MusicEnabled = true;
        

        ///Scaling Vars///
        private static Vector2 _OFFSET_REF = new Vector2(-1000.0f, -562.0f);
        /// <summary>
        /// Recomputed every Update as _OFFSET_REF (-1000, -562, roughly minus half of MAP_SIZE)
        /// times the absolute value of _MIN_SCALE - _SCALE. It is zero at the minimum scale 0.64,
        /// and at full scale 1.0 it is 0.36 * (-1000, -562) = (-360, -202.32).
        /// </summary>
        public static Vector2 _OFFSET;
        /// <summary>
        /// Current zoom factor. It changes only in steps of _SCALE_INCREMENT, and stepping stops
        /// once a limit is reached or passed, so it ends at or a float rounding step beyond 0.64 or
        /// 1.0.
        /// </summary>
        public static float _SCALE = 1.0f;
        /// <summary>
        /// Milliseconds gathered only while neither transition flag is set. Starting either
        /// transition resets it to 0.
        /// </summary>
        public static float _SCALE_WAIT_COUNTER = 0;
        /// <summary>
        /// A zoom-in can start only after the wait counter exceeds 7000 ms, so the camera stays
        /// zoomed out for at least seven seconds of non-transition play.
        /// </summary>
        public static float _SCALE_WAIT_TIME = 7000;
        /// <summary>
        /// The two flags are never both true after the checks in Update, because starting a
        /// zoom-out clears the zoom-in flag and a zoom-in starts only while no zoom-out is set.
        /// </summary>
        public static bool _SCALE_TRANS_UP = false;
        public static bool _SCALE_TRANS_DOWN = false;
        /// <summary>
        /// Any local player whose screen position falls outside this box (x 390 to 890, y 250 to
        /// 470) starts a zoom-out while _SCALE is above _MIN_SCALE.
        /// </summary>
        public static Rectangle _SCALE_BOUND_RECT = new Rectangle(390, 250, 500, 220); // x = 490(center) + 250(620 is full width), y = 300(center) +/- 110(240 full height)
        /// <summary>
        /// Covers x 200 to 1080 and y 120 to 600. It is checked on every unpaused frame, and one
        /// player outside it clears SAFE_TO_ZOOM_IN, which halts a zoom-in already under way.
        /// </summary>
        public static Rectangle _SCALE_DOWN_SAFE_BOUND_RECT = new Rectangle(200, 120, 880, 480); // Once the camera reaches this limit it is not safe to zoom back in
        /// <summary>
        /// Covers x 90 to 1190 and y 70 to 650 of the 1280x720 screen.
        /// </summary>
        public static Rectangle _SAFE_BOUND_RECT = new Rectangle(90, 70, 1100, 580); // x y = 50 padding(from center subtrace width/2, height/2) width => 1280 - 90*2 height => 720 - 80 * 2
        /// <summary>
        /// The zoom range is 0.64 to 1.0.
        /// </summary>
        public const float _MAX_SCALE = 1.0f;
        public const float _MIN_SCALE = 0.64f;
        /// <summary>
        /// Applied once per Update call and not scaled by elapsed time, so a full sweep between the
        /// limits takes (1.0 - 0.64) / 0.002 = 180 updates.
        /// </summary>
        public const float _SCALE_INCREMENT = 0.002f;
        /// <summary>
        /// Set back to true at the start of every unpaused Update, then cleared if any local player
        /// is outside _SCALE_DOWN_SAFE_BOUND_RECT.
        /// </summary>
        public static bool SAFE_TO_ZOOM_IN = true;

        ///END///
                
        ////Enemy AI/////
        public static Texture2D[] zombieSprites = new Texture2D[19];
        /// <summary>
        /// light is also the default glow given to every player and most enemy templates in
        /// LoadContent.
        /// </summary>
        public static Texture2D light, darkness;
        public static Texture2D slateTile, checkerTile, blueBlockTile, grassTile, redStoneTile;
        public static Texture2D ambientLight;
        /// <summary>
        /// Half the size of the light texture, using integer division. It is also handed to the
        /// boss templates that carry their own aura textures.
        /// </summary>
        public static Vector2 lightOrigin;

        //Decoration Sprites (Lights)
        public static Texture2D boss1Aura, skeletonBossAura, footballBoss1Aura, footballBoss2Aura, evilBossAura;

        public static Texture2D medAuraLight;
        /// <summary>
        /// Centre of medAuraLight, set in LoadContent.
        /// </summary>
        public static Vector2 medAuraOrigin;
        

        
        public static Texture2D line;


        ///Player Vars///
        public static Texture2D[] playerSprites = new Texture2D[4];
        /// <summary>
        /// Filled in LoadContent and indexed the same way as the players. Each player gets the
        /// colour at its own index as its AuraColor.
        /// </summary>
        public static Color[] playerColors = new Color[4];
        /// <summary>
        /// Start positions for players 0 to 3, inside the 2000x1125 map. They are read by index in
        /// the player loop of LoadContent.
        /// </summary>
        public static Vector2[] playerStartPositions = new Vector2[] {new Vector2(800,400), new Vector2(1200,400), new Vector2(800,600), new Vector2(1200,600)};
        
        ///Enemy Assets///
        public static Texture2D zombieBlood1;
        /// <summary>
        /// Loaded in LoadContent together with zombieBlood1.
        /// </summary>
        public static Texture2D zombieChunks1;

        ///Item Images////
        public static Texture2D[] shapes = new Texture2D[9];

        /// <summary>
        /// Environment light shapes loaded in LoadContent. All of them except laserLight are also
        /// gathered into the shapes array.
        /// </summary>
        public static Texture2D laserLight;
        public static Texture2D skullLight;
        public static Texture2D starLight;
        public static Texture2D ringLight;
        public static Texture2D flowerLight;
        public static Texture2D boxLight;
        public static Texture2D bioLight;
        public static Texture2D diamond;
        public static Texture2D triangle;
        public static Texture2D zigZagLaser;

        /// <summary>
        /// Item textures. Their drawing origin is the shared itemOrigin.
        /// </summary>
        public static Texture2D lifeTexture;
        public static Texture2D bathSaltTexture;
        public static Texture2D bathSaltAuraTexture;
        /// <summary>
        /// Centre of the bath salt texture, which may differ from itemOrigin.
        /// </summary>
        public static Vector2 bathSaltOrigin;
        public static Texture2D medPackTexture;
        public static Texture2D machineGunTexture;
        public static Texture2D shotGunTexture;
        public static Texture2D fireGunTexture;
        public static Texture2D chainGunTexture;
        public static Texture2D particleBlastTexture;
        public static Texture2D grenadeTexture;
        /// <summary>
        /// Taken from the machine gun texture only, so it centres another item texture correctly
        /// only when that texture has the same size.
        /// </summary>
        public static Vector2 itemOrigin;
        //Projectile Assets///
        public static Texture2D bullet;
        /// <summary>
        /// Projectile textures loaded in LoadContent.
        /// </summary>
        public static Texture2D shotgunBullet;
        public static Texture2D chainBullet;
        public static Texture2D fire, particle, grenade;

        //Effects//
        public static Effect brightness;

        //Gun Muzzle Flash asset///
        public static Texture2D machineGunMuzzleFlash;
        /// <summary>
        /// Muzzle flash textures for each gun type, loaded in LoadContent.
        /// </summary>
        public static Texture2D shotGunMuzzleFlash;
        public static Texture2D chainGunMuzzleFlash;

        ///Game Properties////
        //Rendering/D3D
        public static RenderTarget2D lightMap;
        /// <summary>
        /// The full viewport rectangle, set in Initialize once the device exists.
        /// </summary>
        public static Rectangle screenRect;
        /// <summary>
        /// Built in Initialize with a 45 degree field of view, the viewport aspect ratio (1280 /
        /// 720 = 1.78) and a depth range of 0.01 to 200.
        /// </summary>
        public static Matrix defaultProjection;
        

        //Device access
        public static GraphicsDeviceManager graphics; //  made public static to hack a fullscreen solution
        SpriteBatch spriteBatch;

        /// <summary>
        /// Game Screen Component
        /// </summary>
        public static ScreenManager screenManager;

        ////////Singleton////////////////
        public static SaveData saveData;
        /// <summary>
        /// Created lazily by getInstance.
        /// </summary>
        private static BTZ instance;

        /// <summary>
        /// Scratch point used to turn each player's float screen position into integer coordinates
        /// for Rectangle.Contains. The casts truncate toward zero, so 389.9 becomes 389 and falls
        /// outside a box that starts at 390.
        /// </summary>
        private Point playerPoint;
        
        
        /// <summary>
        /// Sets the 1280x720 back buffer that all the bound rectangles above are measured against.
        /// </summary>
        private BTZ()
        {
            // The graphics manager has to exist before the game runs so that GraphicsDevice is
            // ready by Initialize.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // Content.Load paths in LoadContent are relative to this folder.
            Content.RootDirectory = "Content";
            //sets to multisampling for smoothing of sprites
            graphics.PreferMultiSampling = true;
            // PreferMultiSampling alone leaves the sample count to the framework. This handler
            // forces 4 samples each time device settings are prepared.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
            //initialise savedata
            saveData = SaveScoreHelper.createDummyScores();
            // Added here, before Initialize, so base.Initialize initializes this component along
            // with the others.
            Components.Add(new KeyboardGamePad(this));
        }

        /// <summary>
        /// Lazy creation without a lock, so the first call must come from a single thread. Every
        /// later call returns that same game.
        /// </summary>
        public static BTZ getInstance()
        {
            if (instance == null)
            {
                instance = new BTZ();
            }
            return instance;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The input managers are set up first, and InputManagerMulti picks its controlling
            // players right after its own Initialize.
            InputManager.Initialize();
            InputManagerMulti.Initialize();
            InputManagerMulti.setUpControllingPlayers();
            AudioManager.Initialize(this);

            // The viewport's title safe area is read here and then rebuilt below with its top
            // fixed at 50. Because Rectangle takes width and height rather than right and bottom,
            // the bottom edge moves to 50 plus the original height.
            GameProperties.TitleSafeRect = graphics.GraphicsDevice.Viewport.TitleSafeArea;

            // The aspect ratio comes from the live viewport, so it follows the actual back buffer
            // rather than the preferred size.
            defaultProjection = Matrix.CreatePerspectiveFieldOfView(
                                MathHelper.ToRadians(45.0f),
                                GraphicsDevice.Viewport.AspectRatio,
                                       0.01f, 200.0f);

            //offset height
            GameProperties.TitleSafeRect = new Rectangle(GameProperties.TitleSafeRect.Left,
                                                         50,
                                                       GameProperties.TitleSafeRect.Width,
                                                       GameProperties.TitleSafeRect.Height);
            // some helper functions
            GameHelper.SetScreenCenterPoint(GraphicsDevice);
            Rectangle window = new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Fonts are loaded here, before the screen manager and its first screen are created.
            Fonts.LoadContent(Content);
            // Create the screen manager and add it to the components

            screenManager = new ScreenManager(this);
            // The main menu is the first and only screen pushed at start-up.
            screenManager.AddScreen(new MainMenuScreen());
            // As a component, the screen manager is updated and drawn by base.Update and
            // base.Draw. Draw in this class only clears the screen.
            Components.Add(screenManager);

            //Add the gamer services and life time events
            Components.Add(new GamerServicesComponent(this));
            // Subscribes to sign-in events, which the gamer services component added just above
            // delivers.
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamerEvent);


            //Create a target for the light map
            lightMap = new RenderTarget2D(graphics.GraphicsDevice, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);

            //Create a target for the screen
            screenRect = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            // Called last so that every component added above is initialized. The framework's
            // Initialize also triggers LoadContent, so assets load after the screen manager
            // exists.
            base.Initialize();
        }

        private void SignedInGamerEvent(object sender, SignedInEventArgs e)
        {
            if (e.Gamer.PlayerIndex == InputManager.controllingPlayer)
            {
            }
        }

        private void SignedOutGamerEvent(object sender, SignedInEventArgs e)
        {
            if (e.Gamer.PlayerIndex == InputManager.controllingPlayer)
            {
            }
            else
            {
                foreach (Player player in localPlayers)
                {
                }
            }
        }

        /// <summary>
        /// Fills every static asset field and builds the reusable templates. The order of the
        /// loadedEnemies.Add calls fixes the indices that CreateBasicZombie through CreateEvilBoss
        /// read.
        /// </summary>
        protected override void LoadContent()
        {
            ///GamePlay
            demoTimerOverMessage = Content.Load<Texture2D>("UI\\Text\\DemoExpired");
            // Centre point by integer division. For example, a 301x101 image gives (150, 50).
            demoTimerOverOrigin = new Vector2(demoTimerOverMessage.Width / 2, demoTimerOverMessage.Height / 2);
            darkness = Content.Load<Texture2D>("Light\\darkness");
            light = Content.Load<Texture2D>("Light\\light");
            lightOrigin = new Vector2(light.Width / 2, light.Height / 2);
          
            ///Decoration
            boss1Aura = Content.Load<Texture2D>("Light\\Boss1Aura");
            skeletonBossAura = Content.Load<Texture2D>("Light\\SkeletonBossAura");
            footballBoss1Aura = Content.Load<Texture2D>("Light\\FootballBossAura1");
            footballBoss2Aura = Content.Load<Texture2D>("Light\\FootballBossAura2");
            evilBossAura = Content.Load<Texture2D>("Light\\EvilBossAura");

            medAuraLight = Content.Load<Texture2D>("Light\\medPackAura");
            medAuraOrigin = new Vector2(medAuraLight.Width / 2, medAuraLight.Height / 2);

            //Loading the player (multiple player sprites)
            playerSprites[0] = Content.Load<Texture2D>("Players\\PlayerOne");
            playerSprites[1] = Content.Load<Texture2D>("Players\\PlayerTwo");
            playerSprites[2] = Content.Load<Texture2D>("Players\\PlayerThree");
            playerSprites[3] = Content.Load<Texture2D>("Players\\PlayerFour");
            // Colour order matches player index, and each player receives it in the loop at the
            // end.
            playerColors[0] = Color.Blue;
            playerColors[1] = Color.Red;
            playerColors[2] = Color.Green;
            playerColors[3] = Color.Yellow;

            //Load enemies
            zombieSprites[0] = Content.Load<Texture2D>("Enemy\\BasicZombie");
            zombieSprites[1] = Content.Load<Texture2D>("Enemy\\LargeZombie");
            zombieSprites[2] = Content.Load<Texture2D>("Enemy\\SkeletonZombie");
            zombieSprites[3] = Content.Load<Texture2D>("Enemy\\FemaleSkeletonZombie");
            //                               "Enemy\\Punk";
            zombieSprites[4] = Content.Load<Texture2D>("Enemy\\Punk");
            //                               "Enemy\\Punk" - Yellow Variant
            zombieSprites[5] = Content.Load<Texture2D>("Enemy\\PunkYellow");
            //                               "Enemy\\FemalePunk";
            zombieSprites[6] = Content.Load<Texture2D>("Enemy\\FemalePunk");
            //                               "Enemy\\FeMalePunk" - Pink Variant
            zombieSprites[7] = Content.Load<Texture2D>("Enemy\\FemalePunkPink");
            //                               "Enemy\\Raver" - Variant 1
            zombieSprites[8] = Content.Load<Texture2D>("Enemy\\Raver1");
            //                               "Enemy\\Raver" - Variant 2
            zombieSprites[9] = Content.Load<Texture2D>("Enemy\\Raver2"); 
            //                               "Enemy\\Raver" - Variant 3
            zombieSprites[10] = Content.Load<Texture2D>("Enemy\\Raver3"); 
            //                               "Enemy\\Raver" - Variant 4
            zombieSprites[11] = Content.Load<Texture2D>("Enemy\\Raver4"); 
            //                               "Enemy\\BusinessZombie" - Variant 1
            zombieSprites[12] = Content.Load<Texture2D>("Enemy\\BusinessZombie"); 
            //                               "Enemy\\BusinessZombie" - Variant 2
            zombieSprites[13] = Content.Load<Texture2D>("Enemy\\BusinessZombie2"); 
            //                               "Enemy\\Boss1";
            zombieSprites[14] = Content.Load<Texture2D>("Enemy\\Boss1");
            //                               "Enemy\\SkeletonBoss";
            zombieSprites[15] = Content.Load<Texture2D>("Enemy\\SkeletonBoss");
            //                               "Enemy\\RaveBoss";
            zombieSprites[16] = Content.Load<Texture2D>("Enemy\\RaveBoss");
            //                               "Enemy\\FootballBoss";
            zombieSprites[17] = Content.Load<Texture2D>("Enemy\\FootballBoss");
            //                               "Enemy\\EvilBoss";
            zombieSprites[18] = Content.Load<Texture2D>("Enemy\\EvilBoss");

            //instantiate instances of enemy for reuse ie. copy and less load time
            ///BASIC ZOMBIE
            Enemy basicZombie = AnimationBuilder.buildBasicZombie(Content);
            // Each template gets the shared light and its origin, and clones made later by the
            // Create methods start from these values.
            basicZombie.Light = light;
            basicZombie.LightOrigin = lightOrigin;
            // Index 0 in loadedEnemies is what CreateBasicZombie clones.
            loadedEnemies.Add(basicZombie);
            ///LARGE ZOMBIE
            Enemy largeZombie = AnimationBuilder.buildLargeZombie(Content);
            largeZombie.Light = light;
            largeZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(largeZombie);
            ///SKELETON ZOMBIE
            Enemy skeletonZombie = AnimationBuilder.buildSkeletonZombie(Content);
            skeletonZombie.Light = light;
            skeletonZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(skeletonZombie);
            ///FEMALE SKELETON ZOMBIE
            Enemy femaleSkeletonZombie = AnimationBuilder.buildFemaleSkeletonZombie(Content);
            femaleSkeletonZombie.Light = light;
            femaleSkeletonZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(femaleSkeletonZombie);
            ///PUNK ZOMBIE
            Enemy punkZombie = AnimationBuilder.buildPunkZombie(Content, 4);
            punkZombie.Light = light;
            punkZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(punkZombie);
            ///PUNK ZOMBIE = YELLOW VARIANT
            Enemy punkYellowZombie = AnimationBuilder.buildPunkZombie(Content, 5);
            punkYellowZombie.Light = light;
            punkYellowZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(punkYellowZombie);
            ///FEMALE PUNK ZOMBIE
            Enemy femalePunkZombie = AnimationBuilder.buildFemalePunkZombie(Content, 6);
            femalePunkZombie.Light = light;
            femalePunkZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(femalePunkZombie);
            ///FEMALE PUNK ZOMBIE - PINK Variant
            Enemy femalePinkPunkZombie = AnimationBuilder.buildFemalePunkZombie(Content, 7);
            femalePinkPunkZombie.Light = light;
            femalePinkPunkZombie.LightOrigin = lightOrigin;
            loadedEnemies.Add(femalePinkPunkZombie);
            ///RAVER ZOMBIE - VARIANT 1
            Enemy raver1 = AnimationBuilder.buildRaverZombie(Content, 8);
            raver1.Light = light;
            raver1.LightOrigin = lightOrigin;
            loadedEnemies.Add(raver1);
            ///RAVER ZOMBIE - VARIANT 2
            Enemy raver2 = AnimationBuilder.buildRaverZombie(Content, 9);
            raver2.Light = light;
            raver2.LightOrigin = lightOrigin;
            loadedEnemies.Add(raver2);
            ///RAVER ZOMBIE - VARIANT 3
            Enemy raver3 = AnimationBuilder.buildRaverZombie(Content, 10);
            raver3.Light = light;
            raver3.LightOrigin = lightOrigin;
            loadedEnemies.Add(raver3);
            ///RAVER ZOMBIE - VARIANT 4
            Enemy raver4 = AnimationBuilder.buildRaverZombie(Content, 11);
            raver4.Light = light;
            raver4.LightOrigin = lightOrigin;
            loadedEnemies.Add(raver4);
            ///BUSINESS ZOMBIE - VARIANT 1
            Enemy business1 = AnimationBuilder.buildBusinessZombie(Content, 12);
            business1.Light = light;
            business1.LightOrigin = lightOrigin;
            loadedEnemies.Add(business1);
            ///BUSINESS ZOMBIE - VARIANT 2
            Enemy business2 = AnimationBuilder.buildBusinessZombie(Content, 13);
            business2.Light = light;
            business2.LightOrigin = lightOrigin;
            loadedEnemies.Add(business2);
            ///BOSS 1
            Enemy boss1 = AnimationBuilder.buildBoss1(Content);
            // Bosses with their own aura texture still use lightOrigin, the centre of light, so an
            // aura is centred on the boss only if it is the same size as light.
            boss1.Light = boss1Aura;
            boss1.LightOrigin = lightOrigin;
            loadedEnemies.Add(boss1);
            ///SKELETON BOSS
            Enemy skeletonBoss = AnimationBuilder.buildSkeletonBoss(Content);
            skeletonBoss.Light = skeletonBossAura;
            skeletonBoss.LightOrigin = lightOrigin;
            loadedEnemies.Add(skeletonBoss);
            ///RAVE BOSS
            Enemy raveBoss = AnimationBuilder.buildRaveBoss(Content);
            // The rave boss keeps the plain light rather than an aura texture.
            raveBoss.Light = light;
            raveBoss.LightOrigin = lightOrigin;
            loadedEnemies.Add(raveBoss);
            ///FOOTBALL BOSS
            Enemy footballBoss = AnimationBuilder.buildFootballBoss(Content);
            footballBoss.Light = footballBoss1Aura;
            footballBoss.LightOrigin = lightOrigin;
            loadedEnemies.Add(footballBoss);
            ///EVIL BOSS
            Enemy evilBoss = AnimationBuilder.buildEvilBoss(Content);
            evilBoss.Light = evilBossAura;
            evilBoss.LightOrigin = lightOrigin;
            // After this add there are 19 templates, at indices 0 to 18, in the same order as
            // zombieSprites.
            loadedEnemies.Add(evilBoss);


            //Blood and chunks!
            zombieBlood1 = Content.Load<Texture2D>("Enemy\\ZombieBlood");
            zombieChunks1 = Content.Load<Texture2D>("Enemy\\ZombieChunks");
            
            
                        
            //Light objects
            laserLight = Content.Load<Texture2D>("Light\\Env\\SharpLaserLight");
            skullLight = Content.Load<Texture2D>("Light\\Env\\Skull");
            diamond = Content.Load<Texture2D>("Light\\Env\\Diamond");
            bioLight = Content.Load<Texture2D>("Light\\Env\\Bio");
            boxLight = Content.Load<Texture2D>("Light\\Env\\Box");
            ringLight = Content.Load<Texture2D>("Light\\Env\\Ring");
            flowerLight = Content.Load<Texture2D>("Light\\Env\\Flower");
            starLight = Content.Load<Texture2D>("Light\\Env\\Star");
            triangle = Content.Load<Texture2D>("Light\\Env\\Triangle");
            zigZagLaser = Content.Load<Texture2D>("Light\\Env\\ZigZagLaserLight");

            // shapes holds nine light shapes at indices 0 to 8. laserLight is loaded above but is
            // not among them.
            shapes[0] = skullLight;
            shapes[1] = boxLight;
            shapes[2] = ringLight;
            shapes[3] = starLight;
            shapes[4] = flowerLight;
            shapes[5] = diamond;
            shapes[6] = bioLight;
            shapes[7] = triangle;
            shapes[8] = zigZagLaser;
            
            //Load Item Assets
            bathSaltTexture = Content.Load<Texture2D>("Items\\BathSalt");
            bathSaltAuraTexture = Content.Load<Texture2D>("Items\\BathSaltAura");
            // Centre of the bath salt texture, computed the same way as the other origins.
            bathSaltOrigin = new Vector2(bathSaltTexture.Width / 2, bathSaltTexture.Height / 2);

            medPackTexture = Content.Load<Texture2D>("Items\\MedPack");
            machineGunTexture = Content.Load<Texture2D>("Items\\MachineGun");
            shotGunTexture = Content.Load<Texture2D>("Items\\ShotGun");
            fireGunTexture = Content.Load<Texture2D>("Items\\FireGun");
            chainGunTexture = Content.Load<Texture2D>("Items\\ChainGun");
            particleBlastTexture = Content.Load<Texture2D>("Items\\ParticleGun");
            grenadeTexture = Content.Load<Texture2D>("Items\\GrenadeLauncher");

            bullet = Content.Load<Texture2D>("Projectile\\bullet");
            shotgunBullet = Content.Load<Texture2D>("Projectile\\ShotgunBullet");
            chainBullet = Content.Load<Texture2D>("Projectile\\chainBullet");
            fire = Content.Load<Texture2D>("Projectile\\Fire");
            particle = Content.Load<Texture2D>("Projectile\\Particle");
            grenade = Content.Load<Texture2D>("Projectile\\Grenade");

            machineGunMuzzleFlash = Content.Load<Texture2D>("Weapon\\MuzzleBlast");
            shotGunMuzzleFlash = Content.Load<Texture2D>("Weapon\\ShotGunMuzzleBlast");
            chainGunMuzzleFlash = Content.Load<Texture2D>("Weapon\\ChainMuzzleBlast");
            

            // The shared item origin is computed only after the machine gun texture has loaded.
            itemOrigin = new Vector2(machineGunTexture.Width / 2, machineGunTexture.Height / 2);

            //load life
            lifeTexture = Content.Load<Texture2D>("UI\\Life");

            ///Assets///
            //Textures
            //Tiles / Ground
            slateTile = Content.Load<Texture2D>("Level\\slateTiles");
            blueBlockTile = Content.Load<Texture2D>("Level\\blueBlockTile");
            checkerTile = Content.Load<Texture2D>("Level\\checker");
            grassTile = Content.Load<Texture2D>("Level\\grass");
            redStoneTile = Content.Load<Texture2D>("Level\\redStone");
            //Light        
            ambientLight = Content.Load<Texture2D>("Light\\ambientLight");
            // Loaded as an Effect, unlike the textures around it.
            brightness = Content.Load<Effect>("Effects\\BrightEffect");
            //UI
            line = Content.Load<Texture2D>("UI\\Line");

            ///Audio////
            AudioManager.Initialize(this);
            // Each Load call takes one audio context constant; five are loaded here after the
            // audio manager is initialized.
            AudioManager.Load(BathSaltZombiesAudio.ContextGunShots);
            AudioManager.Load(BathSaltZombiesAudio.ContextZombie);
            AudioManager.Load(BathSaltZombiesAudio.ContextMusic);
            AudioManager.Load(BathSaltZombiesAudio.ContextPlayer);
            AudioManager.Load(BathSaltZombiesAudio.ContextMenu);


            ///PLAYER INSTANTIATE///
            for (int i = 0; i < 4; i++)
            {
                // Each player takes its index, shared light, aura colour and start position from
                // the arrays at the same index i. After this loop, loadedPlayers holds four
                // players.
                Player p = AnimationBuilder.buildPlayerForIndex(i, Content);
                p.Index = i;
                p.Light = light;
                p.LightOrigin = lightOrigin;
                p.AuraColor = playerColors[i];
                p.Position = playerStartPositions[i];
                loadedPlayers.Add(p);
            }

            ///////////////////////END PLAYER INSTANTIATE
        }

        protected override void UnloadContent()
        {
        }

        ///RESET PLAYERS (FOR REUSING SAME INSTANCE FOR NEW GAME)////////
        public static void ResetPlayers()
        {
            // Only health and score are restored, to MaxHealth and 0. Position and every other
            // field are left as they were, for each of loadedPlayers.
            foreach (Player p in BTZ.loadedPlayers)
            {
                p.Health = p.MaxHealth;
                p.Score = 0;
            }
        }
        ///////END RESET PLAYERS//////////

        protected override void Update(GameTime gameTime)
        {
            // Input is updated before anything else, so the components run by base.Update at the
            // end see this frame's state.
            InputManager.Update(gameTime);
            InputManagerMulti.Update(gameTime);

            //Check if data is currently being saved to storage
            if (StorageManager.getInstance().SavingState != SavingState.NotSaving)
            {
                //Continue saving the device storage
                StorageManager.getInstance().UpdateStorage();
            }

            //UPDATE SCALING///
#region Scaling
            _OFFSET = _OFFSET_REF * System.Math.Abs(BTZ._MIN_SCALE - BTZ._SCALE);
            // While paused, the whole zoom block is skipped, so the wait counter does not grow and
            // no transition steps.
            if (!GamePlayScreen.PAUSED)
            {
                //Check if safe to zoom in
                SAFE_TO_ZOOM_IN = true;
                // With no local players the flag stays true and the loops below do nothing.
                for (int i = 0; i < localPlayers.Count; i++)
                {
                    // The point is truncated from the float screen position, as described at its
                    // field.
                    playerPoint.X = (int)localPlayers[i].ScreenPosition.X;
                    playerPoint.Y = (int)localPlayers[i].ScreenPosition.Y;
                    if (!_SCALE_DOWN_SAFE_BOUND_RECT.Contains(playerPoint))
                    {
                        SAFE_TO_ZOOM_IN = false;
                        break; // 1 player outside condition no point checking anymore
                    }
                }
                
                //- - - IF ALREADY TRANSITIONING NO NEED TO CONTINUE OR RESTART COUNTER (SCALE DOWN TAKES PRECEDENCE OVER SCALE UP)
                if (!(_SCALE_TRANS_DOWN || _SCALE_TRANS_UP))
                {
                    // ElapsedGameTime.Milliseconds is only the millisecond part (0 to 999) of the
                    // TimeSpan, which equals the frame time whenever a frame lasts under a second.
                    // At about 16 ms per frame, passing 7000 takes about 438 frames.
                    BTZ._SCALE_WAIT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
                    // Read once before the loop, so a reset of the counter inside the loop does
                    // not change this frame's decision.
                    bool counterReached = BTZ._SCALE_WAIT_COUNTER > BTZ._SCALE_WAIT_TIME;
                    //---- CHECK IF OUT OF BOUNDS
                    for (int i = 0; i < localPlayers.Count; i++)
                    {
                        // Each player is judged on its own. A player outside the box starts a
                        // zoom-out, and a player inside can start a zoom-in only if no zoom-out
                        // has been set yet this frame.
                        bool inSafeBounds = true;
                        playerPoint = new Point((int)localPlayers[i].ScreenPosition.X, (int)localPlayers[i].ScreenPosition.Y);
                        if (!_SCALE_BOUND_RECT.Contains(playerPoint))
                        {
                            inSafeBounds = false;
                            // At the minimum scale, a player outside the box starts nothing, and
                            // because inSafeBounds is false that player cannot trigger a zoom-in
                            // either.
                            if (_SCALE > _MIN_SCALE)
                            {
                                _SCALE_TRANS_DOWN = true;
                                // Clearing the zoom-in flag lets a later player's zoom-out
                                // override an earlier player's zoom-in in the same loop, so
                                // zoom-out wins whichever order the players come in.
                                _SCALE_TRANS_UP = false;
                                _SCALE_WAIT_COUNTER = 0;
                            }
                        }
                        if (inSafeBounds)
                        {
                            // Example: players 0 and 1 both inside after 7 s at scale 0.8. Player
                            // 0 sets the zoom-in flag and resets the counter, and player 1 then
                            // only sets the same flag again.
                            if ((_SCALE < _MAX_SCALE) && counterReached && !_SCALE_TRANS_DOWN)
                            {
                                _SCALE_TRANS_UP = true;
                                _SCALE_WAIT_COUNTER = 0;
                            }
                        }
                    }
                }
                //-----   SCALE DOWN IF PLAYERS ARE OUT OF CERTAIN BOUNDS
                if (_SCALE_TRANS_DOWN)
                {
                    // Steps down 0.002 per frame. The flag is cleared on the first frame that
                    // finds _SCALE no longer above 0.64, so a zoom-out from 1.0 runs 180 steps
                    // plus one frame.
                    if (_SCALE > _MIN_SCALE)
                    {
                        _SCALE -= _SCALE_INCREMENT;
                    }
                    else
                    {
                        _SCALE_TRANS_DOWN = false;
                    }
                }
                //-----   SCALE UP IF PLAYERS ARE WITHIN A CERTAIN BOUND PRIOR TO THE WAIT TIME
                if (_SCALE_TRANS_UP)
                {
                    // A zoom-in keeps going only while every player stays inside the outer box.
                    // Once one leaves it, the flag is dropped and the counter, reset when the
                    // zoom-in began, must pass 7000 ms again.
                    if ((_SCALE < _MAX_SCALE) && SAFE_TO_ZOOM_IN)
                    {
                        _SCALE += _SCALE_INCREMENT;
                    }
                    else
                    {
                        _SCALE_TRANS_UP = false;
                    }
                }
                }
#endregion
            
            // Runs the screen manager, gamer services and keyboard pad components after the zoom
            // has stepped, so they use this frame's _SCALE.
            base.Update(gameTime);//this will run systems and binded events
        }

        protected override void Draw(GameTime gameTime)
        {
            // The clear happens first, and then the components draw on top of it.
            GraphicsDevice.Clear(Color.Transparent);
            base.Draw(gameTime);
        }

        public static ScoreMarker CreateScoreMarker()
        {
            // A fresh marker is created on each call, with nothing cloned or cached.
            return new ScoreMarker();
        }

/// <summary>
/// Each Create method clones the template at a fixed index, so callers get their own Enemy. They
/// can only be used after LoadContent; before that the list is empty and the indexer throws
/// ArgumentOutOfRangeException.
/// </summary>
public static Enemy CreateBasicZombie()
        {
            return loadedEnemies[0].Clone();
        }

        public static Enemy CreateLargeZombie()
        {
            return loadedEnemies[1].Clone();
        }

        public static Enemy CreateSkeletonZombie()
        {
            return loadedEnemies[2].Clone();
        }

        public static Enemy CreateSkeletonFemaleZombie()
        {
            return loadedEnemies[3].Clone();
        }
        /// <summary>
        /// Indices 4 to 7 are the punk variants, built with sprite slots 4 to 7.
        /// </summary>
        public static Enemy CreatePunkZombie()
        {
            return loadedEnemies[4].Clone();
        }

        public static Enemy CreatePunkYellowZombie()
        {
            return loadedEnemies[5].Clone();
        }

        public static Enemy CreatePunkFemaleZombie()
        {
            return loadedEnemies[6].Clone();
        }

        public static Enemy CreatePunkFemalePinkZombie()
        {
            return loadedEnemies[7].Clone();
        }

        /// <summary>
        /// The raver variants are indices 8 to 11.
        /// </summary>
        public static Enemy CreateRaver1Zombie()
        {
            return loadedEnemies[8].Clone();
        }

        public static Enemy CreateRaver2Zombie()
        {
            return loadedEnemies[9].Clone();
        }
        public static Enemy CreateRaver3Zombie()
        {
            return loadedEnemies[10].Clone();
        }

        public static Enemy CreateRaver4Zombie()
        {
            return loadedEnemies[11].Clone();
        }

        /// <summary>
        /// The business variants are indices 12 and 13.
        /// </summary>
        public static Enemy CreateBusiness1Zombie()
        {
            return loadedEnemies[12].Clone();
        }

        public static Enemy CreateBusiness2Zombie()
        {
            return loadedEnemies[13].Clone();
        }

        /// <summary>
        /// The bosses are indices 14 to 18, in the order they were added in LoadContent.
        /// </summary>
        public static Enemy CreateBoss1()
        {
            return loadedEnemies[14].Clone();
        }
        public static Enemy CreateSkeletonBoss()
        {
            return loadedEnemies[15].Clone();
        }
        public static Enemy CreateRaveBoss()
        {
            return loadedEnemies[16].Clone();
        }

        public static Enemy CreateFootballBoss()
        {
            return loadedEnemies[17].Clone();
        }

        public static Enemy CreateEvilBoss()
        {
            return loadedEnemies[18].Clone();
        }
            

        /// <summary>
        /// Bullets are made new on each call and not cloned from a template. CreateBullet and
        /// CreateShotgunBullet both return a plain default Projectile.
        /// </summary>
        public static Projectile CreateBullet()
        {
            return new Projectile();
        }

        public static Projectile CreateShotgunBullet()
        {
            return new Projectile();
        }

        /// <summary>
        /// Returns the Grenade subtype, typed as Projectile. The particle, fire and chain factories
        /// below follow the same pattern with their own subtypes.
        /// </summary>
        public static Projectile CreateGrenade()
        {
            return new Grenade();
        }

        public static Projectile CreateParticle()
        {
            return new ParticleProjectile();
        }

        public static Projectile CreateFire()
        {
            return new FireProjectile();
        }

        public static Projectile CreateChain()
        {
            return new ChainProjectile();
        }

        /// <summary>
        /// Holds the four players built in LoadContent. ResetPlayers walks this list to ready them
        /// for a new game.
        /// </summary>
        public static List<Player> loadedPlayers = new List<Player>();
        /// <summary>
        /// The zoom logic in Update reads only this list, not loadedPlayers, to decide when to
        /// zoom.
        /// </summary>
        public static List<Player> localPlayers = new List<Player>();
        
        /// <summary>
        /// Enemy templates indexed 0 to 18 in the order LoadContent adds them, and read only
        /// through Clone by the Create methods.
        /// </summary>
        public static List<Enemy> loadedEnemies = new List<Enemy>();
    }
}
