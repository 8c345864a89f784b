using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    /// <summary>
    /// Moving sprite with simple per-step integration. It stays active while TimeSinceStart is
    /// below Lifetime.
    /// </summary>
    public class Particle
    {
        /// <summary>
        /// Initialize never resets Velocity or AlphaColor, so a reused particle keeps their old
        /// values unless the caller sets them.
        /// </summary>
        public Vector2 Position, Velocity = new Vector2(0, 0), Acceleration;
        public Color AlphaColor = new Color(255, 255, 255, 255);
        public Rectangle DisplayRect;

        #region Fields
        float lifetime;
        float timeSinceStart;
        float scale;
        float rotation;
        float rotationSpeed;
        #endregion

        #region Properties
        /// <summary>
        /// The lifetime of this sprite.
        /// </summary>
        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        /// <summary>
        /// The amount of time that this sprite has been active.
        /// </summary>
        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        /// <summary>
        /// The scale of the sprite.
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// The rotation of the sprite.
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// The rotation speed of the sprite.
        /// </summary>
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// Indicates whether this sprite is active.
        /// </summary>
        public bool Active
        {
            // A Lifetime of 0 or less makes the particle inactive from the start.
            get { return TimeSinceStart < Lifetime; }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Initializes the sprite.
        /// </summary>
        /// <param name="position">The position of the sprite.</param>
        /// <param name="acceleration">The acceleration of the sprite.</param>
        /// <param name="lifetime">The lifetime of the sprite.</param>
        /// <param name="scale">The scale of the sprite.</param>
        /// <param name="rotationSpeed">The rotation speed of the sprite.</param>
        /// <param name="rotation">The rotation of the sprite.</param>
        public void Initialize(
            Vector2 position,
            Vector2 acceleration,
            float lifetime,
            float scale,
            float rotationSpeed,
            float rotation,Rectangle rect)
        {
            DisplayRect = rect;
            Position = position;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;
            TimeSinceStart = 0.0f;
            Rotation = rotation;
        }
        #endregion

        #region Update
        /// <summary>
        /// Update the sprite. Multiply velocity and acceleration by deltaTime.
        /// </summary>
        /// <param name="gameTime">The current game time.</param>
        public virtual void Update(GameTime gameTime)
        {
            // dt is in milliseconds, so Velocity, Acceleration and RotationSpeed are per
            // millisecond. For example, a velocity of 0.5 over a 16 ms frame moves 8 units.
            float dt = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            Update(dt);
        }

        public void Update(float dt)
        {
            // Velocity is updated before Position, so this step's acceleration already affects
            // this step's movement.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            TimeSinceStart += dt;
        }
        #endregion

    }
}
