/*
 * Defines a projectile that deals 90 damage and does nothing when it collides.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
	class ChainProjectile : Projectile
	{
		public ChainProjectile ()
		{
			Damage = 90;
		}
		public override void hasCollided ()
		{
		}
	}
}
