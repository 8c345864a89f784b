/*
 * Moves star- or shape-textured lights across the light map. Each SweepLight takes its X, Y and
 * rotation from three tweens, and each tween restarts when complete. By default a light slides
 * from X 2800 to -800 over 1.2, bobs between Y 490 and 530, and spins through 6.28 radians.
 * SweepRig.Init must run after BTZ.light is loaded and before Sweep4Diagonal. It reverses or
 * ping-pongs some named sweeps and points the first four array lights from the centre towards the
 * corners. The accessors return shared instances, so changes made through one caller are seen by
 * all.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using com.dreamwagon.axe;

namespace BTZ
{
    public class SweepLight : Light
    {
        /// <summary>
        /// The start X values lie beyond both edges of the 0 to 2000 area, so a sweep enters and
        /// leaves off screen. The corner constants are the corners of a 2000 by 1125 area.
        /// </summary>
        public const float sweepStartRightX = 2800;
        public const float sweepStartLeftX = -800;
        public const float sweepCenterX = 1000;
        public const float sweepCenterY = 560;

        public const float topLeftX = 0;
        public const float topLeftY = 0;

        public const float topRightX = 2000;
        public const float topRightY = 0;

        public const float bottomLeftX = 0;
        public const float bottomLeftY = 1125;

        public const float bottomRightX = 2000;
        public const float bottomRightY = 1125;

        public Tween motionXTween;
        public Tween motionYTween;
        private Tween rotationTween;
        
        public SweepLight() {
            Texture = BTZ.starLight;
            // Update overwrites both coordinates from the tweens, so this position holds only
            // until the first Update.
            Position = new Vector2(0, 562);
            Color = new Color(255, 255, 87, 100);
            // This tween is not ping-pong. Its reset jumps X back to 2800, giving a repeated
            // one-way right-to-left pass.
            motionXTween = new Tween(sweepStartRightX, sweepStartLeftX, 1.2f);
            
            motionYTween = new Tween(490, 530, 0.7f, new Function(Function.PingPong)); 
            // Pivot for rotation and drawing. The rig's array lights replace it with the centre of
            // BTZ.light.
            Origin = new Vector2(260, 260);
            rotationTween = new Tween(0, 6.28f, 1.8f, new Function(Function.PingPong));
            Scale = 1f;
        }

        public Tween RotationTween
        {
            get { return rotationTween; }
            set { rotationTween = value; }
        }

        public override void Update(GameTime gameTime)
        {
            rotationTween.Update(gameTime);
            if (rotationTween.IsComplete())
            {
                rotationTween.Reset();
            }

            motionXTween.Update(gameTime);
            if (motionXTween.IsComplete()) {
                motionXTween.Reset();
            }

            // X and Y come from separate tweens with different durations, 1.2 and 0.7 by default,
            // so the path is not a straight line.
            PositionX = (motionXTween.Value);

            motionYTween.Update(gameTime);
            if (motionYTween.IsComplete())
            {
                motionYTween.Reset();
            }

            PositionY = (motionYTween.Value);



            Rotation = (rotationTween.Value);
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, ScreenPosition, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 1f);
        }
    }

    public class SweepRig
    {
        /// <summary>
        /// Duration used for the two ping-pong horizontal sweeps.
        /// </summary>
        public const float DEFAULT_DIAG_DURATION = 2.4f;
        /// <summary>
        /// SweepLeft keeps the default right-to-left pass. Init reverses SweepRight to run left to
        /// right.
        /// </summary>
        public SweepLight SweepLeft = new SweepLight();
        public SweepLight SweepRight = new SweepLight();
        public SweepLight SweepLeftRight = new SweepLight();
        public SweepLight SweepRightLeft = new SweepLight();
        /// <summary>
        /// All 16 slots are filled by Init, but only slots 0 to 3 are configured and returned.
        /// </summary>
        public SweepLight[] sweepLights = new SweepLight[16]; 
        private  List<SweepLight> sweepLightGroups = new List<SweepLight>();

        private Vector2 centerOrigin = new Vector2();
 
        public void Init() {
            SweepRight.motionXTween = new Tween(SweepLight.sweepStartLeftX, SweepLight.sweepStartRightX, 1.2f);
            // Integer division, so an odd texture size rounds the centre down. Vector2 is a
            // struct, so each light receives its own copy.
            centerOrigin.X = BTZ.light.Width/2;
            centerOrigin.Y = BTZ.light.Height/2;

            // Ping-pong makes these two sweep back and forth continuously, starting from opposite
            // sides.
            SweepLeftRight.motionXTween = new Tween(SweepLight.sweepStartRightX, SweepLight.sweepStartLeftX, DEFAULT_DIAG_DURATION, new Function(Function.PingPong));
            SweepRightLeft.motionXTween = new Tween(SweepLight.sweepStartLeftX, SweepLight.sweepStartRightX, DEFAULT_DIAG_DURATION, new Function(Function.PingPong)); 

            for (int i = 0; i < sweepLights.Length; i++)
            {
                sweepLights[i] = new SweepLight();
                sweepLights[i].Origin = centerOrigin;
            }

            // Lights 0 to 3 ping-pong between the centre (1000, 560) and one corner each:
            // top-left, top-right, bottom-right and bottom-left. Each takes 1.4 unless
            // Sweep4Diagonal changes it.
            sweepLights[0].motionXTween = new Tween(SweepLight.sweepCenterX, SweepLight.topLeftX, 1.4f, new Function(Function.PingPong));
            sweepLights[0].motionYTween = new Tween(SweepLight.sweepCenterY, SweepLight.topLeftY, 1.4f, new Function(Function.PingPong));

            sweepLights[1].motionXTween = new Tween(SweepLight.sweepCenterX, SweepLight.topRightX, 1.4f, new Function(Function.PingPong));
            sweepLights[1].motionYTween = new Tween(SweepLight.sweepCenterY, SweepLight.topRightY, 1.4f, new Function(Function.PingPong));

            sweepLights[2].motionXTween = new Tween(SweepLight.sweepCenterX, SweepLight.bottomRightX, 1.4f, new Function(Function.PingPong));
            sweepLights[2].motionYTween = new Tween(SweepLight.sweepCenterY, SweepLight.bottomRightY, 1.4f, new Function(Function.PingPong));

            sweepLights[3].motionXTween = new Tween(SweepLight.sweepCenterX, SweepLight.bottomLeftX, 1.4f, new Function(Function.PingPong));
            sweepLights[3].motionYTween = new Tween(SweepLight.sweepCenterY, SweepLight.bottomLeftY, 1.4f, new Function(Function.PingPong));
        }

        /// <summary>
        /// Each accessor sets the star texture and returns the same shared light, so every caller
        /// drives one object.
        /// </summary>
        public SweepLight SweepLeftStar()
        {
            SweepLeft.Texture = BTZ.starLight;
            SweepLeft.Texture = BTZ.starLight;
            return SweepLeft;
        }

        public SweepLight SweepRightStar()
        {
            SweepRight.Texture = BTZ.starLight;
            return SweepRight;
        }

        public SweepLight SweepLeftRightStar()
        {
            SweepLeftRight.Texture = BTZ.starLight;
            return SweepLeftRight;
        }

        /// <summary>
        /// Restyles lights 0 to 3 in place, so any previously returned group changes too. Both axis
        /// tweens receive the same duration, so X and Y reach the corner together. The shape's
        /// integer value indexes BTZ.shapes.
        /// </summary>
        public List<SweepLight> Sweep4Diagonal(LightShapes shape, Color color, float scale, float duration)
        {
            for (int i = 0; i < 4; i++)
            {
                sweepLights[i].Color = color;
                sweepLights[i].Texture = BTZ.shapes[(int)shape];
                sweepLights[i].Scale = scale;
                sweepLights[i].motionXTween.Duration = duration;
                sweepLights[i].motionYTween.Duration = duration;
            }

            // The same list instance is returned on every call.
            sweepLightGroups.Clear();
            sweepLightGroups.Add(sweepLights[0]);
            sweepLightGroups.Add(sweepLights[1]);
            sweepLightGroups.Add(sweepLights[2]);
            sweepLightGroups.Add(sweepLights[3]);

            return sweepLightGroups;
        }
    }
}
