using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GlobalParams;
using TeltaBex;
using Tests.GlobalParamsPart;
using Xunit;
using static Tests.Ui;

namespace Tests.TeltaBexPart
{
    public class SoundTests
    {
        const string ClipExtension = "<sound-file-extension>";

        /// <summary>A silent 16-bit mono clip of about two seconds.</summary>
        static void WriteClip(string file)
        {
            var data = new MemoryStream();
            var w = new BinaryWriter(data);
            // Written as char arrays so each tag is its bare ASCII bytes; writing the string
            // itself would put a length byte before it. 36 + 88200 counts everything after these 8
            // bytes: "WAVE" 4, the fmt chunk 8 + 16, the data header 8, then the samples.
            w.Write("RIFF".ToCharArray()); w.Write(36 + 88200); w.Write("WAVEfmt ".ToCharArray());
            // PCM, 1 channel, 22050 samples a second, 44100 bytes a second (22050 × 2 bytes), 2
            // bytes a frame, 16 bits a sample.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(88200);
            // 88200 zero bytes are 44100 samples, which is 2 seconds at 22050 Hz.
            w.Write(new byte[88200]);
            File.WriteAllBytes(file, data.ToArray());
            // Dated back, so that the first read sets a later access time even within one clock tick.
            DateTime before = DateTime.UtcNow.AddMinutes(-1);
            File.SetLastWriteTimeUtc(file, before);
            File.SetLastAccessTimeUtc(file, before);
        }

        [Fact]
        public void TurnsAnAmountIntoChineseText()
        {
            var convert = new ConvertMoney();
            // The replacement patterns are hidden strings, so only the digits' own text shows.
            Assert.Equal("壹拾贰圆伍零", convert.ConvertSum(12.5m));
            Assert.Equal("壹佰贰拾叁万肆仟伍佰陆拾柒圆捌玖", convert.ConvertSum(1234567.89m));
            // An amount of 10^12 gives this fixed text rather than digits.
            Assert.Equal("超过万亿", convert.ConvertSum(1000000000000m));
            Assert.Equal("伍拾柒", convert.Convert2Digit("57"));
            // Saved and put back in finally, so later tests on this thread keep their culture.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // de-DE writes 12,5 with a comma; the text must not change with the culture.
            try { Assert.Equal("壹拾贰圆伍零", convert.ConvertSum(12.5m)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void PlaysQueuedClipsInOrderAndStartsAgainAfterStop()
        {
            string dir = Settings.Start();
            GlobalStatic.SoundType = 0;
            GlobalStatic.IotSoundType = 0;
            // Sound goes to ALSA's null device: no sound card needed.
            string config = Path.Combine(dir, "asound.conf");
            File.WriteAllText(config, "</usr/share/alsa/alsa.conf>\npcm.!default { type null }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", config);
            string speech = Path.Combine(dir, "Speech");
            Directory.CreateDirectory(speech);
            // The clips are the characters that 12.5 turns into, plus "hello"; "missing" is never
            // written, so playing it returns false.
            foreach (var clip in new[] { "壹", "拾", "贰", "圆", "伍", "零", "hello" })
                WriteClip(Path.Combine(speech, clip + ClipExtension));
            var player = new SoundHelper();
            player.StartPlay();
            player.PlayReceiveMoney(12.5m);
            Assert.True(player.PlaySound("hello"));
            Assert.False(player.PlaySound("missing"));
            player.IotPlayReceiveMoney(10m);
            // A clip's access time is set when it is first read to be played (relatime).
            string[] order = { "壹", "拾", "贰", "圆", "伍", "零", "hello" };
            Func<string, DateTime> readAt = name => File.GetLastAccessTimeUtc(Path.Combine(speech, name + ClipExtension));
            // A clip counts as read once its access time has moved past the write time that
            // WriteClip set.
            Func<bool> allRead = () => order.All(name => readAt(name) > File.GetLastWriteTimeUtc(Path.Combine(speech, name + ClipExtension)));
            Assert.True(WaitFor(allRead));
            // The clock behind access times is coarse: equal times are allowed, a later clip read earlier is not.
            var times = order.Select(readAt).ToArray();
            // OrderBy is stable, so the two match only if the times never go down.
            Assert.Equal(times.OrderBy(t => t), times);

            player.StopPlay();
            player.StartPlay();
            // Written after the restart, so their access times can only be set by the restarted
            // player.
            WriteClip(Path.Combine(speech, "again" + ClipExtension));
            WriteClip(Path.Combine(speech, "iot" + ClipExtension));
            player.PlaySoundTest("again", 0, 0);
            player.IotPlaySoundTest("iot", 0, 0);
            Func<string, bool> read = name => readAt(name) > File.GetLastWriteTimeUtc(Path.Combine(speech, name + ClipExtension));
            Assert.True(WaitFor(() => read("again") && read("iot")));
            // Clips queued after the restart are read no earlier than the last one before it, and
            // in the order they were queued.
            Assert.True(readAt("again") >= readAt("hello") && readAt("iot") >= readAt("again"));
            player.StopPlay();
        }

        [Fact]
        public void SpeaksWithTheCounterAndTheIotVoice()
        {
            Settings.Start();
            string dir = TestDir.NewStubDir();
            var sound = new SoundHelper();
            // Substring(7) drops "speech-", so the files sort by number: speech-10 comes after
            // speech-9, not after speech-1.
            Func<string[]> waves = () => Directory.GetFiles(dir, "speech-*.wav").OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f).Substring(7))).ToArray();
            // More than 1000 bytes means sound was written after the header, not just an empty
            // file.
            Func<int, bool> spoken = count => waves().Length == count && waves().All(f => new FileInfo(f).Length > 1000);
            GlobalStatic.SoundType = 1;
            GlobalStatic.SoundSpeed = -4;
            Assert.True(sound.PlaySound("一二三"));
            GlobalStatic.SoundSpeed = 4;
            Assert.True(sound.PlaySound("一二三"));
            Assert.True(WaitFor(() => spoken(2)));
            Thread.Sleep(300);
            // The same words take longer at the slower rate.
            Assert.True(new FileInfo(waves()[0]).Length > new FileInfo(waves()[1]).Length);

            GlobalStatic.IotSoundType = 1;
            GlobalStatic.IotSoundSpeed = 2;
            Assert.True(sound.IotPlaySound("一二三"));
            sound.IotPlayReceiveMoney(12.5m);
            sound.PlayReceiveMoney(12.5m);
            sound.PlaySoundTest("", 1, -2);
            sound.IotPlaySoundTest("", 1, 2);
            // 7 = the 2 files above + IotPlaySound + IotPlayReceiveMoney + PlayReceiveMoney + the
            // two test calls.
            Assert.True(WaitFor(() => spoken(7)));
            // The types are static; put back to 0 so other tests start from the clip player.
            GlobalStatic.SoundType = 0;
            GlobalStatic.IotSoundType = 0;
        }
    }
}
