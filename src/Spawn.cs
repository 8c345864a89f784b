/*
 * Plain settings for one spawner: how many enemies of which type a wave queues from it. EnemyType
 * indexes the factory's pool array. SpawnOnce marks a spawner that yields a single enemy and is
 * then removed from the spawner list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    public class Spawn
    {
        private int spawnCount = 0;
        private int enemyType = 0;
        private bool spawnOnce = false;

        public Spawn(int spawnCount, int enemyType)
        {
            this.spawnCount = spawnCount;
            this.enemyType = enemyType;
        }

        public int SpawnCount
        {
            get { return spawnCount; }
            set { spawnCount = value; }
        }

        public int EnemyType
        {
            get { return enemyType; }
            set { enemyType = value; }
        }

        public bool SpawnOnce
        {
            get { return spawnOnce; }
            set { spawnOnce = value; }
        }
    }
}
