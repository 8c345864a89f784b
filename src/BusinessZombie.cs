/*
 * Defines an enemy that chases the player, grunts at random intervals and, on death, bursts into
 * blood and chunk particles while its light aura fades before it is flagged for removal. The
 * constructor sets its stats and configures two particle emitters. Hit detects the fatal blow and
 * calls Killed, which creates one effect per emitter and stores them in a private list. Update and
 * Draw both branch on IsAlive: a living zombie is animated and drawn as a sprite, while a dead one
 * has its particles updated and drawn as an alpha tween fades the aura. Clone builds a fresh
 * instance that shares textures and movement speeds.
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
    /// <summary>
    /// A Business Zombie is a game enemy.
    /// </summary>
    public class BusinessZombie : Enemy
    {
        /// <summary>
        /// One generator per zombie, used for the random move speeds in the constructor and for the
        /// grunt roll in UpdateAudio.
        /// </summary>
        Random rnd;
        ChaseAI chaseAI;

        /// <summary>
        /// Both values are in milliseconds: the counter adds each frame's elapsed milliseconds, and
        /// a grunt roll happens once it passes 14000, which is about every 14 seconds.
        /// </summary>
        float TIME_PER_GRUNT = 14000;
        float TIME_PER_GRUNT_COUNTER = 0;


        // tween alpha
        Tween alphaTween = new Tween(0, 255, 1.8f);

        // ether!
        ParticleEmitter emitterBlood;
        ParticleEmitter emitterChunks;
        EntityList entities;

        // audio
        Audio grunt, ether;

        /// <summary>
        /// Light tint used by DrawToLightMap. Update rewrites only its alpha, and Reset copies the
        /// default back in; Color is a value type, so those alpha writes never touch
        /// defaultAuraColor.
        /// </summary>
        public Color defaultAuraColor = Color.DarkSalmon;
        public Color AuraColor = Color.DarkSalmon;

        /// <summary>
        /// Builds a living zombie with full health and chase AI. The particle emitters are only
        /// configured here and stay idle until Killed places them and creates effects from them.
        /// </summary>
        public BusinessZombie(Dictionary<int, Animation> animations, Vector2 origin, int id)
            : base(animations, origin)
        {
            rnd = new Random();
            Id = id;
            Behavior = new SeparationBehavior(this);

            entities = new EntityList();

            MaxHealth = 400;
            Health = this.MaxHealth;
            // we don't have to set X, we are initially spawned in
            MoveSpeedX = rnd.Next(2, 9) / 10f;
            // rnd.Next(2, 9) returns 2 to 8, so each axis speed is one of 0.2 to 0.8 in steps of
            // 0.1, rolled separately for X and Y.
            MoveSpeedY = rnd.Next(2, 9) / 10f;

            HitRectRef = new Rectangle(0, 0, 80, 80);

            // Score bounds for a kill are 33 to 85; this class does not pick the value between
            // them.
            MinScore = 33;
            MaxScore = 85;

            // The same ChaseAI is kept in chaseAI so that Update can call UpdateChase directly,
            // and it is also exposed through the AI property.
            chaseAI = new ChaseAI(this);
            this.AI = chaseAI;



            #region Ether
            
            
            // Blood emitter: its effects use one of three 64 by 64 cells from zombieBlood1, at x
            // 0, 64 and 128, tinted from a blue palette. Additive blending makes overlapping
            // particles brighter.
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
            emitterBlood.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                                                                    new Color(0, 0, 200),
                                                                    new Color(55, 55, 255),
                                                                    new Color(110, 110, 255),
                                                                    new Color(165, 165, 255),
                                                                    new Color(225, 225, 255)));
            emitterBlood.AddInitializer(new InitializeTile(new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),
                                                             new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
                                                             new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));
            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterBlood.AddInfluence(new InfluenceAlpha(1, 0));
            emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80.0f), new Vec2f(100.0f)));

            // Chunk emitter: set up like the blood one, but with a capacity of 6, bursts of 4,
            // higher velocity arguments (60 to 120 instead of 10 to 90) and six 20 by 20 cells
            // from zombieChunks1 at x 0 to 100.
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
        /// Runs every frame whether the zombie is alive or not, so chasing, animation, particle
        /// updates and audio all continue after death. Elapsed milliseconds are scaled by 0.001 to
        /// seconds for the particle list, so 16 ms becomes 0.016.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            chaseAI.UpdateChase(gameTime); // update position

            animations[this.CurrentAnimation].Update(gameTime);


            // blood emitter udpate
            float dt = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            // UPDATE
            entities.Update(dt);


            // After death the tween advances each frame, and the zombie is flagged for removal
            // only when the tween finishes, which gives the particles and the fade the tween's
            // duration to play out.
            if (IsAlive == false)
            {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete())
                {
                    // we are completely transparent, remove!
                    IsReadyToRemove = true;
                }
            }

            // Aura alpha mirrors the tween: as its value climbs from 0 toward 255 after death, the
            // aura's alpha falls from 255 toward 0, so the light fades in step with the removal
            // timer.
            AuraColor.A = (Byte)(255 - alphaTween.Value);

            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime)
        {
            // The counter keeps running while the zombie is dead, so a grunt can still play during
            // the fade.
            this.TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
            {
                // The counter is set to zero rather than reduced by 14000, so any overshoot is
                // dropped and the next roll comes a full interval later whether or not a grunt
                // played.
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
            // IsAlive is checked first, so only the hit that first takes health to zero or below
            // counts the kill and calls Killed; later hits on the fading body add no kills.
            if (IsAlive && this.Health <= 0)
            {
                player.AddKill();
                this.IsAlive = false;
                this.Killed();
            }
        }

        public override void Killed()
        {
            // The death sound comes from its own queue, separate from the grunt queue that
            // UpdateAudio draws from.
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio(); // get new ether sound
            AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);

            // on death, throw off etherins. Pieces of zombie ether etc. w/e
            float x = this.Position.X;
            float y = this.Position.Y;

            // Both emitters are placed at the zombie's position at the moment of death, so the
            // burst starts where it died.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y)); // no offset range
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y)); // no offset range

            // The order matters: Draw reads entities[0] as the blood effect and entities[1] as the
            // chunk effect.
            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        /// <summary>
        /// Draws the light texture into the light map at the zombie's screen position, tinted by
        /// AuraColor, so the alpha fade set in Update dims the glow after death.
        /// </summary>
        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Light, ScreenPosition, null, AuraColor,
                           Rotation, LightOrigin, BTZ._SCALE, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Calls Begin and End on the SpriteBatch itself, so the caller must pass a batch that is
        /// not already between Begin and End. Every path ends the batch before base.Draw runs.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Opens an alpha-blended batch for the sprite; when the zombie is dead it is closed
            // again right away and replaced by an additive one.
            spriteBatch.Begin(SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.NonPremultiplied); // Alpha blend

            // Draw the emitter, doing necessary begin, end methods from here
            if (this.IsAlive == false)
            {
                // While the zombie is dead and the death effects exist, the body sprite is skipped
                // and only the two particle effects are drawn.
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
                    // Reopens a default batch only so that the End call below has a matching
                    // Begin.
                    spriteBatch.Begin();
                }
            }
            else
            {
                // A living zombie's current animation frame is drawn untinted. If IsHigh is set,
                // the same frame is drawn again on top, tinted with DrawColor.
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
        /// Restores the fade state for reuse: rewinding the tween makes the aura opaque again on
        /// the next Update, and the aura colour is copied back before Enemy's own reset runs.
        /// </summary>
        public override void Reset()
        {
            alphaTween.Reset();
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        /// <summary>
        /// Makes a new zombie using this one as a template. Each animation is rebuilt starting at
        /// frame 0, sharing the source's texture, clip rectangle, origin and frame list, and stored
        /// under keys renumbered 0, 1, 2 in enumeration order.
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


            // The constructor rolls new random speeds and sets full health. The initializer then
            // overwrites the speeds with this zombie's, so the clone moves at the same pace, and
            // it copies the light texture and origin that DrawToLightMap uses.
            return new BusinessZombie(newAnimations, this.Origin, this.Id)
            {

                Light = this.Light,
                LightOrigin = this.LightOrigin,
                MoveSpeedX = this.MoveSpeedX,
                MoveSpeedY = this.MoveSpeedY,
            };
        }




    }
}
