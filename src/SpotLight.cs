/*
 * Declares SpotLight as a Light subclass adding no members.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
	public class SpotLight : Light {
	}
}
