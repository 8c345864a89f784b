/*
 * Builds engine particle emitters by hand, creates an effect from each and steps it with fixed
 * times in seconds. The tests then read the live particle count, the particles' locations, colours
 * and sizes, and the Expired flag. The first test follows bursts, the capacity cap and each
 * particle's lifetime. The second follows alpha and size influences as they blend from their start
 * to their end value over one particle life.
 */
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Xunit;

namespace BTZ.Tests
{
    // The game has its own BTZ.Particle and BTZ.Factory<T>, so engine particles are held as var.
    public class ParticleTests
    {
        // A power of two, so ages add up exactly.
        private const float Step = 0.125f;

        [Fact]
        public void BloodEffectEmitsMovesAndExpiresAfterItsLife()
        {
            // As BasicZombie's blood emitter.
            ParticleEmitter emitter = new ParticleEmitter();
            // Capacity 8 with bursts of 5, a life of 0.5 s, spawns within an ellipse of radius 3,
            // and an offset of (100, 200) that becomes the effect position.
            emitter.Factory = FullParticle.Factory;
            emitter.Capacity = new Rangei(8);
            emitter.BurstAmount = new Rangei(5);
            emitter.BurstCapacity = new Rangei(2);
            emitter.ParticleLife = new Rangef(0.5f);
            emitter.Volume = new VolumeEllipse(3);
            emitter.Velocity = new VelocityDirectional(0.0f, 6.28f, 10.0f, 90f);
            emitter.AddInitializer(new InitializeTile(new Tile(null, 0, 0, 64, 64)));
            emitter.Offset = new Range<Vector2>(new Vec2f(100, 200));

            ParticleEffect effect = emitter.Create();
            // The offset is the effect's own position; particle locations below are measured from
            // the origin, not from (100, 200).
            Assert.Equal(new Vector2(100, 200), effect.Position.v);

            effect.Update(Step);
            Assert.Equal(5, effect.Particles);
            var first = effect.ParticleArray[0];
            Vector2 start = first.Location.v;
            // Spawning inside VolumeEllipse(3) keeps a new particle within 3 units of the origin.
            Assert.True(start.Length() <= 3f);

            // The second burst is capped by the capacity of 8.
            effect.Update(Step);
            Assert.Equal(8, effect.Particles);
            // Adding the second burst keeps existing particles in their slots, so the same object
            // stays at index 0.
            Assert.Same(first, effect.ParticleArray[0]);
            float moved = Vector2.Distance(start, first.Location.v);
            // The bounds treat 10 and 90 as the speed range: over one 0.125 s step that is 1.25 to
            // 11.25 units.
            Assert.InRange(moved, 10f * Step - 0.001f, 90f * Step + 0.001f);

            // The first burst is 0.5 s old after five steps and gone after six.
            for (int i = 0; i < 4; i++)
            {
                effect.Update(Step);
            }
            // The five first-burst particles are gone; the count of 3 also shows the freed slots
            // were not refilled by another burst.
            Assert.Equal(3, effect.Particles);
            Assert.False(effect.Expired);

            effect.Update(Step);
            // The second burst reaches the end of its life one step later, and with nothing live
            // the effect reports itself expired.
            Assert.Equal(0, effect.Particles);
            Assert.True(effect.Expired);
        }

        [Fact]
        public void InfluencesSetAlphaAndSizeOverTheParticleLife()
        {
            ParticleEmitter emitter = new ParticleEmitter();
            emitter.Factory = FullParticle.Factory;
            emitter.Capacity = new Rangei(1);
            emitter.BurstAmount = new Rangei(1);
            emitter.BurstCapacity = new Rangei(1);
            emitter.ParticleLife = new Rangef(1f);
            emitter.Volume = new VolumeEllipse(0);
            emitter.Velocity = new VelocityDirectional(0, 0, 0, 0);
            emitter.AddInitializer(new InitializeColor(new Color(0, 0, 255)));
            emitter.AddInfluence(new InfluenceAlpha(1f, 0f));
            emitter.AddInfluence(new InfluenceSize(new Vec2f(80, 40), new Vec2f(100, 20)));
            emitter.Offset = new Range<Vector2>(new Vec2f(0));
            ParticleEffect effect = emitter.Create();

            // The particle appears during this step with age zero, so colour and size still hold
            // the influences' start values.
            effect.Update(0.25f);
            var particle = effect.ParticleArray[0];
            Assert.Equal(new Color(0, 0, 255, 255), particle.Shade.c);
            Assert.Equal(new Vector2(80, 40), particle.Size.v);

            effect.Update(0.5f);
            // At age 0.5 of a 1 s life alpha is halfway from 1 to 0; 255 × 0.5 is 127.5, held as
            // 128.
            Assert.Equal(new Color(0, 0, 255, 128), particle.Shade.c);
            // Halfway from (80, 40) to (100, 20) is (90, 30).
            Assert.Equal(new Vector2(90, 30), particle.Size.v);

            effect.Update(0.5f);
            // At age exactly 1 s, equal to its life, the particle is still counted and carries the
            // end values; the next step removes it.
            Assert.Equal(1, effect.Particles);
            Assert.Equal(new Color(0, 0, 255, 0), particle.Shade.c);
            Assert.Equal(new Vector2(100, 20), particle.Size.v);

            effect.Update(0.25f);
            Assert.Equal(0, effect.Particles);
            Assert.True(effect.Expired);
        }
    }
}
