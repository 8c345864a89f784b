/*
 * Draws a heads-up display for each local player: name, score, a life bar scaled to health, the
 * current gun's ammo icon and count, a med pack icon, and kill totals once the game is over. The
 * static constructor lays out four columns of screen positions 250 pixels apart, at x 200, 450,
 * 700 and 950, each offset down from the top of GameProperties.TitleSafeRect. It also preallocates
 * StringBuilders so numbers are written into reused buffers every frame. Update advances a
 * ColorUtil whose current color tints a score while that player's score tween is running. Draw
 * indexes every array by player index, so it relies on there being at most four local players.
 */
using System.Linq;
using System.Text;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    class HUD
    {
        /// <summary>
        /// Full height in pixels of the life bar; Draw shrinks the drawn height in proportion to
        /// health.
        /// </summary>
        public static int lifeBarHeight = 36;
        public static int lifeBarWidth = 12;
        public static Vector2[] namePositions = new Vector2[4];
        public static Vector2[] killPositions = new Vector2[4];
        public static Vector2[] scorePositions = new Vector2[4];
        public static Rectangle[] ammoPositions = new Rectangle[4];
        public static Vector2[] ammoCountPositions = new Vector2[4];
        public static Rectangle[] medPackPositions = new Rectangle[4];
        public static Vector2[] lifeBarPositions = new Vector2[4];
        /// <summary>
        /// Draw passes these to SpriteBatch.Draw as destination rectangles, rewriting X, Y and
        /// Height each frame; only Width comes solely from Reset.
        /// </summary>
        public static Rectangle[] lifeSourceRectangles = new Rectangle[4];
        /// <summary>
        /// Per-instance color source, advanced by Update and read by Draw for the score highlight.
        /// </summary>
        private ColorUtil colorUtil = new ColorUtil();

        /// <summary>
        /// Capacity equals max capacity here, so appending past 32, 8 or 16 characters throws
        /// ArgumentOutOfRangeException instead of growing the buffer.
        /// </summary>
        public static System.Text.StringBuilder[] scoreBuilders = new StringBuilder[4];
        public static System.Text.StringBuilder[] ammoCountBuilders = new StringBuilder[4];
        public static System.Text.StringBuilder[] killsCountBuilders = new StringBuilder[4];

        /// <summary>
        /// Runs once before HUD is first used, so every position reflects TitleSafeRect as it
        /// stands at that moment.
        /// </summary>
        static HUD()
        {

            namePositions[0] = new Vector2(200, GameProperties.TitleSafeRect.Top + 55);
            namePositions[1] = new Vector2(450, GameProperties.TitleSafeRect.Top + 55);
            namePositions[2] = new Vector2(700, GameProperties.TitleSafeRect.Top + 55);
            namePositions[3] = new Vector2(950, GameProperties.TitleSafeRect.Top + 55);

            killPositions[0] = new Vector2(200, GameProperties.TitleSafeRect.Top + 99);
            killPositions[1] = new Vector2(450, GameProperties.TitleSafeRect.Top + 99);
            killPositions[2] = new Vector2(700, GameProperties.TitleSafeRect.Top + 99);
            killPositions[3] = new Vector2(950, GameProperties.TitleSafeRect.Top + 99);

            scorePositions[0] = new Vector2(200, GameProperties.TitleSafeRect.Top + 78);
            scorePositions[1] = new Vector2(450, GameProperties.TitleSafeRect.Top + 78);
            scorePositions[2] = new Vector2(700, GameProperties.TitleSafeRect.Top + 78);
            scorePositions[3] = new Vector2(950, GameProperties.TitleSafeRect.Top + 78);

            // Ammo icons are 18 by 18 and sit 40 pixels left of the name column, with the ammo
            // count text 20 pixels further left.
            ammoPositions[0] = new Rectangle(160, GameProperties.TitleSafeRect.Top + 60, 18, 18);
            ammoPositions[1] = new Rectangle(410, GameProperties.TitleSafeRect.Top + 60, 18, 18);
            ammoPositions[2] = new Rectangle(660, GameProperties.TitleSafeRect.Top + 60, 18, 18);
            ammoPositions[3] = new Rectangle(910, GameProperties.TitleSafeRect.Top + 60, 18, 18);

            ammoCountPositions[0] = new Vector2(140, GameProperties.TitleSafeRect.Top + 60);
            ammoCountPositions[1] = new Vector2(390, GameProperties.TitleSafeRect.Top + 60);
            ammoCountPositions[2] = new Vector2(640, GameProperties.TitleSafeRect.Top + 60);
            ammoCountPositions[3] = new Vector2(890, GameProperties.TitleSafeRect.Top + 60);

            // The med pack icon is placed 20 pixels below the ammo icon, at the same x.
            medPackPositions[0] = new Rectangle(160, GameProperties.TitleSafeRect.Top + 80, 18, 18);
            medPackPositions[1] = new Rectangle(410, GameProperties.TitleSafeRect.Top + 80, 18, 18);
            medPackPositions[2] = new Rectangle(660, GameProperties.TitleSafeRect.Top + 80, 18, 18);
            medPackPositions[3] = new Rectangle(910, GameProperties.TitleSafeRect.Top + 80, 18, 18);

            // The life bar runs from Top+61 down to Top+97 at full height, between the icons and
            // the name.
            lifeBarPositions[0] = new Vector2(180, GameProperties.TitleSafeRect.Top + 61);
            lifeBarPositions[1] = new Vector2(430, GameProperties.TitleSafeRect.Top + 61);
            lifeBarPositions[2] = new Vector2(680, GameProperties.TitleSafeRect.Top + 61);
            lifeBarPositions[3] = new Vector2(930, GameProperties.TitleSafeRect.Top + 61);

            scoreBuilders[0] = new StringBuilder(32, 32);
            scoreBuilders[1] = new StringBuilder(32, 32);
            scoreBuilders[2] = new StringBuilder(32, 32);
            scoreBuilders[3] = new StringBuilder(32, 32);

            ammoCountBuilders[0] = new StringBuilder(8, 8);
            ammoCountBuilders[1] = new StringBuilder(8, 8);
            ammoCountBuilders[2] = new StringBuilder(8, 8);
            ammoCountBuilders[3] = new StringBuilder(8, 8);

            killsCountBuilders[0] = new StringBuilder(16, 16);
            killsCountBuilders[1] = new StringBuilder(16, 16);
            killsCountBuilders[2] = new StringBuilder(16, 16);
            killsCountBuilders[3] = new StringBuilder(16, 16);
            Reset();
        }
        /// <summary>
        /// Restores every life bar rectangle to full width and height at the origin; the static
        /// constructor calls it after building the other arrays.
        /// </summary>
        public static void Reset() {
            lifeSourceRectangles[0] = new Rectangle(0, 0, lifeBarWidth, lifeBarHeight);
            lifeSourceRectangles[1] = new Rectangle(0, 0, lifeBarWidth, lifeBarHeight);
            lifeSourceRectangles[2] = new Rectangle(0, 0, lifeBarWidth, lifeBarHeight);
            lifeSourceRectangles[3] = new Rectangle(0, 0, lifeBarWidth, lifeBarHeight);
        }

        public HUD()
        {
        }

        /// <summary>
        /// Must be called each frame so the score highlight color in Draw keeps changing.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            colorUtil.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, bool gameOver)
        {  
            for(int i=0;i<BTZ.localPlayers.Count;i++)
            {
                // Draw player name
                Fonts.DrawTextOutline(spriteBatch, Fonts.Fixedsys18, BTZ.localPlayers[i].PlayerName,
                    namePositions[i], BTZ.localPlayers[i].AuraColor, 1f, 1f);
                
                // White fill drawn at the same position as the aura-colored outline drawn just
                // before it.
                spriteBatch.DrawString(Fonts.Fixedsys18, BTZ.localPlayers[i].PlayerName,
                    namePositions[i], Color.White); 

                // Draw player score
                scoreBuilders[i].Length = 0;
                // The buffer was cleared by setting Length to 0, so the score is rebuilt without
                // allocating a new builder.
                scoreBuilders[i].Append(BTZ.localPlayers[i].Score);

                // While the tween runs, the score uses the cycling color and a slightly larger
                // scale, 0.82 instead of 0.8.
                if(BTZ.localPlayers[i].ScoreDrawTween.IsComplete())  
                {
                    spriteBatch.DrawString(Fonts.Fixedsys18, scoreBuilders[i],
                        scorePositions[i], Color.White, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 1f);
                }
                else
                {
                    spriteBatch.DrawString(Fonts.Fixedsys18, scoreBuilders[i],
                        scorePositions[i], colorUtil.CurrentColor, 0f, Vector2.Zero, 0.82f, SpriteEffects.None, 1f); 
                }


                // Draw Life Bar
                float barHeight = HUD.lifeBarHeight * BTZ.localPlayers[i].Health / BTZ.localPlayers[i].MaxHealth;
                // A positive value under 1 is raised to 1 so a player with a little health left
                // still shows a one-pixel sliver; zero stays zero. Example: health 50 of 100 gives
                // 36*50/100 = 18.
                int height = (int)((barHeight < 1 && barHeight > 0) ? 1f : barHeight);
                int heightDifference = lifeBarHeight - height;
                lifeSourceRectangles[i].X = (int)lifeBarPositions[i].X;
                // The top edge moves down by the lost height so the bar's bottom stays fixed; with
                // height 18 the top drops by 18 pixels to Top+79.
                lifeSourceRectangles[i].Y = heightDifference + (int)lifeBarPositions[i].Y;
                lifeSourceRectangles[i].Height = height;
                
                // The life texture is stretched to fill the computed rectangle.
                spriteBatch.Draw(BTZ.lifeTexture, lifeSourceRectangles[i], Color.White);

                // The current gun's ammo icon is drawn whatever its count.
                spriteBatch.Draw(BTZ.localPlayers[i].CurrentGun.ammoTexture,
                    ammoPositions[i], Color.White);
                if (BTZ.localPlayers[i].HasMedPack)
                {
                    spriteBatch.Draw(BTZ.medPackTexture, medPackPositions[i], Color.White);
                }
              
                // Draw ammo count
                if(BTZ.localPlayers[i].CurrentGun.AmmoCount > 0 
                    && BTZ.localPlayers[i].CurrentGun.Id != 0)
                {
                    // The count is shown only when it is positive and the gun's Id is not 0; the
                    // 8-character buffer bounds its length.
                    ammoCountBuilders[i].Length = 0;
                    ammoCountBuilders[i].Concat(BTZ.localPlayers[i].CurrentGun.AmmoCount);

                    spriteBatch.DrawString(Fonts.Fixedsys18, ammoCountBuilders[i],
                    ammoCountPositions[i], Color.White, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 1f);
                }

                // Draw game over stats
                if (gameOver)
                { 
                    // "Kills: " uses 7 of the 16 characters, leaving 9 for the number.
                    killsCountBuilders[i].Length = 0;
                    killsCountBuilders[i].Append("Kills: ");
                    killsCountBuilders[i].Concat(BTZ.localPlayers[i].Kills);
                    spriteBatch.DrawString(Fonts.Fixedsys18, killsCountBuilders[i],
                        killPositions[i], Color.White, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 1f);
                }
            }            
        }
    }
}
