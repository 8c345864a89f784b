/*
 * Shotgun weapon. Each Fire releases a random spread of pellets from the player's pool slot Id and
 * restarts a short muzzle-flash fade. Update advances the flash animation and fade and feeds the
 * fade value into the flash alpha. DrawMuzzleBlast paints the flash only while that fade runs. A
 * shot spends one round however many pellets it throws, and spending the last one switches the
 * player back to the previous gun.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    public class ShotGun : Gun
    {
        private static Random rnd = new Random();
        
        private Animation muzzleAnimation;
        private Vector2 muzzleOrigin = new Vector2(17f, 0f);
        private Rectangle muzzleClipRect = new Rectangle(0, 0, 40, 50);
        /// <summary>
        /// Start and end stay 0 until the first Fire, so no flash appears before then.
        /// </summary>
        private Tween muzzleBlastTween = new Tween(0f, 0f, 0.10f);
        private Color muzzleColor = new Color(255, 255, 255, 0);

        public ShotGun()
        {
            AmmoCount = 10;

            FireRate = 400f;

            Id = 1;

            Velocity = new Vector2(1.1f, 1.1f);

            projectileDrawRect = new Rectangle(0, 0, BTZ.shotgunBullet.Width, BTZ.shotgunBullet.Height);

            List<Frame> frames = new List<Frame>();
            frames.Add(new Frame(new Vector2(0, 0), 25, 0));
            // Four frames set 40 pixels apart, matching the 40-pixel-wide clip rectangle.
            frames.Add(new Frame(new Vector2(40, 0), 25, 0));
            frames.Add(new Frame(new Vector2(80, 0), 25, 0));
            frames.Add(new Frame(new Vector2(120, 0), 25, 0));

            muzzleAnimation = new Animation(BTZ.shotGunMuzzleFlash, muzzleClipRect, muzzleOrigin, frames, 0);
        }

        public override bool HasAmmo
        {
            get { return AmmoCount > 0; }
        }

        public override void Fire(Player player)
        {
            // Restarts the flash so its alpha fades from 255 down to 128.
            muzzleBlastTween.Start = 255;
            muzzleBlastTween.End = 128;
            muzzleBlastTween.Reset();

            // The pellet count is rolled once, a uniform 7 to 16.
            int pellets = rnd.Next(7,17);
            for (int i = 0; i < pellets; i++)
            {
                Projectile pellet = player.ProjectilePool[Id].alloc();
                pellet.Id = (int)gunId.shotgun;
                pellet.Damage = 100;
                // Each pellet adds its own offset in [-0.5, 0.5) to the cosine and sine before
                // scaling, which spreads the pellets into a cone. At rotation 0, cos is 0 and sin
                // is 1, so the X speed falls in [-0.55, 0.55) and the Y speed in [0.55, 1.65).
                float inaccuracyFactorX = ((float)rnd.NextDouble() - 0.5f);
                float inaccuracyFactorY = ((float)rnd.NextDouble() - 0.5f);
                pellet.Velocity.X = Velocity.X * ((float)Math.Cos(player.Rotation + MathHelper.PiOver2) + inaccuracyFactorX);
                pellet.Velocity.Y = Velocity.Y * ((float)Math.Sin(player.Rotation + MathHelper.PiOver2) + inaccuracyFactorY);
                pellet.ParticleTexture = BTZ.shotgunBullet;
                pellet.Initialize(GunMuzzlePosition, Vector2.Zero, 3000.0f, 1.0f, 0f, player.Rotation, new Rectangle(0, 0, 7, 7));
                player.ProjectileList.Add(pellet);
            }

            // One round per shot, so the starting 10 rounds allow ten shots before the gun
            // switches.
            AmmoCount--;

            if (!HasAmmo)
            {
                player.previousGun();
            }
 
            AudioManager.Play(BathSaltZombiesAudio.Shotgun, BathSaltZombiesAudio.Player);
            canFire = false;
        }

        public override void Update(GameTime gameTime)
        {
            muzzleAnimation.Update(gameTime);
            muzzleBlastTween.Update(gameTime);
            muzzleColor.A = (byte)muzzleBlastTween.Value;

            base.Update(gameTime);
        }

        public override void DrawMuzzleBlast(SpriteBatch spriteBatch, Player player)
        {
            if (!muzzleBlastTween.IsComplete())
            {
                // Ends the caller's batch and draws the flash immediately with NonPremultiplied
                // blending so the alpha fade shows. It then begins a default batch again, so the
                // caller must have begun a batch and loses any custom settings it had.
                spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                spriteBatch.Draw(muzzleAnimation.AnimationTexture, gunMuzzlePosition * BTZ._SCALE + BTZ._OFFSET, muzzleAnimation.ClipRectangle, muzzleColor, player.Rotation, muzzleAnimation.Origin, BTZ._SCALE, SpriteEffects.None, 1);
                spriteBatch.End();

                spriteBatch.Begin();
            }
        }

    }
}
