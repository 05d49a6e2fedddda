/*
 * Plays voice prompts either by handing text to a SoundSpeech object or by queueing .wav-style
 * file paths from the Speech folder for one background thread. A nonzero SoundType (or
 * IotSoundType for the Iot methods) selects the SoundSpeech route; zero selects file playback,
 * where callers enqueue full paths and then set the event. StartPlay must run before any queued
 * file plays, since only its thread dequeues. StopPlay sets the stop flag, wakes the thread and
 * drops it so a later StartPlay can build a new one. Both the normal and Iot methods feed the same
 * queue and thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Concurrent;
using GlobalParams;
using System.Media;
using LogFileHelper;

namespace TeltaBex
{
    public class SoundHelper
    {
        private const string MoneySuffix = "<money-suffix>";

        private Thread MainThread = null;
        /// <summary>
        /// Created signaled, so the first wait on an empty queue returns at once; the loop then
        /// resets, finds nothing to dequeue and blocks on the next pass.
        /// </summary>
        private ManualResetEvent ResetEvent = new ManualResetEvent(true);
        /// <summary>
        /// Holds full file paths; every enqueuing method writes here, and only the thread from
        /// StartPlay reads it.
        /// </summary>
        private ConcurrentQueue<string> ConQueue = new ConcurrentQueue<string>();
        private SoundSpeech WelbenoSpeech = new SoundSpeech();
        private SoundSpeech IOTSpeech = new SoundSpeech();
        private string fileExt = "<sound-file-extension>";
        private string speechPath = Path.Combine(GlobalStatic.AppStartPath, "Speech");
        private bool isStopping = false;

        /// <summary>
        /// 开始播放线程
        /// </summary>
        public void StartPlay()
        {
            // Cleared before the null check, so a call while a thread already runs only clears the
            // flag and returns.
            isStopping = false;
            if (MainThread != null)
                return;
            MainThread = new Thread(new ThreadStart(delegate
            {
                SoundPlayer sp = new SoundPlayer();
                while (true)
                {
                    try
                    {
                        #region 数据处理
                        // Blocks only when the queue is empty, and Reset runs after waking so the
                        // next empty check waits for a fresh Set; producers enqueue before Set, so
                        // a woken thread finds the item.
                        if (ConQueue.IsEmpty)
                        {
                            ResetEvent.WaitOne();
                            ResetEvent.Reset();
                        }

                        // Checked after the wait so the Set from StopPlay ends the loop rather
                        // than playing another file.
                        if (isStopping)
                            break;
                        string speechStr = "";
                        if (ConQueue.TryDequeue(out speechStr))
                        {
                            sp.SoundLocation = speechStr;
                            // PlaySync blocks until the file ends, so queued files play strictly
                            // one after another in queue order.
                            sp.PlaySync();
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Any playback error is logged and the player replaced, and the loop keeps
                        // running for the remaining queue.
                        LoggerManagerHelp.AddInfo("播放语音内部错误：", ex);
                        try
                        {
                            sp.Stop();
                            sp = null;
                            sp = new SoundPlayer();
                        }
                        catch { }
                    }
                }
            }));
            MainThread.IsBackground = true;
            MainThread.Start();
        }

        /// <summary>
        /// 放音到语音队列
        /// </summary>
        /// <param name="str"></param>
        public bool PlaySound(string str)
        {
            string filestr = Path.Combine(speechPath, str + fileExt);
            // Any nonzero SoundType takes the speech route and reports true without checking a
            // file; the path built above is used only in file mode.
            if (GlobalStatic.SoundType != 0)
            {
                WelbenoSpeech.Rate = GlobalStatic.SoundSpeed;
                WelbenoSpeech.PlayAsync(str);
                return true;
            }
            if (File.Exists(filestr))
            {
                ConQueue.Enqueue(filestr);
                ResetEvent.Set();
                return true;
            }
            // False only in file mode when no file exists for the text.
            return false;
        }

        /// <summary>
        /// 放短语音音队列
        /// </summary>
        /// <param name="_money"></param>
        public void PlayReceiveMoney(decimal _money)
        {
            if (GlobalStatic.SoundType != 0)
            {
                WelbenoSpeech.Rate = GlobalStatic.SoundSpeed;
                // Speech mode receives the decimal's default string form followed by the suffix,
                // not the converted text.
                WelbenoSpeech.PlayAsync(_money + MoneySuffix);
                return;
            }
            var convert = new ConvertMoney();//转化为大写金额
            string str = convert.ConvertSum(_money) + MoneySuffix;
            // Each character of the converted text plus suffix maps to its own file; characters
            // with no file are skipped, e.g. three characters whose middle one has no file queue
            // two files.
            char[] str_arr = str.ToCharArray();
            foreach (var item in str_arr)
            {
                string filestr = Path.Combine(speechPath, (item + fileExt));
                if (File.Exists(filestr))
                    ConQueue.Enqueue(filestr);
            }
            // One Set after the loop wakes the thread for the whole run of character files.
            ResetEvent.Set();
        }

        /// <summary>
        /// 直接放音
        /// </summary>
        /// <param name="str"></param>
        /// <param name="type">1测试语速，0测试语音文件</param>
        /// <param name="speed"></param>
        public void PlaySoundTest(string str, int type, int speed)
        {
            // Type 0 queues the file for str; any other type tests the speech rate and ignores
            // str.
            if (type == 0)
            {
                string filestr = Path.Combine(speechPath, (str + fileExt));
                if (File.Exists(filestr))
                {
                    ConQueue.Enqueue(filestr);
                    ResetEvent.Set();
                }
            }
            else
            {
                WelbenoSpeech.Rate = speed;
                WelbenoSpeech.PlayAsyncTest();
            }
        }

        #region 物联网语音播放
        /// <summary>
        /// 放音到语音队列
        /// </summary>
        /// <param name="str"></param>
        public bool IotPlaySound(string str)
        {
            // Same logic as PlaySound but keyed on the Iot settings, while files still go to the
            // shared queue.
            string filestr = Path.Combine(speechPath, str + fileExt);
            if (GlobalStatic.IotSoundType != 0)
            {
                IOTSpeech.Rate = GlobalStatic.IotSoundSpeed;
                IOTSpeech.PlayAsync(str);
                return true;
            }
            if (File.Exists(filestr))
            {
                ConQueue.Enqueue(filestr);
                ResetEvent.Set();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 放收钱语音
        /// </summary>
        /// <param name="_money"></param>
        public void IotPlayReceiveMoney(decimal _money)
        {
            if (GlobalStatic.IotSoundType != 0)
            {
                IOTSpeech.Rate = GlobalStatic.IotSoundSpeed;
                IOTSpeech.PlayAsync(_money + MoneySuffix);
                return;
            }
            var convert = new ConvertMoney();//转化为大写金额
            string str = convert.ConvertSum(_money) + MoneySuffix;
            char[] str_arr = str.ToCharArray();
            foreach (var item in str_arr)
            {
                string filestr = Path.Combine(speechPath, (item + fileExt));
                if (File.Exists(filestr))
                    ConQueue.Enqueue(filestr);
            }
            ResetEvent.Set();
        }

        /// <summary>
        /// 直接放音
        /// </summary>
        /// <param name="str"></param>
        /// <param name="type">1测试语速，0测试语音文件</param>
        /// <param name="speed"></param>
        public void IotPlaySoundTest(string str, int type, int speed)
        {
            if (type == 0)
            {
                string filestr = Path.Combine(speechPath, (str + fileExt));
                if (File.Exists(filestr))
                {
                    ConQueue.Enqueue(filestr);
                    ResetEvent.Set();
                }
            }
            else
            {
                IOTSpeech.Rate = speed;
                IOTSpeech.PlayAsyncTest();
            }
        }
        #endregion

        /// <summary>
        /// 停止播放线程
        /// </summary>
        public void StopPlay()
        {
            try
            {
                isStopping = true;
                // Wakes a thread blocked in WaitOne so it sees isStopping and breaks out.
                ResetEvent.Set();
                try
                {
                    // If StartPlay never ran, MainThread is null and the resulting exception is
                    // swallowed here.
                    MainThread.Abort();
                }
                catch { }
                // Clearing the reference lets the next StartPlay create a new thread.
                MainThread = null;
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn("停止播放非法操作:", ex);
            }
        }
    }
}
