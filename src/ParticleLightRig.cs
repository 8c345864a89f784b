/*
 * Holds one ParticleLight made with the rig. createParticleLights reinitializes it with fresh
 * random lights, and getDiscoBall returns that same instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
	public class ParticleLightRig
	{
        ParticleLight discoBall = new ParticleLight();


        public void createParticleLights()
        {
            discoBall.init(ParticleLight.DEFAULT);
        }

        public ParticleLight getDiscoBall()
        {
            return discoBall;
        }

        public void Reset()
        {
        }

	}
}
