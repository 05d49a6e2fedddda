using System.Speech.Synthesis;

namespace TeltaBex
{
    /// <summary>Speaks text through the system speech engine without waiting for it.</summary>
    public class SoundSpeech
    {
        private readonly SpeechSynthesizer synthesizer = new SpeechSynthesizer();

        /// <summary>Speech rate, -10 (slowest) to 10 (fastest).</summary>
        public int Rate
        {
            set { synthesizer.Rate = value; }
        }

        public void PlayAsync(string text)
        {
            synthesizer.SpeakAsync(text);
        }

        /// <summary>Speaks a sample sentence, to try the rate.</summary>
        public void PlayAsyncTest()
        {
            PlayAsync("语音测试 1 2 3 4 5");
        }
    }
}
