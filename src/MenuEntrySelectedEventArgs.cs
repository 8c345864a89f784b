/*
 * Event data carrying the index of the chosen menu entry, fixed at construction and exposed
 * read-only.
 */
using Microsoft.Xna.Framework;
using System;

namespace BTZ {
    public class MenuEntrySelectedEventArgs : EventArgs {
        int index;

        public MenuEntrySelectedEventArgs(int index) {
            this.index = index;
        }

        public int Index {
            get { return index; }
        }
    }
}
