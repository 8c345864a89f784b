/*
 * Chain gun weapon. Each Fire spends one round, draws a projectile from the player's pool slot Id,
 * aims it along the player's rotation and restarts a short muzzle-flash fade. Update advances the
 * flash animation and the fade, then copies the fade value into the flash alpha. DrawMuzzleBlast
 * paints the flash only while the fade is still running. Spending the last round switches the
 * player back to the previous gun.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    class ChainGun : Gun
    {
        private static Random rnd = new Random();
        private Animation muzzleAnimation;
        private Vector2 muzzleOrigin = new Vector2(7f, 30f);
        private Rectangle muzzleClipRect = new Rectangle(0, 0, 20, 50);
        /// <summary>
        /// Start and end are both 0 until the first Fire, so no flash shows before the gun has
        /// fired.
        /// </summary>
        private Tween muzzleBlastTween = new Tween(0f, 0f, 0.10f);

        private Color muzzleColor = new Color(255, 255, 255, 0);

        public ChainGun()
        {
            AmmoCount = 25;

            FireRate = 125f;

            Id = 2;

            projectileDrawRect = new Rectangle(0, 0, BTZ.chainBullet.Width, BTZ.chainBullet.Height);
            Velocity = new Vector2(1.33f, 1.33f);
            GunMuzzleOffset = new Vector2(-15f, 80f);

            List<Frame> frames = new List<Frame>();
            // Four frames set 20 pixels apart, matching the 20-pixel-wide clip rectangle.
            frames.Add(new Frame(new Vector2(0, 0), 25, 0));
            frames.Add(new Frame(new Vector2(20, 0), 25, 0));
            frames.Add(new Frame(new Vector2(40, 0), 25, 0));
            frames.Add(new Frame(new Vector2(60, 0), 25, 0));

            muzzleAnimation = new Animation(BTZ.chainGunMuzzleFlash, muzzleClipRect, muzzleOrigin, frames, 0);
        }

        public override bool HasAmmo
        {
            get { return AmmoCount > 0; }
        }

        public override void Fire(Player player)
        {
            // Each shot restarts the fade, so the flash alpha runs from 255 down to 128.
            muzzleBlastTween.Start = 255;
            muzzleBlastTween.End = 128;
            muzzleBlastTween.Reset();

            AmmoCount--;

            Projectile projectile = player.ProjectilePool[Id].alloc();
            projectile.Id = (int)gunId.chaingun;
            // The speed comes from the player's current gun. Adding PiOver2 turns the rotation
            // into the travel direction: at rotation 0, cos is 0 and sin is 1, so the round moves
            // straight along +Y.
            projectile.Velocity.X = player.CurrentGun.Velocity.X * (float)Math.Cos(player.Rotation + MathHelper.PiOver2);
            projectile.Velocity.Y = player.CurrentGun.Velocity.Y * (float)Math.Sin(player.Rotation + MathHelper.PiOver2);
            projectile.ParticleTexture = BTZ.chainBullet;
            projectile.Initialize(GunMuzzlePosition, Vector2.Zero, 3000.0f, 1.0f, 0f, player.Rotation, projectileDrawRect);
            player.ProjectileList.Add(projectile);

            AudioManager.Play(BathSaltZombiesAudio.ChainShot, BathSaltZombiesAudio.Player);
            canFire = false;

            // The round is spent first, so firing with 1 round left fires and then switches guns.
            if (!HasAmmo)
            {
                player.previousGun();
            }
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
                // The caller's batch is ended so the flash can draw with Immediate sorting and
                // NonPremultiplied blending, which lets the straight alpha in muzzleColor fade it.
                // The batch is then begun again with default settings. The caller must therefore
                // have begun the batch, and any custom settings it used are not restored.
                spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                spriteBatch.Draw(muzzleAnimation.AnimationTexture, gunMuzzlePosition * BTZ._SCALE + BTZ._OFFSET, muzzleAnimation.ClipRectangle, muzzleColor, player.Rotation, muzzleAnimation.Origin, BTZ._SCALE, SpriteEffects.None, 1);
                spriteBatch.End();

                spriteBatch.Begin();
            }
        }

    }
}
