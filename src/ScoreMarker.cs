/*
 * Shows a number that drifts from a start point toward a spot 45 units away in some direction
 * while fading out over SCORE_MARKER_DURATION. Callers set position, call one of the Init
 * overloads, then call Update and Draw each frame until IsCompleted is true. The same instance can
 * be initialised again for another score, and it starts from wherever position then is.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    public class ScoreMarker : Drawable
    {
        public const float SCORE_MARKER_DURATION = 0.9f;
        public const float SCORE_MARKER_DISTANCE = 45.0f;

        /// <summary>
        /// Unscaled position: Init reads it as the start point and Update overwrites it from the
        /// move tweens, so set it before Init.
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// Static, so all markers draw their random angles from one shared generator.
        /// </summary>
        private static Random rnd = new Random();

        public Tween moveTweenX = new Tween(0.0f, 0.0f, SCORE_MARKER_DURATION, new Function(Function.TinyBounce));
        public Tween moveTweenY = new Tween(0.0f, 0.0f, SCORE_MARKER_DURATION, new Function(Function.TinyBounce));

        /// <summary>
        /// Runs from 0 to 240 and is subtracted from 255 in Draw, so alpha falls from 255 to 15
        /// rather than to 0.
        /// </summary>
        public Tween alphaTween = new Tween(0.0f, 240.0f, SCORE_MARKER_DURATION);

        /// <summary>
        /// Capacity and maximum capacity are both 16 characters, and appending past that throws.
        /// Any int fits, since the longest takes 11 characters.
        /// </summary>
        private StringBuilder stringBuilder = new StringBuilder(16, 16);

        public SpriteFont scoreFont = Fonts.Fixedsys18;

        ColorUtil colorUtil = new ColorUtil();

        public ScoreMarker()
        {
        }

        /// <summary>
        /// Only this overload sets the font; the others leave scoreFont as it was, so a reused
        /// marker keeps the last font set.
        /// </summary>
        public void Init(int score, SpriteFont font)
        {
            Init(score);
            scoreFont = font;
        }

        public void Init(int score)
        {
            alphaTween.Reset();
            stringBuilder.Length = 0;
            stringBuilder.Concat(score);

            // A random angle in radians from 0 to just under 6.28, roughly a full turn. With angle
            // 0, the end point is position plus (45, 0).
            float angle = (float)rnd.NextDouble() * 6.28f;
            float newPosX = position.X + (SCORE_MARKER_DISTANCE * (float)Math.Cos(angle));
            float newPosY = position.Y + (SCORE_MARKER_DISTANCE * (float)Math.Sin(angle));
            moveTweenX.Start = position.X;
            moveTweenX.End = newPosX;
            moveTweenY.Start = position.Y;
            moveTweenY.End = newPosY;
            moveTweenX.Reset();
            moveTweenY.Reset();
        }

        public void Init(int score, float angle)
        {
            alphaTween.Reset();
            stringBuilder.Length = 0;
            stringBuilder.Concat(score);

            float newPosX = position.X + (SCORE_MARKER_DISTANCE * (float)Math.Cos(angle));
            float newPosY = position.Y + (SCORE_MARKER_DISTANCE * (float)Math.Sin(angle));
            moveTweenX.Start = position.X;
            moveTweenX.End = newPosX;
            moveTweenY.Start = position.Y;
            moveTweenY.End = newPosY;
            moveTweenX.Reset();
            moveTweenY.Reset();
        }

        public void Init(StringBuilder score, float angle)
        {
            alphaTween.Reset();
            stringBuilder.Length = 0;
            // The text is copied, so a later Init of this pooled marker leaves the caller's
            // StringBuilder alone.
            stringBuilder.Append(score);

            float newPosX = position.X + (SCORE_MARKER_DISTANCE * (float)Math.Cos(angle));
            float newPosY = position.Y + (SCORE_MARKER_DISTANCE * (float)Math.Sin(angle));
            moveTweenX.Start = position.X;
            moveTweenX.End = newPosX;
            moveTweenY.Start = position.Y;
            moveTweenY.End = newPosY;
            moveTweenX.Reset();
            moveTweenY.Reset();
        }

        public void LoadContent(ContentManager content)
        {
        }

        /// <summary>
        /// All three tweens have the same duration, so the movement and the fade finish together.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            moveTweenX.Update(gameTime);
            moveTweenY.Update(gameTime);
            alphaTween.Update(gameTime);
            colorUtil.Update(gameTime);

            position.X = moveTweenX.Value;
            position.Y = moveTweenY.Value;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Color fontColor = colorUtil.CurrentColor;
            // For example, if alphaTween reads 120, alpha is 135.
            fontColor.A = (byte)(255.0f - alphaTween.Value);
            // Position is scaled by BTZ._SCALE and shifted by BTZ._OFFSET only here, at draw time.
            // The text is drawn at 0.7 scale with layer depth 1.0.
            spriteBatch.DrawString(scoreFont, stringBuilder, position * BTZ._SCALE + BTZ._OFFSET, fontColor, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 1.0f);
        }

        public bool IsCompleted()
        {
            // Only the fade tween is checked.
            return alphaTween.IsComplete();
        }
    }
}
