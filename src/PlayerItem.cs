/*
 * Represents a pickup lying in the world. It counts its age in milliseconds, and once it is
 * collected or older than Duration it fades its alpha from 255 to 0 while pulsing its drawn scale.
 * Completed reports when that fade ends. aquiredEvent plays a sound and spawns a particle burst
 * from the configured emitter. Update then advances the particles, and DrawToLightMap draws the
 * first effect. ScreenPosition and HitRect are derived on each read from the world position using
 * BTZ._SCALE and BTZ._OFFSET.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using com.dreamwagon.axe;

namespace BTZ
{
    public class PlayerItem
    {
        /// <summary>
        /// Lifetime in milliseconds, shared by every item because it is static. Update compares it
        /// with accumulated TotalMilliseconds.
        /// </summary>
        public static float Duration = 30000;
        private ParticleEmitter emitterItem;
        private EntityList entities;

        /// <summary>
        /// Advanced only while the item is acquired or expiring, so Completed stays false until one
        /// of those starts.
        /// </summary>
        private Tween fadeTween = new Tween(255, 0, 0.4f);
        /// <summary>
        /// Pulses between 1 and 1.3. The result is multiplied into the draw scale, so the item
        /// throbs while fading.
        /// </summary>
        private Tween scaleTween = new Tween(1f, 1.3f, 0.4f, new Function(Function.PingPong));
        
        protected PlayerItemType playerItemType;

        private Texture2D texture;
        private int ammoCount;
        private bool aquired;

        
        
        private Microsoft.Xna.Framework.Vector2 position;
        protected Microsoft.Xna.Framework.Vector2 screenPosition;

        private Color drawColor = new Color(255, 255, 255, 255);

        private float elapsedTime = 0;

        /// <summary>
        /// Unscaled 32 by 32 collision box. HitRect scales it and centres it on the screen
        /// position.
        /// </summary>
        protected Rectangle hitRectRef = new Rectangle(0, 0, 32, 32);
        protected Rectangle hitRect = new Rectangle();

        private bool expiring = false;

        public PlayerItem()
        {
            entities = new EntityList();
            emitterItem = new ParticleEmitter();
            emitterItem.Factory = FullParticle.Factory;
            emitterItem.Renderer = FullParticle.Renderer;
            emitterItem.Blend = BlendState.Additive;
            emitterItem.Capacity = new Rangei(4);
            emitterItem.BurstAmount = new Rangei(2);
            emitterItem.BurstCapacity = new Rangei(2);
            emitterItem.ParticleLife = new Rangef(0.3f);
            emitterItem.Volume = new VolumeEllipse(3f);
            emitterItem.Velocity = new VelocityDirectional(0f, 6.28f, 10f, 90f);
            emitterItem.AddInitializer(new InitializeColor(new Color[] { new Color(255, 255, 255) }));
            emitterItem.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterItem.AddInfluence(new InfluenceAlpha(1, 0));
            emitterItem.AddInfluence(new InfluenceSize(new Vec2f(80), new Vec2f(100)));
        }

        public PlayerItemType PlayerItemType
        {
            get { return playerItemType; }
            set { playerItemType = value; }
        }

        public Rectangle HitRectRef
        {
            get { return hitRectRef; }
            set { hitRectRef = value; }
        }

        public Rectangle HitRect
        {
            get {
                // Example: with _SCALE 0.5 the box is 16 by 16. Its X is ScreenPosition.X minus 8,
                // which centres it on the item.
                hitRect.Width = (int)(hitRectRef.Width * BTZ._SCALE);
                hitRect.Height = (int)(hitRectRef.Height * BTZ._SCALE);
                hitRect.X = (int)(ScreenPosition.X - hitRect.Width / 2f);
                hitRect.Y = (int)(ScreenPosition.Y - hitRect.Height / 2f);
                return hitRect;
            }
        }


        public Texture2D Texture
        { 
            get { return texture; }
            // Every assignment adds another tile initializer to the emitter, using the 32 by 32
            // region at the texture's top-left.
            set { texture = value;
                emitterItem.AddInitializer(new InitializeTile(new Tile[] { new Tile(texture, 0, 0, 32, 32) }));
            }
        }

        public int AmmoCount
        {
            get { return ammoCount; }
            set { ammoCount = value; }
        }

        public bool Aquired
        {
            get { return aquired; }
        }

        public bool Completed
        {
            get { return fadeTween.IsComplete(); }
        }

        public Microsoft.Xna.Framework.Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Microsoft.Xna.Framework.Vector2 ScreenPosition
        {
            get {
                // World to screen: scale first, then add the global offset. The value is
                // recomputed on every read.
                screenPosition = position * BTZ._SCALE + BTZ._OFFSET;
                return screenPosition;
            }
        }

        public void aquiredEvent()
        {
            AudioManager.Play(BathSaltZombiesAudio.ItemAquired, BathSaltZombiesAudio.Player);
            aquired = true;
            // The burst is placed at the unscaled world Position, not at ScreenPosition.
            emitterItem.Offset = new Range<Vector2>(new Vec2f(this.Position.X, this.Position.Y));
            // Each call adds another effect, but DrawToLightMap draws only the first one.
            entities.Add(emitterItem.Create());
        }

        public void Update(GameTime gameTime)
        {
            // Age keeps accumulating after pickup. An acquired item can therefore also become
            // expiring, which changes nothing because the fade is already running.
            elapsedTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (elapsedTime > Duration) {
                expiring = true;
            }
            if (aquired || expiring) {
                fadeTween.Update(gameTime);
                scaleTween.Update(gameTime);
                // Fade value truncated to a byte and used as the draw alpha.
                drawColor.A = (byte)fadeTween.Value;
                //AXE
                float elapsed = ((float)(gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f));
                // The particle system takes seconds, so milliseconds are scaled by 0.001.
                entities.Update(elapsed);
            }
            
        }

        public void DrawToLightMap(SpriteBatch spriteBatch)
        {
            if (entities.Size > 0)
            {
                // Only the first entity is drawn, and it is assumed to be a ParticleEffect.
                ParticleEffect effect = (ParticleEffect)entities[0];
                AxeHelper.DrawParticles(effect, spriteBatch);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws in every state. Alpha comes from the fade and scale from the pulse times
            // _SCALE, about the shared item origin.
            spriteBatch.Draw(texture, 
                ScreenPosition,
                null, 
                drawColor,0f, 
                BTZ.itemOrigin, 
                scaleTween.Value * BTZ._SCALE, 
                SpriteEffects.None,1f);
        }

    }
}
