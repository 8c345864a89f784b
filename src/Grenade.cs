/*
 * A thrown projectile that flies until its distance tween completes, then explodes. The explosion
 * plays a sound and scatters a random number of fire projectiles, taken from the owning player's
 * fire pool, outward in random directions. Each fire projectile is added to the player's
 * projectile list, and the grenade then marks itself completed. It draws as a rotated sprite and
 * adds nothing to the light map.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    class Grenade : Projectile
    {

        private static Random rnd = new Random();
        private Rectangle fireDrawRect;

        public Vector2 DEFAULT_FIRE_ORIGIN = new Vector2(25, 15);

        /// <summary>
        /// Only its completion is used: when it finishes, Update detonates the grenade, so the 0.6
        /// argument sets how long the grenade flies.
        /// </summary>
        private Tween distanceTween = new Tween(0, 0, 0.6f);

        public Grenade()
        {
            fireDrawRect = new Rectangle(0, 0, BTZ.grenade.Width, BTZ.grenade.Height);
            Damage = 80;
        }

        public override void Reset()
        {

            distanceTween.Reset();
            base.Reset();
        }

        public override void hasCollided()
        {
            //Play explosion sound
            AudioManager.Play(BathSaltZombiesAudio.Explosion, BathSaltZombiesAudio.Player);

            // Random.Next excludes its upper bound, so one explosion makes between 15 and 29
            // fires.
            int fire_count = rnd.Next(15, 30);
            for (int i = 0; i < fire_count; i++)
            {
                // An angle in [0, 6.28), roughly a full circle, used both for the fire's travel
                // direction and for its sprite rotation.
                float randomRotation = (float)(6.28f * rnd.NextDouble());

                int id = (int)gunId.fire;

                Projectile projectile = playerRef.ProjectilePool[id].alloc();
                projectile.Id = id;

                // Cos and sin of the same angle give a unit direction, scaled to a speed of 0.05.
                projectile.Velocity.X = 0.05f * (float)Math.Cos(randomRotation);
                projectile.Velocity.Y = 0.05f * (float)Math.Sin(randomRotation);

                projectile.ParticleTexture = BTZ.fire;

                // Next(3, 17) yields 3 to 16, so the scale runs from 1.0 (3/3) up to about 5.33
                // (16/3).
                float random_scale = rnd.Next(3, 17) / 3.0f;
                projectile.Origin = DEFAULT_FIRE_ORIGIN;

                projectile.Initialize(Position, Vector2.Zero, 3000, random_scale, 0f, randomRotation, fireDrawRect);
                playerRef.ProjectileList.Add(projectile);

            }
            this.IsCompleted = true;


        }

        /// <summary>
        /// Handles displacement of the Particle/Projectile
        /// </summary>
        /// <param name="gameTime">Current time</param>
        public override void Update(GameTime gameTime)
        {
            // TimeSpan.Milliseconds is the millisecond component of the frame time, which equals
            // the whole frame length for any frame under one second. Velocity and position
            // therefore advance per millisecond.
            float elapsedTime = gameTime.ElapsedGameTime.Milliseconds;

            Velocity += Acceleration * elapsedTime;
            Position += Velocity * elapsedTime;

            Rotation += RotationSpeed;
            TimeSinceStart += elapsedTime;


            distanceTween.Update(gameTime);
            // Reaching the end of the tween is what triggers the explosion; hasCollided sets
            // IsCompleted again and spawns the fire.
            if (distanceTween.IsComplete())
            {
                IsCompleted = true;
                hasCollided();

            }

        }

        /// <summary>
        /// Left empty on purpose in effect: the grenade contributes no light.
        /// </summary>
        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {

        }
        public override void Draw(SpriteBatch spriteBatch)
        {

            // The sprite's own scale is multiplied by the global BTZ._SCALE, and it is drawn at
            // layer depth 1.
            spriteBatch.Draw(ParticleTexture, ScreenPosition, null, Color.White, Rotation, Origin, Scale * BTZ._SCALE, SpriteEffects.None, 1f);
        }

    }
}
