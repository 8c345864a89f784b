/*
 * A boss enemy with 15000 health. It chases through ChaseAI and draws a rotating, pulsing aura
 * into the light map. While alive it grunts at random intervals and draws its sprite and a
 * shrinking life bar. When a hit drops health to zero, Killed plays a death sound and adds a blood
 * and a chunk particle effect to its own EntityList. Update then runs alphaTween until it
 * completes and sets IsReadyToRemove. Draw reads entities[0] and entities[1] as those two effects,
 * so Killed's insertion order must stay blood first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
	public class SkeletonBoss : Enemy {
		
		private Random rnd;
		private ChaseAI chaseAI;
		private ParticleEmitter emitterBlood, emitterChunks;
		private EntityList entities;
		private Audio grunt, ether;
		/// <summary>
		/// The bar is 40 pixels at full health and 3 high; lifeSourceRect is reused as the
		/// destination rectangle on every draw.
		/// </summary>
		private int lifeBarWidth = 40;
		private Rectangle lifeSourceRect = new Rectangle(0, 0, 40, 3);
		/// <summary>
		/// Offset from ScreenPosition, multiplied by BTZ._SCALE when the bar is placed.
		/// </summary>
		private Vector2 lifeSourceBarOffset = new Vector2(-35, -47);
		/// <summary>
		/// Milliseconds between chances to grunt.
		/// </summary>
		private float TIME_PER_GRUNT = 7000;
		private float TIME_PER_GRUNT_COUNTER = 0;
		
		/// <summary>
		/// Runs only after death; AuraColor's alpha is 255 minus its value, so the aura fades out
		/// as it runs from 0 to 255.
		/// </summary>
		protected Tween alphaTween = new Tween(0, 255, 1.8f);
		private Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
		public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
		/// <summary>
		/// Both aura tweens are reset in Update whenever complete, so they loop for as long as the
		/// boss exists.
		/// </summary>
		private Tween auraRotationTween = new Tween(0, 6.28f, 8, new Function(Function.Hesistant));
		private Tween auraScaleTween = new Tween(.5f, 1.3f, 2, new Function(Function.PingPong));

		/// <summary>
		/// The base constructor takes no id, so Id is assigned here.
		/// </summary>
		public SkeletonBoss(Dictionary<int, Animation> animations, Vector2 origin, int id) : base(animations, origin) {
			IsBoss = true;
			rnd = new Random();
			Id = id;
			MAX_MOVE_SPEED = new Vector2(1.2f, 1.2f);
			MIN_MOVE_SPEED = new Vector2(-1.2f, -1.2f);
			Behavior = new BloodLustBehavior(this);
			entities = new EntityList();

			MaxHealth = 15000;
			Health = MaxHealth;
			MoveSpeedX = 1.5f;
			MoveSpeedY = 1.5f;
			HitRectRef = new Rectangle(0, 0, 100, 100);

			IsHigh = true;

			MinScore = 20;
			MaxScore = 75;

			chaseAI = new ChaseAI(this);
			AI = chaseAI;

			//Init blood emitter

			emitterBlood = new ParticleEmitter();
			emitterBlood.Factory = FullParticle.Factory;
			emitterBlood.Renderer = FullParticle.Renderer;
			emitterBlood.Blend = BlendState.Additive;
			emitterBlood.Capacity = new Rangei(64);
			emitterBlood.BurstAmount = new Rangei(8);
			emitterBlood.BurstCapacity = new Rangei(8);
			emitterBlood.ParticleLife = new Rangef(1.2f);
			emitterBlood.Volume = new VolumeEllipse(3);
			emitterBlood.Velocity = new VelocityDirectional(0, 6.28f, 10, 130);

			emitterBlood.AddInitializer(new InitializeColor(
				new Color(0, 0, 255),
				new Color(0, 0, 200),
				new Color(55, 55, 255),
				new Color(110, 110, 255),
				new Color(165, 165, 255),
				new Color(225, 225, 255)
				));
			emitterBlood.AddInitializer(new InitializeTile(
				new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
				new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
				new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)
				));
			emitterBlood.AddInitializer(new InitializeAngleVelocity(.8f, 3.8f));
			emitterBlood.AddInfluence(new InfluenceAlpha(1, 0));
			emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80f), new Vec2f(100f)));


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

			emitterChunks.AddInitializer(new InitializeColor(
				new Color(0, 0, 255),
				new Color(0, 0, 200) ,
				new Color(55, 55, 255),
				new Color(110, 110, 255),
				new Color(165, 165, 255),
				new Color(225, 225, 255)
				));

			emitterChunks.AddInitializer(new InitializeTile(
				new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
				new Tile(BTZ.zombieChunks1, 20,0, 20, 20),
				new Tile(BTZ.zombieChunks1, 40,0, 20, 20),
				new Tile(BTZ.zombieChunks1, 60,0, 20, 20),
				new Tile(BTZ.zombieChunks1, 80,0, 20, 20),
				new Tile(BTZ.zombieChunks1, 100,0, 20, 20)
				));
			emitterChunks.AddInitializer(new InitializeAngleVelocity(.8f, 3.8f));
			emitterChunks.AddInfluence(new InfluenceAlpha(1, 0));
			emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10f), new Vec2f(20f)));
		}

		public override void Update(GameTime gameTime) {
			auraRotationTween.Update(gameTime);
			if (auraRotationTween.IsComplete()) {
				auraRotationTween.Reset();
			}

			auraScaleTween.Update(gameTime);
			if (auraScaleTween.IsComplete()) {
				auraScaleTween.Reset();
			}

			chaseAI.UpdateChase(gameTime);
			animations[CurrentAnimation].Update(gameTime);

			// ElapsedGameTime.Milliseconds times 0.001 gives seconds, e.g. a 16 ms frame yields
			// 0.016 for the particle update.
			float timeInSecs = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
			
			entities.Update(timeInSecs);

			// Removal waits for the fade tween, giving the death particles time to play.
			if (!IsAlive) {
				alphaTween.Update(gameTime);
				if (alphaTween.IsComplete()) {
					IsReadyToRemove = true;
				}
			}

			AuraColor.A = (byte)(255 - alphaTween.Value);
			UpdateAudio(gameTime);

			base.Update(gameTime);
		}

		public void UpdateAudio(GameTime gameTime) {
			// Elapsed milliseconds accumulate until they pass 7000; then the counter resets and a
			// roll of 0–9 plays a grunt only for 0–3, a 4 in 10 chance per interval.
			TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;

			//Random grunter thing
			if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT) {
				TIME_PER_GRUNT_COUNTER = 0;
				int random = rnd.Next(0, 10);
				if (random < 4) {
					grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
					AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
				}
			}
		}

		/// <summary>
		/// Checking IsAlive makes the kill, kill count and death effects happen once; later hits
		/// find IsAlive false and skip this block.
		/// </summary>
		public override void Hit(Player player, Projectile p) {
			base.Hit(player, p);
			if (IsAlive && Health <= 0) {
				player.AddKill();
				IsAlive = false;
				Killed();
			}
		}

		/// <summary>
		/// The emitter offsets are set to the current position before Create, so both effects spawn
		/// where the boss died.
		/// </summary>
		public override void Killed() {
			ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
			AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);
			float x = Position.X;
			float y = Position.Y;
			emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y));
			emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y));
			// Blood is added first and chunks second, the order Draw relies on when it indexes
			// entities.
			entities.Add<ParticleEffect>(emitterBlood.Create());
			entities.Add<ParticleEffect>(emitterChunks.Create());
		}

		public override void DrawToLightMap(SpriteBatch spriteBatch) {
			spriteBatch.Draw(Light, ScreenPosition, null, AuraColor, auraRotationTween.Value, LightOrigin, auraScaleTween.Value * BTZ._SCALE, SpriteEffects.None, 1);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			// This method owns its batch; the particle branch ends it, draws with additive
			// blending, then calls Begin again so the End after the branch still closes an open
			// batch.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

			//Draw zombies
			if(!IsAlive) {
				//Draw blood emitototo
				if (entities.Size > 0) {
					spriteBatch.End();
						spriteBatch.Begin(SpriteSortMode.Immediate, 
							BlendState.Additive, 
							SamplerState.LinearClamp, 
							DepthStencilState.None, 
							RasterizerState.CullCounterClockwise);

						ParticleEffect bloodEffect = (ParticleEffect)entities[0];

						ParticleEffect chunksEffect = (ParticleEffect)entities[1];

						AxeHelper.DrawParticles(bloodEffect, spriteBatch);
						AxeHelper.DrawParticles(chunksEffect, spriteBatch);

					spriteBatch.End();

					spriteBatch.Begin();
				}

			} else {
				spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, ScreenPosition, animations[CurrentAnimation].ClipRectangle, Color.White, Rotation, animations[CurrentAnimation].Origin, Scale*BTZ._SCALE, SpriteEffects.None, 1);

				if (IsHigh) {
					// When IsHigh is set, a second pass with DrawColor is drawn over the white
					// base sprite.
					spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, ScreenPosition, animations[CurrentAnimation].ClipRectangle, DrawColor, Rotation, animations[CurrentAnimation].Origin, Scale*BTZ._SCALE, SpriteEffects.None, 1);
				}

				// Example: Health 7500 of 15000 gives 40 × 7500 / 15000 = 20, so width 20 and
				// lostWidth 20. A value strictly between 0 and 1 becomes 1, e.g. Health 100 gives
				// 0.27 and keeps a 1-pixel sliver.
				float lifeAmount = ((float)lifeBarWidth * Health) / MaxHealth;
				int width = !(lifeAmount < 1 && lifeAmount > 0) ? (int)lifeAmount : 1;
				int lostWidth = lifeBarWidth - width;

				// Adding lostWidth shifts the bar right as health drops, so it shrinks from the
				// left.
				lifeSourceRect.X = (int)(ScreenPosition.X + ((lifeSourceBarOffset.X + lostWidth)*BTZ._SCALE));
				lifeSourceRect.Y = (int)(ScreenPosition.Y + (lifeSourceBarOffset.Y*BTZ._SCALE));
				lifeSourceRect.Width = width;

				spriteBatch.Draw(BTZ.lifeTexture, lifeSourceRect, Color.White);
			}

			spriteBatch.End();
			base.Draw(gameTime, spriteBatch);
		}

		/// <summary>
		/// Restores the aura alpha and colour so a reused boss starts visible.
		/// </summary>
		public override void Reset() {
			alphaTween.Reset();
			AuraColor = defaultAuraColor;
			base.Reset();
		}

		/// <summary>
		/// The constructor builds fresh emitters, AI, random source and entity list for the copy;
		/// only the listed fields are copied over.
		/// </summary>
		public override Enemy Clone() {
			Dictionary<int, Animation> tempAnimations = new Dictionary<int,Animation>();
			int key = 0;
			foreach(Animation ani in new List<Animation>(animations.Values)) {
				Animation anim = new Animation(ani.AnimationTexture, ani.ClipRectangle, ani.Origin, ani.FrameList, 0);
				tempAnimations.Add(key++, anim);
			}
			
			return new SkeletonBoss(tempAnimations, Origin, Id){
					Light = Light,
					LightOrigin = LightOrigin,
					MoveSpeedX = MoveSpeedX,
					MoveSpeedY = MoveSpeedY
			};
		}
	}
}
