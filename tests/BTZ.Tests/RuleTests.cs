/*
 * Exercises game rules directly, without the screen flow: the Leveler timeline and waves,
 * CollisionManager hits and pickups, bath salts, camera zoom, lighting and music timelines, enemy
 * cloning and gun ammo. Times go in as GameTime steps built by Step, or as game time in
 * milliseconds. OnePlayer makes the first loaded player the only local player, because the
 * collision checks act on BTZ.localPlayers. Loaded players, enemy templates and camera statics are
 * shared, so tests reset the player and restore the statics they change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using com.dreamwagon.axe;
using Xunit;

namespace BTZ.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Total game time stays zero and only elapsed time varies. Consumers that read the
        /// Milliseconds part see only the remainder below one second: 1500 would register as 500,
        /// so the steps here stay under 1000.
        /// </summary>
        static GameTime Step(double ms)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
        }

        /// <summary>
        /// The player object is shared by every test, so Reset clears its earlier state before it
        /// becomes the only local player.
        /// </summary>
        static Player OnePlayer()
        {
            BTZ g = TestGame.Game;
            Player player = BTZ.loadedPlayers[0];
            player.Reset();
            BTZ.localPlayers.Clear();
            BTZ.localPlayers.Add(player);
            return player;
        }

        /// <summary>
        /// Places each enemy in the spatial grid cell found by integer division of its position by
        /// the cell size: for example x = 700 lands in column 700 / CELL_WIDTH. Positions must be
        /// non-negative and inside the grid, or the index throws.
        /// </summary>
        static Cache CacheWith(params Enemy[] enemies)
        {
            Cache cache = new Cache();
            cache.initialize();
            foreach (Enemy e in enemies)
            {
                // The int cast happens before the division, so a fractional position truncates
                // first.
                cache.EnemySpacialList[(int)e.Position.X / Cache.CELL_WIDTH][(int)e.Position.Y / Cache.CELL_HEIGHT].Add(e);
            }
            return cache;
        }

        [Fact]
        public void LevelsFireInTimeOrderOnePerFrameAndWavesFollowTheLevel()
        {
            BTZ g = TestGame.Game;
            Leveler leveler = new Leveler(1);
            List<Enemy> enemies = new List<Enemy>();
            System.Diagnostics.Stopwatch survival = new System.Diagnostics.Stopwatch();

            // The wave clock counts the Milliseconds part of each frame: three 999 ms frames
            // pass the 2000 ms wave time.
            leveler.Update(Step(999), 0, enemies, false, survival);
            // Two 999 ms frames total 1998 ms, still short of the 2000 ms wave time, so the next
            // assertion finds no enemy.
            leveler.Update(Step(999), 0, enemies, false, survival);
            Assert.Empty(enemies);
            // The third frame brings the total to 2997 ms, which passes 2000, and a single basic
            // zombie spawns.
            leveler.Update(Step(999), 0, enemies, false, survival);
            Assert.IsType<BasicZombie>(Assert.Single(enemies));

            // Stage 1 (level 1) is the fifth trigger, so it takes five frames to reach.
            for (int i = 0; i < 4; i++)
            {
                leveler.Update(Step(16), 30000, enemies, false, survival);
            }
            Assert.Equal(1, leveler.currentLevel);
            leveler.Update(Step(16), 30000, enemies, false, survival);
            // A fifth frame at the same 30000 ms leaves the level at 1, so no later trigger is due
            // by then.
            Assert.Equal(1, leveler.currentLevel);

            enemies.Clear();
            for (int i = 0; i < 4; i++)
            {
                // Four frames of 999 ms are enough for a wave at level 1; that wave adds a basic
                // zombie and then a large one.
                leveler.Update(Step(999), 30000, enemies, false, survival);
            }
            Assert.Equal(2, enemies.Count);
            Assert.IsType<BasicZombie>(enemies[0]);
            Assert.IsType<LargeZombie>(enemies[1]);

            // After game over no wave comes.
            enemies.Clear();
            for (int i = 0; i < 4; i++)
            {
                // The game-over flag suppresses waves even though the wave time passes.
                leveler.Update(Step(999), 30000, enemies, true, survival);
            }
            Assert.Empty(enemies);
        }

        [Fact]
        public void ShotsDamageScoreAndKillOnceAndZombiesHurtPlayers()
        {
            Player player = OnePlayer();
            Enemy zombie = BTZ.CreateBasicZombie();
            zombie.Position = new Vector2(700, 400);
            // The zombie is updated once before any hit, so its state comes from Update and not
            // only from creation.
            zombie.Update(Step(50));
            Cache cache = CacheWith(zombie);

            Projectile shot = new Projectile();
            shot.Position = zombie.Position;
            player.ProjectileList.Add(shot);
            CollisionManager.enemyHit(cache);
            // One shot takes the zombie to 40 health, completes the shot and adds a score between
            // 4 and 20.
            Assert.Equal(40, zombie.Health);
            Assert.True(shot.IsCompleted);
            Assert.InRange(player.Score, 4, 20);

            // A second hit inside the 0.04 s cooldown does nothing.
            CollisionManager.enemyHit(cache);
            Assert.Equal(40, zombie.Health);

            // Each 50 ms update outlasts the 0.04 s cooldown, so each of the next two enemyHit
            // calls lands; after them the zombie is dead and counted as one kill.
            zombie.Update(Step(50));
            CollisionManager.enemyHit(cache);
            zombie.Update(Step(50));
            CollisionManager.enemyHit(cache);
            Assert.False(zombie.IsAlive);
            Assert.Equal(1, player.Kills);

            Enemy other = BTZ.CreateBasicZombie();
            other.Position = player.Position;
            CollisionManager.playerHit(CacheWith(other));
            Assert.Equal(player.MaxHealth - other.Damage, player.Health);
            // No time passes between the two contacts, so the repeat leaves health at MaxHealth
            // minus one hit of Damage.
            CollisionManager.playerHit(CacheWith(other));
            Assert.Equal(player.MaxHealth - other.Damage, player.Health);
            // The shot stays in the shared player's list, so it is cleared for later tests.
            player.ProjectileList.Clear();
        }

        [Fact]
        public void PickupsAddAmmoUpToTheCapAndMedPacksStoreOrRevive()
        {
            Player player = OnePlayer();
            List<Enemy> enemies = new List<Enemy> { BTZ.CreateBasicZombie() };
            enemies[0].Update(Step(50));
            PlayerItem chain = new PlayerItem();
            chain.PlayerItemType = PlayerItemType.ChainGun;
            chain.Texture = BTZ.chainGunTexture;
            chain.AmmoCount = 35;
            chain.Position = player.Position;

            // Picking up the chain gun item marks it acquired and makes the chain gun, index 2,
            // the current gun with 60 rounds.
            CollisionManager.isItemAquired(new List<PlayerItem> { chain }, enemies);
            Assert.True(chain.Aquired);
            Assert.Same(player.AvailableGuns[2], player.CurrentGun);
            Assert.Equal(60, player.CurrentGun.AmmoCount);
            chain.AmmoCount = 90;
            player.ItemAquired(chain, enemies);
            // A pickup of 90 on top of 60 stops at Player.MAX_AMMO.
            Assert.Equal(Player.MAX_AMMO, player.CurrentGun.AmmoCount);

            PlayerItem med = new PlayerItem();
            med.PlayerItemType = PlayerItemType.MedPack;
            player.HasMedPack = false;
            player.Health = 10;
            // Without a pack, a med pack is stored and health stays at 10.
            player.ItemAquired(med, enemies);
            Assert.True(player.HasMedPack);
            Assert.Equal(10, player.Health);
            // A second med pack while holding one restores full health, and the enemies passed in
            // are left at zero health.
            player.ItemAquired(med, enemies);
            Assert.Equal(player.MaxHealth, player.Health);
            Assert.Equal(0, enemies[0].Health);
        }

        [Fact]
        public void BathSaltsMakeZombiesHighAndLongOffScreenMakesThemBloodLust()
        {
            BTZ g = TestGame.Game;
            BathSalt salt = new BathSalt(0);
            salt.Position = new Vector2(800, 500);
            salt.Texture = BTZ.bathSaltTexture;
            salt.HitRectRef = new Rectangle(0, 0, 30, 30);
            Enemy zombie = BTZ.CreateBasicZombie();
            zombie.Position = salt.Position;

            // A zombie on the salt becomes high with 400 health, switches to its blood-lust
            // behaviour, and the salt is deactivated.
            CollisionManager.CheckZombieAquiredBathSalt(zombie, new List<BathSalt> { salt });
            Assert.True(zombie.IsHigh);
            Assert.Equal(400, zombie.Health);
            Assert.Same(zombie.bloodLustBehavior, zombie.Behavior);
            Assert.False(salt.IsActive);

            // Reset comes before placing the zombie at x = -200, off the left of the screen;
            // CacheWith could not take this position.
            Enemy lost = BTZ.CreateBasicZombie();
            lost.Reset();
            lost.Position = new Vector2(-200, 500);
            for (int i = 0; i < 6; i++)
            {
                // Six steps of 999 ms off screen are enough to switch the zombie to blood lust.
                lost.Update(Step(999));
            }
            Assert.Same(lost.bloodLustBehavior, lost.Behavior);

            // A pooled marker that showed a caller's text leaves that text alone when reused.
            StringBuilder speed = new StringBuilder("+4 Speed");
            ScoreMarker marker = new ScoreMarker();
            // The marker shows the caller's builder first and is then reused with a number, which
            // must leave that builder's text unchanged.
            marker.Init(speed, 0f);
            marker.Init(120);
            Assert.Equal("+4 Speed", speed.ToString());
        }

        [Fact]
        public void CameraZoomsOutAtTheEdgeAndBackInAfterTheWait()
        {
            // A fresh main menu gives a known screen state, and the zoom statics are set by hand
            // below because the camera reads them every frame.
            TestGame.NewMainMenu();
            Player player = OnePlayer();
            GamePlayScreen.PAUSED = false;
            // Scale 1, an empty wait counter and no transition running give every test the same
            // zoom starting point.
            BTZ._SCALE = 1f;
            BTZ._SCALE_WAIT_COUNTER = 0;
            BTZ._SCALE_TRANS_UP = BTZ._SCALE_TRANS_DOWN = false;
            try
            {
                player.Position = new Vector2(100, 100);
                TestGame.Frames(1, 100);
                Assert.True(BTZ._SCALE_TRANS_DOWN);
                // After 200 frames the zoom-out has stopped at most one increment below _MIN_SCALE
                // and is no longer running.
                TestGame.Frames(200, 100);
                float zoomedOut = BTZ._SCALE;
                Assert.InRange(zoomedOut, BTZ._MIN_SCALE - BTZ._SCALE_INCREMENT, BTZ._MIN_SCALE);
                Assert.False(BTZ._SCALE_TRANS_DOWN);

                player.Position = new Vector2(1000, 562);
                // With the player back at (1000, 562), 50 frames do not change the scale yet; 30
                // more begin zooming back in.
                TestGame.Frames(50, 100);
                Assert.Equal(zoomedOut, BTZ._SCALE);
                TestGame.Frames(30, 100);
                Assert.True(BTZ._SCALE > zoomedOut);

                // After the wait, one player between the two rectangles and one inside: the
                // camera zooms out rather than standing still.
                Player other = BTZ.loadedPlayers[1];
                BTZ.localPlayers.Add(other);
                BTZ._SCALE = 0.8f;
                BTZ._SCALE_TRANS_UP = BTZ._SCALE_TRANS_DOWN = false;
                // The counter is preset past the wait seen above, so only the player positions
                // decide the zoom.
                BTZ._SCALE_WAIT_COUNTER = 8000;
                player.Position = new Vector2(1000, 562);
                other.Position = new Vector2(575, 562);
                TestGame.Frames(10, 100);
                Assert.True(BTZ._SCALE < 0.79f);
            }
            finally
            {
                // The statics and the local player list are restored in finally so that a failure
                // cannot leave later tests zoomed out or with two players.
                BTZ._SCALE = 1f;
                BTZ._SCALE_TRANS_UP = BTZ._SCALE_TRANS_DOWN = false;
                BTZ.localPlayers.Clear();
            }
        }

        [Fact]
        public void LightShowKeepsItsStrobeUnderTheSlowRings()
        {
            BTZ g = TestGame.Game;
            LightingManager lights = new LightingManager();
            List<Light> lit = TestGame.Field<List<Light>>(lights, "clubLights");
            // One due trigger fires per Update, so the timeline before 430 s drains first.
            for (int i = 0; i < 200; i++)
            {
                // Each call at 429900 ms fires at most one due trigger, and 200 calls are enough
                // to empty the timeline before 430 s.
                lights.Update(Step(16), 429900);
            }
            // Only the triggers after 430 s remain, one fired per call; after both calls the
            // strobe is still among the 33 club lights.
            lights.Update(Step(16), 430050);
            lights.Update(Step(16), 430150);
            Assert.Contains(TestGame.Field<Strobe>(lights, "strobe"), lit);
            Assert.Equal(33, lit.Count);
        }

        [Fact]
        public void MusicTriggersSwitchOneSongPerFrameAndNoneStops()
        {
            BTZ g = TestGame.Game;
            MusicManager music = new MusicManager();
            AudioInstance[] songs = TestGame.Field<AudioInstance[]>(music, "songs");
            try
            {
                // At 600000 ms the first call starts song 1.
                music.Update(600000);
                Assert.Equal(SoundState.Playing, songs[1].Effect.State);
                // The same time again fires the next due trigger, which stops song 1 and starts
                // song 2; this is one switch per call.
                music.Update(600000);
                Assert.Equal(SoundState.Stopped, songs[1].Effect.State);
                Assert.Equal(SoundState.Playing, songs[2].Effect.State);
                // The triggers due by 1250000 ms stop every song, so no song remains playing.
                music.Update(1250000);
                music.Update(1250000);
                Assert.All(songs, s => Assert.Equal(SoundState.Stopped, s.Effect.State));
            }
            finally
            {
                // StopAll in finally keeps songs from playing on into other tests.
                music.StopAll();
            }
        }

        [Fact]
        public void ClonesAreTheirTemplatesTypeAndLeaveTheTemplateAlone()
        {
            BTZ g = TestGame.Game;
            Func<Enemy>[] create = { BTZ.CreateBasicZombie, BTZ.CreateLargeZombie, BTZ.CreateSkeletonZombie,
                BTZ.CreateSkeletonFemaleZombie, BTZ.CreatePunkZombie, BTZ.CreatePunkYellowZombie, BTZ.CreatePunkFemaleZombie,
                BTZ.CreatePunkFemalePinkZombie, BTZ.CreateRaver1Zombie, BTZ.CreateRaver2Zombie, BTZ.CreateRaver3Zombie,
                BTZ.CreateRaver4Zombie, BTZ.CreateBusiness1Zombie, BTZ.CreateBusiness2Zombie, BTZ.CreateBoss1,
                BTZ.CreateSkeletonBoss, BTZ.CreateRaveBoss, BTZ.CreateFootballBoss, BTZ.CreateEvilBoss };
            for (int i = 0; i < create.Length; i++)
            {
                // loadedEnemies follows the same order as the create array, so template i matches
                // factory i.
                Enemy template = BTZ.loadedEnemies[i];
                Enemy clone = create[i]();
                Assert.NotSame(template, clone);
                // The female skeleton is cloned as a skeleton zombie with her animations.
                Assert.IsAssignableFrom(clone.GetType(), template);
                Assert.NotEqual(typeof(Enemy), clone.GetType());
                Assert.Equal(template.Id, clone.Id);
                // The clone shares its template's Light object, and its origin is the origin of
                // the template's first animation.
                Assert.Same(template.Light, clone.Light);
                Assert.Equal(template.Animations[0].Origin, clone.Origin);

                Rectangle frame = template.Animations[0].ClipRectangle;
                // Advancing only the clone's animation by 250 ms changes its frame while the
                // template's stays put, so each clone owns its own animation copies; position is
                // independent in the same way.
                clone.Animations[0].Update(Step(250));
                clone.Position = new Vector2(5, 5);
                Assert.Equal(frame, template.Animations[0].ClipRectangle);
                Assert.NotEqual(frame, clone.Animations[0].ClipRectangle);
                Assert.NotEqual(clone.Position, template.Position);
            }

            // An enemy with two animations clones both.
            Animation walk = BTZ.loadedEnemies[1].Animations[0];
            Dictionary<int, Animation> two = new Dictionary<int, Animation> { { 0, walk }, { 1, walk } };
            // Both LargeZombie and FootballBoss clone every entry in the animation dictionary, not
            // only key 0.
            Assert.Equal(2, new LargeZombie(two, Vector2.Zero, 1).Clone().Animations.Count);
            Assert.Equal(2, new FootballBoss(two, Vector2.Zero, 17).Clone().Animations.Count);
        }

        [Fact]
        public void GunsSpendAmmoByTheirOwnRuleAndSwitchBackWhenEmpty()
        {
            Player player = OnePlayer();
            Dictionary<int, Gun> guns = player.AvailableGuns;

            // Gun 1 spends one round for each Fire call, and that call adds at least one
            // projectile.
            guns[1].AmmoCount = 2;
            guns[1].Fire(player);
            Assert.True(player.ProjectileList.Count >= 1);
            Assert.Equal(1, guns[1].AmmoCount);

            guns[4].AmmoCount = 1;
            // Gun 4 keeps its last round through eight calls and spends it on the ninth.
            for (int i = 0; i < 8; i++)
            {
                guns[4].Fire(player);
            }
            Assert.Equal(1, guns[4].AmmoCount);
            guns[4].Fire(player);
            Assert.Equal(0, guns[4].AmmoCount);

            guns[3].AmmoCount = 5;
            // Twenty-one calls cost gun 3 a single round.
            for (int i = 0; i < 21; i++)
            {
                guns[3].Fire(player);
            }
            Assert.Equal(4, guns[3].AmmoCount);

            // The last grenade empties the launcher, so the player falls back to a loaded gun.
            player.Reset();
            guns = player.AvailableGuns;
            // Stepping back from gun 0 selects gun 5, the grenade launcher, with gun 4 left empty.
            player.previousGun();
            guns[4].AmmoCount = 0;
            guns[5].AmmoCount = 1;
            guns[5].Fire(player);
            Assert.Equal(0, guns[5].AmmoCount);
            // Once its last grenade is thrown, the player falls back past the empty gun 4 to gun
            // 3.
            Assert.Same(guns[3], player.CurrentGun);
            Projectile grenade = Assert.IsType<Grenade>(Assert.Single(player.ProjectileList));
            grenade.Update(Step(700));
            Assert.True(grenade.IsCompleted);
            // After 700 ms the grenade completes and releases more than 15 further projectiles
            // into the player's list.
            Assert.True(player.ProjectileList.Count > 15);
            // Index 0 is the grenade itself; the rest carry Id 4, the Id that gun 4's
            // FireProjectile carries in PlayTests.
            Assert.All(player.ProjectileList.GetRange(1, player.ProjectileList.Count - 1), p => Assert.Equal(4, p.Id));
            // The list belongs to the shared player, so it is emptied before the next test.
            player.ProjectileList.Clear();
        }
    }
}
