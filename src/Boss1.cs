/*
 * Defines a boss enemy that chases the player, shows a life bar above itself, grunts now and then,
 * and bursts into blood and chunk particles when killed. The constructor fixes its stats and
 * builds two particle emitters. Hit detects the moment health reaches zero, and Killed then spawns
 * one effect from each emitter into the entities list. Update advances the chase, the animation
 * and those effects, fades the aura once the boss is dead, and flags it for removal when the fade
 * ends. Draw shows either the live sprite with its life bar or the death particles.
 */
using System;
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    public class Boss1 : Enemy
    {
        private Random rnd;
        /// <summary>
        /// Full width of the life bar at full health; Draw shrinks it in proportion to health.
        /// </summary>
        private int lifeBarWidth = 40;
        /// <summary>
        /// Reused on every Draw: X, Y and Width are rewritten each frame, and the height stays 3.
        /// </summary>
        private Rectangle lifeSourceRect = new Rectangle(0, 0, 40, 3);
        /// <summary>
        /// Position of the bar relative to ScreenPosition, multiplied by BTZ._SCALE when placed.
        /// </summary>
        private Vector2 lifeSourceBarOffset = new Vector2(-35, -47);
        /// <summary>
        /// Interval in milliseconds, because UpdateAudio adds ElapsedGameTime.Milliseconds to the
        /// counter.
        /// </summary>
        private float TIME_PER_GRUNT = 7000;
        private float TIME_PER_GRUNT_COUNTER = 0;
        /// <summary>
        /// Runs only after death; as its value climbs toward 255, the aura alpha falls toward zero,
        /// and completion marks the boss for removal.
        /// </summary>
        protected Tween alphaTween = new Tween(0, 255, 1.8f);

        private ChaseAI chaseAI;


        private ParticleEmitter emitterBlood;
        private ParticleEmitter emitterChunks;
        private EntityList entities;

        private Audio grunt;
        private Audio ether;

        /// <summary>
        /// Kept apart from AuraColor so Reset can restore full aura alpha after the death fade
        /// lowered it.
        /// </summary>
        Color defaultAuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        public Color AuraColor = new Color(Color.White.R, Color.White.G, Color.White.B);
        /// <summary>
        /// Rotation angle for the light sprite, from 0 to 6.28 radians (one full turn), eased by a
        /// sine function and restarted by Update each time it completes.
        /// </summary>
        private Tween auraRotationTween = new Tween(0, 6.28f, 2, new Function(Function.Sine));

        public Boss1(Dictionary<int, Animation> animations, Vector2 origin, int id)
            : base(animations, origin)
        {
            // Stats set here are the fresh state that Clone relies on, because Clone copies only
            // animations, light and move speeds.
            IsBoss = true;
            rnd = new Random();
            Id = id;
            MAX_MOVE_SPEED = new Vector2(1.2f, 1.2f);
            MIN_MOVE_SPEED = new Vector2(-1.2f, -1.2f);
            Behavior = new BloodLustBehavior(this);
            entities = new EntityList();
            MaxHealth = 12000;
            Health = MaxHealth;
            MoveSpeedX = 1.5f;
            MoveSpeedY = 1.5f;
            HitRectRef = new Rectangle(0, 0, 100, 100);
            IsHigh = true;
            MinScore = 20;
            MaxScore = 75;

            chaseAI = new ChaseAI(this);
            AI = chaseAI;


            //blood splatter
            emitterBlood = new ParticleEmitter();
            // The blood emitter uses only shades of blue and three 64x64 tiles; its 0 to 6.28
            // angle range spans a full circle.
            emitterBlood.Factory = FullParticle.Factory;
            emitterBlood.Renderer = FullParticle.Renderer;
            emitterBlood.Blend = BlendState.Additive;
            emitterBlood.Capacity = new Rangei(64);
            emitterBlood.BurstAmount = new Rangei(8);
            emitterBlood.BurstCapacity = new Rangei(8);
            emitterBlood.ParticleLife = new Rangef(1.2f);
            emitterBlood.Volume = new VolumeEllipse(3);
            emitterBlood.Velocity = new VelocityDirectional(0, 6.28f, 10.0f, 130.0f);
            emitterBlood.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                new Color(0, 0, 200),
                new Color(55, 55, 255),
                new Color(110, 110, 255),
                new Color(165, 165, 255),
                new Color(225, 225, 255)));
            emitterBlood.AddInitializer(new InitializeTile(
                new Tile(BTZ.zombieBlood1, 0, 0, 64, 64),   
                new Tile(BTZ.zombieBlood1, 64, 0, 64, 64),
                new Tile(BTZ.zombieBlood1, 128, 0, 64, 64)));
            emitterBlood.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterBlood.AddInfluence(new InfluenceAlpha(1.0f, 0.0f));
            emitterBlood.AddInfluence(new InfluenceSize(new Vec2f(80.0f), new Vec2f(100.0f)));


            //chunks
            emitterChunks = new ParticleEmitter();
            emitterChunks.Factory = FullParticle.Factory;
            emitterChunks.Renderer = FullParticle.Renderer;
            emitterChunks.Blend = BlendState.Additive;
            // The chunk emitter is smaller and shorter-lived than the blood emitter and cycles
            // through six 20x20 tiles taken from one strip.
            emitterChunks.Capacity = new Rangei(6);
            emitterChunks.BurstAmount = new Rangei(4);
            emitterChunks.BurstCapacity = new Rangei(2);
            emitterChunks.ParticleLife = new Rangef(0.5f);
            emitterChunks.Volume = new VolumeEllipse(3);
            emitterChunks.Velocity = new VelocityDirectional(0, 6.28f, 60.0f, 120.0f);
            emitterChunks.AddInitializer(new InitializeColor(new Color(0, 0, 255),
                new Color(0, 0, 200),
                new Color(55, 55, 255),
                new Color(110, 110, 255),
                new Color(165, 165, 255),
                new Color(225, 225, 255)));
            emitterChunks.AddInitializer(new InitializeTile(
                new Tile(BTZ.zombieChunks1, 0, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 20, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 40, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 60, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 80, 0, 20, 20),
                new Tile(BTZ.zombieChunks1, 100, 0, 20, 20)));
            emitterChunks.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterChunks.AddInfluence(new InfluenceAlpha(1.0f, 0.0f));
            emitterChunks.AddInfluence(new InfluenceSize(new Vec2f(10.0f), new Vec2f(20.0f)));
        }

        public override void Update(GameTime gameTime)
        {
            // Restarting the tween as soon as it completes keeps the aura turning for as long as
            // the boss exists.
            auraRotationTween.Update(gameTime);
            if (auraRotationTween.IsComplete())
                auraRotationTween.Reset();

            chaseAI.UpdateChase(gameTime);

            animations[CurrentAnimation].Update(gameTime);

            // Converts milliseconds to seconds for the particle entities; a 16 ms frame gives
            // 0.016.
            float deltaTime = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            entities.Update(deltaTime);

            // The alpha tween advances only after death, so the aura keeps its opacity while the
            // boss lives.
            if (!IsAlive)
            {
                alphaTween.Update(gameTime);
                if (alphaTween.IsComplete())
                {
                    IsReadyToRemove = true;
                }
            }

            AuraColor.A = (byte)(255 - alphaTween.Value);
            UpdateAudio(gameTime);
            base.Update(gameTime);
        }

        public void UpdateAudio(GameTime gameTime)
        {
            // Plays a grunt at most once per interval; after 7000 ms the counter resets, and
            // rnd.Next(0, 10) < 4 accepts 4 of its 10 outcomes, a 40% chance.
            TIME_PER_GRUNT_COUNTER += gameTime.ElapsedGameTime.Milliseconds;

            if (TIME_PER_GRUNT_COUNTER > TIME_PER_GRUNT)
            {
                TIME_PER_GRUNT_COUNTER = 0;
                if (rnd.Next(0, 10) < 4) {
                    grunt = BathSaltZombiesAudio.ZombieGruntQueue.GetAudio();
                    AudioManager.Play(grunt, BathSaltZombiesAudio.Zombie, 4);
                }
            }
        }

        public override void Hit(Player player, Projectile p)
        {
            base.Hit(player, p);
            // Checking IsAlive first means AddKill and Killed run once, on the hit that brings
            // health to zero or below, even if later hits land.
            if (IsAlive && Health <= 0)
            {
                IsAlive = false;
                player.AddKill();
                Killed();
            }
        }

        public override void Killed()
        {
            ether = BathSaltZombiesAudio.ZombieEtherQueue.GetAudio();
            AudioManager.Play(ether, BathSaltZombiesAudio.Zombie, 4);
            float x = Position.X;
            float y = Position.Y;
            // Both emitters are anchored at the boss's position at the moment of death.
            emitterBlood.Offset = new Range<Vector2>(new Vec2f(x, y));
            emitterChunks.Offset = new Range<Vector2>(new Vec2f(x, y));

            // Blood goes in first and chunks second; Draw reads the effects back by index 0 and 1
            // in that order.
            entities.Add(emitterBlood.Create());
            entities.Add(emitterChunks.Create());
        }

        public override void DrawToLightMap(SpriteBatch spriteBatch)
        {
            // Rotation comes from the looping aura tween, and AuraColor carries the alpha that
            // fades after death.
            spriteBatch.Draw(Light, ScreenPosition, null, AuraColor, auraRotationTween.Value, LightOrigin, BTZ._SCALE, SpriteEffects.None, 1.0f);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The batch is begun here and ended at the end of the method, so base.Draw is called
            // with no batch open.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            if (!IsAlive)
            {
                // Particles need additive blending, so the batch is restarted for them, then begun
                // again with defaults so that the shared End below stays balanced.
                if (entities.Size > 0)
                {
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null);
                    ParticleEffect pe1 = (ParticleEffect)entities[0];
                    ParticleEffect pe2 = (ParticleEffect)entities[1];
                    AxeHelper.DrawParticles(pe1, spriteBatch);
                    AxeHelper.DrawParticles(pe2, spriteBatch);
                    spriteBatch.End();
                    spriteBatch.Begin();
                }
            }
            else
            {
                spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture,
                    ScreenPosition, animations[CurrentAnimation].ClipRectangle,
                    Color.White, Rotation, animations[CurrentAnimation].Origin, Scale * BTZ._SCALE,
                    SpriteEffects.None, 1.0f);


                // A second pass tinted with DrawColor is layered over the white sprite.
                if (IsHigh)
                {
                    spriteBatch.Draw(animations[CurrentAnimation].AnimationTexture,
                        ScreenPosition, animations[CurrentAnimation].ClipRectangle,
                        DrawColor, Rotation, animations[CurrentAnimation].Origin, Scale * BTZ._SCALE,
                        SpriteEffects.None, 1.0f);
                }


                // Example: Health 6000 of 12000 gives 40 * 6000 / 12000 = 20, so width is 20 and
                // crop is 20, and the bar's left edge moves right by 20 scaled units. Any result
                // strictly between 0 and 1 is raised to 1.
                float scaledWidth = (lifeBarWidth * Health) / MaxHealth;
                int width = (int)((scaledWidth < 1 && scaledWidth > 0) ? 1 : scaledWidth);
                int crop = lifeBarWidth - width;
                lifeSourceRect.X = (int)(ScreenPosition.X + (lifeSourceBarOffset.X + crop) * BTZ._SCALE);
                lifeSourceRect.Y = (int)(ScreenPosition.Y + lifeSourceBarOffset.Y * BTZ._SCALE);
                lifeSourceRect.Width = width;

                spriteBatch.Draw(BTZ.lifeTexture, lifeSourceRect, Color.White);
            }

            spriteBatch.End();
            base.Draw(gameTime, spriteBatch);
        }

        public override void Reset()
        {
            alphaTween.Reset();
            // Color is a struct, so this copies the default values back rather than sharing them.
            AuraColor = defaultAuraColor;
            base.Reset();
        }

        public override Enemy Clone()
        {
            // Each animation is rebuilt, which gives the clone its own playback state. Keys are
            // renumbered 0, 1, 2 and so on in the order the values are enumerated.
            Dictionary<int, Animation> tempDict = new Dictionary<int, Animation>();
            int index = 0;
            foreach (Animation a in new List<Animation>(animations.Values))
            {
                Animation tempAni = new Animation(a.AnimationTexture, a.ClipRectangle, a.Origin, a.FrameList, 0);
                tempDict.Add(index, tempAni);
                index++;
            }

            return new Boss1(tempDict, Origin, Id)
            {
                Light = this.Light,
                LightOrigin = LightOrigin,
                MoveSpeedX = MoveSpeedX,
                MoveSpeedY = MoveSpeedY
            };
        }
    }
}
