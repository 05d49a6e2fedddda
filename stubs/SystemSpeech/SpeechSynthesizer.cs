// Stand-in for System.Speech's SpeechSynthesizer, which Mono does not have: the members the
// project calls. Speech goes to Debian's espeak-ng (Mandarin voice), one utterance after another;
// with no sound device (no /dev/snd) each utterance is written to a wave file speech-N.wav in
// $WIN32_STUB_DIR (default: the current folder) instead.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace System.Speech.Synthesis
{
    public sealed class SpeechSynthesizer : IDisposable
    {
        private static int utterances;
        private Task speaking = Task.FromResult(0);
        private readonly object queueLock = new object();

        /// <summary>-10 (slowest) to 10 (fastest); 0 is espeak-ng's normal 175 words a minute.</summary>
        public int Rate { get; set; }

        public void SpeakAsync(string textToSpeak)
        {
            int speed = (int)(175 * Math.Pow(3, Rate / 10.0));
            lock (queueLock)
                speaking = speaking.ContinueWith(_ => Speak(textToSpeak, speed));
        }

        private static void Speak(string text, int speed)
        {
            var info = new ProcessStartInfo("espeak-ng") { UseShellExecute = false };
            info.Arguments = "-v cmn -s " + speed;
            if (!Directory.Exists("/dev/snd"))
            {
                string dir = Environment.GetEnvironmentVariable("WIN32_STUB_DIR");
                string file = Path.Combine(string.IsNullOrEmpty(dir) ? "." : dir, "speech-" + Interlocked.Increment(ref utterances) + ".wav");
                info.Arguments += " -w \"" + file + "\"";
            }
            info.Arguments += " -- \"" + text.Replace("\"", "") + "\"";
            using (var process = Process.Start(info))
                process.WaitForExit();
        }

        public void Dispose()
        {
        }
    }
}
