/*
 * An enemy that chases, makes sounds and fades out when it dies. Each frame, Update moves it
 * through the chase AI, plays its animation, advances any death particle effects and, after death,
 * drives a fade tween. That tween sets the aura alpha, and the aura is drawn on the light map. Hit
 * detects the killing blow and calls Killed, which plays a death sound and spawns one blood effect
 * and one chunk effect. Draw then renders those two effects in place of the sprite until the fade
 * completes and the enemy is flagged for removal.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BTZ
{
    public class BasicZombie : Enemy
    {
        /// <summary>
        /// Each instance gets its own generator; it is used for the starting speeds and the grunt
        /// odds.
        /// </summary>
        private Random rnd;
        private ChaseAI chaseAI;
        /// <summary>
        /// The grunt interval is in milliseconds, because the counter below adds elapsed
        /// milliseconds.
        /// </summary>
        private float TIME_PER_GRUNT = 14000f;
        private float TIME_PER_GRUNT_COUNTER = 0f;

        private ParticleEmitter emitterBlood;
        private ParticleEmitter emitterChunks;
        /// <summary>
        /// Runs from 0 to 255 only after death; Update turns its value into the aura alpha as 255
        /// minus the value. It is protected so that subclasses can reset it.
        /// </summary>
        protected Tween alphaTween = new Tween(0f, 255f, 1.8f);
        /// <summary>
        /// Holds the particle effects made by Killed: the blood effect at index 0 and the chunks at
        /// index 1, which is the order Draw reads them in.
        /// </summary>
        private EntityList entities;
        private Audio grunt;
        private Audio ether;


        /// <summary>
        /// This is kept apart from AuraColor so that Reset can restore the colour after the fade
        /// has changed AuraColor's alpha.
        /// </summary>
        private Color defaultAuraColor = new Color(Color.DarkViolet.R,
            Color.DarkViolet.G,
            Color.DarkViolet.B);

        public Color AuraColor = new Color(Color.DarkViolet.R,
            Color.DarkViolet.G,
            Color.DarkViolet.B);

        public BasicZombie(Dictionary<int, Animation> animations, Vector2 origin, int id) : base(animations, origin)
        {
            rnd = new Random();
            Id = id;
            this.Behavior = new SeparationBehavior(this);
            entities = new EntityList();
            MaxHealth = 100;
            Health = MaxHealth;
            // Next excludes its upper bound, so each axis speed is one of 0.2, 0.3 and so on up to
            // 0.8, picked on its own for X and Y.
            MoveSpeedX = rnd.Next(2, 9) / 10f;
            MoveSpeedY = rnd.Next(2, 9) / 10f;
            HitRectRef = new Rectangle(
                   0,
                   0,
                   70,
                   70);
            this.MinScore = 7;
            this.MaxScore = 35;

            chaseAI = new ChaseAI(this);
            this.AI = chaseAI;
            emitterBlood = new ParticleEmitter();
            emitterBlood.Factory = FullParticle.Factory;
            emitterBlood.Renderer = FullParticle.Renderer;
            emitterBlood.Blend = BlendState.Additive;
            emitterBlood.Capacity = new Rangei(8);
            emitterBlood.BurstAmount = new Rangei(5);
            emitterBlood.BurstCapacity = new Rangei(2);
            emitterBlood.ParticleLife = new Rangef(0.5f);
            emitterBlood.Volume = new VolumeEllipse(3);
            emitterBlood.Velocity = (new VelocityDirectional(0.0f, 6.28f, 10.0f, 90f));
            emitterBlood.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                                                          new Color(0, 0, 200),
                                                          new Color(55, 55, 255),
                                                          new Color(110, 110, 255),
                                                          new Color(165, 165, 255),
                                                          new Color(225, 225, 255)));
            emitterBlood.AddInitializer(
                new InitializeTile(new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
                                   new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
                                   new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));
            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterBlood.AddInfluence(new InfluenceAlpha(1.0f, 0.0f));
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
            emitterChunks.Velocity = (new VelocityDirectional(0.0f, 6.28f, 60.0f, 120f));
            emitterChunks.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                                                          new Color(0, 0, 200),
                                                          new Color(55, 55, 255),
                                                          new Color(110, 110, 255),
                                                          new Color(165, 165, 255),
                                                          new Color(225, 225, 255)));
            emitterChunks.AddInitializer(
                new InitializeTile(new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                                   new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                                   new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),
                                   new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),
                                   new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),
                                   new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)));
            emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterChunks.AddInfluence(new InfluenceAlpha(1.0f, 0.0f));
            emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10f), new Vec2f(20f)));
        }

        public override void Update(GameTime gameTime)
        {
            // Elapsed milliseconds are scaled by 0.001 so that the particle entities advance in
            // seconds.
            chaseAI.UpdateChase(gameTime);
            animations[CurrentAnimation].Update(gameTime);
            float elapsedTime = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            entities.Update(elapsedTime);
            // The fade tween only advances once the zombie is dead. When it finishes, the zombie
            // is marked for removal.
            if (!IsAlive)
            {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete())
                {
                    IsReadyToRemove = true;
                }
            }
            // While alive the tween has not advanced, so the aura keeps its starting alpha. After
            // death, the alpha falls toward 0 as the value nears 255.
            this.AuraColor.A = (byte)(255f - alphaTween.Value);
            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime)
        {
            // Time is added every frame. On the first frame the total passes 14000 ms, the counter
            // goes back to zero and there is one roll for a grunt.
            TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
            {
                TIME_PER_GRUNT_COUNTER = 0;
                // Next(0, 10) gives 0 to 9, so the values 0 to 3 play a grunt: a 4 in 10 chance
                // per interval.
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
            // IsAlive is cleared right away, so hits that land after the killing blow do not add a
            // second kill or call Killed again.
            if (IsAlive && Health <= 0)
            {
                player.AddKill();
                this.IsAlive = false;
                Killed();
            }
        }

        public override void Killed()
        {
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
            AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);

            float x = Position.X;
            float y = Position.Y;
            // Both emitters spawn at the zombie's current position. Each Create call adds one
            // effect, so a single kill leaves exactly two entities.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y));
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y));
            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            // AuraColor carries the death fade in its alpha, so the light under the zombie dims
            // along with it.
            spriteBatch.Draw(this.Light, ScreenPosition, null, AuraColor, Rotation, LightOrigin, BTZ._SCALE, SpriteEffects.None, 1.0f);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Dead zombies draw only their particles. That needs an additive batch, so the first
            // batch is ended and reopened as additive. A plain Begin follows so that the shared
            // End below still closes an open batch. A dead zombie with no effects draws nothing.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
            if (!IsAlive)
            {
                if (entities.Size > 0)
                {
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null);
                    // This cast depends on Killed having added the blood and chunk effects in that
                    // order.
                    ParticleEffect e1 = (ParticleEffect)entities[0];
                    ParticleEffect e2 = (ParticleEffect)entities[1];
                    AxeHelper.DrawParticles(e1, spriteBatch);
                    AxeHelper.DrawParticles(e2, spriteBatch);
                    spriteBatch.End();
                    spriteBatch.Begin();
                }
                
            }
            else
            {
                spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, ScreenPosition
                    , animations[CurrentAnimation].ClipRectangle, Color.White, Rotation, animations[CurrentAnimation].Origin
                    , Scale*BTZ._SCALE, SpriteEffects.None, 1.0f);
                // The tinted copy is drawn on top of the white frame with the same transform.
                if (IsHigh)
                {
                    spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture, ScreenPosition
                    , animations[CurrentAnimation].ClipRectangle, DrawColor, Rotation, animations[CurrentAnimation].Origin
                    , Scale*BTZ._SCALE, SpriteEffects.None, 1.0f);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime, spriteBatch);
        }

        public override void Reset()
        {
            alphaTween.Reset();
            // Color is a struct, so this copies the default; later alpha changes do not touch
            // defaultAuraColor.
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        public override Enemy Clone()
        {
            // Animations are rebuilt from the reference's texture, clip, origin and frames. They
            // are keyed 0, 1, 2 and so on in the order the dictionary lists its values, not by
            // their original keys.
            Dictionary<int, Animation> newAnimations = new Dictionary<int, Animation>();
            int index = 0;
            foreach(Animation reference in new List<Animation>(animations.Values))
            {
                Animation animation = new Animation(reference.AnimationTexture,reference.ClipRectangle,reference.Origin,reference.FrameList,0);
                newAnimations.Add(index, animation);
                index++;
            }
            // The copy's constructor rolls new random speeds, and the initializer then overwrites
            // them with this zombie's speeds. Health, scores and aura come from the constructor
            // defaults.
            return new BasicZombie(newAnimations,Origin,Id) {Light = this.Light, LightOrigin = this.LightOrigin, 
                MoveSpeedX = this.MoveSpeedX, MoveSpeedY = this.MoveSpeedY};
        }
    }
}
