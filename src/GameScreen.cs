/*
 * Base for screens driven by a ScreenManager. It tracks the screen's state, its exit flag, and a
 * transition position that runs from 0, fully shown, to 1, fully hidden. Each frame, Update stores
 * the focus flag and calls UpdateScreen. It then moves the transition off when exiting or covered
 * and on otherwise, setting the state by whether UpdateTransition is still in progress. ExitScreen
 * sets IsExiting, which raises Exiting once, and the screen is removed at once when there is no
 * off time, or from Update when the off transition ends.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion


namespace BTZ
{
    public abstract class GameScreen
    {
        private bool drawGameLogo = true;
        public bool DrawGameLogo
        {
            get { return drawGameLogo; }
            protected set { drawGameLogo = value; }
        }
        
        private bool isPopup = false;
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        private TimeSpan transitionOnTime = TimeSpan.Zero;
        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }
        
        private TimeSpan transitionOffTime = TimeSpan.Zero;
        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        /// <summary>
        /// Starts at 1, fully hidden, so a new screen fades in through TransitionOn.
        /// </summary>
        private float transitionPosition = 1.0f;
        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        public byte TransitionAlpha
        {
            // Position 0 gives 255, position 1 gives 0, and 0.25 gives 191 after truncation.
            get { return (byte)(255.0f - TransitionPosition * 255); }
        }

        private ScreenState screenState = ScreenState.TransitionOn;
        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        private bool isExiting = false;
        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set
            {
                // Exiting fires only when the flag goes from false to true, so repeated exits
                // raise it once.
                bool raiseEvent = !isExiting && value;
                isExiting = value;
                if (raiseEvent && Exiting != null)
                {
                    Exiting(this, EventArgs.Empty);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // A screen that is transitioning off, hidden, or under a focused screen is not
                // active.
                return !otherScreenHasFocus &&
                    (screenState == ScreenState.TransitionOn ||
                     screenState == ScreenState.Active);
            }
        }

        private ScreenManager screenManager;
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        private bool otherScreenHasFocus;

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public event EventHandler Exiting;

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            UpdateScreen(gameTime);
            if (IsExiting)
            {
                screenState = ScreenState.TransitionOff;
                // UpdateTransition returns false once the position reaches 1, and only then is the
                // screen removed.
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                {
                    // When the transition finishes, remove the screen.
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // A covered screen moves toward 1 and ends Hidden.
                if (UpdateTransition(gameTime, transitionOffTime, 1))
                    screenState = ScreenState.TransitionOff;
                else
                    screenState = ScreenState.Hidden;

            }
            else
            {
                if (UpdateTransition(gameTime, transitionOnTime, -1))
                    screenState = ScreenState.TransitionOn;
                else
                    screenState = ScreenState.Active;
            }
        }

        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            // How much should we move by?
            float transitionDelta;

            // A zero duration jumps the whole way in one step. Otherwise a 16 ms frame with a 500
            // ms transition moves 0.032.
            if (time == TimeSpan.Zero)
                transitionDelta = 1;
            else
                transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                                          time.TotalMilliseconds);

            // Update the transition position.
            transitionPosition += transitionDelta * direction;

            // Did we reach the end of the transition?
            if ((transitionPosition <= 0) || (transitionPosition >= 1))
            {
                // Clamping keeps overshoot from the last frame inside 0 to 1, so TransitionAlpha
                // stays in the byte range.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }

        public virtual void HandleInput() { }

        public virtual void UpdateScreen(GameTime gameTime) { }

        public virtual void Draw(GameTime gameTime) { }

        public void ExitScreen()
        {
            IsExiting = true;
            
            // With a nonzero off time, the screen stays until Update finishes the off transition.
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
        }
    }
}
