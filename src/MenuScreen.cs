using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BTZ
{
    /// <summary>
    /// Base for screens that hold a list of menu entries with one selected entry; subclasses read
    /// the input and draw the entries themselves.
    /// </summary>
    internal abstract class MenuScreen : GameScreen
    {
        protected List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected int selectedEntry = 0;
        /// <summary>
        /// Added to every entry's position when it is drawn.
        /// </summary>
        public Vector2 offset = Vector2.Zero;

        public MenuScreen()
        {
        }

        public IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        protected void OnSelectMove(int entryIndex)
        {
            selectedEntry = entryIndex;
        }

        /// <summary>
        /// Raises the Selected event of the chosen entry.
        /// </summary>
        protected void OnSelectEntry(int entryIndex)
        {
            menuEntries[entryIndex].OnSelectEntry();
        }

        protected void OnCancel()
        {
            ExitScreen();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                menuEntries[i].Update(this, IsActive && i == selectedEntry, gameTime);
            }
        }
    }
}
