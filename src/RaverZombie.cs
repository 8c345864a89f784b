/*
 * A BasicZombie variant whose aura colour comes from a ColorUtil stepped every frame, drawn into
 * the light map at half scale. Reset restores the red default aura. Clone rebuilds the animations
 * and copies the light and speed settings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;
using System.Collections.Generic;

namespace BTZ {	
	public class RaverZombie : BasicZombie {

		/// <summary>
		/// Value Reset returns the aura to, matching the colour set in the constructor.
		/// </summary>
		private Color defaultAuraColor = new Color(255, 0, 0, 255);

		private ColorUtil colorUtil = new ColorUtil();

		public RaverZombie(Dictionary<int, Animation> animations, Vector2 origin, int id) : base(animations, origin, id) {
			AuraColor = new Color(255, 0, 0, 255);
			MinScore = 23;
			MaxScore = 65;
			MaxHealth = 210;
			Health = MaxHealth;
		}

		/// <summary>
		/// The aura colour is refreshed before base.Update runs for the frame.
		/// </summary>
		public override void Update(GameTime gameTime) {
			colorUtil.Update(gameTime);
			AuraColor = colorUtil.CurrentColor;

			base.Update(gameTime);
		}

		public override void DrawToLightMap(SpriteBatch spriteBatch) {
			spriteBatch.Draw(Light, ScreenPosition, null, AuraColor, Rotation, LightOrigin, .5f*BTZ._SCALE, SpriteEffects.None, 1);
		}

		public override void Reset() {
			base.Reset();
			alphaTween.Reset();
			AuraColor = defaultAuraColor;
		}

		/// <summary>
		/// Animations are copied into new instances rekeyed 0, 1, 2… in dictionary enumeration
		/// order, so the original keys are not preserved.
		/// </summary>
		public override Enemy Clone() {
			Dictionary<int, Animation> tempAnimations = new Dictionary<int,Animation>();
			int key = 0;
			foreach(Animation ani in new List<Animation>(animations.Values)) {
				Animation anim = new Animation(ani.AnimationTexture, ani.ClipRectangle, ani.Origin, ani.FrameList, 0);
				tempAnimations.Add(key++, anim);
			}
			
			return new RaverZombie(tempAnimations, Origin, Id){
					Light = Light,
					LightOrigin = LightOrigin,
					MoveSpeedX = MoveSpeedX,
					MoveSpeedY = MoveSpeedY,
					AuraColor = AuraColor,
			};
		}
	}
}
