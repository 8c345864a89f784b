/*
 * Steers an enemy toward a target point each frame. AI only holds the target; ChaseAI is bound to
 * one Enemy, reads its stun tween, behavior, direction and speeds, and writes back its position,
 * direction and rotation. UpdateChase either coasts along the current direction or works out a new
 * direction from coordinate ratios. In that second case it also eases a smoothed facing angle
 * toward that direction and moves by a clamped step. TargetPosition starts at the origin until a
 * caller sets it.
 */
using System;
using Microsoft.Xna.Framework;

namespace BTZ
{
  public class AI
  {
    Vector2 targetPosition = Vector2.Zero;
    public Vector2 TargetPosition
    {
      get { return targetPosition; }
      set { targetPosition = value; }
    }
  
  }

  internal class ChaseAI : AI
  {
    Enemy enemyRef;
    float targetRotation;
    float dirChangeElapsed = 0.0f;
    /// <summary>
    /// Milliseconds between refreshes of targetRotation, compared against the summed
    /// ElapsedGameTime milliseconds.
    /// </summary>
    float timePerDirChange = 300;

    Random rnd = new Random();
    /// <summary>
    /// Smoothed facing angle; lastRotation holds the value last pushed to the enemy, so small
    /// changes are held back.
    /// </summary>
    float controlRotation = 0f;
    float lastRotation = 0;
    Vector2 moveSpeed = new Vector2();
    public ChaseAI(Enemy enemyRef)
    {
      this.enemyRef = enemyRef;
    }

    public void UpdateChase(GameTime gameTime)
    {
      // Movement waits for the stun delay to finish, except in blood lust, which moves regardless
      // of stun.
      if (enemyRef.StunDelayTween.IsComplete() || enemyRef.Behavior.Id == Behavior.BLOOD_LUST)
      {
        float dist = Math.Abs(Vector2.Distance(enemyRef.Position, TargetPosition));
        // Within 25 units of the target the enemy does not move at all.
        if (dist > 25)
        {
          // This chunk of code is to react to constantly changing target position
          // from Player. We don't want to react to Player to quickly thus the use
          // of the delay.
          if (enemyRef.Behavior.Id != Behavior.BLOOD_LUST && enemyRef.Behavior.Reacted)
          {
            moveSpeed.X = enemyRef.MoveSpeedX * enemyRef.Direction.X;
            moveSpeed.Y = enemyRef.MoveSpeedY * enemyRef.Direction.Y;
            moveSpeed = Vector2.Clamp(moveSpeed, enemyRef.MIN_MOVE_SPEED, enemyRef.MAX_MOVE_SPEED);
            enemyRef.PositionX = enemyRef.Position.X + moveSpeed.X;
            enemyRef.PositionY = enemyRef.Position.Y + moveSpeed.Y;
          }
          else
          {

            dirChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            // Zero coordinates become 1 so the ratios below never divide by zero.
            float enemyPosDoubleX = enemyRef.Position.X == 0 ? 1 : enemyRef.Position.X;
            float enemyPosDoubleY = enemyRef.Position.Y == 0 ? 1 : enemyRef.Position.Y;

            float targetPosDoubleX = TargetPosition.X == 0 ? 1 : TargetPosition.X;
            float targetPosDoubleY = TargetPosition.Y == 0 ? 1 : TargetPosition.Y;

            if (dirChangeElapsed > timePerDirChange)
            {
              dirChangeElapsed = 0;
              targetRotation = (float)Math.Atan2(enemyRef.Direction.Y, enemyRef.Direction.X) - MathHelper.PiOver2;
            }

            float diff = MathHelper.WrapAngle(targetRotation - controlRotation);
            if (diff < 0)
            {
              // The step is 0.08 radians, but rounding to one decimal turns it into 0.1 in
              // practice: 0.2 + 0.08 = 0.28 rounds to 0.3.
              controlRotation = (float)Math.Round(
                MathHelper.WrapAngle(controlRotation - 0.08f), 1);
            }
            else if (diff > 0)
            {
              controlRotation = (float)Math.Round(
                MathHelper.WrapAngle(controlRotation + 0.08f), 1);
            }

            // Rotation is applied only after drifting more than 0.15 from the last applied value,
            // which takes at least two 0.1 steps, so the sprite does not jitter.
            if (Math.Abs(MathHelper.WrapAngle(controlRotation - lastRotation)) > .15)
            {
              enemyRef.Rotation = controlRotation;
              lastRotation = controlRotation;
            }

            int directionX = 1;
            int directionY = 1;
            // Each axis weight is one minus the smaller-over-larger coordinate ratio, floored at
            // 0.1 and signed toward the target; for enemy X 100 and target X 400 it is 1 - 0.25 =
            // 0.75.
            if (enemyPosDoubleX < targetPosDoubleX)
              enemyRef.DirectionX = Math.Max(1 - (enemyPosDoubleX / targetPosDoubleX), 0.1f);
            else
            {
              directionX = -1;
              enemyRef.DirectionX = -Math.Max(1 - (targetPosDoubleX / enemyPosDoubleX), 0.1f);
            }

            if (enemyPosDoubleY < targetPosDoubleY)
              enemyRef.DirectionY = Math.Max(1 - (enemyPosDoubleY / targetPosDoubleY), 0.1f);
            else
            {
              directionY = -1;
              enemyRef.DirectionY = -Math.Max(1 - (targetPosDoubleY / enemyPosDoubleY), 0.1f);
            }

            enemyRef.Direction.Normalize();

            // Adding the sign ±1 keeps the step pointing at the target even when the weight is
            // small; a Direction.X of 0.75 with MoveSpeedX 1.5 gives 2.625, which a
            // MAX_MOVE_SPEED.X of 1.2 clamps to 1.2.
            moveSpeed.X = enemyRef.MoveSpeedX * (enemyRef.Direction.X + directionX);
            moveSpeed.Y = enemyRef.MoveSpeedY * (enemyRef.Direction.Y + directionY);
            moveSpeed = Vector2.Clamp(moveSpeed, enemyRef.MIN_MOVE_SPEED, enemyRef.MAX_MOVE_SPEED);
            enemyRef.PositionX = enemyRef.Position.X + moveSpeed.X;
            enemyRef.PositionY = enemyRef.Position.Y + moveSpeed.Y;
          }
        }
      }
    }
  }
}
