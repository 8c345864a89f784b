/*
 * Defines a projectile drawn as a tinted particle sprite. Its color is picked at random from a
 * shared palette when it is constructed. Update moves it using acceleration and velocity per
 * elapsed millisecond plus a small random jitter. On collision it launches splash particles from
 * its own fixed set into the owning player's projectile list and marks itself complete. The same
 * sprite is drawn both in the scene and into the light map.
 */
using System;using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace BTZ {
    class ParticleProjectile:Projectile {
        private static Random rnd = new Random();
        private Color color;

        /// <summary>
        /// A fixed set of eight splash particles owned by this projectile. Each collision reuses
        /// the ones that are ready to recycle rather than creating new ones.
        /// </summary>
        ParticleSplash[] splashParticles = new ParticleSplash[8];

        #region Constructors
        public ParticleProjectile() {
            color = Colors.ColorForIndex(rnd.Next(0, Colors.particleColors.Length));
            Damage = 95;
            for(int i = 0;i<splashParticles.Length;i++) {
                splashParticles[i] = new ParticleSplash();
                splashParticles[i].IsCompleted = true;
            }
        }
        #endregion

        #region Reset
        public override void Reset() {
            base.Reset();
        }
        #endregion

        #region HasCollided
        /// <summary>
        /// Only splash particles flagged readyToRecycle are reinitialized, and each one is cleared
        /// of that flag once launched. This keeps a particle from being added to the list twice
        /// while it is still active.
        /// </summary>
        public override void hasCollided() {
            ////make small particles
            for (int i = 0; i < splashParticles.Length; i++) {
                if (splashParticles[i].readyToRecycle) {
                    splashParticles[i].Reset();
                    splashParticles[i].Id = (int)gunId.particle;
                    splashParticles[i].Velocity.X = splashParticles[i].TargetVelocity.X*(float)Math.Cos(splashParticles[i].Rotation);
                    splashParticles[i].Velocity.Y = splashParticles[i].TargetVelocity.X*(float)Math.Sin(splashParticles[i].Rotation);
                    splashParticles[i].ParticleTexture = BTZ.particle;
                    // Next(2, 53) returns 2 to 52, so the size ranges from about 0.14 to 3.71.
                    float size = (rnd.Next(2, 53))/14f;
                    splashParticles[i].Origin = Vector2.Zero;
                    // Next(1, 4) returns 1 to 3, giving rotation speeds of 0.02, 0.04 or 0.06.
                    float rotationSpeed = (rnd.Next(1, 4))/50f;
                    splashParticles[i].Initialize(Position, Vector2.Zero, 3000, size, rotationSpeed, Rotation, DisplayRect);
                    splashParticles[i].readyToRecycle = false;
                    playerRef.ProjectileList.Add(splashParticles[i]);
                }
            }
            // The projectile completes after the splash, whether or not any particle was free.
            IsCompleted = true;
           
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime) {
            float timeElapsed = gameTime.ElapsedGameTime.Milliseconds;
            Velocity += Acceleration * timeElapsed;
            Position += Velocity * timeElapsed;
            // Adds a jitter of up to 0.9 units in either direction on each axis, because
            // NextDouble minus .5 lies in [-0.5, 0.5) and is then scaled by 1.8.
            Position.X += (float)(rnd.NextDouble() - (.5)) * 1.8f;
            Position.Y += (float)(rnd.NextDouble() - (.5)) * 1.8f;
            Rotation += RotationSpeed;
            TimeSinceStart += timeElapsed;
        }
        #endregion

        #region DrawToLightMap
        public override void DrawToLightMap(SpriteBatch spriteBatch) {
            spriteBatch.Draw(
              ParticleTexture,
              ScreenPosition,
              null,
              color,
              Rotation,
              Origin,
              BTZ._SCALE*Scale,
              SpriteEffects.None,
              1);
        }
        #endregion

        #region Draw
        public override void Draw(SpriteBatch spriteBatch) {
            spriteBatch.Draw(
               ParticleTexture,
               ScreenPosition,
               null,
               color,
               Rotation,
               Origin,
               BTZ._SCALE * Scale,
               SpriteEffects.None,
               1);
        }
        #endregion
    }
}
