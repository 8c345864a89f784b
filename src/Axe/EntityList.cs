using System.Collections.Generic;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// Anything the engine steps by time. An entity sets Expired once it has nothing left to do.
    /// </summary>
    public abstract class AbstractEntity
    {
        public bool Expired;

        public abstract void Update(float seconds);
    }

    /// <summary>
    /// An ordered group of entities that is itself one entity: it steps every member, and once
    /// every member has expired it empties, so callers can read members by the index they were
    /// added at for as long as any of them runs.
    /// </summary>
    public class EntityList : AbstractEntity
    {
        private List<AbstractEntity> entities = new List<AbstractEntity>();

        public int Size
        {
            get { return entities.Count; }
        }

        public AbstractEntity this[int index]
        {
            get { return entities[index]; }
        }

        public void Add<T>(T entity) where T : AbstractEntity
        {
            entities.Add(entity);
        }

        public override void Update(float seconds)
        {
            bool allExpired = true;
            for (int i = 0; i < entities.Count; i++)
            {
                entities[i].Update(seconds);
                allExpired &= entities[i].Expired;
            }
            if (allExpired)
            {
                entities.Clear();
            }
        }
    }
}
