/*
 * A pickup that either a player or an enemy can acquire. While active it draws a sprite, plus a
 * rotating aura on the light map. When acquired it plays audio, bursts a particle effect at its
 * position, applies a reward and fades out. Position is in world units and is mapped to screen
 * coordinates through BTZ._SCALE and BTZ._OFFSET for drawing and hit testing. Update must run
 * every frame, because it advances the particles and rotation and, after acquisition, drives the
 * fade until IsCompleted turns true.
 */
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;

namespace BTZ
{
    public class BathSalt
    {
        /// <summary>
        /// Type codes index into speeds and pick the tint in the constructor; SPEED_1 keeps the
        /// white default.
        /// </summary>
        public const int SPEED_1 = 0;
        public const int SPEED_2 = 1;
        public const int SPEED_3 = 2;
        public const int SPEED_4 = 3;

        private ParticleEmitter emitterDope;
        private EntityList entities;
        protected Rectangle hitRectRef;
        private Texture2D texture;
        private Texture2D auraTexture;
        private Vector2 position, origin;
        protected Vector2 screenPosition;
        private Random rnd;
        private Audio aquiredGroan;


        /// <summary>
        /// Move-speed bonus per type, read as speeds[type], so a type outside 0 to 3 throws in
        /// Aquired(Player).
        /// </summary>
        public static float[] speeds = new float[] {
            0.2f,
            0.4f,
            0.6f,
            0.8f
        };

        /// <summary>
        /// Fade driver from 0 to 255 over 1.5; it only advances once isActive is false, and its
        /// value is subtracted from 255 to give alpha.
        /// </summary>
        private Tween alphaTween = new Tween(0, 255, 1.5f);
        private Color DrawColor = new Color(255, 255, 255, 255);

        private int type = SPEED_1;

        /// <summary>
        /// Aura angle sweeping about one full turn in radians; Update resets it on completion so
        /// the spin loops.
        /// </summary>
        private Tween rotateTween = new Tween(0, 6.28f, 2f);

        /// <summary>
        /// Overwritten on each HitRect read; since Rectangle is a struct, callers receive a copy.
        /// </summary>
        protected Rectangle hitRect = new Rectangle();

        private bool isCompleted = false;
        private bool isActive = true;

        private int minScore = 1000;
        private int maxScore = 2500;

        /// <summary>
        /// Capacity and maximum are both 16, so the builder can never hold more than 16 characters.
        /// </summary>
        private StringBuilder stringBuilder = new StringBuilder(16, 16);


        public BathSalt(int type)
        {
            this.type = type;

            if (type == SPEED_2)
            {
                DrawColor = new Color(255, 255, 0, 255);
            }
            else if (type == SPEED_3)
            {
                DrawColor = new Color(0, 255, 0, 255);
            }
            else if (type == SPEED_4)
            {
                DrawColor = new Color(255, 0, 0, 255);
            }


            // Holds the particle effect made on acquisition; Draw renders particles only when it
            // is non-empty.
            entities = new EntityList();

            emitterDope = new ParticleEmitter();
            emitterDope.Factory = FullParticle.Factory;
            emitterDope.Renderer = FullParticle.Renderer;
            emitterDope.Blend = BlendState.Additive;
            emitterDope.Capacity = new Rangei(32);
            emitterDope.BurstAmount = new Rangei(8);
            emitterDope.BurstCapacity = new Rangei(8);
            emitterDope.ParticleLife = new Rangef(0.9f);
            emitterDope.Volume = new VolumeEllipse(20);
            emitterDope.Velocity = new VelocityDirectional(0f, 6.28f, 60, 120);
            // Each particle starts as one of these blue shades; the influences below fade its
            // alpha from 1 to 0 and its size from 10 to 1.
            emitterDope.AddInitializer(new InitializeColor(new Color[] {
                new Color(0, 0 , 255),
                new Color(0, 0 , 200),
                new Color(55, 55 , 255),
                new Color(110, 110 , 255),
                new Color(165, 165 , 255),
                new Color(225, 225 , 255)
            }));

            emitterDope.AddInitializer(new InitializeTile(new Tile[] { new Tile(BTZ.bathSaltAuraTexture, 0, 0, 30, 30) }));
            emitterDope.AddInitializer(new InitializeAngleVelocity(0.8f, 3.8f));
            emitterDope.AddInfluence(new InfluenceAlpha(1f, 0f));
            emitterDope.AddInfluence(new InfluenceSize(new Vec2f(10), new Vec2f(1f)));
        }

        public Rectangle HitRectRef
        {
            get { return hitRectRef; }
            set { hitRectRef = value; }
        }


