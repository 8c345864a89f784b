/*
 * Projectile type with only an empty constructor; all behaviour is inherited.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
    public class ShotgunBullet : Projectile
    {
        public ShotgunBullet()
        {
        }
    }
}
