/*
 * Steers an enemy away from its reaction location. When the reaction distance lies within the
 * separation distance, the unit direction away from that point is added to the reaction. Closer
 * points give it more weight.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BTZ
{
    class SeparationBehavior : Behavior
    {
        private Random rnd = new Random();
        private Vector2 pushDirection = new Vector2();
        
        public SeparationBehavior(Enemy enemy)
            : base(enemy)
        {
            Id = 0;
        }


        public override void Update(Enemy otherEnemy, AIParameters aiParams)
        {
            ResetReaction();
            this.pushDirection = Vector2.Zero;
            float perMemberWeight = aiParams.PerMemberWeight;


            // A distance of zero or beyond SeparationDistance leaves the reset reaction untouched.
            if(this.Enemy.ReactionDistance > 0 && Enemy.ReactionDistance <= aiParams.SeparationDistance)
            {
                pushDirection = this.Enemy.Position - this.Enemy.ReactionLocation;
                Vector2.Normalize(ref pushDirection, out pushDirection);
                
                // Weight falls linearly to zero at the edge: with SeparationDistance 100 and
                // distance 25 it is scaled by 0.75.
                perMemberWeight *= (1 - (this.Enemy.ReactionDistance / aiParams.SeparationDistance));
                pushDirection *= perMemberWeight;
                reacted = true;
                reaction += pushDirection;
            } 
        }
    }
}
