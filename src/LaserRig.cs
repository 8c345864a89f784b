/*
 * Drives a rig of eight coloured laser lights for the light map. Each Laser rotates by a tween
 * that restarts on completion, and it draws the shared laser texture at three times scale,
 * pivoting on the texture's top-left corner. LaserRig.createLasers must run before either getter,
 * because the array holds nulls until then. Both getters refill and return the same list instance,
 * so each call overwrites the list returned by the previous call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using com.dreamwagon.axe;
using BTZ;


namespace BTZ
{
    public class Laser : Light
    {
        /// <summary>
        /// Must be assigned before Update runs, because Update dereferences it without a check.
        /// </summary>
        private Tween rotationTween;
        private Tween blinkTween;

        public Laser()
        {
        }

        public Tween RotationTween
        {
            get { return rotationTween; }
            set { rotationTween = value; }
        }

        public Tween BlinkTween
        {
            get { return blinkTween; }
            set { blinkTween = value; }
        }

        public override void Update(GameTime gameTime)
        {
            rotationTween.Update(gameTime);
            if (rotationTween.IsComplete())
            {
                rotationTween.Reset();
            }
            // The tween value is used directly as the draw rotation in radians.
            Rotation = rotationTween.Value;
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            // With Vector2.Zero as the origin, the beam swings about the texture's top-left corner
            // at ScreenPosition rather than about its centre.
            spriteBatch.Draw(BTZ.laserLight, ScreenPosition, null, Color, Rotation, Vector2.Zero, 3f, SpriteEffects.None, 1f);
        }
    }
   
    public class LaserRig
    {
        /// <summary>
        /// One list reused by both getters to avoid allocating. Callers that need both results at
        /// once must copy the first.
        /// </summary>
        private List<Laser> lasersToReturn = new List<Laser>();

        /// <summary>
        /// Slots stay null until createLasers fills all eight.
        /// </summary>
        private Laser[] lasers = new Laser[8];
        private Color[] defaultColors = new Color[8];

        public LaserRig()
        {


        }

        public void createLasers()
        {
            lasers[0] = new Laser();
            // Lasers 0, 3, 6 and 7 sit at the corners of a 2000 by 1125 area. Each one sweeps a
            // quarter turn facing inward. Here, from (0,0), the angle ping-pongs between 0 and π/2
            // over 46.
            lasers[0].RotationTween = new Tween(0, (float)Math.PI / 2, 46, new Function(Function.PingPong));
            lasers[0].Color = Colors.LASER_GREEN;
            lasers[0].Position = new Vector2(0, 0);


            lasers[1] = new Laser();
            lasers[1].RotationTween = new Tween(0.2f, 1.4f, 16, new Function(Function.PingPong));
            lasers[1].Color = Color.Yellow;
            lasers[1].Position = new Vector2(100, -100);


            lasers[2] = new Laser();
            lasers[2].RotationTween = new Tween(0, 1.57f, 36, new Function(Function.PingPong));
            lasers[2].Color = Color.Violet;
            lasers[2].Position = new Vector2(-100, 100);


            lasers[3] = new Laser();
            // The top-right laser swings between π and π/2. With the top-left pivot, this points
            // the beam left and down into the area.
            lasers[3].RotationTween = new Tween((float)Math.PI, (float)Math.PI / 2, 26, new Function(Function.PingPong));
            lasers[3].Color = Colors.LASER_GREEN;
            lasers[3].Position = new Vector2(2000, 0);


            lasers[4] = new Laser();
            lasers[4].RotationTween = new Tween(3.4f, 1.6f, 26, new Function(Function.PingPong));
            lasers[4].Color = Color.Blue;
            lasers[4].Position = new Vector2(2200, 200);


            lasers[5] = new Laser();
            lasers[5].RotationTween = new Tween(3f, 1.15f, 16, new Function(Function.PingPong));
            lasers[5].Color = Color.Red;
            lasers[5].Position = new Vector2(1900, -50);


            lasers[6] = new Laser();
            // The bottom corners use negative angles: -π to -π/2 here and 0 to -π/2 for laser 7.
            // The beams therefore rotate upward from the bottom edge.
            lasers[6].RotationTween = new Tween(-(float)Math.PI, -(float)Math.PI / 2, 46, new Function(Function.PingPong));
            lasers[6].Color = Colors.LASER_GREEN;
            lasers[6].Position = new Vector2(2000, 1125);


            lasers[7] = new Laser();
            lasers[7].RotationTween = new Tween(0, -(float)Math.PI / 2, 36, new Function(Function.PingPong));
            lasers[7].Color = Colors.LASER_GREEN;
            lasers[7].Position = new Vector2(0, 1125);
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Returns exactly the four corner lasers, 0, 3, 6 and 7, in that order.
        /// </summary>
        public List<Laser> getCornerLights()
        {
            lasersToReturn.Clear();
            lasersToReturn.Add(lasers[0]);
            lasersToReturn.Add(lasers[3]);
            lasersToReturn.Add(lasers[6]);
            lasersToReturn.Add(lasers[7]);
            return lasersToReturn;
        }

        /// <summary>
        /// Adds all eight slots, including nulls if createLasers has not run.
        /// </summary>
        public List<Laser> getAllLaserLights()
        {
            lasersToReturn.Clear();
            for (int i = 0; i < lasers.Length; i++) {
                lasersToReturn.Add(lasers[i]);
            }
            return lasersToReturn;
        }





    }
}
