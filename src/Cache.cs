/*
 * Keeps a 4 by 4 grid of enemy lists next to two cell size constants; initialize allocates every
 * row and list, and Clear then empties all sixteen lists in place, so the same list objects are
 * reused.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BTZ {
    public class Cache {
        public static int CELL_WIDTH = 500;
        public static int CELL_HEIGHT = 281;

		public List<Enemy>[][] EnemySpacialList {
            get {
                return enemySpacialList;
            }
        }
        /// <summary>
        /// Only the outer array of four rows exists at construction, and each row stays null until
        /// initialize fills it, so Clear must not run before initialize.
        /// </summary>
        private List<Enemy>[][] enemySpacialList = new List<Enemy>[4][];

        public void Clear() {
            for (int i = 0; i < enemySpacialList.Length; i++) {
                for (int j = 0; j < enemySpacialList[i].Length; j++) {
                    enemySpacialList[i][j].Clear();
                }
            }
        }

        public void initialize() {
            for (int i = 0; i < enemySpacialList.Length; i++) {
                enemySpacialList[i] = new List<Enemy>[4];
                for (int j = 0; j < enemySpacialList[i].Length; j++) {
                    enemySpacialList[i][j] = new List<Enemy>();
                }
            }
        }
    }
}
