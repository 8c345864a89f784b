using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    /// <summary>
    /// Shot fired by playerRef. IsCompleted marks it as finished after a hit or after leaving the
    /// field.
    /// </summary>
    public class Projectile:Particle
    {
        public Player playerRef;
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public Vector2 Origin;
        /// <summary>
        /// Gets the current position on the screen by multiplying by the scale and adding the offset
        /// </summary>
        public Vector2 ScreenPosition
        {
            // World to screen: for example, Position (100,50) with scale 2 and offset (40,0) gives
            // (240,100).
            get { return Position * BTZ._SCALE + BTZ._OFFSET; }
        }

        private bool isCompleted = false;
        public bool IsCompleted
        {
            get { return isCompleted; }
            set { isCompleted = value; }
        }
        private bool ignorePool = false;
        public bool IgnorePool
        {
            get { return ignorePool; }
            set { ignorePool = value; }
        }
        
        /// <summary>
        /// The base version only marks the projectile completed.
        /// </summary>
        public virtual void hasCollided()
        {
            isCompleted = true;
        }
        /// <summary>
        /// Clears only the completion flag. Position, velocity, lifetime and texture are left as
        /// they were.
        /// </summary>
        public virtual void Reset()
        {
            isCompleted = false;
        }

        /// <summary>
        /// The texture for the projectile
        /// </summary>
        private Texture2D particleTexture = BTZ.bullet;

        /// <summary>
        /// Defaults to BTZ.bullet as read when the projectile is constructed, so that texture must
        /// be loaded first.
        /// </summary>
        public Texture2D ParticleTexture
        {
            get { return particleTexture; }
            set { particleTexture = value; }
        }

        /// <summary>
        /// The damage that the projectile applies when colliding
        /// </summary>
        private int damage = 60;
        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        #region Draw
        public virtual void DrawToLightMap(SpriteBatch spriteBatch)
        {
            
        }

        /// <summary>
        /// Draws the projectile texture from its top left corner
        /// and uses the scale of the project for the scale
        /// ScreenPosition is used for the position
        /// LayerDepth is at 1f
        /// </summary>
        /// <param name="spriteBatch"></param>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // The origin is zero, so ScreenPosition is the texture's top-left corner. The
            // playfield scale and the projectile scale multiply.
            spriteBatch.Draw(ParticleTexture, ScreenPosition, null, Color.White, Rotation, Vector2.Zero, BTZ._SCALE*Scale, SpriteEffects.None, 1f);
        }
        #endregion
    }
}
