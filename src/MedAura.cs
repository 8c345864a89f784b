/*
 * A timed aura drawn into a light map. Activated starts it, and each Update stores the given
 * screen position and advances the tweens. While the duration tween runs, the aura fades in, spins
 * and pulses in scale. After that it fades out and deactivates itself once the fade-out completes.
 * HitRect returns a square centred on the last position passed to Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    public class MedAura
    {

        public Tween durationTween = new Tween(0f, 0f, 4f);
        public Tween rotationTween = new Tween(0f, 6.28f, 1f);
        public Tween fadeInTween = new Tween(0f, 255f, 1f);
        public Tween fadeOutTween = new Tween(255f, 0f, 1f);
        /// <summary>
        /// PingPong swings the scale between 1 and 1.25 instead of running one way.
        /// </summary>
        public Tween scaleTween = new Tween(1f, 1.25f, 0.8f, new Function(Function.PingPong));

        protected Rectangle hitRectRef = new Rectangle(0, 0, 280, 280);
        protected Rectangle hitRect = new Rectangle();
        private Vector2 screenPosition;

        private Color drawColor = new Color(255, 255, 255, 255);

        private bool isActive = false;

        /// <summary>
        /// Rotation and scale are not reset here, so they carry on from where they stopped.
        /// </summary>
        public void Activated()
        {
            isActive = true;
            durationTween.Reset();
            fadeOutTween.Reset();
            fadeInTween.Reset();
        }

        public void Deactivated()
        {
            isActive = false;
        }

        public Rectangle HitRect
        {
            get
            {
                // For example, with _SCALE 0.5 the box is 140 by 140, and its X is the screen X
                // minus 70.
                hitRect.Width = (int)(hitRectRef.Width * BTZ._SCALE);
                hitRect.Height = (int)(hitRectRef.Height * BTZ._SCALE);
                hitRect.X = (int)(screenPosition.X - hitRect.Width / 2f);
                hitRect.Y = (int)(screenPosition.Y - hitRect.Height / 2f);
                return hitRect;
            }
        }

        public bool IsActive
        {
            get { return isActive; }
        }

        public void Update(GameTime gameTime, Vector2 screenPosition)
        {
            // The position is stored even while inactive, so HitRect keeps tracking it.
            this.screenPosition = screenPosition;
            if (isActive)
            {
                fadeInTween.Update(gameTime);
                drawColor.A = (byte)fadeInTween.Value;

                rotationTween.Update(gameTime);
                // 0 to 6.28 is about one full turn, and resetting on completion makes the spin
                // loop.
                if (rotationTween.IsComplete()) { rotationTween.Reset(); }
                scaleTween.Update(gameTime);
                if (scaleTween.IsComplete()) { scaleTween.Reset(); }

                durationTween.Update(gameTime);
                // Once the duration completes, the fade-out alpha overrides the fade-in alpha set
                // above for the rest of the run.
                if (durationTween.IsComplete())
                {
                    fadeOutTween.Update(gameTime);
                    drawColor.A = (byte)fadeOutTween.Value;
                }

                if (fadeOutTween.IsComplete()) { Deactivated(); }
            }
        }

        public void DrawToLightMap(SpriteBatch spriteBatch)
        {
            if (isActive)
            {
                spriteBatch.Draw(BTZ.medAuraLight, screenPosition, null, drawColor, rotationTween.Value, BTZ.medAuraOrigin, scaleTween.Value * BTZ._SCALE, SpriteEffects.None, 1);
            }
        }
    }
}
