/*
 * Implements a flame weapon. Each Fire call takes one fire particle from the player's projectile
 * pool and sends it along the player's facing with a random size and spin. Ammo drains once every
 * nine shots, and a 0.8 s timer advanced in Update limits how often the fire sound plays. Running
 * out of ammo switches the player to the previous gun.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
    class FireGun : Gun {

        private static Random rnd = new Random();
        private Vector2 origin;

        private float playerInfX;
        private float playerInfY;

        /// <summary>
        /// Fire plays the sound only once this timer has run out, then restarts it, so rapid fire
        /// gives at most one sound per 0.8 s.
        /// </summary>
        Tween audioDelayTween = new Tween(0, 0, 0.8f);
        int fireCounter = 0;

        public FireGun() {
          rnd = new Random();
          AmmoCount = 10;
          FireRate = 25f;
          Id = 4;
          projectileDrawRect = new Rectangle(0, 0, BTZ.fire.Width,BTZ.fire.Height);
          origin = new Vector2(BTZ.fire.Width / 2, BTZ.fire.Height / 2);
          Velocity = new Vector2(0.28f,0.28f);
          GunMuzzleOffset = new Vector2(-15, 80);
        }

        public override bool HasAmmo {
            get { return AmmoCount > 0; }
        }

        public override void Update(GameTime gameTime) {
            audioDelayTween.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Fire(Player player) {

          if (audioDelayTween.IsComplete()) {
            audioDelayTween.Reset();
            AudioManager.Play(BathSaltZombiesAudio.FireShot, BathSaltZombiesAudio.Player);
          }

          fireCounter++;
          // The counter climbs to 9 before resetting, so one ammo unit lasts nine shots and the
          // starting 10 units give 90 shots.
          if (fireCounter > 8) {
            fireCounter = 0;
            AmmoCount -= 1;
          }
          
          // The pool is looked up by this gun's Id of 4.
          Projectile projectile = player.ProjectilePool[Id].alloc();
          projectile.Id = (int)gunId.fire;

          // Movement on an axis raises that axis's speed from 0.28 to 0.45, separately for X and
          // Y.
          playerInfX = Math.Abs(player.PlayerControl.CurrentMoveSpeed.X) > 0 ? 0.17f : 0.0f;
          playerInfY = Math.Abs(player.PlayerControl.CurrentMoveSpeed.Y) > 0 ? 0.17f : 0.0f;

          // The firing direction is the player rotation plus a quarter turn.
          projectile.Velocity.X = (Velocity.X + playerInfX) * (float)Math.Cos(player.Rotation + MathHelper.PiOver2);
          projectile.Velocity.Y = (Velocity.Y + playerInfY) * (float)Math.Sin(player.Rotation + MathHelper.PiOver2);

					projectile.ParticleTexture = BTZ.fire;
          // Next(2, 8) yields 2–7, so the vertical scale runs from about 0.67 to 2.33. The
          // rotation variance below comes out as 0.02, 0.04 or 0.06.
          float yScale = rnd.Next(2, 8) / 3.0f;
          projectile.Origin = origin;
          float rotVariance = rnd.Next(1,4) / 50.0f;
          projectile.Initialize(GunMuzzlePosition, Vector2.Zero, 3000, yScale, rotVariance, player.Rotation, projectileDrawRect);
          player.ProjectileList.Add(projectile);

					canFire = false;

          //switch guns when empty.
          if (!HasAmmo) {
            // The check comes after the shot, so the last ammo unit still fires before the gun is
            // switched.
            player.previousGun();
          }
        }

        public override void DrawMuzzleBlast(SpriteBatch spriteBatch, Player player) {
        }
    }
}
