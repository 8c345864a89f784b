/*
 * Produces a color that flashes through a short repeating cycle, driven by elapsed game time. Each
 * Update adds the frame's milliseconds to a counter and picks a color from the counter's range.
 */
using Microsoft.Xna.Framework;

namespace BTZ {
    public class ColorUtil {
        #region Fields
        Color white = new Color(255, 255, 255);
        Color purple = new Color(255, 0, 255);
        Color blue = new Color(0, 255, 255);
        float changeCounter = 0;
        Color currentColor = Color.White;
        #endregion
        #region Constructor
        public ColorUtil() {
        }

        /// <summary>
        /// Sets the same alpha on all three cycle colors. currentColor keeps full alpha until the
        /// first Update runs.
        /// </summary>
        public ColorUtil(byte alpha) {
            white.A = alpha;
            purple.A = alpha;
            blue.A = alpha;
        }
        #endregion
        #region Properties
        public Color CurrentColor {
            get { return currentColor; }
        }
        #endregion
        #region Update
        public void Update(GameTime gameTime) {
            changeCounter += gameTime.ElapsedGameTime.Milliseconds;
            // Below 50 ms gives purple, 50 to 99 ms gives blue, and anything higher gives white.
            // With 16 ms frames, 16, 32 and 48 are purple and 64, 80 and 96 are blue. The counter
            // only resets once it passes 150, so 160 is white and the next frame starts at 16
            // again.
            if (changeCounter >= 0 && changeCounter < 50) {
                currentColor = purple;
            } else if (changeCounter >= 50 && changeCounter < 100) {
                currentColor = blue;
            } else {
                currentColor = white;
                if (changeCounter > 150) {
                    changeCounter = 0;
                }
            }
        }
        #endregion
    }
}
