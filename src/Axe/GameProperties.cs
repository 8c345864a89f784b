/*
 * Holds screen-wide values and small helpers: GameHelper fills GameProperties.ScreenCenterPoint
 * from the viewport, Colors maps an index to a fixed eight-colour palette, and the StringBuilder
 * extensions append numbers. ScreenCenterPoint reads as zero until SetScreenCenterPoint runs.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace com.dreamwagon.axe
{
    public static class GameProperties
    {
        public static Vector2 ScreenCenterPoint;
        public static Rectangle TitleSafeRect;
    }

    public static class GameHelper
    {
        public static void SetScreenCenterPoint(GraphicsDevice graphicsDevice)
        {
            // Integer division happens before the Vector2 is built, so odd sizes round down: a
            // width of 801 gives 400, not 400.5.
            GameProperties.ScreenCenterPoint = new Vector2(graphicsDevice.Viewport.Width / 2, graphicsDevice.Viewport.Height / 2);
        }

        public static string getOnOffStringForBool(bool value)
        {
            return value ? "On" : "Off";
        }
    }

    public static class Colors
    {
        public static Color LASER_GREEN = new Color(0, 255, 0);

        public static Color[] particleColors = new Color[] {
            new Color(255, 0, 255), new Color(0, 255, 255), new Color(255, 255, 0), new Color(255, 0, 0),
            new Color(0, 255, 0), new Color(0, 0, 255), new Color(255, 128, 0), new Color(255, 255, 255) };

        /// <summary>
        /// Valid indexes are 0 to 7; any other index throws IndexOutOfRangeException, since nothing
        /// wraps or clamps it.
        /// </summary>
        public static Color ColorForIndex(int index)
        {
            return particleColors[index];
        }
    }

    /// <summary>
    /// Appends numbers to a StringBuilder in place, so HUD text is rebuilt without new strings.
    /// </summary>
    public static class StringBuilderExtensions
    {
        public static StringBuilder Concat(this StringBuilder builder, int value)
        {
            return builder.Append(value);
        }

        /// <summary>
        /// The format refers to the three values as {0}, {1} and {2}.
        /// </summary>
        public static StringBuilder ConcatFormat(this StringBuilder builder, string format, int arg0, int arg1, int arg2)
        {
            return builder.AppendFormat(format, arg0, arg1, arg2);
        }
    }
}
