/*
 * Base type for anything drawn into the light map. It holds texture, placement, rotation, scale
 * and color, and maps world Position to screen space. Subclasses override Update and
 * DrawToLightMap, whose base versions do nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Content;

namespace BTZ {
    public class Light {

        private float rotation = 0.0f;
        private Texture2D texture;
        private Vector2 position;
        private Vector2 origin;
        private float scale;
        /// <summary>
        /// Protected so subclasses can change one channel, such as alpha, in place; setting it
        /// through the property would only change a copy of the struct.
        /// </summary>
        protected Color color;
        protected Vector2 screenPosition;
        private Vector2 offset = Vector2.Zero;

        public Texture2D Texture {
            get { return texture; }
            set { texture = value; }
        }

        public Vector2 Position {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Writes one component of the backing field directly, which a set through Position could
        /// not do, since Vector2 is a value type.
        /// </summary>
        public float PositionX {
            set { position.X = value; }
        }

        public float PositionY {
            set { position.Y = value; }
        }
        public float Rotation {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector2 Origin {
            get { return origin; }
            set { origin = value; }
        }

        public float Scale {
            get { return scale; }
            set { scale = value; }
        }

        public Color Color {
            get { return color; }
            set { color = value; }
        }

        public Vector2 ScreenPosition {
            get {
                // Recomputed on every read as Position × BTZ._SCALE + BTZ._OFFSET and cached in
                // the field.
                screenPosition = ((Position * BTZ._SCALE) + BTZ._OFFSET);
                return screenPosition;
            }
        }

        public Vector2 Offset {
            get { return offset; }
            set { offset = value; }
        }

        public virtual void Update(GameTime gameTime) { }

        public virtual void DrawToLightMap(SpriteBatch spriteBatch) {
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {

        }
    }
}
