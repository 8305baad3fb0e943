/*
 * Wraps XACT audio: Initialize loads the engine, wave bank and sound bank, and each play method
 * takes a new cue from the shared sound bank and starts it. Initialize must run before any play
 * call, Update advances the engine, and Shutdown disposes the three objects in reverse load order.
 * Named play methods keep their latest cue in a static field so BGstop and Happystop can stop that
 * instance.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace WindowsGame1
{
    public class Sound
    {
        static AudioEngine engine;
        static WaveBank wavebank;
        static SoundBank soundbank;
        static Cue technoMusic;
        static Cue implosion;
        static Cue shot;
        static Cue turn;
        static Cue BGLoop;
        static Cue Happy;

        /// <summary>
        /// Returns the started cue so the caller can later hand it to Stop.
        /// </summary>
        public static Cue Play(string name)
        {
            Cue sound = soundbank.GetCue(name);
            sound.Play();
            return sound;
        }

        public static void Stop(Cue cue)
        {
            cue.Stop(AudioStopOptions.Immediate);
        }

        public static void Initialize()
        {
            engine = new AudioEngine("bunnySounds.xgs");
            wavebank = new WaveBank(engine, "Wave Bank.xwb");
            soundbank = new SoundBank(engine, "Sound Bank.xsb");
        }

        public static void Update()
        {
            engine.Update();
        }

        public static void PlayTechno()
        {
            technoMusic = soundbank.GetCue("Techno");
            technoMusic.Play();
        }

        public static void PlayImplosion()
        {
            implosion = soundbank.GetCue("implosion");
            implosion.Play();
        }

        public static void PlayShot()
        {
            shot = soundbank.GetCue("battle029 2");
            shot.Play();
        }

        public static void PlayTurn()
        {
            turn = soundbank.GetCue("CARDSBU");
            turn.Play();
        }

        public static void BG()
        {
            BGLoop= soundbank.GetCue("Loop_95");
            BGLoop.Play();
        }

        /// <summary>
        /// Needs BG to have run first, since BGLoop is set only there.
        /// </summary>
        public static void BGstop()
        {
            Sound.Stop(BGLoop);
        }

        public static void PlayHappy()
        {
            Happy = soundbank.GetCue("HappySoHappy");
            Happy.Play();
        }

        public static void Happystop()
        {
            Sound.Stop(Happy);
        }

        public static void Shutdown()
        {
            soundbank.Dispose();
            wavebank.Dispose();
            engine.Dispose();
        }
    }
}
