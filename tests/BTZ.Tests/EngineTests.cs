/*
 * Tests engine pieces: Tween timing and easing, Animation stepping through sheet cells, centred
 * text drawn on the shared test game's device, and EntityList keeping expired particle effects
 * until all have ended. Step makes a GameTime whose elapsed time is the given seconds, the only
 * part of GameTime that Tween.Update reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
using Xunit;

namespace BTZ.Tests
{
    public class EngineTests
    {
        static GameTime Step(double seconds)
        {
            // Total time is zero and elapsed time is the step.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void TweensStopAtTheEndAndPingPongReturnsToTheStart()
        {
            Tween fade = new Tween(255f, 0f, 2f);
            fade.Update(Step(0.5));
            // 0.5 of 2 s is t = 0.25 on the linear curve: 255 + (0 − 255) × 0.25 = 191.25.
            Assert.Equal(191.25f, fade.Value, 3);
            Assert.False(fade.IsComplete());
            // The 5 s step is clamped to the 2 s duration, so Value is exactly the end.
            fade.Update(Step(5));
            Assert.True(fade.IsComplete());
            Assert.Equal(0f, fade.Value);
            fade.Reset();
            Assert.Equal(255f, fade.Value);

            // At 0.6 s, t = 0.5 takes the second branch, 2 − 1 = 1, giving 255. At 1.2 s, t = 1
            // gives 0, back to 40.
            Tween pulse = new Tween(40, 255, 1.2f, new Function(Function.PingPong));
            pulse.Update(Step(0.6));
            Assert.Equal(255f, pulse.Value, 3);
            pulse.Update(Step(0.6));
            Assert.Equal(40f, pulse.Value, 3);
            Assert.True(pulse.IsComplete());

            // With zero duration, time 0 is already at least the duration, and Value uses t = 1.
            Assert.True(new Tween(0f, 8f, 0f).IsComplete());
        }

        [Fact]
        public void AnimationsStepThroughTheirCellsByFrameTimeAndLoop()
        {
            // As the assertions show, a frame's vector picks a cell in 150-pixel steps: (3, 1)
            // gives (450, 150) and (7, 0) gives (1050, 0). Its second number is how long the frame
            // shows in milliseconds.
            List<Frame> frames = new List<Frame> { new Frame(new Vector2(0, 0), 40, 0),
                new Frame(new Vector2(3, 1), 40, 0), new Frame(new Vector2(7, 0), 80, 0) };
            Animation walk = new Animation(null, new Rectangle(0, 0, 150, 150), new Vector2(75, 75), frames, 0);

            Assert.Equal(new Rectangle(0, 0, 150, 150), walk.ClipRectangle);
            walk.Update(Step(0.039));
            // 39 ms is short of the first frame's 40 ms, so the cell stays. The next 2 ms make 41
            // ms and move to the second cell.
            Assert.Equal(new Rectangle(0, 0, 150, 150), walk.ClipRectangle);
            walk.Update(Step(0.002));
            Assert.Equal(new Rectangle(450, 150, 150, 150), walk.ClipRectangle);
            walk.Update(Step(0.040));
            Assert.Equal(new Rectangle(1050, 0, 150, 150), walk.ClipRectangle);
            walk.Update(Step(0.080));
            // The third frame's 80 ms are up, so the animation loops to the first cell.
            Assert.Equal(new Rectangle(0, 0, 150, 150), walk.ClipRectangle);
        }

        [Fact]
        public void CentredTextIsDrawnAroundItsPosition()
        {
            GraphicsDevice device = TestGame.Game.GraphicsDevice;
            // Drawing into a 400 by 200 target lets the pixels be read back.
            using (RenderTarget2D target = new RenderTarget2D(device, 400, 200))
            using (SpriteBatch batch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                batch.Begin();
                Fonts.DrawCenteredText(batch, Fonts.Fixedsys24, "WARNING", new Vector2(200, 100), Color.White);
                batch.End();
                device.SetRenderTarget(null);

                Color[] pixels = new Color[400 * 200];
                target.GetData(pixels);
                // The bounds start inverted so that the first drawn pixel sets all four.
                int left = 400, right = 0, top = 200, bottom = 0;
                for (int i = 0; i < pixels.Length; i++)
                {
                    if (pixels[i].A > 0)
                    {
                        left = Math.Min(left, i % 400);
                        right = Math.Max(right, i % 400);
                        top = Math.Min(top, i / 400);
                        bottom = Math.Max(bottom, i / 400);
                    }
                }
                // The centre of the drawn box must lie within 4 pixels across and 8 pixels down of
                // (200, 100).
                Assert.InRange((left + right) / 2f, 196, 204);
                Assert.InRange((top + bottom) / 2f, 92, 108);
            }
        }

        [Fact]
        public void AnEntityListKeepsItsMembersUntilAllHaveEnded()
        {
            // As a boss death: blood lives 1.2 s, chunks 0.5 s, and Draw reads both by index.
            EntityList entities = new EntityList();
            entities.Add(Emitter(1.2f).Create());
            entities.Add(Emitter(0.5f).Create());
            for (int i = 0; i < 8; i++)
            {
                entities.Update(0.1f);
            }
            // After 0.8 s the 0.5 s effect has ended and holds no particles, but it keeps its
            // place, so index 0 and index 1 still point at the same effects.
            Assert.Equal(2, entities.Size);
            Assert.True(entities[1].Expired);
            Assert.Equal(0, ((ParticleEffect)entities[1]).Particles);
            Assert.False(entities[0].Expired);

            for (int i = 0; i < 8; i++)
            {
                entities.Update(0.1f);
            }
            // By 1.6 s the 1.2 s effect has ended too, and the list empties only then.
            Assert.Equal(0, entities.Size);
        }

        /// <summary>
        /// Builds an emitter whose settings are all fixed, so the effects differ only in particle
        /// life.
        /// </summary>
        static ParticleEmitter Emitter(float life)
        {
            ParticleEmitter emitter = new ParticleEmitter();
            emitter.Factory = FullParticle.Factory;
            emitter.Capacity = new Rangei(6);
            emitter.BurstAmount = new Rangei(4);
            emitter.BurstCapacity = new Rangei(2);
            emitter.ParticleLife = new Rangef(life);
            emitter.Volume = new VolumeEllipse(3);
            emitter.Velocity = new VelocityDirectional(0, 6.28f, 60, 120);
            emitter.Offset = new Range<Vector2>(new Vec2f(10, 10));
            return emitter;
        }
    }
}
