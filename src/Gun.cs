/*
 * Base weapon that fires one projectile per trigger, enforces a cooldown, and draws a short fading
 * muzzle flash. Fire takes a projectile from the player's pool by this gun's Id, aims it along the
 * player's rotation, and clears canFire. Update adds elapsed milliseconds only while firing is
 * blocked and sets canFire again once the total passes FireRate. Callers can read CanFire to
 * decide whether to fire. Fire also restarts the flash tween, and Update copies its value into the
 * flash alpha.
 */
using System;
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    public class Gun
    {
        private Animation muzzleAnimation;
        private Vector2 muzzleOrigin = new Vector2(7, 0);
        private Rectangle muzzleClipRect = new Rectangle(0, 0, 20, 50);
        /// <summary>
        /// Starts at 0 to 0, so no flash appears until Fire sets it to fade from 255 to 128.
        /// </summary>
        private Tween muzzleBlastTween = new Tween(0, 0, 0.1f);
        private Color muzzleColor = new Color(255, 255, 255, 0);
        private int id;
        private float fireRateCounter;
        private float fireRate;
        private int ammoCount;
        /// <summary>
        /// Stored and exposed only; nothing in this class reads it, and GunMuzzlePosition is set
        /// from outside.
        /// </summary>
        Vector2 gunMuzzleOffset = new Vector2(-18, 50);
        protected bool canFire = true;
        public Vector2 velocity = new Vector2(1.4f, 1.4f);
        protected Vector2 gunMuzzlePosition;
        public Rectangle projectileDrawRect = new Rectangle(0, 0, 7, 11);
        private float burstRate;
        public Texture2D ammoTexture;

        public Gun()
        {
            List<Frame> frameList = new List<Frame>();
            frameList.Add(new Frame(Vector2.Zero, 25, 0));
            frameList.Add(new Frame(new Vector2(20, 0), 25, 0));
            frameList.Add(new Frame(new Vector2(40, 0), 25, 0));
            frameList.Add(new Frame(new Vector2(60, 0), 25, 0));

            muzzleAnimation = new Animation(BTZ.machineGunMuzzleFlash, muzzleClipRect, muzzleOrigin, frameList, 0);
        }

        public int Id {
            get { return id; }
            set {id = value;}
        }


        public float FireRate {
            get { return fireRate; }
            set { fireRate = value; }
        }


        public virtual bool HasAmmo
        {
            // The base gun never runs out; subclasses override this to limit ammo.
            get { return true;  }
        }


        public int AmmoCount
        {
            get { return ammoCount;  }
            set { ammoCount = value; }
        }

        public float BurstRate
        {
            get { return burstRate; }
            set { burstRate = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Texture2D AmmoTexture
        {
            get { return ammoTexture; }
            set { ammoTexture = value; }
        }

        public Rectangle ProjectileDrawRect {
            get { return projectileDrawRect; }
            set { projectileDrawRect = value; }
        }

        public Vector2 GunMuzzlePosition
        {
            get { return gunMuzzlePosition; }
            set { gunMuzzlePosition = value; }
        }

        public Vector2 GunMuzzleOffset
        {
            get { return gunMuzzleOffset; }
            set { gunMuzzleOffset = value; }
        }

        public virtual void Update(GameTime gameTime)
        {
            if (!canFire)
            {
                // Any time left over is discarded on reset. Example: with FireRate 17 and 16 ms
                // frames, 16 does not exceed 17, but 32 does, so firing is allowed again on the
                // second frame.
                fireRateCounter += gameTime.ElapsedGameTime.Milliseconds;
                if (fireRateCounter > FireRate)
                {
                    fireRateCounter = 0;
                    canFire = true;
                }
            }

            muzzleAnimation.Update(gameTime);

            muzzleBlastTween.Update(gameTime);
            muzzleColor.A = (byte)muzzleBlastTween.Value;
        }

        public virtual void Fire(Player player)
        {
            muzzleBlastTween.Start = 255;
            muzzleBlastTween.End = 128;
            muzzleBlastTween.Reset();
            Projectile p = player.ProjectilePool[Id].alloc();
            p.Id = (int)gunId.machinegun;
            // Velocity comes from the player's current gun, not necessarily this one. The added
            // PiOver2 turns the direction a quarter turn, so a rotation of 0 sends the shot along
            // +Y.
            p.Velocity.X = player.CurrentGun.velocity.X * (float)Math.Cos(player.Rotation + MathHelper.PiOver2);
            p.Velocity.Y = player.CurrentGun.velocity.Y * (float)Math.Sin(player.Rotation + MathHelper.PiOver2);
            p.Initialize(GunMuzzlePosition, Vector2.Zero, 3000, 1, 0, player.Rotation, projectileDrawRect);
            player.ProjectileList.Add(p);
            AudioManager.Play(BathSaltZombiesAudio.BasicGunShot, BathSaltZombiesAudio.Player);
            canFire = false;
        }

        public virtual void DrawMuzzleBlast(SpriteBatch spriteBatch, Player player)
        {
            // Expects a batch to be open: ends it, redraws with NonPremultiplied so the flash
            // alpha applies, then begins a default batch for the caller to continue.
            if (!muzzleBlastTween.IsComplete())
            {
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                // The muzzle position is taken into screen space using the global scale and
                // offset.
                spriteBatch.Draw(muzzleAnimation.AnimationTexture,
                   gunMuzzlePosition * BTZ._SCALE + BTZ._OFFSET, muzzleAnimation.ClipRectangle,
                    muzzleColor, player.Rotation, muzzleAnimation.Origin, BTZ._SCALE, SpriteEffects.None, 1.0f);
                spriteBatch.End();
                spriteBatch.Begin();
            }
        }

        public bool CanFire() {
            return canFire;
        }
    }
}
