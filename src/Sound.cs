/*
 * Wraps one XACT audio engine, wave bank and sound bank in static state, maps Sounds values to cue
 * names, and keeps a single music cue apart from one-shot effects. Initialize must run first,
 * because every other method uses the engine, banks or categories it creates, and Update has to be
 * called regularly so XACT can advance its cues. PlayMusic goes through Play and records both the
 * cue and its Sounds value; StopMusic and ResetSoundBank clear both. Shutdown disposes the three
 * objects in the reverse of their creation order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Pong
{
    class Sound
    {
        // Constants
        private static String[] cueNames =  {   "pop",
                                                "menu_inputclick",
                                                "menu_bonuscount",
                                                "menu_bonuspulse",
                                                "menu_logo",
                                                "menu_letsgo",
                                                "bonuscollect",
                                                "eolcollect",
                                                "powerupcollect",
                                                "powerupFirePowerE",
                                                "powerupFireSpeedE",
                                                "powerupOxygenE",
                                                "PowerupSheildE",
                                                "powerupAmmoE",
                                                "jump",
                                                "ouch",
                                                "shooting",
                                                "playerdied",
                                                "allplayersdead",
                                                "explo_small",
                                                "explo_medium",
                                                "explo_large",
                                                "boomba",
                                                "eolspawned",
                                                "missile",
                                                "pita",
                                                "spiker",
                                                "wasps",
                                                "bungee",
                                                "music",
                                                "music_title",
                                                "music_levels",
                                                "music_5thlevels",
                                                "music_eol",
                                                "music_gameover"
                                            };


        /// <summary>
        /// Stored as settings values; SetVolumes divides by 50, so 50 is unity gain and 100 doubles
        /// it. Changing these fields alone changes nothing audible until SetVolumes is called.
        /// </summary>
        public static int MusicVol = 50;
        public static int SFXVol = 50;

        private static AudioEngine engine;
        private static WaveBank wavebank;
        private static SoundBank soundbank;
        /// <summary>
        /// Looked up by the names "Music" and "Sfx" in Initialize and used only by SetVolumes.
        /// </summary>
        private static AudioCategory musicCategory;
        private static AudioCategory sfxCategory;

        /// <summary>
        /// The one cue held as background music, null when none is playing; MusicIDPlaying records
        /// which Sounds value started it so that a repeat request can be ignored.
        /// </summary>
        public static Cue MusicCue;
        public static Sounds MusicIDPlaying;
        
        
        // DBG Counters
        private static int counterPlay = 0;
        private static int counterPlayCue = 0;
        private static int counterStop = 0;

        /// <summary>
        /// Creates a fresh cue from the sound bank and starts it, returning it so the caller can
        /// stop it later through Stop or keep it as MusicCue.
        /// </summary>
        public static Cue Play(Sounds sound)
        {
            // The enum's numeric value indexes cueNames, so Sounds must list its members in the
            // same order as this array; a value at or past the array's end throws
            // IndexOutOfRangeException.
            Cue cue = soundbank.GetCue(cueNames[(int)sound]);
            counterPlay++;

            cue.Play();

            return cue;
        }

        /// <summary>
        /// The sound bank plays this cue without handing it back, so there is no handle to stop it
        /// early.
        /// </summary>
        public static void PlayCue(Sounds sound)
        {
            counterPlayCue++;
            soundbank.PlayCue(cueNames[(int)sound]);
        }

        public static void StopMusic()
        {
            if (MusicCue != null)
            {
                MusicCue.Stop(AudioStopOptions.Immediate);
                MusicCue = null;
            }
            // Resets to the enum's zero value, which stands for no music; a later PlayMusic with
            // that same zero value returns without playing.
            MusicIDPlaying = default(Sounds);
        }

        public static void PlayMusic( Sounds sound)
        {
            // A request for the track already recorded as playing returns at once, so calling this
            // every frame does not restart the music.
            if (sound == MusicIDPlaying)
            {
                return;
            }
            // The previous track is cut off immediately before the new one starts, so two music
            // cues never overlap.
            if (MusicCue != null)
            {
                MusicCue.Stop(AudioStopOptions.Immediate);
                MusicCue = null;
            }

            MusicCue = Sound.Play(sound );
            MusicIDPlaying = sound;

        }

        /// <summary>
        /// XACT expects this to be called regularly to advance its cues and process pending work.
        /// </summary>
        public static void Update()
        {
            engine.Update();
        }

        public static void Stop(Cue cue)
        {
            counterStop++;
            cue.Stop(AudioStopOptions.Immediate);
        }

        public static void Initialize()
        {
            engine = new AudioEngine("content/audio/almeren.xgs");
            wavebank = new WaveBank(engine, "content/audio/wavbank.xwb");
            soundbank = new SoundBank(engine, "content/audio/soundbank.xsb");

            musicCategory = engine.GetCategory("Music");
            sfxCategory = engine.GetCategory("Sfx");

            MusicCue = null;

        }

        /// <summary>
        /// Arguments are effects first, then music. Example: 50 gives 50 / 50.0 = 1.0 (unchanged
        /// level), 25 gives 0.5 and 0 silences the category.
        /// </summary>
        public static void SetVolumes(int _svol, int _mvol)
        {
               musicCategory.SetVolume(_mvol / 50.0f);
               sfxCategory.SetVolume(_svol / 50.0f);
        }

        public static void Shutdown()
        {
            soundbank.Dispose();
            wavebank.Dispose();
            engine.Dispose();
        }

        /// <summary>
        /// Loads a fresh copy of the same sound bank; MusicCue came from the old bank, so it is
        /// dropped without a Stop call.
        /// </summary>
        public static void ResetSoundBank()
        {
            soundbank.Dispose();
            // MusicIDPlaying is cleared too, so a later PlayMusic for the same track starts it again.
            MusicIDPlaying = default(Sounds);
            MusicCue = null;
            soundbank = new SoundBank(engine, "content/audio/soundbank.xsb");
        }
    }

}
