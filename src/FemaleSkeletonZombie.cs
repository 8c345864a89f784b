/*
 * Defines a skeleton zombie that passes its animations, origin and id unchanged to SkeletonZombie
 * and adds no members of its own, so it has that class's stats, AI, audio, particles and drawing.
 */
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BTZ
{
    public class FemaleSkeletonZombie : SkeletonZombie
    {
        public FemaleSkeletonZombie( Dictionary<int, Animation> animations, Vector2 origin, int id)
            :base(animations, origin, id)
        {

        }

    }
}
