/*
 * Defines an enemy that chases through ChaseAI, sometimes grunts, and on death spawns blood and
 * chunk particle bursts, then fades its aura before flagging itself for removal. Update drives the
 * AI, animation, particle entities, death fade and audio each frame. Hit spots the killing blow
 * and calls Killed, which places both emitters at the current position and adds their effects to
 * the entity list. Draw shows the sprite while alive and the two effects after death, relying on
 * Killed having added them blood first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BTZ {
	public class LargeZombie : Enemy {
		Random rnd;
		ChaseAI chaseAI;
		/// <summary>
		/// Milliseconds between chances to grunt; UpdateAudio adds each frame's elapsed
		/// milliseconds to the counter below and resets it to zero once it passes this value.
		/// </summary>
		float TIME_PER_GRUNT = 14000;
		float TIME_PER_GRUNT_COUNTER = 0;
		ParticleEmitter emitterBlood;
		ParticleEmitter emitterChunks;
		/// <summary>
		/// Kept apart from AuraColor so Reset can restore the full-alpha aura after the death fade
		/// has lowered AuraColor's alpha; the three-channel Color constructor gives alpha 255.
		/// </summary>
		Color defaultAuraColor = new Color(Color.DarkRed.R, Color.DarkRed.G, Color.DarkRed.B);
		EntityList entities;
		Audio grunt, ether;

		/// <summary>
		/// Goes from 0 to 255 only after death; 255 minus its value becomes the aura alpha, and its
		/// completion marks the zombie for removal.
		/// </summary>
		Tween alphaTween = new Tween(0, 255, 1.8f);
		public Color AuraColor = new Color(Color.DarkRed.R, Color.DarkRed.G, Color.DarkRed.B);

		public LargeZombie(Dictionary<int, Animation> animations, Vector2 origin, int id) : base(animations, origin) {
            rnd = new Random();
            Id = id;

            Behavior = new SeparationBehavior(this);
            entities = new EntityList();
            MaxHealth = 420;
            Health = MaxHealth;
            // rnd.Next(2, 9) returns 2 through 8, so each speed falls between 0.2 and 0.8; a roll
            // of 5 gives 0.5.
            MoveSpeedX = (float)rnd.Next(2, 9) / 10;
            MoveSpeedY = (float)rnd.Next(2, 9) / 10;
            HitRectRef = new Rectangle(0, 0, 80, 80);
            MinScore = 7;
            MaxScore = 35;
            Damage = 40;
            chaseAI = new ChaseAI(this);
            AI = chaseAI;

            emitterBlood = new ParticleEmitter();
            emitterBlood.Factory = FullParticle.Factory;
            emitterBlood.Renderer = FullParticle.Renderer;
            emitterBlood.Blend = BlendState.Additive;
            emitterBlood.Capacity = new Rangei(8);
            emitterBlood.BurstAmount = new Rangei(5);
            emitterBlood.BurstCapacity = new Rangei(2);
            emitterBlood.ParticleLife = new Rangef(0.5f);
            emitterBlood.Volume = new VolumeEllipse(3);
            emitterBlood.Velocity = new VelocityDirectional(0, 6.28f, 10, 90.0f);
            emitterBlood.AddInitializer(new InitializeColor(
                                        new Color(0, 0, 255),
                                        new Color(0, 0, 200),
                                        new Color(55, 55, 255),
                                        new Color(110, 110, 255),
                                        new Color(165, 165, 255),
                                        new Color(225, 225, 255)));
            // Three 64-pixel tiles side by side along the top row of the blood texture, at x = 0,
            // 64 and 128.
            emitterBlood.AddInitializer(new InitializeTile(
					new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
					new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
					new Tile(BTZ.zombieBlood1, 64 * 2, 0, 64, 64)));
            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterBlood.AddInfluence(new InfluenceAlpha(1f, 0f));
            emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80), new Vec2f(100)));

            emitterChunks = new ParticleEmitter();
            emitterChunks.Factory = FullParticle.Factory;
            emitterChunks.Renderer = FullParticle.Renderer;
            emitterChunks.Blend = BlendState.Additive;
            emitterChunks.Capacity = new Rangei(6);
            emitterChunks.BurstAmount = new Rangei(4);
            emitterChunks.BurstCapacity = new Rangei(2);
            emitterChunks.ParticleLife = new Rangef(0.5f);
            emitterChunks.Volume = new VolumeEllipse(3);
            emitterChunks.Velocity = new VelocityDirectional(0, 6.28f, 60, 120.0f);
            emitterChunks.AddInitializer(new InitializeColor(
                                        new Color(0, 0, 255),
                                        new Color(0, 0, 200),
                                        new Color(55, 55, 255),
                                        new Color(110, 110, 255),
                                        new Color(165, 165, 255),
                                        new Color(225, 225, 255)));
            emitterChunks.AddInitializer(new InitializeTile(
                    new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                    new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                    new Tile(BTZ.zombieChunks1, 20 * 2, 0, 20, 20),
                    new Tile(BTZ.zombieChunks1, 20 * 3, 0, 20, 20),
                    new Tile(BTZ.zombieChunks1, 20 * 4, 0, 20, 20),
                    new Tile(BTZ.zombieChunks1, 20 * 5, 0, 20, 20)));
            emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterChunks.AddInfluence(new InfluenceAlpha(1f, 0f));
            emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10), new Vec2f(20)));
        }

        public override void Update(GameTime gameTime) {
            chaseAI.UpdateChase(gameTime);
            animations[CurrentAnimation].Update(gameTime);
            // Converts the frame's milliseconds to seconds for the particle entities; 16 ms
            // becomes 0.016.
            float elapsedSeconds = (gameTime.ElapsedGameTime.Milliseconds * .001f);
            entities.Update(elapsedSeconds);

            // The fade advances only once the zombie is dead, and when it completes
            // IsReadyToRemove is set.
            if (!IsAlive) {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete()) {
                    IsReadyToRemove = true;
                }
            }
            // Set every frame: while the tween sits at its start of 0 the aura alpha is 255, and
            // as the value climbs to 255 after death the alpha falls to 0.
            AuraColor.A = (byte)(255 - alphaTween.Value);
            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime) {
            TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;

            // Each time the counter passes 14000 ms it resets and rolls 0 to 9; rolls 0 to 3 play
            // a grunt, so about four chances in ten make a sound.
            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT) {
                TIME_PER_GRUNT_COUNTER = 0;

                int randomNum = rnd.Next(0, 10);
                if (randomNum < 4) {
                    grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
                    AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
                }
            }
        }

        public override void Hit(Player player, Projectile p) {
            base.Hit(player, p);
            // Testing IsAlive first means the kill credit, the state change and Killed happen only
            // on the hit that first takes health to zero or below; later hits on the corpse add
            // nothing.
            if (IsAlive && Health <= 0) {
                player.AddKill();
                IsAlive = false;
                Killed();
            }
        }

        /// <summary>
        /// Both emitters are moved to the current Position before their effects are created, so the
        /// bursts start where the zombie died. Blood is added before chunks, which Draw relies on
        /// when it reads entities[0] and entities[1].
        /// </summary>
        public override void Killed() {
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
            AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);
            float x = Position.X;
            float y = Position.Y;
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y));
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y));

            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch) {
            spriteBatch.Draw(Light, this.ScreenPosition, null, AuraColor, Rotation, LightOrigin, BTZ._SCALE, SpriteEffects.None, 1);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            // After death the sprite is skipped. If effects exist, the batch is restarted with
            // additive blending to draw both effects, then begun again with defaults so the End
            // below still pairs with a Begin.
            if (!IsAlive) {
                if (entities.Size > 0) {
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive,
                                                        SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null);
                    ParticleEffect bloodEffect = (ParticleEffect)entities[0];
                    ParticleEffect chunksEffect = (ParticleEffect)entities[1];
                    AxeHelper.DrawParticles(bloodEffect, spriteBatch);
                    AxeHelper.DrawParticles(chunksEffect, spriteBatch);
                    spriteBatch.End();
                    spriteBatch.Begin();
                }
            } else {
                spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, this.ScreenPosition, animations[CurrentAnimation].ClipRectangle,
                                 Color.White, Rotation, animations[CurrentAnimation].Origin, Scale * BTZ._SCALE, SpriteEffects.None, 1.0f);

                // When IsHigh, the same frame is drawn a second time over the white pass, tinted
                // with DrawColor.
                if (IsHigh) {
                    spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, this.ScreenPosition, animations[CurrentAnimation].ClipRectangle,
                                     DrawColor, Rotation, animations[CurrentAnimation].Origin, Scale * BTZ._SCALE, SpriteEffects.None, 1.0f);
                }
            }
            spriteBatch.End();

            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Rewinds the fade and restores the opaque aura, so a reused zombie shows its aura at full
        /// alpha again.
        /// </summary>
        public override void Reset() {
            alphaTween.Reset();
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        /// <summary>
        /// Each animation is copied into a new Animation keyed 0, 1, 2 and so on in the
        /// dictionary's enumeration order, so the clone's Update advances its own copies. The
        /// constructor rolls fresh random speeds, which the initializer then overwrites with this
        /// zombie's speeds.
        /// </summary>
        public override Enemy Clone() {
            Dictionary<int,Animation> anim = new Dictionary<int, Animation>();
            int count = 0;
            foreach (Animation a in new List<Animation>(animations.Values)) {
                Animation newA = new Animation(a.AnimationTexture, a.ClipRectangle, a.Origin, a.FrameList);
                anim.Add(count, newA);
                count++;
            }
            LargeZombie clone = new LargeZombie(anim, Origin, Id) { Light = this.Light, LightOrigin = LightOrigin, MoveSpeedX = this.MoveSpeedX, MoveSpeedY = MoveSpeedY };

            return clone;
        }
    }
}
