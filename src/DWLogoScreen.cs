/*
 * Plays a logo intro, then a timed warning text, and reports the end through IsComplete. Update
 * advances chained tweens, with each stage starting only after the one before finishes: background
 * motion, then logo fade, warning fade-in and hold, then fade-out. Draw checks the same fade tween
 * to choose between the logo scene and the warning.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {

	class DWLogoScreen : Drawable {

		Texture2D sky;
		Vector2 skyOrigin;

		Texture2D clouds;
		Vector2 cloudsOrigin;

		Texture2D logo;
		Vector2 logoOrigin;

		Texture2D background;
		Vector2 backgroundOrigin;

		String warning = "" +
			"A very small percentage of people may experience a seizure when exposed to certain visual\n" +
			"images, including flashing lights or patterns that may appear in video games. Symptoms of \n" +
			"'Photosensitive epileptic seizers' include lightheadedness, altered vision, eye or face \n" +
			"twitching, shaking of arms or legs, disorientation, confusion and/or loss of awareness. If\n" +
			"you experience these symptoms or if you have a history of seizures or epilepsy, consult a \n" +
			"doctor before playing. \n\n\n" +
			"Those with history of zombification, necromancy or violent zombie like " +
			"behavior should use \n" +
			"extreme caution when playing this game.";

		Vector2 warningTitlePos = new Vector2(640f, 170f);
		Vector2 warningDescriptionPos = new Vector2(170f, 265f);

		/// <summary>
		/// Tint shared by sky, clouds and logo; only its alpha changes, copied from opacityTween
		/// once the fade starts.
		/// </summary>
		Color opacity = new Color(255, 255, 255, 255);
		Tween opacityTween = new Tween(255f, 0f, 1.8f);

		/// <summary>
		/// Update overwrites only X from the sky tweens while Y stays 320; the starting X values
		/// match those tweens' first arguments, 440 and 840.
		/// </summary>
		Vector2 cloudsLeftPosition = new Vector2(440, 320);
		Vector2 cloudsRightPosition = new Vector2(840, 320);
		Tween skyMoveLeftTween = new Tween(440f, 740f, 5f);
		Tween skyMoveRightTween = new Tween(840f, 540f, 5f);

		Tween logoScaleTween = new Tween(0.4f, 1f, 1f, new Function(Function.TinyBounce));

		Tween backgroundScaleTween = new Tween(1, 1.3f, 5f);

		Tween warningFadeInTween = new Tween(0f, 255f, 1.8f);
		/// <summary>
		/// Its start and end values are equal, so it acts only as a timer whose completion switches
		/// the warning from fade-in to fade-out.
		/// </summary>
		Tween warningDurationTween = new Tween(0f, 0f, 8.5f);
		Tween warningFadeOutTween = new Tween(255f, 0f, 2.4f);

		Color warningTextColor = new Color(255, 255, 255, 255);
		Color warningRedTextColor = Color.Red;

		public bool IsComplete() {

			return warningFadeOutTween.IsComplete();
		}

		/// <summary>
		/// Each origin is half the texture size, so Draw positions and scales sprites about their
		/// centres; integer division drops a half pixel on odd sizes.
		/// </summary>
		public void LoadContent(ContentManager content) {

			logo = content.Load<Texture2D>("DWLogo\\Logo");
			logoOrigin = new Vector2(logo.Width / 2, logo.Height / 2);

			clouds = content.Load<Texture2D>("DWLogo\\Clouds");
			cloudsOrigin = new Vector2(clouds.Width / 2, clouds.Height / 2);

			sky = content.Load<Texture2D>("DWLogo\\Sky");
			skyOrigin = new Vector2(sky.Width / 2, sky.Height / 2);

			background = content.Load<Texture2D>("DWLogo\\Black");
			backgroundOrigin = new Vector2(background.Width / 2, background.Height / 2);
		}

		public void Update(GameTime gameTime) {

			skyMoveLeftTween.Update(gameTime);
			skyMoveRightTween.Update(gameTime);

			logoScaleTween.Update(gameTime);
			backgroundScaleTween.Update(gameTime);

			// Elapsed Time, not Value, gates the logo fade, so it waits until the background tween
			// has run past 0.5.
			if(backgroundScaleTween.Time > 0.5) {
				opacityTween.Update(gameTime);
				// The byte cast truncates, so a tween value of 127.6 gives alpha 127.
				opacity.A = (byte)opacityTween.Value;
			}

			if(opacityTween.IsComplete() && !warningDurationTween.IsComplete()) {

				// Fade-in and hold advance in the same frames, so the text fades in during the
				// first part of the hold.
				warningFadeInTween.Update(gameTime);
				warningTextColor.A = (byte)warningFadeInTween.Value;
				warningRedTextColor.A = (byte)warningFadeInTween.Value;

				warningDurationTween.Update(gameTime);
			}

			if(warningDurationTween.IsComplete()) {
				warningFadeOutTween.Update(gameTime);
				warningTextColor.A = (byte)warningFadeOutTween.Value;
				warningRedTextColor.A = (byte)warningFadeOutTween.Value;
			}

			cloudsLeftPosition.X = skyMoveLeftTween.Value;
			cloudsRightPosition.X = skyMoveRightTween.Value;
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch) {

			if(opacityTween.IsComplete()) {

				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
				// The title is drawn twice at one point: an outline in the white text colour, then
				// a red fill over it.
				Fonts.DrawCenteredTextOutline(spriteBatch, Fonts.Fixedsys72, "WARNING", warningTitlePos, warningTextColor, 1f, 2f);
				Fonts.DrawCenteredText(spriteBatch, Fonts.Fixedsys72, "WARNING", warningTitlePos, warningRedTextColor);
				spriteBatch.DrawString(Fonts.Fixedsys18, warning, warningDescriptionPos, warningTextColor);
				spriteBatch.End();

			}
			else {
				// Deferred sorting draws in call order and ignores the layer depth of 1, so the
				// logo lands on top; the background uses Color.White and does not follow the fade.
				BTZ.getInstance().GraphicsDevice.Clear(Color.Black);
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
				spriteBatch.Draw(sky, GameProperties.ScreenCenterPoint, null, opacity, 0f, skyOrigin, backgroundScaleTween.Value, SpriteEffects.None, 1);
				spriteBatch.Draw(clouds, cloudsLeftPosition, null, opacity, 0f, cloudsOrigin, backgroundScaleTween.Value, SpriteEffects.None, 1);
				spriteBatch.Draw(clouds, cloudsRightPosition, null, opacity, 0f, cloudsOrigin, backgroundScaleTween.Value, SpriteEffects.None, 1);
				spriteBatch.Draw(background, GameProperties.ScreenCenterPoint, null, Color.White, 0f, backgroundOrigin, backgroundScaleTween.Value, SpriteEffects.None, 1);
				spriteBatch.Draw(logo, GameProperties.ScreenCenterPoint, null, opacity, 0f, logoOrigin, logoScaleTween.Value, SpriteEffects.None, 1);
				spriteBatch.End();
			}
		}
	}
}
