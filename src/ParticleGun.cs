/*
 * Gun variant that sprays particle projectiles, each with a random size and spin and using this
 * gun's own Velocity. Ammo drops by one only on every 21st call to Fire, and when it runs out the
 * player switches to the previous gun. It draws no muzzle flash.
 */
using System;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    class ParticleGun : Gun
    {
        /// <summary>
        /// Static, so every ParticleGun draws from one shared generator.
        /// </summary>
        private static Random rnd = new Random();
        private Vector2 origin;
        private int pCounter = 0;
        public ParticleGun() {
            AmmoCount = 25;
            // With 16 ms frames the base Update passes 17 on the second frame, so this gun can
            // fire about every other frame.
            FireRate = 17;
            Id = 3;
            projectileDrawRect = new Rectangle(0, 0, BTZ.particle.Width, BTZ.particle.Height);
            origin = new Vector2(BTZ.particle.Width / 2, BTZ.particle.Height / 2);
            Velocity = new Vector2(0.8f, 0.8f);
            GunMuzzleOffset = new Vector2(-15, 60);
        }
        public override bool HasAmmo
        {
            get { return AmmoCount > 0; }
        }
        public override void Fire(Player player)
        {
            pCounter++;
            // pCounter starts at 0, so the 21st call plays the sound and spends one round; the
            // starting 25 rounds last 525 calls.
            if (pCounter > 20)
            {
                AudioManager.Play(BathSaltZombiesAudio.ParticleShot, BathSaltZombiesAudio.Player);
                pCounter = 0;
                AmmoCount -= 1;
            }

            Projectile p = player.ProjectilePool[Id].alloc();
            p.Id = (int)gunId.particle;
            p.Velocity.X = Velocity.X * (float)Math.Cos(player.Rotation + MathHelper.PiOver2);
            p.Velocity.Y = Velocity.Y * (float)Math.Sin(player.Rotation + MathHelper.PiOver2);
            p.playerRef = player;
            p.ParticleTexture = BTZ.particle;
            // rnd.Next(2, 53) returns 2 to 52, so the scale ranges from 0.25 to 6.5.
            float scale = rnd.Next(2, 53) / 8.0f;
            p.Origin = origin;
            // Returns 1 to 3, giving a spin of 0.02, 0.04 or 0.06.
            float rotationSpeed = rnd.Next(1, 4) / 50.0f;
            p.Initialize(GunMuzzlePosition, Vector2.Zero, 3000, scale, rotationSpeed, player.Rotation, projectileDrawRect);
            player.ProjectileList.Add(p);
            canFire = false;

            // Checked after the shot, so the call that spends the last round still fires before
            // the gun switches.
            if (!HasAmmo)
            {
                player.previousGun();
            }
        }

        /// <summary>
        /// Overridden as empty so that no flash sprite or batch restart happens for this gun.
        /// </summary>
        public override void DrawMuzzleBlast(SpriteBatch spriteBatch, Player player)
        {
            
        }




    }
}
