/*
 * Tests the audio layer: AudioQueue turn order, the per-audio cap in AudioManager.Play, and Stop
 * and Pause by flag or for all sounds. Each Audio plays a generated silent SoundEffect, so no
 * sound files are needed. Tests that leave sounds playing end with Stop(0, MatchType.ALL), so
 * nothing carries into the next test.
 */
using System.Threading;

using Microsoft.Xna.Framework.Audio;
using com.dreamwagon.axe;
using Xunit;

namespace BTZ.Tests
{
    /// <summary>
    /// Needs ALSOFT_DRIVERS=null in the environment of the test process when there is no sound card.
    /// </summary>
    public class AudioTests
    {
        private static Audio LoadedAudio(int lengthMs)
        {
            // Silence, 16-bit mono at 44100 Hz: about 88 bytes a millisecond.
            Audio audio = new Audio("Test", lengthMs);
            // At 44100 Hz with 2 bytes a sample, a millisecond is 88.2 bytes, so 1000 ms gives
            // 88000 bytes and about 998 ms of sound.
            audio.Load(new SoundEffect(new byte[lengthMs * 88], 44100, AudioChannels.Mono));
            return audio;
        }

        [Fact]
        public void QueueHandsOutItsAudiosInTurn()
        {
            Audio a = new Audio("A", 1), b = new Audio("B", 1), c = new Audio("C", 1);
            AudioQueue queue = new AudioQueue(a, b, c);

            Assert.Same(a, queue.GetAudio());
            Assert.Same(b, queue.GetAudio());
            Assert.Same(c, queue.GetAudio());
            // The fourth call wraps back to the first audio.
            Assert.Same(a, queue.GetAudio());
        }

        [Fact]
        public void PlayStartsNoMoreThanTheCapOfOneAudio()
        {
            Audio grunt = LoadedAudio(1000);
            Audio other = LoadedAudio(1000);
            // Another audio is already playing, so the count below is per audio and not for all
            // sounds.
            AudioManager.Play(other, 1, 4);

            // Six plays with a cap of 4, but only four are counted as playing.
            for (int i = 0; i < 6; i++)
            {
                AudioManager.Play(grunt, 1, 4);
            }

            Assert.Equal(4, AudioManager.CountPlaying(grunt));
            AudioManager.Stop(0, MatchType.ALL);
        }

        [Fact]
        public void FinishedSoundsDoNotCountAgainstTheCap()
        {
            Audio grunt = LoadedAudio(50);
            for (int i = 0; i < 4; i++)
            {
                AudioManager.Play(grunt, 1, 4);
            }
            Assert.Equal(4, AudioManager.CountPlaying(grunt));

            // The 50 ms sounds have ended after 500 ms. After one more play only that one counts,
            // so ended sounds hold no place under the cap.
            Thread.Sleep(500);
            AudioManager.Play(grunt, 1, 4);

            Assert.Equal(1, AudioManager.CountPlaying(grunt));
        }

        [Fact]
        public void StopContainsTakesOnlySoundsSharingAFlag()
        {
            Audio song = LoadedAudio(5000);
            Audio shot = LoadedAudio(5000);
            // The music carries flag 8 and the shot flag 2. Stop with Contains takes only sounds
            // sharing a flag with 8, so the shot keeps playing.
            AudioInstance music = song.NewInstance(8);
            music.Effect.Play();
            AudioManager.Play(shot, 2);

            AudioManager.Stop(8, MatchType.Contains);

            Assert.Equal(SoundState.Stopped, music.Effect.State);
            Assert.Equal(1, AudioManager.CountPlaying(shot));
            AudioManager.Stop(0, MatchType.ALL);
        }

        [Fact]
        public void PauseAllTakesEverySound()
        {
            Audio song = LoadedAudio(5000);
            Audio shot = LoadedAudio(5000);
            AudioInstance music = song.NewInstance(8);
            AudioInstance player = shot.NewInstance(2);
            music.Effect.Play();
            player.Effect.Play();

            // With MatchType.ALL the flag 0 does not limit the match: the sounds with flag 8 and
            // flag 2 are both paused.
            AudioManager.Pause(0, MatchType.ALL);

            Assert.Equal(SoundState.Paused, music.Effect.State);
            Assert.Equal(SoundState.Paused, player.Effect.State);
            AudioManager.Stop(0, MatchType.ALL);
        }
    }
}
