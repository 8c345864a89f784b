/*
 * Switches the background music at fixed points in gameplay time. Each MusicTrigger pairs a time
 * with a SongType, whose integer value selects a slot in the songs array. Update fires the first
 * due trigger in list order: it stops every track, starts the trigger's song unless the type is
 * None, and then removes the trigger. Play, Stop, Pause and Resume act only on the current slot
 * and do nothing while BTZ.MusicEnabled is false. StopAll ignores that flag.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using com.dreamwagon.axe;


namespace BTZ
{
    public class MusicTrigger
    {
        public float TriggerTime;
        public SongType songType;

        public MusicTrigger(float triggerTime, SongType songType) {
            TriggerTime = triggerTime;
            this.songType = songType;
        }

    }

    public class MusicManager
    {
        private List<MusicTrigger> musicTriggers = new List<MusicTrigger>();
        private List<MusicTrigger> musicTriggersToRemove = new List<MusicTrigger>();
        /// <summary>
        /// Update casts a SongType to an index into this array, so the enum's values must map onto
        /// these five slots. Slot 4 is a second instance of the same sound as slot 1, but it is set
        /// to loop.
        /// </summary>
        private AudioInstance[] songs = new AudioInstance[5];
        private int currentSong = 0;

        public MusicManager() {
            // The triggers are in ascending time order. Only one fires per Update, so a time jump
            // past several triggers fires them on successive calls. For example, at an elapsed
            // time of 1250000 the None trigger fires and silences the music, and SurvivalLoop
            // waits until 1260000.
            musicTriggers.Add(new MusicTrigger(293000f, SongType.Remembrance));
            musicTriggers.Add(new MusicTrigger(571758f, SongType.Loop1));
            musicTriggers.Add(new MusicTrigger(940866f, SongType.Loop2));
            musicTriggers.Add(new MusicTrigger(1248741f, SongType.None));
            musicTriggers.Add(new MusicTrigger(1260000f, SongType.SurvivalLoop));

            songs[0] = BathSaltZombiesAudio.StrikeTheStars.NewInstance(BathSaltZombiesAudio.Music);
            songs[1] = BathSaltZombiesAudio.Remembrance.NewInstance(BathSaltZombiesAudio.Music);
            songs[2] = BathSaltZombiesAudio.Loop1.NewInstance(BathSaltZombiesAudio.Music);
            songs[3] = BathSaltZombiesAudio.Loop2.NewInstance(BathSaltZombiesAudio.Music);
            songs[4] = BathSaltZombiesAudio.Remembrance.NewInstance(BathSaltZombiesAudio.Music);

            // Only slots 2 to 4 loop. Slots 0 and 1 play once and then stay silent until a trigger
            // starts another slot.
            songs[2].Effect.IsLooped = true;
            songs[3].Effect.IsLooped = true;
            songs[4].Effect.IsLooped = true;
        }

        public void Stop()
        {
            if (BTZ.MusicEnabled)
            {
                songs[this.currentSong].Effect.Stop();
            }
        }

        public void Play()
        {
            if (BTZ.MusicEnabled)
            {
                songs[this.currentSong].Effect.Play();
            }
        }

        public void Pause()
        {
            if (BTZ.MusicEnabled)
            {
                songs[this.currentSong].Effect.Pause();
            }
        }

        public void Resume()
        {
            if (BTZ.MusicEnabled)
            {
                songs[this.currentSong].Effect.Resume();
            }
        }


        public void StopAll()
        {
            for (int i = 0; i < songs.Length; i++)
            {
                songs[i].Effect.Stop();
            }
        }

        public void Update(float gamePlayTimeElapsed)
        {
            musicTriggersToRemove.Clear();

            for (int i = 0; i < musicTriggers.Count; i++)
            {
                // The comparison uses whatever units the caller passes for the elapsed time. The
                // trigger times are in the same units.
                if (gamePlayTimeElapsed >= musicTriggers[i].TriggerTime)
                {    
                    musicTriggersToRemove.Add(musicTriggers[i]);
                    StopAll();
                    if (musicTriggers[i].songType != SongType.None)
                    {
                        currentSong = (int)musicTriggers[i].songType;
                        Play();
                    }
                    // Stops at the first due trigger, so at most one trigger fires per call.
                    break;
                }     
            }

            // Removal happens after the scan, so the list is never changed while being indexed. A
            // fired trigger therefore never fires again.
            for (int i = 0; i < musicTriggersToRemove.Count; i++)
            { 
                musicTriggers.Remove(musicTriggersToRemove[i]);
            }

        }
    }
}