        /// <summary>
        /// Scales hitRectRef and centres it on ScreenPosition, e.g. a 40x20 reference at scale 2
        /// with screen point (100,50) gives 80x40 at (60,30).
        /// </summary>
        public Rectangle HitRect
        {
            get
            {
                hitRect.Width = (int)(hitRectRef.Width * BTZ._SCALE);
                hitRect.Height = (int)(hitRectRef.Height * BTZ._SCALE);
                hitRect.X = (int)(ScreenPosition.X - hitRect.Width / 2f);
                hitRect.Y = (int)(ScreenPosition.Y - hitRect.Height / 2f);
                return hitRect;
            }
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Texture2D AuraTexture
        {
            get { return auraTexture; }
            set { auraTexture = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public Vector2 ScreenPosition
        {
            get
            {
                // Recomputed on every read, e.g. position (10,5), scale 2, offset (3,0) gives
                // (23,10).
                screenPosition = position * BTZ._SCALE + BTZ._OFFSET;
                return screenPosition;
            }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            set { isCompleted = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public int MinScore
        {
            get { return minScore; }
            set { minScore = value; }
        }

        public int MaxScore
        {
            get { return maxScore; }
            set { maxScore = value; }
        }

        public void Aquired(Player player)
        {
            AudioManager.Play(BathSaltZombiesAudio.AquiredSalt, BathSaltZombiesAudio.Player);
            rnd = new Random();
            isActive = false;

            // The burst is placed at the world Position, not at ScreenPosition.
            emitterDope.Offset = new Range<Vector2>(new Vec2f(Position.X, Position.Y));
            entities.Add<ParticleEffect>(emitterDope.Create());

            // Random.Next excludes the upper bound, so the defaults give 1000 to 2499.
            int extraScore = rnd.Next(minScore, maxScore);

            player.Score += extraScore;
            player.ScoreDrawTween.Reset();
            ScoreMarker scoreMarker = player.scoreMarkerPool.alloc();
            scoreMarker.position.X = Position.X;
            // hitRect only holds values from the last HitRect read and is all zero if it was never
            // read.
            scoreMarker.position.Y = Position.Y - (hitRect.Height / 2);
            scoreMarker.Init(extraScore, MathHelper.PiOver2);
            scoreMarker.scoreFont = Fonts.Fixedsys24;
            player.ScoreMarkers.Add(scoreMarker);

            float speed = speeds[type];
            stringBuilder.Append("+");
            // Shown as speed times five, truncated, e.g. SPEED_3 gives 0.6 * 5 = 3 and "+3 Speed".
            stringBuilder.Append((int)(speed * 5));
            stringBuilder.Append(" Speed");
            player.AddToMoveSpeed(speed);

            ScoreMarker speedMarker = player.scoreMarkerPool.alloc();
            speedMarker.position.X = Position.X;
            speedMarker.position.Y = Position.Y - (hitRect.Height / 2);
            speedMarker.Init(stringBuilder, 2 * MathHelper.PiOver2);
            player.ScoreMarkers.Add(speedMarker);
        }

        /// <summary>
        /// Gives the enemy 300 health and marks it high; each speed axis gains 0.8 only when below
        /// its maximum, so it can overshoot, e.g. a maximum of 3 from 2.5 reaches 3.3.
        /// </summary>
        public void Aquired(Enemy enemy)
        {
            aquiredGroan = BathSaltZombiesAudio.ZombieAquiredSaltQueue.GetAudio();
            AudioManager.Play(aquiredGroan, BathSaltZombiesAudio.Zombie);
            isActive = false;

            emitterDope.Offset = new Range<Vector2>(new Vec2f(Position.X, Position.Y));
            entities.Add<ParticleEffect>(emitterDope.Create());

            enemy.Health += 300;
            enemy.IsHigh = true;
            if (enemy.MoveSpeedX < enemy.MAX_MOVE_SPEED.X)
            {
                enemy.MoveSpeedX += 0.8f;
            }
            if (enemy.MoveSpeedY < enemy.MAX_MOVE_SPEED.Y)
            {
                enemy.MoveSpeedY += 0.8f;
            }
        }

        public void Update(GameTime gameTime)
        {
            // Uses only the Milliseconds part of the elapsed time, in seconds, e.g. 16 ms becomes
            // 0.016.
            float time = gameTime.ElapsedGameTime.Milliseconds * 0.001f;
            entities.Update(time);

            rotateTween.Update(gameTime);
            if (rotateTween.IsComplete())
            {
                rotateTween.Reset();
            }

            if (!isActive)
            {
                // Completion is tested before the tween advances, so IsCompleted turns true on the
                // frame after the fade ends.
                if (alphaTween.IsComplete())
                {
                    isCompleted = true;
                }

                alphaTween.Update(gameTime);
                // A tween value of 0 leaves the colour opaque and 255 makes it fully transparent;
                // the aura shares this colour, so it fades too.
                DrawColor.A = (byte)(255 - alphaTween.Value);
            }

        }

        public void DrawToLightMap(SpriteBatch spriteBatch)
        {
            // Rotates the aura about origin by the looping tween angle, using the type tint.
            spriteBatch.Draw(auraTexture, ScreenPosition, null, DrawColor, rotateTween.Value, origin, 1f, SpriteEffects.None, 1);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Only the first effect in the list is drawn.
            if (entities.Size > 0)
            {
                spriteBatch.End();
                // Ends the caller's batch and draws the particles in an immediate, alpha-blended
                // batch. Begin() then restarts with default settings, so any custom state the
                // caller had set is lost for the rest of its batch.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null);
                ParticleEffect e = (ParticleEffect)entities[0];
                AxeHelper.DrawParticles(e, spriteBatch);
                spriteBatch.End();
                spriteBatch.Begin();
            }

            if (isActive)
            {
                // After acquisition the sprite is hidden, leaving only the particles and the
                // fading aura.
                spriteBatch.Draw(texture, ScreenPosition, null, DrawColor, 0f, origin, 1f, SpriteEffects.None, 1);
            }
        }

    }
}
