/*
 * Resolves per-frame contacts between each entry of BTZ.localPlayers and the world: player
 * projectiles against enemies, enemies against the player and the player's MedAura, and pickups of
 * bath salts and items. It also checks one enemy against bath salts. Enemy checks look only at the
 * enemies in the one Cache.EnemySpacialList cell found from a world position, with cell indices
 * clamped to at most 3. The static point, proj and enemy fields are scratch shared by all methods,
 * so these calls must not run concurrently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;


namespace BTZ
{
    public class CollisionManager
    {
        static Point point = new Point();
        static Projectile proj;
        static Enemy enemy;
        public static void enemyHit(Cache enemies)
        {
            for (int j = 0; j < BTZ.localPlayers.Count; j++)
            {
                for (int i = 0; i < BTZ.localPlayers[j].ProjectileList.Count; i++)
                {
                    proj = BTZ.localPlayers[j].ProjectileList[i];
                    // A projectile beyond the map bounds is marked completed and not tested
                    // against enemies.
                    if (proj.Position.X < 0 || proj.Position.Y < 0 || proj.Position.X > BTZ.MAP_SIZE.X || proj.Position.Y > BTZ.MAP_SIZE.Y)
                    {
                        proj.IsCompleted = true;
                    }
                    else
                    {
                        point.X= (int)proj.ScreenPosition.X;
                        point.Y=(int)proj.ScreenPosition.Y;
                        // Abs maps negative positions to the positive side. A position 3.5 cell
                        // widths out gives cell 3, and anything past that also gives 3.
                        int cellX = Math.Min((Math.Abs((int)proj.Position.X) / Cache.CELL_WIDTH), 3);
                        int cellY = Math.Min((Math.Abs((int)proj.Position.Y) / Cache.CELL_HEIGHT), 3);
                        for (int k = 0; k < enemies.EnemySpacialList[cellX][cellY].Count; k++)
                        {
                            enemy = enemies.EnemySpacialList[cellX][cellY][k];
                            // The hit test uses the projectile's screen-space point, while the
                            // cell is chosen from its world position.
                            if (enemy.IsAlive&&enemy.HitRect.Contains(point))
                            {
                                enemy.Hit(BTZ.localPlayers[j], proj);
                                // The loop does not stop here, so in one frame a projectile can
                                // hit every live enemy in its cell whose HitRect holds the point.
                                proj.hasCollided();
                            }
                        }
                    }
                }
            }
        }

        public static void playerHit(Cache enemies)
        {
            for (int j = 0; j < BTZ.localPlayers.Count; j++)
            {
                point.X = (int)BTZ.localPlayers[j].ScreenPosition.X;
                point.Y = (int)BTZ.localPlayers[j].ScreenPosition.Y;
                int cellX = Math.Min((Math.Abs((int)BTZ.localPlayers[j].Position.X) / Cache.CELL_WIDTH), 3);
                int cellY = Math.Min((Math.Abs((int)BTZ.localPlayers[j].Position.Y) / Cache.CELL_HEIGHT), 3);
                for (int i = 0; i < enemies.EnemySpacialList[cellX][cellY].Count; i++)
                {
                    enemy = enemies.EnemySpacialList[cellX][cellY][i];
                    // The aura deals 200 to each intersecting non-boss enemy on every call while
                    // the aura stays active.
                    if (BTZ.localPlayers[j].MedAura.IsActive&&enemy.IsAlive && enemy.HitRect.Intersects(BTZ.localPlayers[j].MedAura.HitRect))
                    {
                       
                        if (!enemy.IsBoss)
                        {
                            enemy.Hit(200);
                        }
                    }


                    // IsAlive is read again, so an enemy whose aura hit cleared it does not also
                    // touch the player.
                    if (enemy.IsAlive && enemy.HitRect.Intersects(BTZ.localPlayers[j].HitRect))
                    {
                        BTZ.localPlayers[j].Hit(enemy);
                    }
                }
            }
        }

        public static void isSaltAquired(List<BathSalt> bathSalts)
        {
            for (int j = 0; j < BTZ.localPlayers.Count; j++)
            {
                for (int i = 0; i < bathSalts.Count; i++)
                {
                    if (bathSalts[i].IsActive && bathSalts[i].HitRect.Intersects(BTZ.localPlayers[j].HitRect))
                    {
                        bathSalts[i].Aquired(BTZ.localPlayers[j]);
                    }
                }
            }

        }
        public static void isItemAquired(List<PlayerItem> playerItems, List<Enemy> enemies)
        {
            for (int j = 0; j < BTZ.localPlayers.Count; j++)
            {
                for (int i = 0; i < playerItems.Count; i++)
                {
                    if (!playerItems[i].Aquired)
                    {
                        if (playerItems[i].HitRect.Intersects(BTZ.localPlayers[j].HitRect))
                        {
                            BTZ.localPlayers[j].ItemAquired(playerItems[i], enemies);
                        }
                    }
                }
            }
        }
        public static void CheckZombieAquiredBathSalt(Enemy enemy, List<BathSalt> bathSalts)
        {
            for (int i = 0; i < bathSalts.Count; i++)
            {
                if (bathSalts[i].IsActive && enemy.IsAlive && enemy.HitRect.Intersects(bathSalts[i].HitRect))
                {
                    bathSalts[i].Aquired(enemy);
                    // Picking up a salt also switches the enemy to its blood-lust behavior.
                    enemy.Behavior = enemy.bloodLustBehavior;
                }
            }
        }
    }
}
