/*
 * Builds and hands out the lights for a light show: five fixed cans, 64 reusable pulse lights and
 * 32 zig-zag lights. createCans must run once, after the BTZ textures are loaded and before any
 * getter, because the getters read array slots that it fills. The pulse lights form one shared
 * pool. getPulseLights and getRandomPulseLights reconfigure all 64 in place with a new shape,
 * duration and repeat flag, so a later call changes lights an earlier caller still holds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
    public class CanRig {

        /// <summary>
        /// Static, so the duration used by getPulseLights is shared by every rig.
        /// </summary>
        public static float defaultDuration = 0.5f;
        private static Random rnd = new Random();
        private CanLight[] canLights = new CanLight[5];
        private CanLight[] pulseLights = new CanLight[64];
        private CanLight[] zigZagPulseLights = new CanLight[32];
        private List<CanLight> randomPulseLights = new List<CanLight>();
        private CanLight centerPulseLight = new CanLight();

        public void createCans() {
            // The center can never gets setLight, so it stays in mode 0 and keeps the skull
            // texture and the white color set here.
            canLights[0] = new CanLight();
            canLights[0].Position = new Vector2(1000,530);
            canLights[0].Scale = 5.8f;
            canLights[0].Color = Color.White;
            canLights[0].Origin = new Vector2(BTZ.skullLight.Width /2, BTZ.skullLight.Height/2);

            canLights[1] = new CanLight();
            canLights[1].Position = new Vector2(700, 350);
            canLights[1].Scale = 3.7f;
            canLights[1].Color = Color.Red;
            // Corner delays of 0.8, 1.4, 2.2 and 3.0 s stagger the four fade cycles, and each
            // cycle later waits out its own delay again.
            canLights[1].setLight(CanLight.CAN_LIGHT_FADE_IN_OUT,0.8f);
            canLights[1].Texture = BTZ.light;
            canLights[1].Origin = new Vector2(BTZ.light.Width /2, BTZ.light.Height/2);

            canLights[2] = new CanLight();
            canLights[2].Position = new Vector2(1300, 350);
            canLights[2].Scale = 3.7f;
            canLights[2].Color = Color.Yellow;
            canLights[2].setLight(CanLight.CAN_LIGHT_FADE_IN_OUT, 1.4f);
            canLights[2].Texture = BTZ.light;
            canLights[2].Origin = new Vector2(BTZ.light.Width /2, BTZ.light.Height/2);

            canLights[3] = new CanLight();
            canLights[3].Position = new Vector2(700, 850);
            canLights[3].Scale = 3.7f;
            canLights[3].Color = Color.LimeGreen;
            canLights[3].setLight(CanLight.CAN_LIGHT_FADE_IN_OUT, 2.2f);
            canLights[3].Texture = BTZ.light;
            canLights[3].Origin = new Vector2(BTZ.light.Width /2, BTZ.light.Height/2);

            canLights[4] = new CanLight();
            canLights[4].Position = new Vector2(1300, 850);
            canLights[4].Scale = 3.7f;
            canLights[4].Color = Color.Magenta;
            canLights[4].setLight(CanLight.CAN_LIGHT_FADE_IN_OUT, 3.0f);
            canLights[4].Texture = BTZ.light;
            canLights[4].Origin = new Vector2(BTZ.light.Width / 2, BTZ.light.Height / 2);

            // Each light gets its own tween objects; a shared tween would be advanced once per
            // light on every frame.
            for (int i = 0; i < pulseLights.Length; i++) {
                Tween fadeTween = new Tween(255, 0, 0.5f);
                Tween rotationTween = new Tween(1, 6.28f, 0.5f); // full degree circle 6.28 rads
                Tween scaleTween = new Tween(0.1f, 1.25f, 0.5f);

                pulseLights[i] = new CanLight();
                // Random.Next excludes its upper bound, so positions fall within 0–1999 by 0–1124,
                // and color indices run 0–7.
                pulseLights[i].Position = new Vector2(rnd.Next(0, 2000), rnd.Next(0, 1125));
                pulseLights[i].Texture = BTZ.ringLight;
                pulseLights[i].Color = Colors.ColorForIndex(rnd.Next(0, 8));
                pulseLights[i].Origin = new Vector2(BTZ.ringLight.Width / 2, BTZ.ringLight.Height / 2);

                // Delays of i/100 spread the 64 start times from 0 to 0.63 s.
                pulseLights[i].setLight(CanLight.CAN_LIGHT_CUSTOM, (float)i / 100, fadeTween, rotationTween, scaleTween);
            }

            for (int i = 0; i < zigZagPulseLights.Length; i++) {
                Tween fadeTween = new Tween(255, 0, 0.8f);
                // A zero-duration rotation tween makes CanLight skip rotation, so each zig-zag
                // light keeps the random angle set below.
                Tween rotationTween = new Tween(0, 0, 0f);
                Tween scaleTween = new Tween(2.2f, 2.7f, 0.8f);

                zigZagPulseLights[i] = new CanLight();
                // Positions fall within 750–1249 by 300–799.
                zigZagPulseLights[i].Position = new Vector2(rnd.Next(750,1250), rnd.Next(300, 800));
                zigZagPulseLights[i].Texture = BTZ.zigZagLaser;
                zigZagPulseLights[i].Rotation = ((float)rnd.NextDouble()) * 6.28f;
                zigZagPulseLights[i].Color = Colors.ColorForIndex(rnd.Next(0, 8));
                zigZagPulseLights[i].Origin = new Vector2(BTZ.zigZagLaser.Width / 2, BTZ.zigZagLaser.Height / 2);

                // Delays of i/64 spread the 32 start times from 0 to about 0.48 s.
                zigZagPulseLights[i].setLight(CanLight.CAN_LIGHT_CUSTOM, (float)i / 64, fadeTween, rotationTween, scaleTween);
            }
        }

        public CanLight getCenterCan() {
            return canLights[0];
        }

        /// <summary>
        /// Builds a fresh list on each call holding the red, yellow, green and magenta corner cans,
        /// in that order.
        /// </summary>
        public List<CanLight> get4CornerCans() {
            List<CanLight> cans = new List<CanLight>();
            cans.Add(canLights[1]);
            cans.Add(canLights[2]);
            cans.Add(canLights[3]);
            cans.Add(canLights[4]);
            return cans;
        }

        /// <summary>
        /// Retextures all 64 pool lights to the given shape, sets all three tween durations to
        /// defaultDuration and turns repeat on. It then restarts scale and fade, but not rotation.
        /// The returned array is the pool itself.
        /// </summary>
        public CanLight[] getPulseLights(LightShapes shape) {
            for (int i = 0; i < pulseLights.Length; i++) {
                pulseLights[i].Texture = BTZ.shapes[(int) shape];
                pulseLights[i].RotationTween.Duration = defaultDuration;
                pulseLights[i].ScaleTween.Duration = defaultDuration;
                pulseLights[i].FadeTween.Duration = defaultDuration;
                pulseLights[i].Repeat = true;
                pulseLights[i].ScaleTween.Reset();
                pulseLights[i].FadeTween.Reset();
            }
            return pulseLights;
        }

        public CanLight[] getZigZagPulseLights() {
            return zigZagPulseLights;
        }

        /// <summary>
        /// Reconfigures the whole pool as getPulseLights does, but with the caller's duration and
        /// repeat flag, then draws count lights at random. Picks are made with replacement, so the
        /// same light can appear more than once, and a count of zero or less gives an empty list.
        /// </summary>
        public List<CanLight> getRandomPulseLights(LightShapes shape, int count, float duration, bool repeat) {
            // This list is a field reused on every call, so a list returned earlier is cleared and
            // refilled too.
            randomPulseLights.Clear();

            for (int i = 0; i < pulseLights.Length; i++) {
                pulseLights[i].Texture = BTZ.shapes[(int)shape];
                pulseLights[i].RotationTween.Duration = duration;
                pulseLights[i].ScaleTween.Duration = duration;
                pulseLights[i].FadeTween.Duration = duration;
                pulseLights[i].Repeat = repeat;
                pulseLights[i].ScaleTween.Reset();
                pulseLights[i].FadeTween.Reset();
            }
            for (int i = 0; i < count; i++) {
                randomPulseLights.Add(getRandomPulseLight());
            }
            return randomPulseLights;
        }

        public CanLight getRandomPulseLight() {
            // Uniform index from 0 to 63, since the upper bound of Next is exclusive.
            int index = rnd.Next(0,pulseLights.Length);
            return pulseLights[index];
        }

        public void Reset() {

        }
    }
}
