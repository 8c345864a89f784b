/*
 * Drives one light on the light map with timed tweens: a start delay holds back the fade, and in
 * custom mode the rotation and scale as well. DrawToLightMap then renders the light's texture,
 * color, rotation and scale. setLight must be called for anything to animate, since mode starts at
 * 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
    public class CanLight : Light {

        public const int CAN_LIGHT_FADE_IN_OUT = 1;
        public const int CAN_LIGHT_CUSTOM = 2;

        /// <summary>
        /// Zero means no mode. The delay timer still runs, but alpha, rotation and scale are left
        /// as they were set from outside.
        /// </summary>
        private int mode = 0;
        private Tween startDelayTween = new Tween(0, 0, 1);
        private bool repeat = true;
        private Tween fadeTween = new Tween(0, 255, 2.2f);
        private Tween rotationTween = new Tween(0, 0, 0);
        private Tween scaleTween = new Tween(1f, 1f, 0);

        public CanLight() {
            Texture = BTZ.skullLight;
        }

        /// <summary>
        /// Replaces the delay timer, so the light waits startDelay again from zero. For fade-in-out
        /// it also swaps in a ping-pong 0→255 fade of 2.2 s; other modes keep whatever fade tween
        /// is already present.
        /// </summary>
        public void setLight(int mode, float startDelay) {
            this.mode = mode;
            startDelayTween = new Tween(0, 0, startDelay);
            if (mode == CAN_LIGHT_FADE_IN_OUT) {
                fadeTween = new Tween(0, 255, 2.2f, new Function(Function.PingPong));
            }
        }

        /// <summary>
        /// Calls the two-argument form first, so the tweens passed here replace any fade tween it
        /// created.
        /// </summary>
        public void setLight(int mode, float startDelay, Tween fadeTween, Tween rotationTween, Tween scaleTween) {
            setLight(mode, startDelay);
            FadeTween = fadeTween;
            RotationTween = rotationTween;
            ScaleTween = scaleTween;
        }

        public bool Repeat {
            get { return repeat; }
            set { repeat = value; }
        }

        public Tween FadeTween {
            get { return fadeTween; }
            set { fadeTween = value; }
        }

        public Tween RotationTween {
            get { return rotationTween; }
            set { rotationTween = value; }
        }

        public Tween ScaleTween {
            get { return scaleTween; }
            set { scaleTween = value; }
        }

        public override void Update(GameTime gameTime) {
            startDelayTween.Update(gameTime);
            // Alpha is read from the fade value before the fade advances, so it lags the tween by
            // one frame and stays at the current value throughout the delay.
            if (mode > 0) {
                this.color.A = (byte)this.fadeTween.Value;
            }
            if (startDelayTween.IsComplete()) {
                fadeTween.Update(gameTime);
                if (mode == CAN_LIGHT_FADE_IN_OUT) {
                    // After a fade cycle both timers reset, so each fade-in-out light waits out
                    // its own delay again between cycles.
                    if (fadeTween.IsComplete()) {
                        fadeTween.Reset();
                        startDelayTween.Reset();
                    }
                }
                if (mode == CAN_LIGHT_CUSTOM) {
                    // A zero duration skips rotation entirely and leaves the light's rotation as
                    // set.
                    if (rotationTween.Duration > 0) {
                        this.Rotation = rotationTween.Value;
                        rotationTween.Update(gameTime);
                        this.Rotation = rotationTween.Value;
                        if (rotationTween.IsComplete()) {
                            rotationTween.Reset();
                        }
                    }
                    if (scaleTween.Duration > 0) {
                        scaleTween.Update(gameTime);
                        this.Scale = scaleTween.Value;
                        // Finishing the scale also restarts the fade, which keeps the two in step.
                        // With Repeat false, neither is restarted.
                        if (scaleTween.IsComplete() && repeat == true) {
                            scaleTween.Reset();
                            fadeTween.Reset();
                        }
                    }
                }
            }
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch) {
            // Scale is multiplied by the same factor ScreenPosition applies to Position, so size
            // follows the screen mapping.
            spriteBatch.Draw(Texture, ScreenPosition, null, Color, Rotation, Origin, Scale * BTZ._SCALE, SpriteEffects.None, 1f);
        }
    }
}
