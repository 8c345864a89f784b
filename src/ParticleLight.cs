/*
 * Scatters 64 lights at random offsets around a fixed center and spins them together: init creates
 * every light, Update turns all offsets by one shared angle from a looping tween, and
 * DrawToLightMap draws each light into the current sprite batch. The constructors call init, so
 * the lights exist before Update or drawing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
	public class ParticleLight : Light
	{
        public static int DEFAULT = 0;
        private CanLight[] pLights = new CanLight[64];
        /// <summary>
        /// Runs from 0 to 6.28, about one full turn in radians, and is reset in Update so the spin
        /// repeats.
        /// </summary>
        private Tween rotationTween = new Tween(0, 6.28f, 25);
        private float rotation = 0;
        private Vector2 center = new Vector2(1000, 562);
        private static System.Random rnd = new System.Random();
        public ParticleLight()
		{
            init(DEFAULT);
		}

        public ParticleLight(int type)
        {
            init(DEFAULT);
        }

        public void init(int type)
        {

            for (int i = 0; i < pLights.Length; i++)
            {
                pLights[i] = new CanLight();
                // Each axis takes an integer from -1000 to 999, so the lights spread over a square
                // around the center.
                pLights[i].Offset = new Vector2(rnd.Next(0, 2000) - 1000, rnd.Next(0, 2000) - 1000);
                pLights[i].Scale = 1;
                pLights[i].Color = Color.Aqua;
                pLights[i].setLight(1, 1.4f);
                pLights[i].Texture = BTZ.diamond;
                pLights[i].Origin = new Vector2(BTZ.light.Width / 2, BTZ.light.Height / 2);
                // Random starting angle from 0 to 6.27 radians in steps of 0.01.
                pLights[i].Rotation = rnd.Next(0, 628) / 100f;
                
            }
        }
        /// <summary>
        /// Overrides the look of every light at once; the shape's integer value indexes BTZ.shapes.
        /// </summary>
        public void setTextureColorAndScale(LightShapes shape, Color color, float scale)
        {
            for (int i = 0; i < pLights.Length; i++)
            {
                pLights[i].Texture = BTZ.shapes[(int)shape];
                pLights[i].Color = color;
                pLights[i].Scale = scale;
            }
        }
        public override void Update(GameTime gameTime)
        {
            rotationTween.Update(gameTime);
            rotation = rotationTween.Value;
            if (rotationTween.IsComplete())
            {
                rotationTween.Reset();
            }            
            
            for (int i = 0; i < pLights.Length; i++)
            {
                // This is a 2D rotation of the offset about the center. For example, offset (100,
                // 0) at rotation π/2 lands at (1000, 662).
                pLights[i].PositionX = center.X + (pLights[i].Offset.X * (float)Math.Cos(rotation) - pLights[i].Offset.Y * (float)Math.Sin(rotation));
                pLights[i].PositionY = center.Y + (pLights[i].Offset.X * (float)Math.Sin(rotation) + pLights[i].Offset.Y * (float)Math.Cos(rotation));
            }

        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < pLights.Length; i++)
            {
                spriteBatch.Draw(
                    pLights[i].Texture,
                    pLights[i].ScreenPosition,
                    null,
                    pLights[i].Color,
                    pLights[i].Rotation,
                    Vector2.Zero,
                    pLights[i].Scale,
                    SpriteEffects.None,
                    1);

            }
        }
	}
}
