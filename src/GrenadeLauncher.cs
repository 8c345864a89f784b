/*
 * Gives the player a grenade launcher that starts with ten rounds. Fire spends a round, takes a
 * projectile from the player's pool at index Id (5), sets its velocity from the player's rotation,
 * texture and centred origin, initializes it at the muzzle and adds it to the player's projectile
 * list. It then plays the grenade sound and clears canFire. Once the last round is spent, the
 * player is switched to the previous gun.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    /// <summary>
    /// Lobs one grenade per shot from pool 5; the grenade bursts into fire when its fuse ends or it
    /// hits. One ammo per grenade.
    /// </summary>
    class GrenadeLauncher : Gun
    {
        private Vector2 origin;

        public GrenadeLauncher()
        {
            AmmoCount = 10;
            FireRate = 600f;
            Id = 5;
            projectileDrawRect = new Rectangle(0, 0, BTZ.grenade.Width, BTZ.grenade.Height);
            // Integer division puts the origin at the texture's centre, rounded down: a 15 by 15
            // texture gives (7, 7).
            origin = new Vector2(BTZ.grenade.Width / 2, BTZ.grenade.Height / 2);
            Velocity = new Vector2(0.7f, 0.7f);
        }

        public override bool HasAmmo
        {
            get { return AmmoCount > 0; }
        }

        public override void Fire(Player player)
        {
            AmmoCount--;

            Projectile grenade = player.ProjectilePool[Id].alloc();
            grenade.Id = (int)gunId.grenade;
            grenade.playerRef = player;
            // The quarter turn added to Rotation means a rotation of 0 gives cos = 0 and sin = 1,
            // so the velocity is (0, 0.7), along +Y.
            grenade.Velocity.X = Velocity.X * (float)Math.Cos(player.Rotation + MathHelper.PiOver2);
            grenade.Velocity.Y = Velocity.Y * (float)Math.Sin(player.Rotation + MathHelper.PiOver2);
            grenade.ParticleTexture = BTZ.grenade;
            grenade.Origin = origin;
            grenade.Initialize(GunMuzzlePosition, Vector2.Zero, 3000, 1f, 0.02f, player.Rotation, projectileDrawRect);
            player.ProjectileList.Add(grenade);

            AudioManager.Play(BathSaltZombiesAudio.Grenade, BathSaltZombiesAudio.Player);
            canFire = false;

            // HasAmmo is checked after the decrement, so the tenth grenade is still thrown and
            // only then is the gun switched away.
            if (!HasAmmo)
            {
                player.previousGun();
            }
        }

        /// <summary>
        /// A launcher shows no muzzle flash.
        /// </summary>
        public override void DrawMuzzleBlast(SpriteBatch spriteBatch, Player player)
        {
        }
    }
}
