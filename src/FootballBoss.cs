/*
 * Defines a boss enemy that chases its target through ChaseAI and grunts at random. It draws a
 * counter-rotating aura on the light map and a life bar above itself. On death it bursts into
 * blood and chunk particles, then fades out. Update drives the aura tweens, the chase, the
 * animation and the particle entities, plus the fade tween after death, which finally flags the
 * boss for removal. Hit detects the killing blow and calls Killed, whose particle effects Draw
 * renders in place of the sprite; Clone builds a fresh boss with copied animations.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    public class FootballBoss : Enemy
    {
        Random rnd;
        ChaseAI chaseAI;
        int lifeBarWidth = 40;
        Rectangle lifeSourceRect = new Rectangle(0, 0, 40, 3);
        Vector2 lifeSourceBarOffset = new Vector2(-35f, -47f);

        /// <summary>
        /// Tint for both aura layers; Update rewrites its alpha every frame from alphaTween.
        /// </summary>
        public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        /// <summary>
        /// Milliseconds between grunt chances, summed in the counter below.
        /// </summary>
        float TIME_PER_GRUNT = 7000;
        float TIME_PER_GRUNT_COUNTER = 0;

        /// <summary>
        /// Advanced only after death; its value is subtracted from 255 to fade the aura, and its
        /// completion marks the boss for removal.
        /// </summary>
        protected Tween alphaTween = new Tween(0, 255, 1.8f);
        /// <summary>
        /// Two full-turn loops in opposite directions with different lengths, so the two aura
        /// layers drift apart.
        /// </summary>
        Tween auraRotationTween1 = new Tween(0, 6.28f, 8f);
        Tween auraRotationTween2 = new Tween(0, -6.28f, 9f);
        Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);

        ParticleEmitter emitterBlood;
        ParticleEmitter emitterChunks;
        EntityList entities;
        Audio grunt, ether;

        public FootballBoss(Dictionary<int, Animation> animations, Vector2 origin, int id)
            : base(animations, origin)
        {
            IsBoss = true;
            rnd = new Random();
            this.Id = id;
            MAX_MOVE_SPEED = new Vector2(1.2f, 1.2f);
            MIN_MOVE_SPEED = new Vector2(-1.2f, -1.2f);
            // The BLOOD_LUST id lets ChaseAI move this boss even while stunned and skips the
            // coasting branch, so direction is recomputed every frame.
            Behavior = new BloodLustBehavior(this);
            entities = new EntityList();
            // 21000 hit points, the value the life bar is scaled against.
            MaxHealth = 2100 * 10;
            Health = MaxHealth;
            MoveSpeedX = 1.5f;
            MoveSpeedY = 1.5f;
            HitRectRef = new Rectangle(0, 0, 100, 100);
            IsHigh = true;
            MinScore = 20;
            MaxScore = 75;
            chaseAI = new ChaseAI(this);
            // chaseAI and AI are the same object, so a TargetPosition set through AI is the one
            // UpdateChase steers toward.
            AI = chaseAI;
            /*** Blood Emitter ***/
            {
                emitterBlood = new ParticleEmitter();
                emitterBlood.Factory = FullParticle.Factory;
                emitterBlood.Renderer = FullParticle.Renderer;
                emitterBlood.Blend = BlendState.Additive;

                // Capacity and burst sizes bound how many blood particles one Create call
                // produces: up to 64, in bursts of 8.
                emitterBlood.Capacity = new Rangei(64);
                emitterBlood.BurstAmount = new Rangei(8);
                emitterBlood.BurstCapacity = new Rangei(8);

                emitterBlood.ParticleLife = new Rangef(1.2f);

                emitterBlood.Volume = new VolumeEllipse(3f);
                emitterBlood.Velocity = new VelocityDirectional(0f, 6.28f, 10f, 130f);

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

                emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
                emitterBlood.AddInfluence(new InfluenceAlpha(1f, 0.0f));

                Vec2f minBlood = new Vec2f(80, 80);
                Vec2f maxBlood = new Vec2f(100, 100);
                emitterBlood.AddInfluence(new InfluenceSize(minBlood, maxBlood));
            }
            /*** Chunks Emitter ***/
            {
                emitterChunks = new ParticleEmitter();
                emitterChunks.Factory = FullParticle.Factory;
                emitterChunks.Renderer = FullParticle.Renderer;
                emitterChunks.Blend = BlendState.Additive;

                // Chunks are far fewer and shorter-lived than blood: at most 6, with a particle
                // life of 0.5 against 1.2.
                emitterChunks.Capacity = new Rangei(6);
                emitterChunks.BurstAmount = new Rangei(4);
                emitterChunks.BurstCapacity = new Rangei(2);

                emitterChunks.ParticleLife = new Rangef(0.5f);

                emitterChunks.Volume = new VolumeEllipse(3f);
                emitterChunks.Velocity = new VelocityDirectional(0f, 6.28f, 60f, 120f);

                emitterChunks.AddInitializer(new InitializeColor(
                  new Color(0, 0, 255),
                  new Color(0, 0, 200),
                  new Color(55, 55, 255),
                  new Color(110, 110, 255),
                  new Color(165, 165, 255),
                  new Color(225, 225, 255)
                ));

                emitterChunks.AddInitializer(new InitializeTile(
                  new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                  new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                  new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),
                  new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),
                  new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),
                  new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)
                ));

                emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
                emitterChunks.AddInfluence(new InfluenceAlpha(1f, 0.0f));

                Vec2f minChunks = new Vec2f(10, 10);
                Vec2f maxChunks = new Vec2f(20, 20);
                emitterChunks.AddInfluence(new InfluenceSize(minChunks, maxChunks));
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Each aura tween restarts when done, so the rotation loops for as long as the boss
            // updates.
            auraRotationTween1.Update(gameTime);
            if (auraRotationTween1.IsComplete())
                auraRotationTween1.Reset();

            auraRotationTween2.Update(gameTime);
            if (auraRotationTween2.IsComplete())
                auraRotationTween2.Reset();

            // The chase moves the boss before the base Update runs at the end of this method.
            chaseAI.UpdateChase(gameTime);
            animations[CurrentAnimation].Update(gameTime);

            // Elapsed milliseconds converted to seconds for the particle entities; 16 ms becomes
            // 0.016.
            float dt = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            entities.Update(dt);

            // After death the fade advances each frame, and the particles keep playing until it
            // completes and the boss is flagged for removal.
            if (!IsAlive)
            {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete())
                {
                    this.IsReadyToRemove = true;
                }
            }

            // While alphaTween sits at its start value of 0 the aura is opaque; as it rises toward
            // 255 after death the aura fades out.
            AuraColor.A = (byte)(255 - alphaTween.Value);
            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime)
        {
            TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
            // Once more than 7000 ms have passed the counter restarts, and rnd.Next(0, 10) below 4
            // plays a grunt, a 4 in 10 chance per interval.
            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
            {
                TIME_PER_GRUNT_COUNTER = 0;
                int rndGrunt = rnd.Next(0, 10);
                if (rndGrunt < 4)
                {
                    grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
                    AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
                }
            }
        }

        public override void Hit(Player player, Projectile p)
        {
            base.Hit(player, p);

            // IsAlive is cleared before Killed, so later hits on a boss at zero health neither add
            // another kill nor replay the death.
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
            float x = this.Position.X;
            float y = this.Position.Y;

            // Both emitters are moved to the boss's current position before each creates its
            // effect.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y));
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y));

            // Blood is added first and chunks second; Draw reads them back as entities 0 and 1 in
            // that order.
            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            // The light and the aura texture are drawn at 1.2 and 1.4 scale, turned by the
            // opposite tweens and tinted with the fading AuraColor.
            spriteBatch.Draw(this.Light,
                ScreenPosition,
                null,
                AuraColor,
                auraRotationTween1.Value,
                LightOrigin,
                1.2f * BTZ._SCALE,
                SpriteEffects.None, 1f);

            spriteBatch.Draw(BTZ.footballBoss2Aura,
                ScreenPosition,
                null,
                AuraColor,
                auraRotationTween2.Value,
                LightOrigin,
                1.4f * BTZ._SCALE,
                SpriteEffects.None, 1f);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            if (!IsAlive)
            {
                // Particles need additive blending, so the first batch is ended, the particles
                // drawn in an additive batch, and a default batch begun again for the closing End.
                if (this.entities.Size > 0)
                {
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive,
                      SamplerState.LinearClamp, DepthStencilState.None,
                      RasterizerState.CullCounterClockwise);
                    ParticleEffect bloodEffect, chunksEffect;
                    bloodEffect = (ParticleEffect)this.entities[0];
                    chunksEffect = (ParticleEffect)this.entities[1];
                    AxeHelper.DrawParticles(bloodEffect, spriteBatch);
                    AxeHelper.DrawParticles(chunksEffect, spriteBatch);
                    spriteBatch.End();
                    spriteBatch.Begin();
                }
            }
            else
            {
                spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture,
                ScreenPosition,
                animations[CurrentAnimation].ClipRectangle,
                Color.White,
                Rotation,
                animations[CurrentAnimation].Origin,
                Scale * BTZ._SCALE,
                SpriteEffects.None, 1f);

                // A second pass tinted with DrawColor lays over the plain white sprite while
                // IsHigh holds, which the constructor sets to true.
                if (IsHigh)
                {
                    spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture,
                    ScreenPosition,
                    animations[CurrentAnimation].ClipRectangle,
                    DrawColor,
                    Rotation,
                    animations[CurrentAnimation].Origin,
                    Scale * BTZ._SCALE,
                    SpriteEffects.None, 1f);
                }

                // The bar is up to 40 pixels wide in proportion to health; at 10500 of 21000 the
                // width is 20.
                float lifeAmount = (lifeBarWidth * (this.Health) / MaxHealth);
                // A positive amount under one pixel is drawn as 1, so a nearly dead boss still
                // shows a sliver.
                int width = (int)(lifeAmount < 1 && lifeAmount > 0 ? 1 : lifeAmount);
                int life = lifeBarWidth - width;
                // The left edge shifts right by the lost width; at _SCALE 1, losing 20 moves X
                // right by 20 while Width drops by 20, so the right end stays put.
                this.lifeSourceRect.X = (int)(ScreenPosition.X + (lifeSourceBarOffset.X + life) * BTZ._SCALE);
                this.lifeSourceRect.Y = (int)(ScreenPosition.Y + (lifeSourceBarOffset.Y) * BTZ._SCALE);
                this.lifeSourceRect.Width = width;

                spriteBatch.Draw(BTZ.lifeTexture, this.lifeSourceRect, Color.White);
            }
            spriteBatch.End();
            base.Draw(gameTime, spriteBatch);

        }

        public override void Reset()
        {
            alphaTween.Reset();
            // Color is a struct, so this copies the white default back, full alpha included.
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        public override Enemy Clone()
        {
            Dictionary<int, Animation> anim = new Dictionary<int, Animation>();
            int j = 0;
            // Animations are copied in the dictionary's enumeration order and renumbered from 0,
            // each new Animation passing 0 as its last argument.
            foreach (Animation source in new List<Animation>(this.animations.Values))
            {
                Animation copy = new Animation(source.AnimationTexture, source.ClipRectangle, source.Origin, source.FrameList, 0);
                anim.Add(j, copy);
                j++;
            }
            // The constructor sets stats, AI, behavior and emitters afresh; only light and move
            // speeds are carried over here.
            FootballBoss boss = new FootballBoss(anim, this.Origin, this.Id);
            boss.Light = this.Light;
            boss.LightOrigin = this.LightOrigin;
            boss.MoveSpeedX = this.MoveSpeedX;
            boss.MoveSpeedY = this.MoveSpeedY;
            return boss;
        }
    }
}
