/*
 * Defines a boss enemy with a large health pool. It chases its target, draws a rotating and
 * pulsing aura into the light map, and sometimes grunts. When Hit brings health to zero while the
 * boss is alive, Killed plays a sound and places one blood and one chunk particle effect at the
 * boss's position. After death, Update advances those effects and an alpha tween that fades the
 * aura, and flags the boss for removal when that tween completes. Draw switches from the sprite
 * and life bar to the particles. Clone builds a new boss with copied animations.
 */
using System;
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BTZ {
    public class EvilBoss : Enemy {
        System.Random rnd;

        #region Fields

        ChaseAI chaseAI;
        ParticleEmitter emitterBlood;
        ParticleEmitter emitterChunks;
        EntityList entities;
        Audio grunt,ether;
        /// <summary>
        /// Kept unchanged so that Reset can restore AuraColor after the death fade has lowered its
        /// alpha.
        /// </summary>
        Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        /// <summary>
        /// This tween only advances once the boss is dead. Its completion is what marks the boss
        /// ready to be removed.
        /// </summary>
        protected Tween alphaTween = new Tween(0f, 255f, 1.8f);
        /// <summary>
        /// Runs from 0 to 6.28 radians, about one full turn. Update resets it when it completes, so
        /// the aura keeps spinning. The scale tween below loops the same way.
        /// </summary>
        Tween auraRotationTween = new Tween(0f, 6.28f, 12f, new Function(Function.Log10));
        Tween auraScaleTween = new Tween(1f, 1.3f, 2f, new Function(Function.PingPong));
        int lifeBarWidth = 40;
        Rectangle lifeSourceRect = new Rectangle(0, 0, 40, 3);
        Vector2 lifeSourceBarOffset = new Vector2(-35, -47);

        /// <summary>
        /// Milliseconds between grunt chances, and the elapsed-time counter checked against it.
        /// </summary>
        float TIME_PER_GRUNT = 7000;
        float TIME_PER_GRUNT_COUNTER = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the boss's stats, its behavior and chase AI, and both particle emitters once.
        /// Killed later only moves the emitters and creates effects from them.
        /// </summary>
        public EvilBoss(Dictionary<int, Animation> animations, Vector2 origin,int id)
            : base(animations, origin) {
            IsBoss = true;
            rnd = new Random();
            Id = id;
            MAX_MOVE_SPEED = new Vector2(1.2f, 1.2f);
            MIN_MOVE_SPEED = new Vector2(-1.2f, -1.2f);
            Behavior = new BloodLustBehavior(this);
                entities = new EntityList();
            MaxHealth = 25000;
            Health = MaxHealth;
            MoveSpeedX = 1.5f;
            MoveSpeedY = 1.5f;
            HitRectRef = new Rectangle(0, 0, 100, 100);
            IsHigh = true;
            MinScore = 20;
            MaxScore = 75;

            chaseAI = new ChaseAI(this);
            AI = chaseAI;

            //BLOOD
            emitterBlood = new ParticleEmitter();
            // The blood emitter uses additive blending and 64 by 64 tiles from the blood texture.
            // Its particles fade their alpha from 1 to 0 and grow in size over their 1.2 second
            // life.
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
                new Color(0x00, 0x00, 0xff),
                new Color(0x00, 0x00, 0xc8),
                new Color(0x37, 0x37, 0xff),
                new Color(0x6E, 0x6E, 0xff),
                new Color(0xA5, 0xA5, 0xff),
                new Color(0xE1, 0xE1, 0xff)));

            emitterBlood.AddInitializer(new InitializeTile(
                new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
                new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
                new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));

            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));

            emitterBlood.AddInfluence(new InfluenceAlpha(1, 0));

            emitterBlood.AddInfluence(
                new InfluenceSize(new Vec2f(80), new Vec2f(100)));

            //CHUNKS
            emitterChunks = new ParticleEmitter();
            // The chunk emitter shares the blood emitter's color set. It uses smaller 20 by 20
            // tiles from the chunk texture and a shorter .5 second life.
            emitterChunks.Factory = FullParticle.Factory;
            emitterChunks.Renderer = FullParticle.Renderer;

            emitterChunks.Blend = BlendState.Additive;

            emitterChunks.Capacity = new Rangei(6);
            emitterChunks.BurstAmount = new Rangei(4);
            emitterChunks.BurstCapacity = new Rangei(2);
            emitterChunks.ParticleLife = new Rangef(.5f);

            emitterChunks.Volume = new VolumeEllipse(3);
            emitterChunks.Velocity = new VelocityDirectional(0, 6.28f, 60, 120);

            emitterChunks.AddInitializer(new InitializeColor(
            new Color(0x00, 0x00, 0xff),
            new Color(0x00, 0x00, 0xc8),
            new Color(0x37, 0x37, 0xff),
            new Color(0x6E, 0x6E, 0xff),
            new Color(0xA5, 0xA5, 0xff),
            new Color(0xE1, 0xE1, 0xff)));

            emitterChunks.AddInitializer(new InitializeTile(
                new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)));

            emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));

            emitterChunks.AddInfluence(new InfluenceAlpha(1, 0));

            emitterChunks.AddInfluence(
                new InfluenceSize(new Vec2f(10), new Vec2f(20)));

        }
        #endregion

        #region Reset
        public override void Reset() {
            alphaTween.Reset();
            // Restores the full aura color, including alpha, and restarts the fade, so that a
            // reused boss is visible again.
            AuraColor = new Color(defaultAuraColor.R, defaultAuraColor.G, defaultAuraColor.B, defaultAuraColor.A);
            base.Reset();
        }
        #endregion

        #region Update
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
            // Converts milliseconds to seconds for the particle entities: 16 ms gives 0.016.
            float dt = gameTime.ElapsedGameTime.Milliseconds *.001f;

            entities.Update(dt);

            if (!IsAlive) {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete()) {
                    IsReadyToRemove = true;
                }
            }
            // Sets the aura's alpha to the complement of the fade value. For example, a value of
            // 64 gives 191, and 255 gives 0, which makes the aura invisible.
            AuraColor.A = (byte)(255 - alphaTween.Value);
            UpdateAudio(gameTime);
            base.Update(gameTime);
        }
        #endregion

        #region UpdateAudio
        /// <summary>
        /// Accumulates milliseconds and, once past 7000, zeroes the counter and rolls for a grunt.
        /// </summary>
        public void UpdateAudio(GameTime gameTime) {
            TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
            if(TIME_PER_GRUNT_COUNTER>TIME_PER_GRUNT) {
                TIME_PER_GRUNT_COUNTER = 0;
                // Next(0, 10) returns 0 through 9, so values 0 to 3 give a 4 in 10 chance of a
                // grunt on each check.
                if(rnd.Next(0, 10)<4) {
                    grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
                    AudioManager.Play(grunt,BathSaltZombiesAudio.Zombie,4);
                }
            }
        }
        #endregion

        #region Hit
        public override void Hit(Player player,Projectile p) {
            base.Hit(player,p);
            if (IsAlive) {
                // The IsAlive check makes the kill credit and Killed run only once. Later hits on
                // a dead boss do nothing here.
                if (Health <= 0) {
                    player.AddKill();
                    IsAlive = false;
                    Killed();
                }
            }
        }
        #endregion

        #region Killed
        public override void Killed() {
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
            AudioManager.Play(ether,BathSaltZombiesAudio.Zombie,4);
            float px = Position.X;
            float py = Position.Y;

            // Both emitters are moved to the boss's current position before their effects are
            // created, so the burst appears where the boss died.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(px, py));
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(px, py));

            // Blood is added first and chunks second. Draw reads them back by index 0 and 1.
            entities.Add<ParticleEffect>(emitterBlood.Create());
            entities.Add<ParticleEffect>(emitterChunks.Create());
        }
        #endregion

        #region LightMap
        /// <summary>
        /// Draws the light texture tinted with AuraColor, rotated and scaled by the looping aura
        /// tweens, so the glow spins, pulses and fades with the death alpha.
        /// </summary>
        public override void DrawToLightMap(SpriteBatch spriteBatch) {
            spriteBatch.Draw(
                Light,
                ScreenPosition,
                null,
                AuraColor,
                auraRotationTween.Value,
                LightOrigin,
                auraScaleTween.Value * BTZ._SCALE,
                SpriteEffects.None,
                1);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
            // Once dead, the boss sprite is no longer drawn. If particle effects exist, the normal
            // batch is ended, reopened with additive blending for the particles, and then reopened
            // plainly, so that the final End still has a matching Begin.
            if (!IsAlive) {
                //DRAW PARTICLES
                if (entities.Size > 0) {
                    //END SPRITE BATCH
                    spriteBatch.End();

                    //START SPRITE BATCH FOR PARTICLES
                    spriteBatch.Begin(
                        SpriteSortMode.FrontToBack,
                        BlendState.Additive,
                        SamplerState.LinearClamp,
                        DepthStencilState.None,
                        RasterizerState.CullCounterClockwise,
                        null);

                    ParticleEffect effect0 = (ParticleEffect)entities[0];
                    ParticleEffect effect1 = (ParticleEffect)entities[1];
                    AxeHelper.DrawParticles(effect0, spriteBatch);
                    AxeHelper.DrawParticles(effect1, spriteBatch);

                    //END SPRITE BATCH OF PARTICLES
                    spriteBatch.End();

                    //START SPRITE BATCH FOR NON PARTICLES
                    spriteBatch.Begin();
                }
            } else {
                // The alive branch draws the sprite. When IsHigh is set, it also draws a second
                // pass tinted with DrawColor on top.
                spriteBatch.Draw(
                animations[CurrentAnimation].AnimationTexture,
                ScreenPosition,
                animations[CurrentAnimation].ClipRectangle,
                Color.White,
                Rotation,
                animations[CurrentAnimation].Origin,
                Scale*BTZ._SCALE,
                SpriteEffects.None,
                1);
                    if (IsHigh) {
                        spriteBatch.Draw(
                           animations[CurrentAnimation].AnimationTexture,
                            ScreenPosition,
                            animations[CurrentAnimation].ClipRectangle,
                            DrawColor,
                            Rotation,
                            animations[CurrentAnimation].Origin,
                            Scale*BTZ._SCALE,
                            SpriteEffects.None,
                            1);
                }
                // Scales the 40-unit bar by the share of health left. For example, 12500 of 25000
                // gives 20.
                float val = (lifeBarWidth * Health) / MaxHealth;
                // A value between 0 and 1 is raised to 1, so a nearly dead boss still shows a
                // sliver of bar.
                int width = (int)((val < 1 && val > 0) ? 1 : val);
                // Shifts the bar right by the lost width so that its right edge stays fixed. At
                // width 20, dif is 20.
                int dif = lifeBarWidth - width;
                lifeSourceRect.X = (int)(ScreenPosition.X + (lifeSourceBarOffset.X + dif)*BTZ._SCALE);
                lifeSourceRect.Y = (int)(ScreenPosition.Y + lifeSourceBarOffset.Y*BTZ._SCALE);
                lifeSourceRect.Width = width;

                spriteBatch.Draw(BTZ.lifeTexture, lifeSourceRect, Color.White);
            }
            spriteBatch.End();
            base.Draw(gameTime, spriteBatch);
        }
        #endregion
        #region Clone
        /// <summary>
        /// Builds a new EvilBoss through the constructor, so health, AI and emitters are fresh.
        /// Light, light origin and move speeds are then copied over the constructor's defaults.
        /// </summary>
        public override Enemy Clone() {
            Dictionary<int, Animation> newDictionary = new Dictionary<int, Animation>();
            int count = 0;
            foreach (Animation anim in animations.Values) {
                // Each animation gets a new Animation over the same texture, clip, origin and
                // frame list. Keys are numbered from 0 in the source dictionary's enumeration
                // order.
                Animation newAnimation = new Animation(anim.AnimationTexture, anim.ClipRectangle, anim.Origin, anim.FrameList, 0);
                newDictionary.Add(count, newAnimation);
                count++;
            }
            return new EvilBoss(newDictionary, Origin,Id) {
                Light = Light,
                LightOrigin = LightOrigin,
                MoveSpeedX = MoveSpeedX,
                MoveSpeedY = MoveSpeedY
                
            };
        }
        #endregion
    }
}
