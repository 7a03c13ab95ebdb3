/*
 * Records up to 60 seconds of 16 kHz audio from the default microphone. On stop, it passes a clip
 * trimmed to the recorded length to the callback given at start.
 */
using System;
using ApplicationManager;
using Core;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// 麦克风录音
    /// </summary>
    public class MicroPhoneHelper : Singleton<MicroPhoneHelper>
    {
        private const int MaxRecordSeconds = 60;
        private const int Frequency = 16000;

        private AudioClip recordClip;
        private Action<AudioClip> stopCallback;

        /// <summary>
        /// 开始录音 停止时回调录音
        /// </summary>
        public void StartMicrophone(Action<AudioClip> callback)
        {
            // Without record permission nothing starts and the callback is not stored.
            if (!PluginWrap.CheckAudioPermmission())
            {
                return;
            }
            stopCallback = callback;
            recordClip = Microphone.Start(null, false, MaxRecordSeconds, Frequency);
        }

        public void StopMicrophone()
        {
            // The position is read before End so that the recorded sample count is known.
            int position = Microphone.GetPosition(null);
            Microphone.End(null);
            //只保留已录下的部分
            if (recordClip != null && position > 0)
            {
                // Position counts samples per channel, so one second of mono audio gives 16000
                // floats.
                float[] samples = new float[position * recordClip.channels];
                recordClip.GetData(samples, 0);
                AudioClip clip = AudioClip.Create(recordClip.name, position, recordClip.channels, recordClip.frequency, false);
                clip.SetData(samples, 0);
                recordClip = clip;
            }
            stopCallback?.Invoke(recordClip);
            // The callback is cleared so that a later stop without a new start does not call it
            // again.
            stopCallback = null;
        }

        /// <summary>
        /// 命名录音并播放
        /// </summary>
        public void CreateRecordCilp(string name, AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }
            clip.name = name;
            Singleton<AudioClipManager>.getSingleton().PlayAudioClip(name, clip);
        }
    }
}
