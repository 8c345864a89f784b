using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// The game's four font sizes and the outlined and centred ways of drawing text with them.
    /// </summary>
    public static class Fonts
    {
        public static SpriteFont Fixedsys18;
        public static SpriteFont Fixedsys24;
        public static SpriteFont Fixedsys36;
        public static SpriteFont Fixedsys72;

        public static Color TitleColor = Color.White;

        public static void LoadContent(ContentManager content)
        {
            Fixedsys18 = content.Load<SpriteFont>("Fonts\\Fixedsys18");
            Fixedsys24 = content.Load<SpriteFont>("Fonts\\Fixedsys24");
            Fixedsys36 = content.Load<SpriteFont>("Fonts\\Fixedsys36");
            Fixedsys72 = content.Load<SpriteFont>("Fonts\\Fixedsys72");
        }

        /// <summary>
        /// Draws the text in the outline colour shifted by the outline width in the eight
        /// directions; the caller draws the fill on top.
        /// </summary>
        public static void DrawTextOutline(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, float scale, float outline)
        {
            DrawOutline(spriteBatch, font, text, position, color, Vector2.Zero, scale, outline);
        }

        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color)
        {
            DrawCenteredText(spriteBatch, font, text, position, color, 1f);
        }

        /// <summary>
        /// Draws the text with its middle on the position.
        /// </summary>
        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, float scale)
        {
            spriteBatch.DrawString(font, text, position, color, 0f, font.MeasureString(text) / 2f, scale, SpriteEffects.None, 0f);
        }

        public static void DrawCenteredTextOutline(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, float scale, float outline)
        {
            DrawOutline(spriteBatch, font, text, position, color, font.MeasureString(text) / 2f, scale, outline);
        }

        private static void DrawOutline(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, Vector2 origin, float scale, float outline)
        {
            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    if (x != 0 || y != 0)
                    {
                        spriteBatch.DrawString(font, text, position + new Vector2(x * outline, y * outline), color, 0f, origin, scale, SpriteEffects.None, 0f);
                    }
                }
            }
        }
    }
}
