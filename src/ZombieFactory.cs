/*
 * Builds and releases enemy waves from fixed-size pools. CreateWave queues enemies: first one
 * enemy from the first SpawnOnce spawner, which it then removes from the list, and then SpawnCount
 * enemies from each remaining spawner while the cap allows. Spawn takes one queued enemy per call,
 * gives it a random speed and an off-screen edge position, and moves it into the live list. The
 * queue is the only state shared between the two methods.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BTZ
{
    public class ZombieFactory
    {
        /// <summary>
        /// Indexed by Spawn.EnemyType, so types must be 0 to 18. Slots 0 to 13 hold 156 enemies
        /// each and slots 14 to 18 hold 4 each.
        /// </summary>
        public Pool<Enemy>[] ZombiePool = new Pool<Enemy>[19];
        /// <summary>
        /// Filled by CreateWave and drained from the front, one enemy per Spawn call.
        /// </summary>
        private List<Enemy> enemiesToSpawn = new List<Enemy>();

        // Maximum zombies in a given wave
        public const int MAX_ZOMBIES = 114;

        // Special spawn for boss enemy
        private Spawn specialSpawn;

        public ZombieFactory()
        {
            ZombiePool[0] = new Pool<Enemy>(new Enemy[156], BTZ.CreateBasicZombie);
            ZombiePool[1] = new Pool<Enemy>(new Enemy[156], BTZ.CreateLargeZombie);
            ZombiePool[2] = new Pool<Enemy>(new Enemy[156], BTZ.CreateSkeletonZombie);
            ZombiePool[3] = new Pool<Enemy>(new Enemy[156], BTZ.CreateSkeletonFemaleZombie);
            ZombiePool[4] = new Pool<Enemy>(new Enemy[156], BTZ.CreatePunkZombie);
            ZombiePool[5] = new Pool<Enemy>(new Enemy[156], BTZ.CreatePunkYellowZombie);
            ZombiePool[6] = new Pool<Enemy>(new Enemy[156], BTZ.CreatePunkFemaleZombie);
            ZombiePool[7] = new Pool<Enemy>(new Enemy[156], BTZ.CreatePunkFemalePinkZombie);
            ZombiePool[8] = new Pool<Enemy>(new Enemy[156], BTZ.CreateRaver1Zombie);
            ZombiePool[9] = new Pool<Enemy>(new Enemy[156], BTZ.CreateRaver2Zombie);
            ZombiePool[10] = new Pool<Enemy>(new Enemy[156], BTZ.CreateRaver3Zombie);
            ZombiePool[11] = new Pool<Enemy>(new Enemy[156], BTZ.CreateRaver4Zombie);
            ZombiePool[12] = new Pool<Enemy>(new Enemy[156], BTZ.CreateBusiness1Zombie);
            ZombiePool[13] = new Pool<Enemy>(new Enemy[156], BTZ.CreateBusiness2Zombie);
            ZombiePool[14] = new Pool<Enemy>(new Enemy[4], BTZ.CreateBoss1);
            ZombiePool[15] = new Pool<Enemy>(new Enemy[4], BTZ.CreateSkeletonBoss);
            ZombiePool[16] = new Pool<Enemy>(new Enemy[4], BTZ.CreateRaveBoss);
            ZombiePool[17] = new Pool<Enemy>(new Enemy[4], BTZ.CreateFootballBoss);
            ZombiePool[18] = new Pool<Enemy>(new Enemy[4], BTZ.CreateEvilBoss);
        }

        public void CreateWave(GameTime gameTime, List<Enemy> enemies, List<Spawn> spawners, int playerCount)
        {
            bool foundSpecial = false;

            // Only the first SpawnOnce spawner is taken on each call; the break leaves any others
            // for later waves.
            for (int i = 0; i < spawners.Count; i++)
            {
                // Special type of spawn
                if (spawners[i].SpawnOnce == true)
                {
                    specialSpawn = spawners[i];
                    Enemy tempEnemy = ZombiePool[spawners[i].EnemyType].alloc();
                    // Health scales only from three players up. For example, with 3 players and
                    // MaxHealth 500 the enemy starts at 1500, while 1 or 2 players keep whatever
                    // health alloc returns.
                    if (playerCount > 2) { tempEnemy.Health = tempEnemy.MaxHealth * playerCount; }
                    // Added without checking MAX_ZOMBIES, but it then counts toward the cap in the
                    // loop below.
                    enemiesToSpawn.Add(tempEnemy);
                    foundSpecial = true;
                    break;
                }
            }

            // Remove special enemy from spawn list so that it only spawns once.
            if (foundSpecial == true)
            {
                // This removes it from the caller's own list, so later waves built from the same
                // list skip it.
                spawners.Remove(specialSpawn);
            }

            for (int i = 0; i < spawners.Count; i++)
            {
                for (int k = 0; k < spawners[i].SpawnCount; k++)
                {
                    // The cap counts the live enemies and those already queued, so a wave never
                    // brings more than MAX_ZOMBIES on screen.
                    if (enemies.Count + enemiesToSpawn.Count < MAX_ZOMBIES)
                    {
                        enemiesToSpawn.Add(ZombiePool[spawners[i].EnemyType].alloc());
                    }

                }
            }

        }

        public void Spawn(GameTime gameTime, List<Enemy> enemies)
        {
            // At most one enemy is released per call, so the spawn rate depends on how often this
            // is called.
            if (enemiesToSpawn.Count > 0)
            {
                Enemy tempEnemy = enemiesToSpawn[0];
                // Speeds fall in [0.4, 1.4) on each axis.
                tempEnemy.MoveSpeedX = (float)rnd.NextDouble() + 0.4f;
                tempEnemy.MoveSpeedY = (float)rnd.NextDouble() + 0.4f;

                // Chooses one of four edges and places the enemy just outside it: 0 is above the
                // top (Y -199..0), 1 below (Y 1140..1299), 2 left (X -299..-100) and 3 right (X
                // 2000..2199).
                switch (rnd.Next(0, 4))
                {
                    case 0:
                        tempEnemy.PositionX = rnd.Next(0, 2000);
                        tempEnemy.PositionY = -rnd.Next(0, 200);
                        break;
                    case 1:
                        tempEnemy.PositionX = rnd.Next(0, 2000);
                        tempEnemy.PositionY = rnd.Next(1140, 1300);
                        break;
                    case 2:
                        tempEnemy.PositionX = -rnd.Next(100, 300);
                        tempEnemy.PositionY = rnd.Next(0, 1125);
                        break;
                    case 3:
                        tempEnemy.PositionX = rnd.Next(2000, 2200);
                        tempEnemy.PositionY = rnd.Next(0, 1125);
                        break;
                    default:
                        tempEnemy.PositionX = rnd.Next(0, 2000);
                        tempEnemy.PositionY = -rnd.Next(0, 400);
                        break;
                }

                enemies.Add(tempEnemy);
                // Removes the first matching entry, which is the front item just taken.
                enemiesToSpawn.Remove(tempEnemy);
            }
        }

        /// <summary>
        /// Static, so every factory draws from the same sequence.
        /// </summary>
        private static Random rnd = new Random();

    }
}
