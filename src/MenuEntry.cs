using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;

namespace BTZ
{
	/// @class MenuEntry
    /// @brief The base logic class of an individual entry in a MenuScreen
    /// 
    /// MenuEntry is the base class of any menu entries that will be added to MenuScreen.
    /// MenuEntry hold the basic details of the menu entry (e.g. Text, Description, Position)
    /// and has the basic selection on and off events that can be used for any entry. The MenuEntry
    /// class also has the basic setup of when the user selects the entry, it will raise the event
    /// OnSelectEntry which any derived MenuEntry class can use to raise more specialized events.
    
	internal class MenuEntry
	{		
		#region Properties

        /// @property Text
        /// @brief The text displayed for this menu entry
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

        /// @property Font
        /// @brief The font used for the menu entry
		public SpriteFont Font
		{
			get
			{
				return spriteFont;
			}
			set
			{
				spriteFont = value;
			}
		}

        /// @property Position
        /// @brief The draw position of the MenuEntry
        /// 
        /// The postion directly effects the draw position of the menu entry. It should be set to what
        /// position you would like the draw origin to be.
        
		public Vector2 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}

        /// @property Description
        /// @brief The description displayed if the MenuEntry is selected.
		public string Description
		{
			get 
			{ 
				return description; 
			} 
			set 
			{ 
				description = value; 
			} 
		}

        /// @property Texture
        /// @brief The texture displayed for the MenuEntry when it is not selected.
		public Texture2D Texture
		{
			get
			{
				return texture;
			}
			set
			{
				texture = value;
			}
		}

        /// @property SelectedTexture
        /// @brief The texture displayed for the MenuEntry when it is selected.
		public Texture2D SelectedTexture
		{
			get
			{
				return selectedTexture;
			}
			set
			{
				selectedTexture = value;
			}
		}

        /// @property SelectedTextColor
        /// @brief The color used to highlight the text when selected
        /// 
        /// If the text string is not null, this is the color the MenuEntry
        /// will highlight the text when selected.
        
		public Color SelectedTextColor
		{
			get
			{
				return selectedTextColor;
			}
			set
			{
				selectedTextColor = value;
			}
		}
        private string text;        
		protected SpriteFont spriteFont=null;
		private Vector2 position;
		private string description;
		private Texture2D texture;
		private Texture2D selectedTexture;
		protected Color selectedTextColor=Color.White;
		protected Color selectedColor=new Color(255,255,255,225);
		protected byte alphaSelect=225;
		protected int alphaCount = 0;
		protected bool alphaCycle = true;
        #endregion

        #region Events

        /// @event Selected
        /// @brief The event triggered when this MenuEntry is selected
		public event EventHandler<MenuEntrySelectedEventArgs> Selected;                

        /// @method OnSelectEntry
        /// @brief When the MenuEntry is selected, this will raised the appropriate events.
		protected internal virtual void OnSelectEntry()
		{
			if (Selected != null)
				Selected(this, new MenuEntrySelectedEventArgs(index));
		}
        #endregion
        #region Initialization
        /// @method MenuEntry(string text, int index)
        /// @brief The constructor for a MenuEntry is assined the text to display and the index
        /// @param text Text which will be displayed for this menu entry
        /// @param index The index of the menu entry within its menu provided automatically by MenuScreen
		protected int index;
		public MenuEntry(string text, int index)
		{
			this.text = text;
			this.index = index;
		}
        #endregion
        #region Update and Draw

        /// @method Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        /// @brief Allows the MenuEntry to update it's state.
        /// 
        /// Overriden in any derived class to properly update the state of the menu entry.
        /// This method provides the parent screen, if this entry is selected, and the current
        /// game time as parameters.
        /// @param screen The screen that parents this menu entry
        /// @param isSelected Determines if this entry is currently selected
        /// @param gameTime The current game time
		public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
		{

		}

        /// @method Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        /// @brief Allows the entry to draw itself onto the screen
        /// 
        /// Overriden in any derived class to properly draw the menu entry.
        /// This method provides the parent screen, if this entry is selected, and the current
        /// game time as parameters.
        /// @param screen The screen that parents this menu entry
        /// @param isSelected Determines if this entry is currently selected
        /// @param gameTime The current game time
		public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
		{
            // Each call advances a frame counter, and the pulse alpha changes only on every third
            // call, so the fade speed follows the draw rate rather than elapsed time.
            alphaCount++;
            if (alphaCount % 3 == 0) {
                // The alpha steps down by 10 to below 50, then up by 10 to above 225. It therefore
                // runs between 45 and 235, both within the byte range, so the byte never wraps.
                if (alphaCycle) {
                    alphaSelect -= 10;
                    if (alphaSelect < 50)
                        alphaCycle = false;
                } else {
                    alphaSelect += 10;
                    if (alphaSelect > 225)
                        alphaCycle = true;
                }
                // The counter is reset only on a frame that is a multiple of 3. It goes back to
                // zero once it passes 9999, which keeps it far from int overflow.
                if (alphaCount > 9999)
                    alphaCount = 0;
            }
            // The alpha is written into the shared selected colour, so any value assigned through
            // SelectedTextColor has its alpha overwritten on every draw.
            selectedTextColor.A = alphaSelect;
            Color color = isSelected ? selectedTextColor : Fonts.TitleColor;
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
			// Entries with no font or with empty text draw nothing, although the pulse counter
			// above still advances.
			if (spriteFont != null && !string.IsNullOrEmpty(text))
			{
                Vector2 lineSize = spriteFont.MeasureString(text);
				if (isSelected)
				{                    
                    // The selected entry gets a red outline, then a white pass, then the pulsing
                    // colour on top, all at 1.02 scale. The pulsing colour is drawn last so it
                    // tints over the opaque white base.
                    Fonts.DrawTextOutline(spriteBatch, spriteFont, text, position + screen.offset, Color.Red, 1.02f, 2f);   
                    spriteBatch.DrawString(spriteFont, text, position + screen.offset, Color.White, 0, Vector2.Zero, 1.02f, SpriteEffects.None, 1f);
					spriteBatch.DrawString(spriteFont, text, position + screen.offset, color, 0, Vector2.Zero, 1.02f, SpriteEffects.None, 1f);
				}
				else
				{
                    // An unselected entry gets a light blue outline under grey text at normal
                    // scale.
                    Fonts.DrawTextOutline(spriteBatch, spriteFont, text, position + screen.offset, Color.LightBlue, 1f, 1f);   
                    spriteBatch.DrawString(spriteFont, text, position +screen.offset, Color.Gray);
				}
			}
		}
        #endregion
        #region Size

        /// @method GetHeight(MenuScreen screen)
        /// @brief Get the vertical length of the MenuEntry
        /// 
        /// This method is overriden by derived classes to provide proper calculation
        /// for the total height of the menu entry. This allows the parent screen to 
        /// properly calculate the beginning position and spaces between menu entries.
        /// @param screen The screen that parents this menu entry
        /// @return The height of the menu entry
		public virtual int GetHeight(MenuScreen screen)
		{
			// This reads the Font property, so it throws if no font has been assigned.
			return Font.LineSpacing;
		}
        #endregion

	}
}
