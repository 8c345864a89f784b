/*
 * Flashes a full-screen brightness pass. A 0.1 s fade drives the shader's Intensity from 3 down to
 * 0, then a pause tween waits before both restart.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Content;

namespace BTZ {
    public class Strobe : Light {

        public Tween strobeFadeTween = new Tween(3f,0,0.1f);
        public Tween pauseTween = new Tween(0f,0f,1.2f);

        public Strobe() { }

        /// <summary>
        /// Restarts the flash and sets the pause between flashes to timeBetweenStrobe seconds.
        /// </summary>
        public void SetStrobeRate(float timeBetweenStrobe) {
            strobeFadeTween.Reset();
            pauseTween = new Tween(0f, 0f, timeBetweenStrobe);
        }

        /// <summary>
        /// Restores the 1.2 s pause but leaves any running flash untouched.
        /// </summary>
        public void Reset() {
            pauseTween = new Tween(0f, 0f, 1.2f);
        }

        public override void Update(GameTime gameTime) {
            strobeFadeTween.Update(gameTime);
            if (strobeFadeTween.IsComplete()) {
                // The pause counts only after the flash has finished, so one cycle lasts 0.1 s
                // plus the pause.
                pauseTween.Update(gameTime);
            }
            if (pauseTween.IsComplete()) {
                strobeFadeTween.Reset();
                pauseTween.Reset();
            }
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch) {
            BTZ.brightness.Parameters["Intensity"].SetValue(strobeFadeTween.Value);
            if (!strobeFadeTween.IsComplete()) {
                // The brightness effect needs its own batch, so the caller's open batch is ended
                // here. It is reopened afterward with default Begin settings, not its original
                // ones, so a batch must already be open when this is called.
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, BTZ.brightness);
                spriteBatch.Draw(BTZ.ambientLight, Vector2.Zero, BTZ.screenRect, this.color, 0, Vector2.Zero, 1f, SpriteEffects.None, 1);
                spriteBatch.End();
                spriteBatch.Begin();
            }
        }
    }
}
