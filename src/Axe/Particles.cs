using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// Creates a new T on each call.
    /// </summary>
    public delegate T Factory<T>();

    /// <summary>
    /// Draws one particle of an effect whose position is given in the same space as the batch.
    /// </summary>
    public delegate void ParticleRenderer(SpriteBatch batch, Particle particle, Vector2 position);

    public struct Vec2f
    {
        public Vector2 v;

        public Vec2f(float value)
        {
            v = new Vector2(value, value);
        }

        public Vec2f(float x, float y)
        {
            v = new Vector2(x, y);
        }

        public static implicit operator Vector2(Vec2f value)
        {
            return value.v;
        }
    }

    /// <summary>
    /// A float held in a field, so particle state can be changed in place.
    /// </summary>
    public struct Scalarf
    {
        public float v;
    }

    /// <summary>
    /// A Color held in a field, so particle state can be changed in place.
    /// </summary>
    public struct ColorValue
    {
        public Color c;
    }

    public struct Range<T>
    {
        public T Min, Max;

        public Range(T value)
        {
            Min = value;
            Max = value;
        }
    }

    /// <summary>
    /// An int range; a single value v gives Min = Max = v.
    /// </summary>
    public struct Rangei
    {
        public int Min, Max;

        public Rangei(int value)
        {
            Min = value;
            Max = value;
        }

        public Rangei(int min, int max)
        {
            Min = min;
            Max = max;
        }
    }

    public struct Rangef
    {
        public float Min, Max;

        public Rangef(float value)
        {
            Min = value;
            Max = value;
        }
    }

    /// <summary>
    /// A source rectangle within a texture.
    /// </summary>
    public class Tile
    {
        public Texture2D Texture;
        public Rectangle Source;

        public Tile(Texture2D tex, int x, int y, int w, int h)
        {
            Texture = tex;
            Source = new Rectangle(x, y, w, h);
        }
    }

    /// <summary>
    /// One particle. Location is relative to its effect's Position; Size is in pixels and Angle
    /// in radians.
    /// </summary>
    public class Particle
    {
        public Vec2f Size, Scale = new Vec2f(1f), Location;
        public ColorValue Shade = new ColorValue { c = Color.White };
        public Scalarf Angle;
        public Tile Tile;

        internal Vector2 velocity;
        internal float angleVelocity, age, life;
    }

    public class FullParticle : Particle
    {
        public static Particle Factory()
        {
            return new FullParticle();
        }

        /// <summary>
        /// Draws the particle's tile centred on its location, stretched to its Size.
        /// </summary>
        public static void Renderer(SpriteBatch batch, Particle particle, Vector2 position)
        {
            Rectangle source = particle.Tile.Source;
            Vector2 tileSize = new Vector2(source.Width, source.Height);
            batch.Draw(particle.Tile.Texture, position + particle.Location.v, source, particle.Shade.c,
                particle.Angle.v, tileSize * 0.5f, particle.Size.v / tileSize * particle.Scale.v,
                SpriteEffects.None, 0f);
        }
    }

    /// <summary>
    /// Where a new particle starts, relative to the effect.
    /// </summary>
    public abstract class Volume
    {
        internal abstract Vector2 Point();
    }

    /// <summary>
    /// A uniformly random point in the circle of the given radius.
    /// </summary>
    public class VolumeEllipse : Volume
    {
        private float radius;

        public VolumeEllipse(float radius)
        {
            this.radius = radius;
        }

        internal override Vector2 Point()
        {
            float r = radius * (float)Math.Sqrt(ParticleEmitter.random.NextDouble());
            float a = ParticleEmitter.Between(0f, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * r;
        }
    }

    /// <summary>
    /// The velocity a new particle starts with, in pixels per second.
    /// </summary>
    public abstract class Velocity
    {
        internal abstract Vector2 Next();
    }

    /// <summary>
    /// A random direction between the two angles (radians) at a random speed between the two
    /// speeds.
    /// </summary>
    public class VelocityDirectional : Velocity
    {
        private float angleMin, angleMax, speedMin, speedMax;

        public VelocityDirectional(float angleMin, float angleMax, float speedMin, float speedMax)
        {
            this.angleMin = angleMin;
            this.angleMax = angleMax;
            this.speedMin = speedMin;
            this.speedMax = speedMax;
        }

        internal override Vector2 Next()
        {
            float a = ParticleEmitter.Between(angleMin, angleMax);
            return new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * ParticleEmitter.Between(speedMin, speedMax);
        }
    }

    /// <summary>
    /// Sets up a particle once, when it is emitted.
    /// </summary>
    public abstract class ParticleInitializer
    {
        internal abstract void Initialize(Particle particle);
    }

    public class InitializeColor : ParticleInitializer
    {
        private Color[] colors;

        public InitializeColor(params Color[] colors)
        {
            this.colors = colors;
        }

        internal override void Initialize(Particle particle)
        {
            particle.Shade.c = colors[ParticleEmitter.random.Next(colors.Length)];
        }
    }

    public class InitializeTile : ParticleInitializer
    {
        private Tile[] tiles;

        public InitializeTile(params Tile[] tiles)
        {
            this.tiles = tiles;
        }

        internal override void Initialize(Particle particle)
        {
            particle.Tile = tiles[ParticleEmitter.random.Next(tiles.Length)];
        }
    }

    /// <summary>
    /// A random spin in radians per second.
    /// </summary>
    public class InitializeAngleVelocity : ParticleInitializer
    {
        private float min, max;

        public InitializeAngleVelocity(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        internal override void Initialize(Particle particle)
        {
            particle.angleVelocity = ParticleEmitter.Between(min, max);
        }
    }

    /// <summary>
    /// Sets a particle property from its age as a fraction of its life, 0 at emission and 1 at
    /// the end.
    /// </summary>
    public abstract class ParticleInfluence
    {
        internal abstract void Influence(Particle particle, float t);
    }

    /// <summary>
    /// Alpha from one value to the other over the particle's life, 1 being opaque. Only the
    /// alpha of the particle's colour changes.
    /// </summary>
    public class InfluenceAlpha : ParticleInfluence
    {
        private float from, to;

        public InfluenceAlpha(float from, float to)
        {
            this.from = from;
            this.to = to;
        }

        internal override void Influence(Particle particle, float t)
        {
            particle.Shade.c.A = (byte)Math.Round(MathHelper.Lerp(from, to, t) * 255f);
        }
    }

    /// <summary>
    /// Size in pixels from one value to the other over the particle's life.
    /// </summary>
    public class InfluenceSize : ParticleInfluence
    {
        private Vec2f from, to;

        public InfluenceSize(Vec2f from, Vec2f to)
        {
            this.from = from;
            this.to = to;
        }

        internal override void Influence(Particle particle, float t)
        {
            particle.Size.v = Vector2.Lerp(from.v, to.v, t);
        }
    }

    /// <summary>
    /// Describes an effect; each Create starts a new effect at Offset. The ranges are read at
    /// their Min (the game gives emitters single values only).
    /// </summary>
    public class ParticleEmitter
    {
        internal static readonly Random random = new Random();

        public Factory<Particle> Factory { get; set; }
        public ParticleRenderer Renderer { get; set; }
        public BlendState Blend { get; set; }
        /// <summary>Most particles alive at once in one effect.</summary>
        public Rangei Capacity { get; set; }
        /// <summary>Particles added per burst.</summary>
        public Rangei BurstAmount { get; set; }
        /// <summary>Number of bursts, one per effect update.</summary>
        public Rangei BurstCapacity { get; set; }
        /// <summary>Seconds each particle lives.</summary>
        public Rangef ParticleLife { get; set; }
        public Volume Volume { get; set; }
        public Velocity Velocity { get; set; }
        /// <summary>The effect's position, in world coordinates.</summary>
        public Range<Vector2> Offset { get; set; }

        private List<ParticleInitializer> initializers = new List<ParticleInitializer>();
        private List<ParticleInfluence> influences = new List<ParticleInfluence>();

        public void AddInitializer(ParticleInitializer initializer)
        {
            initializers.Add(initializer);
        }

        public void AddInfluence(ParticleInfluence influence)
        {
            influences.Add(influence);
        }

        public ParticleEffect Create()
        {
            return new ParticleEffect(this);
        }

        internal static float Between(float min, float max)
        {
            return min + (max - min) * (float)random.NextDouble();
        }

        internal Particle Emit()
        {
            Particle particle = Factory();
            particle.age = 0f;
            particle.life = ParticleLife.Min;
            particle.Location.v = Volume.Point();
            particle.velocity = Velocity.Next();
            for (int i = 0; i < initializers.Count; i++)
            {
                initializers[i].Initialize(particle);
            }
            Influence(particle, 0f);
            return particle;
        }

        internal void Influence(Particle particle, float t)
        {
            for (int i = 0; i < influences.Count; i++)
            {
                influences[i].Influence(particle, t);
            }
        }
    }

    /// <summary>
    /// A running effect. Each Update first ages, moves and spins the live particles, dropping
    /// those older than their life, then emits one burst while bursts remain. It expires once
    /// every burst is done and no particle lives. Live particles are kept, oldest first, in
    /// ParticleArray[0 .. Particles - 1].
    /// </summary>
    public class ParticleEffect : AbstractEntity
    {
        public Vec2f Position;
        /// <summary>The particle origin as a fraction of its tile; 0.5, 0.5 is the centre.</summary>
        public Vector2 ParticleAnchor = new Vector2(0.5f, 0.5f);

        public int Particles { get; private set; }
        public Particle[] ParticleArray { get; private set; }

        private ParticleEmitter emitter;
        private int bursts, burstCapacity;

        internal ParticleEffect(ParticleEmitter emitter)
        {
            this.emitter = emitter;
            Position.v = emitter.Offset.Min;
            ParticleArray = new Particle[emitter.Capacity.Min];
            burstCapacity = emitter.BurstCapacity.Min;
        }

        public override void Update(float seconds)
        {
            int live = 0;
            for (int i = 0; i < Particles; i++)
            {
                Particle particle = ParticleArray[i];
                particle.age += seconds;
                if (particle.age > particle.life)
                {
                    continue;
                }
                particle.Location.v += particle.velocity * seconds;
                particle.Angle.v += particle.angleVelocity * seconds;
                emitter.Influence(particle, particle.age / particle.life);
                ParticleArray[live++] = particle;
            }
            Particles = live;

            if (bursts < burstCapacity)
            {
                bursts++;
                int amount = Math.Min(emitter.BurstAmount.Min, ParticleArray.Length - Particles);
                for (int i = 0; i < amount; i++)
                {
                    ParticleArray[Particles++] = emitter.Emit();
                }
            }
            Expired = bursts >= burstCapacity && Particles == 0;
        }
    }
}
