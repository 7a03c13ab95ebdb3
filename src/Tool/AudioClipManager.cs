/*
 * Plays audio clips by code on pooled AudioSources and tracks each playback until it ends or is
 * stopped. Play strips .mp3, loads the clip through ResourceLoadManager and hands it to
 * PlayAudioClip. PlayAudioClip takes a source from the pool or creates one under a persistent
 * parent, starts it and records an AudioClipData in playingList. A non-looping clip is released by
 * a coroutine after its delay plus length, while a looping one ends only through a stop call.
 * Release runs the callback and stops and renames the source, then the recycle action removes the
 * entry and queues the source for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ApplicationManager;
using UnityEngine;
using Core;
using UnityEngine.Networking;

namespace Tool
{
	//声音，分清楚音效，那种背景音
	// 播放一段语音片段的时候必须制定Key 导致如果没有指定Key的语音调用没法停止
    public class AudioClipManager : Singleton<AudioClipManager> {
        #region Property

        protected float Min;
        protected float Max = 1f;

        #endregion    

        #region Fields

		//语音路径集合
        private Dictionary<string, string> audioPathDic = new Dictionary<string, string>();
		//语音包集合
		private Dictionary<string,string> _DicAudioClipAssestbundleName = new Dictionary<string, string>();

		//语音集合
		private Dictionary<string, AudioClip> auidoClipDic = new Dictionary<string, AudioClip>();
		//正在播放的音效
		private List<AudioClipData> playingList = new List<AudioClipData>();

		//音量因子
		private float factor;

		// AudioSource对象池
		private Queue<AudioSource> AudioSourcePool = new Queue<AudioSource>();

		private const string FormsPathsJson = "Texts/AudioPathJson";

		// AudioSource Parent
		private Transform AudioSourceContent;
        #endregion

        public AudioClipManager()
        {
			//初始化并注册播放通知
            Init();
        }

        private void Init()
        {
			GetAudioContent ();
            factor = 0.4f;

			Notification.getSingleton()
				        .AddObserver(GameConstant.AUDIO_CLIP_PLAY_LOOP_START, PlayLoop);

			Notification.getSingleton()
						.AddObserver(GameConstant.AUDIO_CLIP_PLAY_LOOP_END, StopPlay);

			Notification.getSingleton()
						.AddObserver(GameConstant.AUDIO_CLIP_PlAY_ONCE, PlayOnce);
        }

		private void GetAudioContent()
		{
			var content = new GameObject ("AudioSourceContent");
			AudioSourceContent = content.transform;
			// The parent survives scene loads, so pooled and playing sources persist across scenes
			// until Clear or Destroy removes them.
			GameObject.DontDestroyOnLoad (content);
		}

		// 播放一次音频
		public void PlayOnce(object audioCode)
		{
			// The notification payload must be the audio code as a string, because Play calls
			// Replace on it.
			Play (audioCode as string);
		}

		// 播放一次音频
		public void PlayOnceWithCallback(object audioCode, Action callback)
		{
			Play (audioCode as string, callback);
		}

		// 播放一次循环音频
		public void PlayLoop(object o)
		{
			var audioCode = o as string;
            // Looped playback uses factor, set to 0.4 in Init, as its volume and gets no
            // completion coroutine, so it keeps playing until StopPlay receives the same code.
            Play(audioCode,null,true,factor);
        }
        
		// 停止播放音效
		public void StopPlay(object o)
		{
			var audioCode = o as string;
			LogHelper.Log("StopPlay{0}",audioCode);
            audioCode = audioCode.Replace(".mp3", string.Empty);
            // Codes are compared after .mp3 is removed, so stopping a.mp3 finds an entry started
            // as a or a.mp3; only the first match is stopped.
            var clip = playingList.Find(clip1 => clip1.Key == audioCode);
            if (clip != null)
            {
                // Nulling Callback first keeps the stop silent, since Release would otherwise
                // invoke it; StopPlayAndRunCallback differs only by leaving it set.
                clip.Callback = null;
                clip.Release();
                clip = null;
            }
            else
            {
                LogHelper.LogWarning("OnStopPlay audioclipdata is null as name:{0}",audioCode);
            }
		}

		public void StopPlayAndRunCallback(string audioCode)
		{
			LogHelper.Log("StopPlayAndRunCallback{0}",audioCode);
			audioCode = audioCode.Replace(".mp3", string.Empty);
			var clip = playingList.Find(clip1 => clip1.Key == audioCode);
			if (clip != null)
			{
				clip.Release();
				clip = null;
			}
			else
			{
				LogHelper.LogWarning("StopPlayAndRunCallback audioclipdata is null as name:{0}",audioCode);
			}
		}

		/// <summary>
		/// 播放声音
		/// </summary>
		/// <param name="audioCode">AudioID</param>
		/// <param name="callback">回调方法</param>
		/// <param name="loop">是否循环</param>
		/// <param name="volume">音量</param>
		/// <param name="delay">延迟播放 大于0的时候起作用</param>
		/// <param name="maxDis">最大放声范围</param>
		/// <param name="blend">3D音效</param>
		/// <param name="pitch">变调，改变pitch属性不影响时长</param>
		/// <param name="priority">优先级 优先级越小 音频源越优先 越不会被裁减</param>
		public void Play(string audioCode, Action callback = null, bool loop = false,
		                 float volume = 1f, float delay = 0f, float maxDis = 500f, float blend = 0f, int priority = 128,
		                 float pitch = 1f)
		{
			LogHelper.Log("Play audio - name :{0}",audioCode);
            // Every .mp3 occurrence is removed, so the loader and playingList both work with the
            // bare code.
            audioCode = audioCode.Replace(".mp3", string.Empty);
            var clip = GetAuidoClip(audioCode);

            PlayAudioClip(audioCode,clip, callback, loop, volume, delay, maxDis, blend, priority, pitch);
		}

		public void PlayAudioClip(string audioCode,AudioClip clip, Action callback = null, bool loop = false,
		                 float volume = 1f, float delay = 0f, float maxDis = 500f, float blend = 0f, int priority = 128,
		                 float pitch = 1f)
		{
			// A null clip is only logged: no source is taken, no entry is recorded and the
			// callback is never run.
			if (clip != null){
				//获取声音
				var source = GetAudioSource(audioCode);
                source.clip = clip;
				//属性赋值
				source.volume = volume;
				source.pitch = pitch;
				source.spatialBlend = blend;
				source.maxDistance = maxDis;
				source.minDistance = 0;
				source.loop = loop;
				source.priority = priority;
				source.PlayDelayed(delay);

				//创建数据
				var data = new AudioClipData(audioCode, clip, source, callback, RecycleAudioClipData);
				playingList.Add(data);
				WaitAudioComplete(data, delay);
			}else{
				LogHelper.LogWarning("Audio Clip is null name: {0}",audioCode);
			}
		}

		private AudioSource GetAudioSource(string name)
		{
			//从池中取出播放器
			var source = GetAudioSourceInPool(name);
			//如果没有 则新建一个播放器
			if (source == null){
				source = CreateAudioSource(name);
			}

			return source;
		}

        private AudioClip GetAuidoClip(string audioCode)
        {
			AudioClip clip = Singleton<ResourceLoadManager>.getSingleton().LoadAudioClip(audioCode);
			if(clip == null)
			LogHelper.Log("音频路径不存在{0}and[audioPathDic.Count] = {1}",audioCode,audioPathDic.Count.ToString());
			return clip;
		}

		// 等待播完释放
		private void WaitAudioComplete(AudioClipData data, float delay)
		{
			if (data.Source.loop == false)
			{
				FastCoroutine.getSingleton().AddCoroutine(AudioOnComplete(data, delay),false);
			}
		}

		IEnumerator AudioOnComplete(AudioClipData data, float delay)
		{
			if (data != null)
			{
				// With delay 0.5 and a 2-second clip, the entry is released 2.5 seconds after the
				// call.
				yield return new WaitForSeconds(delay + data.Clip.length);
				LogHelper.Log("AudioOnComplete name:{0}", data.Key);
				// The membership check stops an entry that was already stopped and recycled, and
				// so removed from playingList, from being released a second time.
				if (playingList.Contains(data))
				{
					data.Release();
					data = null;
				}
			}
		}

		void RecycleAudioClipData(AudioClipData data)
		{
			if (data != null && data.Source != null)
			{
				LogHelper.Log("RecycleAudioClipData  name:{0}",data.Key);
				playingList.Remove(data);
				//回收到对象池
				if (AudioSourcePool != null)
				{
					// The queued source keeps the ReleaseSource name set by Release, which
					// GetAudioSourceInPool requires before reusing it.
					AudioSourcePool.Enqueue(data.Source);
				}
				else
				{
					LogHelper.Log("Destroy  audio source name:{0}",data.Key);
					UnityEngine.Object.Destroy(data.Source.gameObject);
				}
			}
		}

		/// <summary>
		/// 回收AudioSource
		/// </summary>
		/// <returns>The audio source in pool.</returns>
		/// <param name="name">Name.</param>
		private AudioSource GetAudioSourceInPool(string name)
		{
			if (AudioSourcePool != null && AudioSourcePool.Count > 0)
			{
				var source = AudioSourcePool.Dequeue();
				if(source.gameObject != null)
				{
					// Because && binds tighter than ||, a source is rejected when it has a clip
					// and is playing, or when its name is not ReleaseSource; a rejected source is
					// not requeued, and the next one is tried recursively until the queue is
					// empty.
					if (source.clip != null && source.isPlaying || source.name != "ReleaseSource")
						return GetAudioSourceInPool(name);
					
					// Renaming marks the source as taken, so it fails the ReleaseSource check
					// until Release renames it again.
					source.gameObject.name = "Audio: " + name;
					return source;
				}
			}

			return null;
		}

		/// <summary>
		/// 创建AudioSource
		/// </summary>
		/// <returns>The audio source.</returns>
		/// <param name="name">Name.</param>
		private AudioSource CreateAudioSource(string name)
		{
			var gb = new GameObject("Audio: " + name);
			var source = gb.AddComponent<AudioSource>();
			source.transform.SetParent (AudioSourceContent);
			return source;
		}

		/// <summary>
		/// 清除缓存数据 回收资源
		/// </summary>
		public void Clear()
		{
			if (AudioSourcePool != null)
				while (AudioSourcePool.Count > 0)
					UnityEngine.Object.Destroy(AudioSourcePool.Dequeue().gameObject);

			if (playingList != null)
			{
				// Playing sources are destroyed directly without Release, so their callbacks are
				// not run and they never return to the pool.
				playingList.ForEach(data => UnityEngine.Object.Destroy(data.Source.gameObject));
				playingList.Clear();
			}
		}

		/// <summary>
		/// One playback record; Release is its single end point and calls back into the manager
		/// through ReleaseAction.
		/// </summary>
		public class AudioClipData{

			public string Key;
			public AudioClip Clip;
			public AudioSource Source;
			public Action Callback;
			public Action<AudioClipData> ReleaseAction;
			public IEnumerator waitingIe;

			public AudioClipData(string key, AudioClip clip, AudioSource source, Action callback, Action<AudioClipData> releaseAction)
			{
				this.Key = key;
				this.Clip = clip;
				this.Source = source;
				this
					.Callback = callback;
				this.ReleaseAction = releaseAction;
			}

			public void Release()
			{
				// The callback runs before the source is stopped and recycled, so it can still
				// read Key, Clip and Source.
				if (this.Callback != null)
					this.Callback();

				this.Source.Stop();
				this.Source.clip = null;
				this.Source.name = "ReleaseSource";
				if (ReleaseAction != null)
					ReleaseAction(this);
				
				this.Key = string.Empty;
				this.Clip = null;
				this.Callback = null;
			}
		}

        public override void Destroy()
        {
            try
            {
                Notification.getSingleton().RemoveObserver(GameConstant.AUDIO_CLIP_PLAY_LOOP_START, PlayLoop);
                Notification.getSingleton().RemoveObserver(GameConstant.AUDIO_CLIP_PLAY_LOOP_END, StopPlay);
                Notification.getSingleton().RemoveObserver(GameConstant.AUDIO_CLIP_PlAY_ONCE, PlayOnce);

                // Only pooled sources are destroyed here; playingList is left untouched.
                while (AudioSourcePool.Count > 0)
                {
                    GameObject.Destroy(AudioSourcePool.Dequeue().gameObject);                    
                }
                AudioSourcePool.Clear();
            }
            catch (Exception e)
            {
                // An exception is logged instead of propagating, so any steps after the failing
                // one are skipped.
                LogHelper.LogError("AudioClipManager has Exception:{0}", e.ToString());
            }
        }
    }
}
