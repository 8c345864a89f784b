/*
 * Builds the gun table keyed 0 to 5: slot DEFAULT_GUN_INDEX gets a plain Gun with fire rate 100
 * and Id 0, and slots 1 to 5 get Gun subclasses whose only setting here is an ammo texture copied
 * from BTZ's static fields at call time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    public class GunHelper
    {
        public static int DEFAULT_GUN_INDEX = 0;

        public static Dictionary<int, Gun> createGuns()
        {
            Dictionary<int, Gun> guns = new Dictionary<int,Gun>();
            Gun machineGun = new Gun();
            machineGun.FireRate = 100f;
            machineGun.Id = 0;
            machineGun.ammoTexture = BTZ.machineGunTexture;
            // Dictionary.Add throws on a duplicate key, so a DEFAULT_GUN_INDEX of 1 to 5 makes a
            // later Add fail.
            guns.Add(DEFAULT_GUN_INDEX, machineGun);

			Gun shotGun = new ShotGun();
			shotGun.ammoTexture = BTZ.shotGunTexture;
			guns.Add(1, shotGun);

			Gun chainGun = new ChainGun();
			chainGun.ammoTexture = BTZ.chainGunTexture;
			guns.Add(2, chainGun);

			Gun particleGun = new ParticleGun();
			particleGun.ammoTexture = BTZ.particleBlastTexture;
			guns.Add(3, particleGun);

			Gun fireGun = new FireGun();
			fireGun.ammoTexture = BTZ.fireGunTexture;
			guns.Add(4, fireGun);

			Gun grenadeLauncher = new GrenadeLauncher();
			grenadeLauncher.ammoTexture = BTZ.grenadeTexture;
			guns.Add(5, grenadeLauncher);

            return guns;
        }
    }
}
