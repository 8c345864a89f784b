/*
 * A short-lived projectile particle with a random palette color, spin angle and drift speed. Each
 * frame it moves with random jitter, and its alpha fades from 255 to 0 over 0.4 of the tween's
 * time unit. When the fade ends it marks itself completed, so the owning player resets it and
 * drops it from its list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
	class ParticleSplash : Projectile
	{
		static Random rnd = new Random();
		Color color;
		Tween alphaTween = new Tween (255, 0, 0.4f);
		public Vector2 TargetVelocity = new Vector2 (0,0);
		public bool readyToRecycle = true;
		public ParticleSplash ()
		{
			color = Colors.ColorForIndex (rnd.Next (0, Colors.particleColors.Length));
			// A random value from 0 to 627 divided by 100 gives an angle from 0 to 6.27 radians,
			// just under a full turn.
			Rotation = rnd.Next (0, 628) / 100f;
			TargetVelocity = new Vector2 (rnd.Next(1, 4)/10f, rnd.Next(1, 4)/10f);
			// With IgnorePool set, Player.Update resets a finished splash but does not free it
			// into any projectile pool.
			IgnorePool = true;
			Damage = 15;
		}

		public override void hasCollided ()
		{
			
		}
		public override void Reset(){
			color.A = 255;
			alphaTween.Reset ();
			Rotation = rnd.Next (0, 628) / 100f;
			base.Reset ();
		}

		public override void Update (GameTime gameTime)
		{
			var ms = gameTime.ElapsedGameTime.Milliseconds;
			Velocity += Acceleration * ms;
			Position += Velocity * ms;
			// Adds up to ±0.9 units of random jitter on each axis every frame, whatever the
			// elapsed time.
			Position.X += (float)(rnd.NextDouble()-0.5) * 1.8f;
			Position.Y += (float)(rnd.NextDouble()-0.5) * 1.8f;
			Rotation += RotationSpeed;
			TimeSinceStart += ms;
			alphaTween.Update (gameTime);
			color.A = (byte) alphaTween.Value;
			if (alphaTween.IsComplete ()) {
				readyToRecycle = true;
				IsCompleted = true;
			}
		}
		public override void DrawToLightMap (SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(ParticleTexture, ScreenPosition, null, color, Rotation, Origin, BTZ._SCALE * Scale, SpriteEffects.None, 1f);
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			spriteBatch.Draw (ParticleTexture, ScreenPosition, null, color, Rotation, Origin,  BTZ._SCALE * Scale, SpriteEffects.None, 1f);
		}
	}
}
