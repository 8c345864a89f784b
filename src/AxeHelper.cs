/*
 * Draws every particle of an axe ParticleEffect through a SpriteBatch that the caller has already
 * begun. Each particle's pixel size becomes a scale relative to its tile's source rectangle, and
 * its anchor becomes a pixel origin. Its location, offset by the effect position, is mapped to
 * screen space with BTZ._SCALE and BTZ._OFFSET. The two methods differ only in tint:
 * DrawLightParticles uses white with the particle's alpha, and DrawParticles uses the particle's
 * full shade.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    class AxeHelper
    {
        /// <summary>
        /// Scratch vectors shared by both methods and rewritten for each particle, so their values
        /// only mean something during a draw call.
        /// </summary>
        public static Vector2 offset = new Vector2(), scale = new Vector2(), position = new Vector2();
        static Color color = new Color(255, 255, 255);
        public static void DrawLightParticles(ParticleEffect effect,SpriteBatch spriteBatch)
        {
            if (effect != null)
            {
                position = effect.Position.v;
                // Only the first effect.Particles entries of ParticleArray are drawn.
                for (int i = 0; i < effect.Particles; i++)
                {
                    com.dreamwagon.axe.Particle part = effect.ParticleArray[i];
                    // Example: a Size of 32 on a 16-pixel-wide source with Scale 1 gives 2, which
                    // is later multiplied by BTZ._SCALE.
                    scale.X = part.Size.v.X / part.Tile.Source.Width * part.Scale.v.X;
                    scale.Y = part.Size.v.Y / part.Tile.Source.Height * part.Scale.v.Y;

                    // ParticleAnchor is a fraction of the tile, so an anchor of 0.5 on a 16-pixel
                    // source puts the origin at 8.
                    offset.X = effect.ParticleAnchor.X * part.Tile.Source.Width;
                    offset.Y = effect.ParticleAnchor.Y * part.Tile.Source.Height;
                    // Only alpha is copied, and red, green and blue stay 255, so light particles
                    // draw white and fade only by alpha.
                    color.A = part.Shade.c.A;
                    spriteBatch.Draw(
                        part.Tile.Texture,
                        (part.Location.v + position)*BTZ._SCALE+BTZ._OFFSET,
                        part.Tile.Source,
                        color,
                        part.Angle.v,
                        offset,
                        scale*BTZ._SCALE,
                        SpriteEffects.None,
                        0f);
                }
            }
        }
        public static void DrawParticles(ParticleEffect effect, SpriteBatch spriteBatch)
        {
            if (effect != null)
            {
                position = effect.Position.v;
                for (int i = 0; i < effect.Particles; i++)
                {
                    com.dreamwagon.axe.Particle part = effect.ParticleArray[i];
                    scale.X = part.Size.v.X / part.Tile.Source.Width * part.Scale.v.X;
                    scale.Y = part.Size.v.Y / part.Tile.Source.Height * part.Scale.v.Y;

                    offset.X = effect.ParticleAnchor.X * part.Tile.Source.Width;
                    offset.Y = effect.ParticleAnchor.Y * part.Tile.Source.Height;

                    spriteBatch.Draw(
                        part.Tile.Texture,
                        (part.Location.v + position) * BTZ._SCALE+BTZ._OFFSET,
                        part.Tile.Source,
                        part.Shade.c,
                        part.Angle.v,
                        offset,
                        scale * BTZ._SCALE,
                        SpriteEffects.None,
                        0f);
                }
            }
        }
    }
}
