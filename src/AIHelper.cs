/*
 * Steering helpers for enemy AI. One method builds an AIParameters from the Constants defaults,
 * and the two target finders write an enemy's AI.TargetPosition. FindClosestPlayer sets the target
 * from scratch on each call, choosing the nearest living local player or, if there is none, a
 * pseudo-random point. FindClosestBathSalt only moves the existing target to a strictly nearer
 * bath salt, so calling it after FindClosestPlayer lets a closer salt win over the player. Both
 * finders keep their working value in static fields that every call overwrites.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BTZ
{
    internal class AIHelper
    {
        /// <summary>
        /// Scratch value for FindClosestPlayer; Vector2.Zero here means no living player has been
        /// found yet.
        /// </summary>
        static private Vector2 closestTargetPlayer;
        /// <summary>
        /// Scratch value for FindClosestBathSalt, seeded from the enemy's existing target.
        /// </summary>
        static private Vector2 currentTarget;

        public static AIParameters CreateDefaultAIParams()
        {
            AIParameters p = new AIParameters();
            p.DetectionDistance = Constants.detectionDefault;
            p.SeparationDistance = Constants.separationDefault;
            p.MoveInOldDirectionInfluence = Constants.moveInOldDirInfluenceDefault;
            p.MoveInFlockDirectionInfluence = Constants.moveInFlockDirInfluenceDefault;
            p.MoveInRandomDirectionInfluence = Constants.moveInRandomDirInfluenceDefault;
            p.MaxTurnRadians = Constants.maxTurnRadiansDefault;
            p.PerMemberWeight = Constants.perMemberWeightDefault;
            p.PerDangerWeight = Constants.perDangerWeightDefault;
            return p;
        }

        public static void ClosestLocation(ref Vector2 srcLocation,ref Vector2 destLocation, out Vector2 outLocation)
        {
            outLocation = new Vector2();
            float closestDestX = destLocation.X;
            float closestDestY = destLocation.Y;

            float minXDist = System.Math.Abs(destLocation.X - srcLocation.X);
            float minYDist = System.Math.Abs(destLocation.Y - srcLocation.Y);

            if (System.Math.Abs(destLocation.X + srcLocation.X) < minXDist)
            {
                minXDist = destLocation.X + srcLocation.X;
                closestDestX = destLocation.X;
            }
            if (System.Math.Abs(srcLocation.X + destLocation.X) < minXDist)
            {
                minXDist = srcLocation.X + destLocation.X;
                closestDestX = destLocation.X;
            }

            if (System.Math.Abs(destLocation.Y + srcLocation.Y) < minYDist)
            {
                minYDist = destLocation.Y + srcLocation.Y;
                closestDestY = destLocation.Y;
            }
            if (System.Math.Abs(srcLocation.Y + destLocation.Y) < minYDist)
            {
                minYDist = srcLocation.Y + destLocation.Y;
                closestDestY = destLocation.Y;
            }
            // closestDestX and closestDestY are only ever set from destLocation, so outLocation
            // ends up equal to destLocation.
            outLocation.X = closestDestX;
            outLocation.Y = closestDestY;
        }

        public static void FindClosestPlayer(Enemy enemy)
        {
            closestTargetPlayer = Vector2.Zero;

            for (int i = 0; i < BTZ.localPlayers.Count; i++)
            {
                if (BTZ.localPlayers[i].Health > 0)
                {
                    // Zero doubles as the no-player-yet marker, so a living player standing
                    // exactly at the origin counts as not found, and the next living player
                    // replaces it.
                    if (closestTargetPlayer == Vector2.Zero) // First player retrieved
                    { 
                        closestTargetPlayer = BTZ.localPlayers[i].Position;
                    }
                    else
                    {
                        float prevDistance = Vector2.Distance(enemy.Position, closestTargetPlayer);
                        float currDistance = Vector2.Distance(enemy.Position, BTZ.localPlayers[i].Position);

                        // Strictly greater, so on a tie the earlier player in the list is kept.
                        if (prevDistance > currDistance)
                        {
                            closestTargetPlayer = BTZ.localPlayers[i].Position;
                        }
                    }
                }
            }

            // Reached when no player is alive or every living one sits at the origin. The method
            // then picks X in 0..2099 and Y in 0..1099. Each Random is seeded from the enemy's
            // truncated position, so an enemy at the same spot always gets the same point; for
            // example, enemies at X 512.2 and 512.9 both get seed 512 and the same X.
            if (closestTargetPlayer == Vector2.Zero)
            {
                closestTargetPlayer.X = new System.Random((int)enemy.Position.X).Next(0, 2100);
                closestTargetPlayer.Y = new System.Random((int)enemy.Position.Y).Next(0, 1100);
            }

            enemy.AI.TargetPosition = closestTargetPlayer;
        }

        public static void FindClosestBathSalt(Enemy enemy, List<BathSalt> bathSalts)
        {
            currentTarget = enemy.AI.TargetPosition;

            // An empty list leaves the target unchanged. Each salt is compared against the latest
            // pick, and only a strictly nearer one replaces it, so the loop ends on the nearest
            // salt if any beats the starting target.
            for (int i = 0; i < bathSalts.Count; i++)
            {
                float prevDistance = Vector2.Distance(enemy.Position, currentTarget);
                float currDistance = Vector2.Distance(enemy.Position, bathSalts[i].Position);
                if (prevDistance > currDistance)
                {
                    enemy.AI.TargetPosition = bathSalts[i].Position;
                    currentTarget = bathSalts[i].Position;
                }
            }
        }
    }
}
