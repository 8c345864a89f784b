/*
 * Offers a static laser-light factory, createLaserLights, whose body returns null, so callers get
 * no list.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BTZ
{
    class LightHelper
    {
        
        public static List<Laser> createLaserLights() {
            return null;

        }
    }
}
