/*
 * Keeps reusable items in a fixed-size stack. alloc pops the most recently freed item, or calls
 * the factory when the stack is empty. free pushes an item, and once the array is full the item is
 * dropped.
 */
using com.dreamwagon.axe;

namespace BTZ {
    public class Pool<T> {
        #region Fields
        public int size;
        public T[] stack;
        public Factory<T> factory;
        #endregion
        #region Constructor
        public Pool(T[] stack,Factory<T> factory) {
            this.stack = stack;
            this.factory = factory;
        }
        #endregion
        #region Methods
        public T alloc() {
            return size == 0 ? factory() : stack[--size];
        }

        public void free(T item) {
            if(size < stack.Length)
                stack[size++] = item;
        }
        #endregion
    }
}
