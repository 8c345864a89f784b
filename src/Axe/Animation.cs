using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// Something that loads, steps and draws itself.
    /// </summary>
    public interface Drawable
    {
        void LoadContent(ContentManager content);
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch spriteBatch);
    }

    /// <summary>
    /// One frame of an animation: a cell (column, row) of the sprite sheet shown for Time
    /// milliseconds.
    /// </summary>
    public class Frame
    {
        public Vector2 Cell;
        public float Time;

        public Frame(Vector2 cell, float time, int flags)
        {
            Cell = cell;
            Time = time;
        }
    }

    /// <summary>
    /// Loops through its frames by game time. Every cell has the size of the clip rectangle.
    /// </summary>
    public class Animation
    {
        private Texture2D texture;
        private Rectangle clipRectangle;
        private Vector2 origin;
        private List<Frame> frames;
        private int currentFrame;
        private float frameTime;

        public Animation(Texture2D texture, Rectangle clipRectangle, Vector2 origin, List<Frame> frames)
            : this(texture, clipRectangle, origin, frames, 0)
        {
        }

        public Animation(Texture2D texture, Rectangle clipRectangle, Vector2 origin, List<Frame> frames, int startFrame)
        {
            this.texture = texture;
            this.clipRectangle = clipRectangle;
            this.origin = origin;
            this.frames = frames;
            currentFrame = startFrame;
        }

        public Texture2D AnimationTexture
        {
            get { return texture; }
        }

        /// <summary>
        /// The current frame's cell in the sheet.
        /// </summary>
        public Rectangle ClipRectangle
        {
            get
            {
                Vector2 cell = frames[currentFrame].Cell;
                return new Rectangle((int)cell.X * clipRectangle.Width, (int)cell.Y * clipRectangle.Height,
                    clipRectangle.Width, clipRectangle.Height);
            }
        }

        public Vector2 Origin
        {
            get { return origin; }
        }

        public List<Frame> FrameList
        {
            get { return frames; }
        }

        public void Update(GameTime gameTime)
        {
            frameTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            while (frameTime >= frames[currentFrame].Time && frames[currentFrame].Time > 0)
            {
                frameTime -= frames[currentFrame].Time;
                currentFrame = (currentFrame + 1) % frames.Count;
            }
        }
    }
}
