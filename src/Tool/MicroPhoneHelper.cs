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
            if (!PluginWrap.CheckAudioPermmission())
            {
                return;
            }
            stopCallback = callback;
            recordClip = Microphone.Start(null, false, MaxRecordSeconds, Frequency);
        }

        public void StopMicrophone()
        {
            Microphone.End(null);
            stopCallback?.Invoke(recordClip);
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
