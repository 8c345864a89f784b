using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace com.dreamwagon.axe
{
    /// <summary>
    /// How Stop and Pause pick sounds: ALL takes every sound and ignores the flags, Contains takes
    /// sounds whose flags share at least one bit with the given flags.
    /// </summary>
    public enum MatchType
    {
        ALL,
        Contains
    }

    /// <summary>
    /// What an AudioContext is built from: a single Audio or an AudioQueue of them.
    /// </summary>
    public abstract class AbstractAudio
    {
        internal abstract void Load(ContentManager content);
    }

    /// <summary>
    /// One SoundEffect content asset. It plays only after AudioManager.Load has loaded a context
    /// that lists it.
    /// </summary>
    public class Audio : AbstractAudio
    {
        private string assetName;
        internal SoundEffect Sound;

        /// <summary>
        /// The length is not kept: whether a sound is still playing is read from its instance.
        /// </summary>
        public Audio(string assetName, int lengthMs)
        {
            this.assetName = assetName;
        }

        internal override void Load(ContentManager content)
        {
            Load(content.Load<SoundEffect>(assetName));
        }

        internal void Load(SoundEffect sound)
        {
            Sound = sound;
        }

        /// <summary>
        /// An instance the caller plays itself; AudioManager's Stop and Pause still reach it by
        /// its flags.
        /// </summary>
        public AudioInstance NewInstance(int flags)
        {
            AudioInstance instance = new AudioInstance(this, flags);
            AudioManager.Register(instance);
            return instance;
        }
    }

    public class AudioInstance
    {
        public readonly SoundEffectInstance Effect;
        internal readonly Audio Audio;
        internal int Flags;

        internal AudioInstance(Audio audio, int flags)
        {
            Audio = audio;
            Flags = flags;
            Effect = audio.Sound.CreateInstance();
        }
    }

    /// <summary>
    /// Hands out its audios in turn, starting again at the first after the last.
    /// </summary>
    public class AudioQueue : AbstractAudio
    {
        private Audio[] audios;
        private int next = 0;

        public AudioQueue(params Audio[] audios)
        {
            this.audios = audios;
        }

        public Audio GetAudio()
        {
            Audio audio = audios[next];
            next = (next + 1) % audios.Length;
            return audio;
        }

        internal override void Load(ContentManager content)
        {
            for (int i = 0; i < audios.Length; i++)
            {
                audios[i].Load(content);
            }
        }
    }

    /// <summary>
    /// A set of sounds that are loaded together.
    /// </summary>
    public class AudioContext
    {
        private AbstractAudio[] audios;

        public AudioContext(params AbstractAudio[] audios)
        {
            this.audios = audios;
        }

        internal void Load(ContentManager content)
        {
            for (int i = 0; i < audios.Length; i++)
            {
                audios[i].Load(content);
            }
        }
    }

    public static class AudioManager
    {
        private static Game game;

        // Every instance, whether made by Play or by Audio.NewInstance.
        private static List<AudioInstance> instances = new List<AudioInstance>();

        // The instances made by Play; one that has stopped is played again instead of making another.
        private static List<AudioInstance> played = new List<AudioInstance>();

        public static void Initialize(Game game)
        {
            AudioManager.game = game;
        }

        public static void Load(AudioContext context)
        {
            context.Load(game.Content);
        }

        internal static void Register(AudioInstance instance)
        {
            instances.Add(instance);
        }

        public static void Play(Audio audio, int flags)
        {
            Play(audio, flags, int.MaxValue);
        }

        /// <summary>
        /// Plays nothing while maxPlaying instances of this audio are already playing.
        /// </summary>
        public static void Play(Audio audio, int flags, int maxPlaying)
        {
            if (CountPlaying(audio) >= maxPlaying)
            {
                return;
            }
            AudioInstance instance = null;
            for (int i = 0; i < played.Count && instance == null; i++)
            {
                if (played[i].Audio == audio && played[i].Effect.State == SoundState.Stopped)
                {
                    instance = played[i];
                }
            }
            if (instance == null)
            {
                instance = new AudioInstance(audio, flags);
                played.Add(instance);
                Register(instance);
            }
            instance.Flags = flags;
            instance.Effect.Play();
        }

        /// <summary>
        /// Instances of the audio that are playing now; paused or finished ones do not count.
        /// </summary>
        internal static int CountPlaying(Audio audio)
        {
            int count = 0;
            for (int i = 0; i < instances.Count; i++)
            {
                if (instances[i].Audio == audio && instances[i].Effect.State == SoundState.Playing)
                {
                    count++;
                }
            }
            return count;
        }

        public static void Stop(int flags, MatchType matchType)
        {
            for (int i = 0; i < instances.Count; i++)
            {
                if (Matches(instances[i], flags, matchType))
                {
                    instances[i].Effect.Stop();
                }
            }
        }

        public static void Pause(int flags, MatchType matchType)
        {
            for (int i = 0; i < instances.Count; i++)
            {
                if (Matches(instances[i], flags, matchType) && instances[i].Effect.State == SoundState.Playing)
                {
                    instances[i].Effect.Pause();
                }
            }
        }

        private static bool Matches(AudioInstance instance, int flags, MatchType matchType)
        {
            return matchType == MatchType.ALL || (instance.Flags & flags) != 0;
        }
    }
}
