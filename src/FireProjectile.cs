/*
 * Moves a fire projectile each frame by its acceleration and velocity while fading its alpha from
 * 220 down to 10, and marks the projectile completed once the fade ends; both draw paths render
 * the sprite with that fading tint.
 */
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;

namespace BTZ
{
    class FireProjectile : Projectile
    {
        public Vector2 DEFAULT_ORIGIN = new Vector2(25, 15);

        public FireProjectile() {
            Damage = 30;
        }

        Tween opacityTween = new Tween(220f, 10f, 1.2f);
        /// <summary>
        /// Color is a struct, so this is a per-instance copy and lowering its alpha affects only
        /// this projectile.
        /// </summary>
        Color white = Color.White;

        public override void hasCollided()
        {
        }

        public override void Reset()
        {
            opacityTween.Reset();
            base.Reset();
        }

        public override void Update(GameTime gameTime)
        {
            // Milliseconds is the integer millisecond part of the frame time, so a 16 ms frame
            // adds 16 times Acceleration to Velocity, then 16 times the new Velocity to Position.
            float elapsed = gameTime.ElapsedGameTime.Milliseconds;
            Velocity += Acceleration * elapsed;
            Position += Velocity * elapsed;
            Rotation += RotationSpeed;
            TimeSinceStart += elapsed;
            opacityTween.Update(gameTime);
            white.A = (byte)opacityTween.Value;

            if (opacityTween.IsComplete()) {
                IsCompleted = true;
            }
        }
        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(ParticleTexture,  ScreenPosition, null, white, Rotation, Origin, BTZ._SCALE * Scale, SpriteEffects.None, 1f);
           
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(ParticleTexture, ScreenPosition, null, white, Rotation, Origin, BTZ._SCALE * Scale, SpriteEffects.None, 1f);
        }

    }
}
