/*
 * Defines a lighter enemy than the blood-and-chunk zombie pattern it shares: it chases, grunts at
 * random intervals, and on death bursts into white blood and blue chunk particles while its white
 * aura fades. The constructor sets its stats and configures two emitters that stay idle until
 * Killed. Hit detects the fatal blow, and Killed stores one effect per emitter in a private list
 * that Update advances and Draw renders by position. IsAlive decides whether Draw shows the sprite
 * or the particles, and whether Update advances the fade tween that ends with the removal flag.
 * Clone builds a fresh SkeletonZombie that shares textures and speeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BTZ
{
    public class SkeletonZombie : Enemy
    {
        /// <summary>
        /// Per-instance generator, used for the movement speeds and for the grunt roll.
        /// </summary>
        Random rnd;
        ChaseAI chaseAI;

        /// <summary>
        /// Interval and running counter in milliseconds; a grunt roll happens once the counter
        /// passes 14000.
        /// </summary>
        float TIME_PER_GRUNT = 14000;
        float TIME_PER_GRUNT_COUNTER = 0;

        /// <summary>
        /// White with full alpha, because the three-argument Color constructor sets alpha to 255.
        /// Reset copies it into AuraColor; since Color is a value type, the alpha writes in Update
        /// never change it.
        /// </summary>
        Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);

        // tween alpha
        Tween alphaTween = new Tween(0, 255, 1.8f);

        // ether!
        ParticleEmitter emitterBlood;
        ParticleEmitter emitterChunks;
        EntityList entities;

        // audio
        Audio grunt, ether;

        /// <summary>
        /// Sets up a living skeleton with 140 health, chase AI, and emitters that only fire when
        /// Killed gives them a position.
        /// </summary>
        public SkeletonZombie(Dictionary<int, Animation> animations, Vector2 origin, int id)
            : base(animations, origin)
        {
            rnd = new Random();
            Id = id;
            Behavior = new SeparationBehavior(this);

            entities = new EntityList();

            MaxHealth = 140;
            Health = this.MaxHealth;
            // we don't have to set X, we are initially spawned in
            MoveSpeedX = rnd.Next(2, 9) / 8f;
            // rnd.Next(2, 9) gives 2 to 8, and dividing by 8 makes each axis speed one of 0.25 to
            // 1.0 in steps of 0.125; for example, 5 gives 0.625.
            MoveSpeedY = rnd.Next(2, 9) / 8f;

            // The reference hit rectangle is 50 by 50.
            HitRectRef = new Rectangle(0, 0, 50, 50);

            // Score bounds for a kill are 15 to 50.
            MinScore = 15;
            MaxScore = 50;

            // Kept in chaseAI for the direct UpdateChase call in Update, and also exposed through
            // the AI property.
            chaseAI = new ChaseAI(this);
            this.AI = chaseAI;


            #region Ether

            // Blood emitter: its particles are tinted plain white and use the three 64 by 64 cells
            // of zombieBlood1, drawn with additive blending.
            emitterBlood = new ParticleEmitter();
            emitterBlood.Factory = FullParticle.Factory; // The particle type
            emitterBlood.Renderer = FullParticle.Renderer; // The renderer
            emitterBlood.Blend = BlendState.Additive; // What blend mode to use
            emitterBlood.Capacity = new Rangei(8); // Maximum effect capacity (MIN - MAX) of particles
            emitterBlood.BurstAmount = new Rangei(5); 
            emitterBlood.BurstCapacity = new Rangei(2);
            emitterBlood.ParticleLife = new Rangef(0.5f); // Particle life
            emitterBlood.Volume = new VolumeEllipse(3); // Initial particle volume offset
            emitterBlood.Velocity = new VelocityDirectional(0, 6.28f, 10, 90); // Initial particle velocity

            // Add some initializers:
            emitterBlood.AddInitializer(new InitializeColor(new Color(255, 255, 255)));
            emitterBlood.AddInitializer(new InitializeTile(new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
                                                             new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
                                                             new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));
            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterBlood.AddInfluence(new InfluenceAlpha(1, 0));
            emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80.0f), new Vec2f(100.0f)));

            // Chunk emitter: it differs from blood in its smaller capacity and burst, faster
            // velocity arguments, a blue palette, and six 20 by 20 cells from zombieChunks1.
            emitterChunks = new ParticleEmitter();
            emitterChunks.Factory = FullParticle.Factory; // The particle type
            emitterChunks.Renderer = FullParticle.Renderer; // The renderer
            emitterChunks.Blend = BlendState.Additive; // What blend mode to use
            emitterChunks.Capacity = new Rangei(6); // Maximum effect capacity (MIN - MAX) of particles
            emitterChunks.BurstAmount = new Rangei(4);
            emitterChunks.BurstCapacity = new Rangei(2);
            emitterChunks.ParticleLife = new Rangef(0.5f); // Particle life
            emitterChunks.Volume = new VolumeEllipse(3); // Initial particle volume offset
            emitterChunks.Velocity = new VelocityDirectional(0, 6.28f, 60, 120); // Initial particle velocity

            // Add some initializers:
            emitterChunks.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                                                                    new Color(0, 0, 200),
                                                                    new Color(55, 55, 255),
                                                                    new Color(110, 110, 255),
                                                                    new Color(165, 165, 255),
                                                                    new Color(225, 225, 255)));

            emitterChunks.AddInitializer(new InitializeTile(new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                                                                        new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                                                                        new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),
                                                                        new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),
                                                                        new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),
                                                                        new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)));
            emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterChunks.AddInfluence(new InfluenceAlpha(1, 0));
            emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10.0f), new Vec2f(20.0f)));
            #endregion

        }


        /// <summary>
        /// Runs whether the zombie is alive or dead, so chasing, animation, particles and audio
        /// continue after death. The particle list receives seconds, computed from elapsed
        /// milliseconds times 0.001.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            chaseAI.UpdateChase(gameTime); // update position

            animations[this.CurrentAnimation].Update(gameTime);


            // blood emitter udpate
            float dt = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            // UPDATE
            entities.Update(dt);


            // After death the tween advances each frame, and removal is flagged only when the
            // tween completes.
            if (IsAlive == false)
            {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete())
                {
                    // we are completely transparent, remove!
                    IsReadyToRemove = true;
                }
            }

            // Alpha is 255 minus the tween value, so the aura is opaque while the tween sits at 0
            // and transparent once it reaches 255.
            AuraColor.A = (Byte)(255 - alphaTween.Value);

            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime)
        {
            this.TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
            // Once 14 seconds have built up, the counter drops back to zero, discarding any
            // overshoot, and a roll of 0 to 9 below 4 plays a grunt.
            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
            {
                TIME_PER_GRUNT_COUNTER = 0;
                if (rnd.Next(0, 10) < 4) // 40% chance to play a grunt every 14 seconds.
                {
                    grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
                    AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
                }
            }
        }

        /// <summary>
        /// When a zombie is hit by a game object (Bullet like thing)
        /// </summary>
        /// <param name="p"></param>
        public override void Hit(Player player, Projectile p)
        {
            base.Hit(player, p);
            // Guarding on IsAlive means the kill is counted and Killed is called only on the first
            // hit that leaves health at zero or below.
            if (IsAlive && this.Health <= 0)
            {
                player.AddKill();
                this.IsAlive = false;
                this.Killed();
            }
        }

        public override void Killed()
        {
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio(); // get new ether sound
            AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);

            // on death, throw off etherins. Pieces of zombie ether etc. w/e
            float x = this.Position.X;
            float y = this.Position.Y;

            // Puts both emitters at the current position so the burst starts where the skeleton
            // died.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y)); // no offset range
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y)); // no offset range

            // Blood is added first and chunks second, which is the order Draw relies on when it
            // reads index 0 and index 1.
            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        /// <summary>
        /// Its aura tint carries the faded alpha from Update, so the light dims after death.
        /// </summary>
        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Light, ScreenPosition, null, AuraColor,
                           Rotation, LightOrigin, BTZ._SCALE, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Opens and closes its own batches, so it must not be called while the batch is already
        /// begun. The batch is ended before base.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.NonPremultiplied); // Alpha blend

            // Draw the emitter, doing necessary begin, end methods from here
            if (this.IsAlive == false)
            {
                // A dead skeleton with spawned effects draws only particles, in an additive batch
                // that swaps out the alpha-blended one.
                if (entities.Size > 0)
                {
                    spriteBatch.End();
                    // begin the blood
                    spriteBatch.Begin(SpriteSortMode.Deferred,
                                        BlendState.Additive,
                                        SamplerState.LinearClamp,
                                        DepthStencilState.None,
                                        RasterizerState.CullCounterClockwise,
                                        null);
                    // DRAW ENTITIES
                    ParticleEffect eBlood = (ParticleEffect)entities[0];
                    ParticleEffect eChunks = (ParticleEffect)entities[1];
                    AxeHelper.DrawParticles(eBlood, spriteBatch);
                    AxeHelper.DrawParticles(eChunks, spriteBatch);
                    spriteBatch.End();
                    // A default Begin here keeps the shared End below balanced.
                    spriteBatch.Begin();
                }
            }
            else
            {
                // A living skeleton draws its current frame in white, then again in DrawColor on
                // top when IsHigh is set.
                spriteBatch.Draw(animations[this.CurrentAnimation].AnimationTexture, ScreenPosition, animations[this.CurrentAnimation].ClipRectangle, Color.White,
                            Rotation, animations[this.CurrentAnimation].Origin, this.Scale * BTZ._SCALE, SpriteEffects.None, 1f);
                // only if the enemy is a high traveller do we draw red
                if (this.IsHigh == true)
                {
                    spriteBatch.Draw(animations[this.CurrentAnimation].AnimationTexture, ScreenPosition, animations[this.CurrentAnimation].ClipRectangle, this.DrawColor,
                            Rotation, animations[this.CurrentAnimation].Origin, this.Scale * BTZ._SCALE, SpriteEffects.None, 1f);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime, spriteBatch);
        }


        /// <summary>
        /// Rewinds the fade and restores the white aura before the base reset.
        /// </summary>
        public override void Reset()
        {
            alphaTween.Reset();
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        /// <summary>
        /// Rebuilds every animation from frame 0 under keys renumbered 0, 1, 2, then creates a new
        /// SkeletonZombie.
        /// </summary>
        public override Enemy Clone()
        {
            Dictionary<int, Animation> newAnimations = new Dictionary<int, Animation>();
            int counter = 0;
            foreach (Animation animation in animations.Values)
            {
                Animation animCopy = new Animation(animation.AnimationTexture, animation.ClipRectangle, animation.Origin, animation.FrameList, 0);
                newAnimations.Add(counter, animCopy);
                counter++;
            }


            // The initializer replaces the constructor's freshly rolled speeds with this
            // instance's speeds and copies the light texture and origin.
            return new SkeletonZombie(newAnimations, this.Origin, this.Id)
            {

                Light = this.Light,
                LightOrigin = this.LightOrigin,
                MoveSpeedX = this.MoveSpeedX,
                MoveSpeedY = this.MoveSpeedY,
            };
        }




    }
}
