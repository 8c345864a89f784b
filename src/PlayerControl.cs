/*
 * Turns one gamepad's state into a player's actions. The triggers cycle guns, and the right stick
 * turns the player in small steps and fires when pushed far enough. The left stick moves the
 * player inside the safe screen bounds and switches between the run and idle animations. After any
 * turn, the gun muzzle position is recomputed from the player's rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;
using System;

namespace BTZ
{
    public class PlayerControl
    {
        /// <summary>
        /// Raw stick state is read from this pad, while the trigger checks use playerRef.Index.
        /// </summary>
        PlayerIndex controllingPlayer;

        Player playerRef;

        /// <summary>
        /// The aim angle is kept between calls in Atan2(X, Y) form: 0 is stick up, and it grows
        /// towards stick right.
        /// </summary>
        float rotation = 0f;

        public Vector2 CurrentMoveSpeed = new Vector2(0f, 0f);

        private Vector2 newGunMuzzlePosition = new Vector2(0f, 0f);

        /// <summary>
        /// Constructor for passing the controlling player
        /// </summary>
        /// <param name="controllingPlayer"></param>
        public PlayerControl(PlayerIndex controllingPlayer, Player playerRef)
        {
            this.controllingPlayer = controllingPlayer;
            this.playerRef = playerRef;
        }

        /// <summary>
        /// Handles Player Input
        /// </summary>
        /// <param name="gameTime"></param>
        public void HandleInput(GameTime gameTime)
        {
            GamePadState currentState = GamePad.GetState(controllingPlayer);

            // Cleared every call, so the speed reflects only this frame's stick input.
            CurrentMoveSpeed = Vector2.Zero;

            // The left trigger selects the next gun and the right trigger the previous one.
            // Because of the else-if, pressing both at once only goes to the next gun.
            if (InputManagerMulti.IsGamePadLeftTriggerTriggered(playerRef.Index))
            {
                playerRef.nextGun();
            }
            else if (InputManagerMulti.IsGamePadRightTriggerTriggered(playerRef.Index))
            {
                playerRef.previousGun();
            }

            if ((currentState.ThumbSticks.Right.X != 0) ||
                (currentState.ThumbSticks.Right.Y != 0))
            {
                // Swapping the arguments to Atan2(X, Y) measures the angle from straight up. For
                // example, the stick fully right (1, 0) gives π/2 ≈ 1.57, and the result is
                // rounded to two decimals.
                float rotationNew = (float)Math.Round(Math.Atan2(currentState.ThumbSticks.Right.X, currentState.ThumbSticks.Right.Y), 2);
                // Wrapping makes the difference take the shorter way round. For example, a current
                // angle of 3.1 and a target of -3.1 give a raw difference of -6.2, which wraps to
                // about 0.08, so no turn happens.
                float difference = MathHelper.WrapAngle(rotationNew - rotation);
                // When the aim is more than 0.1 off, it moves a fixed 0.15 towards the target each
                // call. Anything within 0.1 is left alone so the aim does not jitter around the
                // target.
                if (Math.Abs(difference) > 0.1)
                {
                    if (difference < 0)
                    {
                        rotation = (float)Math.Round(MathHelper.WrapAngle(rotation - 0.15f), 2);

                    }
                    else if (difference > 0)
                    {
                        rotation = (float)Math.Round(MathHelper.WrapAngle(rotation + 0.15f), 2);

                    }
                }
                // The player's rotation is stored as the aim angle plus π, and the muzzle
                // calculation below rotates by this stored value.
                playerRef.Rotation = rotation + MathHelper.Pi;

            }
            
            if ((currentState.ThumbSticks.Left.X != 0) ||
                (currentState.ThumbSticks.Left.Y != 0))
            {
                playerRef.CurrentAnimation = PlayerAnimationType.Run;

                // Each direction is allowed only while the player's screen position is inside that
                // side of the safe rectangle. At the left edge, pushing left gives an X speed of
                // 0, but pushing right still moves the player.
                if ((currentState.ThumbSticks.Left.X < 0) && (playerRef.ScreenPosition.X > BTZ._SAFE_BOUND_RECT.Left))
                {
                    CurrentMoveSpeed.X = currentState.ThumbSticks.Left.X * playerRef.MoveSpeed;
                }
                else if ((currentState.ThumbSticks.Left.X > 0) && (playerRef.ScreenPosition.X < BTZ._SAFE_BOUND_RECT.Right))
                {
                    CurrentMoveSpeed.X = currentState.ThumbSticks.Left.X * playerRef.MoveSpeed;
                }
                if ((currentState.ThumbSticks.Left.Y > 0) && (playerRef.ScreenPosition.Y > BTZ._SAFE_BOUND_RECT.Top))
                {
                    // Stick Y is positive when pushed up, but screen Y grows downward, so the
                    // value is negated.
                    CurrentMoveSpeed.Y = -(currentState.ThumbSticks.Left.Y * playerRef.MoveSpeed);
                }
                else if ((currentState.ThumbSticks.Left.Y < 0) && (playerRef.ScreenPosition.Y < BTZ._SAFE_BOUND_RECT.Bottom))
                {
                    CurrentMoveSpeed.Y = -(currentState.ThumbSticks.Left.Y * playerRef.MoveSpeed);
                }
                
                // The step is MoveSpeed times the stick deflection for each call, with no scaling
                // by elapsed time.
                playerRef.Position += CurrentMoveSpeed;

            }
            else { playerRef.CurrentAnimation = PlayerAnimationType.Idle; }

            //Update the gunMuzzlePosition
            newGunMuzzlePosition.X = playerRef.CurrentGun.GunMuzzleOffset.X * (float)Math.Cos(playerRef.Rotation) - (playerRef.CurrentGun.GunMuzzleOffset.Y * (float)Math.Sin(playerRef.Rotation));
            newGunMuzzlePosition.Y = (playerRef.CurrentGun.GunMuzzleOffset.X * (float)Math.Sin(playerRef.Rotation)) + (playerRef.CurrentGun.GunMuzzleOffset.Y * (float)Math.Cos(playerRef.Rotation));
            // The rotated offset is added to the player's world position, so the gun fires from
            // the tip of the barrel.
            playerRef.CurrentGun.GunMuzzlePosition = playerRef.Position + newGunMuzzlePosition;

            //Fire
            if ( playerRef.CurrentGun.CanFire())
            {
                // The gun fires only when either right-stick axis is past 0.3. Lighter pushes
                // still turn the player without shooting.
                if ((Math.Abs(currentState.ThumbSticks.Right.X) > 0.3f) || Math.Abs(currentState.ThumbSticks.Right.Y) > 0.3f)
                {
                    playerRef.CurrentGun.Fire(playerRef);

                }




            }
        }

    }
}
