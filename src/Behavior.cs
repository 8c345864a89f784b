/*
 * Abstract base for enemy behaviours. Each subclass's Update looks at another enemy using the
 * shared AIParameters and may record a steering vector and a flag in the protected reaction
 * fields. Callers read those through Reaction and Reacted, and ResetReaction clears both.
 */
using Microsoft.Xna.Framework;

namespace BTZ
{
    public abstract class Behavior
    {
        public static int BLOOD_LUST = 1;

        private int id;
        private Enemy enemy;
        protected Vector2 reaction;
        protected bool reacted;

        public abstract void Update(Enemy otherEnemy, AIParameters aiParams);

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public Enemy Enemy
        {
            get { return enemy;}
            set { enemy = value;}
        }

        public Vector2 Reaction { get { return reaction; } }

        public bool Reacted { get { return reacted; } }

        protected Behavior(Enemy enemy)
        {
            this.enemy = enemy;
        }

        /// <summary>
        /// Puts the pair back to "no reaction": a false flag and a zero vector.
        /// </summary>
        protected void ResetReaction()
        {
            reacted = false;
            reaction = Vector2.Zero;
        }
    }
}
