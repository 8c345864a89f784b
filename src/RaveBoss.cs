/*
 * RaveBoss is an Enemy with fixed boss stats, a chase AI, an aura of 64 coloured lights that spin
 * and wobble, a life bar, occasional grunts and a particle burst on death. Update animates the
 * aura, runs the chase and animation and steps the particle entities. After death it fades the
 * alpha tween until IsReadyToRemove, then leaves cooldowns and score markers to Enemy.Update. Hit
 * lets the base subtract damage and adds kill credit and death; Killed plays a sound and spawns
 * blood and chunk effects that Draw shows instead of the sprite. Reset restores the fade and aura,
 * and Clone rebuilds a boss with copied animations.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using com.dreamwagon.axe;

namespace BTZ
{
	public class RaveBoss : Enemy
	{
		private static System.Random rnd = new System.Random();
		private ChaseAI chaseAI;
		/// <summary>
		/// The life bar is 40 units wide and 3 high, placed at (-35,-47) from the screen position,
		/// scaled by BTZ._SCALE.
		/// </summary>
		private int lifeBarWidth = 40;
		private Rectangle lifeSourceRect = new Rectangle(0, 0, 40, 3);
		private Vector2 lifeSourceBarOffset = new Vector2(-35, -47);

		//BLOOD
		ParticleEmitter emitterBlood;
		ParticleEmitter emitterChunks;
		EntityList entities;
		/// <summary>
		/// In milliseconds: every 7000 accumulated, UpdateAudio rolls once for a grunt.
		/// </summary>
		float TIME_PER_GRUNT = 7000;
		float TIME_PER_GRUNT_COUNTER = 0;
		Audio grunt;
		Audio ether;

		/// <summary>
		/// Only advanced after death, but its value is written into AuraColor.A and every light's
		/// alpha each frame.
		/// </summary>
		protected Tween alphaTween = new Tween(255, 00, 1.8f);
		Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
		public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
		/// <summary>
		/// About 2π radians over the tween's duration, restarted on completion so the aura keeps
		/// turning.
		/// </summary>
		Tween auraRotationTween = new Tween(0, 6.28f, 8);

		/// <summary>
		/// Parallel arrays: index i in each describes the same light, and the loops use
		/// lightColors.Length as the count for all of them.
		/// </summary>
		private Vector2[] lightOffsets = new Vector2[64];
		private Color[] lightColors = new Color[64];
		private float[] lightScales = new float[64];
		private Tween[] lightSpringXTweens = new Tween[64];
		private Tween[] lightSpringYTweens = new Tween[64];

		public RaveBoss(Dictionary<int, Animation> animations, Vector2 origin, int id)
			: base(animations, origin)
		{
			for (int i = 0; i < lightColors.Length; i++)
			{
				// Next(0,220) − 110 gives −110..109 per axis. Scales span 25/240 ≈ 0.10 to 79/240
				// ≈ 0.33, and spring durations 4/5 to 13/5.
				lightOffsets[i] = new Vector2(rnd.Next(0, 220) - 110, rnd.Next(0, 220) - 110);
				lightColors[i] = Colors.ColorForIndex(rnd.Next(0, 8));
				lightScales[i] = (rnd.Next(25, 80) / 240f);
				lightSpringXTweens[i] = new Tween(0, lightOffsets[i].X, rnd.Next(4, 14) / 5f, new Function(Function.PingPong));
				lightSpringYTweens[i] = new Tween(0, lightOffsets[i].Y, rnd.Next(4, 14) / 5f, new Function(Function.PingPong));
			}

            IsBoss = true;
            Id = id;
            MAX_MOVE_SPEED = new Vector2(1.2f, 1.2f);
            MIN_MOVE_SPEED = new Vector2(-1.2f, -1.2f);
            // Set directly here, but the base Reset later replaces it with the separation
            // behavior.
            Behavior = new BloodLustBehavior(this);
			entities = new EntityList();
			// Health starts full at 18000.
			MaxHealth = 18000;
			Health = MaxHealth;
			MoveSpeedX = 1.5f;
			MoveSpeedY = 1.5f;
			HitRectRef = new Rectangle(0, 0, 100, 100);
			IsHigh = true;
			MinScore = 20;
			MaxScore = 75;
			chaseAI = new ChaseAI(this);
			AI = chaseAI;
			
			//////////////////////////BLOOD/////////////////////////////////////
			emitterBlood = new ParticleEmitter();
			emitterBlood.Factory = FullParticle.Factory;
			emitterBlood.Renderer = FullParticle.Renderer;
			emitterBlood.Blend = BlendState.Additive;
			
			// The blood burst uses up to 64 particles living 1.2, spreading in all directions at
			// speeds 10–130, fading and growing from 80 to 100 with 64x64 tiles.
			emitterBlood.Capacity = new Rangei(64);
			emitterBlood.BurstAmount = new Rangei(8);
			emitterBlood.BurstCapacity = new Rangei(8);
			emitterBlood.ParticleLife = new Rangef(1.2f);
			emitterBlood.Volume = new VolumeEllipse(3);
			emitterBlood.Velocity = new VelocityDirectional(0, 6.28f, 10, 130);
			emitterBlood.AddInitializer(new InitializeColor(new Color(0, 0, 255),new Color(0, 0, 200), new Color(55, 55, 255), new Color(110, 110, 255), new Color(165, 165, 255), new Color(225, 225, 255)));
			emitterBlood.AddInitializer(new InitializeTile(new Tile(BTZ.zombieBlood1, 0, 0, 64, 64), new Tile(BTZ.zombieBlood1, 64, 0, 64, 64), new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));
			emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f,3.8f));
			emitterBlood.AddInfluence(new InfluenceAlpha(1, 0));
			emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80), new Vec2f(100)));
			
			//////////////////////////CHUNKS/////////////////////////////////////
			emitterChunks = new ParticleEmitter();
			emitterChunks.Factory = FullParticle.Factory;
			emitterChunks.Renderer = FullParticle.Renderer;
			emitterChunks.Blend = BlendState.Additive;
			
			emitterChunks.Capacity = new Rangei(6);
			emitterChunks.BurstAmount = new Rangei(4);
			emitterChunks.BurstCapacity = new Rangei(2);
			emitterChunks.ParticleLife = new Rangef(0.5f);
			emitterChunks.Volume = new VolumeEllipse(3);
			emitterChunks.Velocity = new VelocityDirectional(0, 6.28f, 60, 120);
			emitterChunks.AddInitializer(new InitializeColor(new Color(0, 0, 255),new Color(0, 0, 200), new Color(55, 55, 255), new Color(110, 110, 255), new Color(165, 165, 255), new Color(225, 225, 255)));
			emitterChunks.AddInitializer(new InitializeTile(new Tile(BTZ.zombieChunks1, 0, 0, 20, 20), new Tile(BTZ.zombieChunks1, 20, 0, 20, 20), new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),  new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),  new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),  new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)))	;
			emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f,3.8f));
			emitterChunks.AddInfluence(new InfluenceAlpha(1, 0));
			emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10), new Vec2f(20)));
		}			
 
		public override void Update(GameTime gameTime)
		{
			auraRotationTween.Update(gameTime);		
			if (auraRotationTween.IsComplete())
			{
				auraRotationTween.Reset();
			}

			for (int i = 0; i < lightColors.Length; i++)
			{
				lightSpringXTweens[i].Update(gameTime);
				if (lightSpringXTweens[i].IsComplete())
				{
					lightSpringXTweens[i].Reset();
				}
				
				lightSpringYTweens[i].Update(gameTime);
				if (lightSpringYTweens[i].IsComplete())
				{
					lightSpringYTweens[i].Reset();
				}
				
				// A 2D rotation of the spring offsets by the aura angle, plus jitter of −4..3. At
				// angle π/2, (x,y) becomes (−y,x).
				lightOffsets[i].X = (lightSpringXTweens[i].Value*(float)Math.Cos(auraRotationTween.Value)) - (lightSpringYTweens[i].Value*(float)Math.Sin(auraRotationTween.Value)) + rnd.Next(0, 8) - 4;
				lightOffsets[i].Y = (lightSpringXTweens[i].Value*(float)Math.Sin(auraRotationTween.Value)) + (lightSpringYTweens[i].Value*(float)Math.Cos(auraRotationTween.Value)) + rnd.Next(0, 8) - 4;
			}
			
			chaseAI.UpdateChase(gameTime);
			animations[CurrentAnimation].Update(gameTime);
			
			// Seconds for the entity list: 16 ms gives 0.016.
			float delta = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
			entities.Update(delta);
			
			// The fade runs only once dead; when it finishes, the boss is flagged for removal.
			if (!IsAlive)
			{
				alphaTween.Update(gameTime);
				if (alphaTween.IsComplete())
				{
					IsReadyToRemove = true;
				}
			}
			AuraColor.A = (byte)alphaTween.Value;
			
			for (int i = 0; i < lightColors.Length; i++)
			{
				lightColors[i].A = (byte)alphaTween.Value;
			}
			
			
			UpdateAudio(gameTime);
			
			base.Update(gameTime);
		}
		
		public void UpdateAudio(GameTime gameTime)
		{
			// The counter is zeroed only when it passes the limit, so the check fires about every
			// 7 seconds of play.
			TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
			if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
			{
				TIME_PER_GRUNT_COUNTER = 0;
				
				// 4 of the 10 values 0..9 pass, a 40% chance.
				if (rnd.Next(0, 10) < 4)
				{
					grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
					AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
				}
			}		
		}
		
		public override void Hit(Player player, Projectile p)
		{
			base.Hit(player, p);
			
			// The IsAlive guard makes kill credit and Killed happen only once, even if more hits
			// land after health reaches zero.
			if (IsAlive && Health <= 0)
			{
				player.AddKill();
				IsAlive = false;
				Killed();
			}
		}
		
		public override void Killed()
		{
			ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
			AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);
			float posX = Position.X;
			float posY = Position.Y;
			// Emitters are placed at the map position, not the screen position, before each
			// Create.
			emitterBlood.Offset = new Range<Vector2>(new Vec2f(posX, posY));
			emitterChunks.Offset = new Range<Vector2>(new Vec2f(posX, posY));
			
			entities.Add(emitterBlood.Create());
			entities.Add(emitterChunks.Create());
		}

		/// <summary>
		/// No Begin here, so the caller must have the batch open. Light must already be set; Clone
		/// copies it from the source boss.
		/// </summary>
		public override void DrawToLightMap(SpriteBatch spriteBatch)
		{
			for (int i = 0; i < lightColors.Length; i++)
			{
				spriteBatch.Draw(Light, ScreenPosition + lightOffsets[i], null, lightColors[i], 0f, LightOrigin, lightScales[i]*BTZ._SCALE, SpriteEffects.None, 1.0f);
			}
		}
				
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
			
			if (!IsAlive)
			{
				// The casts rely on Killed having added the blood effect first and the chunk
				// effect second.
				if (entities.Size > 0)
				{
					spriteBatch.End();
					spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise);
					
					ParticleEffect burstFx = (ParticleEffect)entities[0];
					AxeHelper.DrawParticles(burstFx, spriteBatch);
					
					ParticleEffect chunkFx = (ParticleEffect)entities[1];
					AxeHelper.DrawParticles(chunkFx, spriteBatch);
					
					spriteBatch.End();
					// Re-begins with default settings so the End below has an open batch to close.
					spriteBatch.Begin();
				}
			}
			else
			{
				// When high, the white sprite is drawn again on top, tinted with DrawColor from
				// the colour cycle.
				spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, ScreenPosition, animations[CurrentAnimation].ClipRectangle, Color.White, Rotation, animations[CurrentAnimation].Origin, Scale*BTZ._SCALE, SpriteEffects.None, 1.0f);
				
				if (IsHigh)
				{
					spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, this.ScreenPosition, animations[CurrentAnimation].ClipRectangle, DrawColor, Rotation, animations[CurrentAnimation].Origin, Scale*BTZ._SCALE, SpriteEffects.None, 1.0f);
				}
				
				//////////////LIFE////////////////
				
				float ratio = lifeBarWidth * Health / MaxHealth;
				// The ratio is computed in integers before it becomes a float. A value strictly
				// between 0 and 1 would become 1. Example: 9000 of 18000 health gives
				// 40×9000/18000 = 20.
				int newWidth = (int)((ratio < 1.0f && ratio > 0) ? 1 : ratio);
				// Adding the lost width to X keeps the bar's right end fixed as it shrinks. For a
				// width of 20, X = screen X + (−35+20)×_SCALE.
				int lostHealth = lifeBarWidth - newWidth;
				
				lifeSourceRect.X = (int)(this.ScreenPosition.X + ((lifeSourceBarOffset.X+lostHealth) * BTZ._SCALE));
				lifeSourceRect.Y = (int)(this.ScreenPosition.Y + (lifeSourceBarOffset.Y * BTZ._SCALE));
				lifeSourceRect.Width = newWidth;
				
				spriteBatch.Draw(BTZ.lifeTexture, lifeSourceRect, Color.White);
			}
			
			spriteBatch.End();
			
			// The base Draw opens its own batch for score markers, which is why this batch is
			// ended first.
			base.Draw(gameTime, spriteBatch);
		}
		
		/// <summary>
		/// Alpha and light colours are restored before the base Reset, which also switches the
		/// behavior to the separation behavior.
		/// </summary>
		public override void Reset()
		{
			alphaTween.Reset();
			AuraColor = defaultAuraColor;
			
			for (int i = 0; i < lightColors.Length; i++)
			{
				lightColors[i].A = 255;
			}
			
			base.Reset();
		}
		
		/// <summary>
		/// The copied animations are keyed 0,1,2… in the dictionary's enumeration order, not by
		/// their source keys. The new boss gets a fresh random light layout; only Light,
		/// LightOrigin and the move speeds are copied beyond the constructor defaults.
		/// </summary>
		public override Enemy Clone()
		{
			Dictionary<int, Animation> newAnimations = new Dictionary<int,Animation>();
			int index = 0;
			
			foreach (Animation animation in new List<Animation>(animations.Values))
			{
				Animation newAnim = new Animation(animation.AnimationTexture, animation.ClipRectangle, animation.Origin, animation.FrameList, 0);
				newAnimations.Add(index, newAnim);
				index++;
			}
			
			RaveBoss clone = new RaveBoss(newAnimations, Origin, Id);
			clone.Light = this.Light;
			clone.LightOrigin = this.LightOrigin;
			clone.MoveSpeedX = this.MoveSpeedX;
			clone.MoveSpeedY = this.MoveSpeedY;
			return clone;
		}
	}
}
