using System;
using Microsoft.Xna.Framework;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// An easing curve over a tween's progress: it maps the time fraction 0..1 to the fraction of
    /// the way from start to end.
    /// </summary>
    public class Function
    {
        public static readonly Function Linear = new Function(t => t);
        /// <summary>
        /// Out to the end at half time and back to the start at full time.
        /// </summary>
        public static readonly Function PingPong = new Function(t => t < 0.5f ? 2f * t : 2f - 2f * t);
        /// <summary>
        /// Overshoots the end by about a tenth, then settles on it.
        /// </summary>
        public static readonly Function TinyBounce = new Function(t => 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f));
        /// <summary>
        /// Reaches the end and bounces off it three times, each bounce lower.
        /// </summary>
        public static readonly Function Bounce = new Function(BounceOut);
        public static readonly Function Sine = new Function(t => (1f - (float)Math.Cos(t * Math.PI)) / 2f);
        public static readonly Function Log10 = new Function(t => (float)Math.Log10(1f + 9f * t));
        /// <summary>
        /// Moves, slows to a near stop at half way, then moves on.
        /// </summary>
        public static readonly Function Hesistant = new Function(t => 4f * (t - 0.5f) * (t - 0.5f) * (t - 0.5f) + 0.5f);

        private Func<float, float> curve;

        public Function(Func<float, float> curve)
        {
            this.curve = curve;
        }

        public Function(Function function)
        {
            curve = function.curve;
        }

        public float Apply(float t)
        {
            return curve(t);
        }

        private static float BounceOut(float t)
        {
            if (t < 1f / 2.75f)
                return 7.5625f * t * t;
            if (t < 2f / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    /// <summary>
    /// Moves a value from Start to End over Duration seconds of game time along a Function. It
    /// stops at the end until Reset; a zero duration is complete at once.
    /// </summary>
    public class Tween
    {
        private float start;
        private float end;
        private float duration;
        private float time;
        private Function function;

        public Tween(float start, float end, float duration)
            : this(start, end, duration, Function.Linear)
        {
        }

        public Tween(float start, float end, float duration, Function function)
        {
            this.start = start;
            this.end = end;
            this.duration = duration;
            this.function = function;
        }

        public float Start
        {
            set { start = value; }
        }

        public float End
        {
            set { end = value; }
        }

        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        /// <summary>
        /// Seconds run since the last Reset, at most Duration.
        /// </summary>
        public float Time
        {
            get { return time; }
        }

        public float Value
        {
            get
            {
                float t = duration > 0 ? time / duration : 1f;
                return start + (end - start) * function.Apply(t);
            }
        }

        public bool IsComplete()
        {
            return time >= duration;
        }

        public void Reset()
        {
            time = 0;
        }

        public void Update(GameTime gameTime)
        {
            time = Math.Min(time + (float)gameTime.ElapsedGameTime.TotalSeconds, Math.Max(duration, 0));
        }
    }
}
