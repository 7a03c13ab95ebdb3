/*
 * Plays a course video when the panel is shown and, once playback ends, stops the player, reports
 * the module complete to the course manager and closes this panel through the UI manager. Display
 * starts playback and then routes the player's events to MediaEventHandler, which acts only on
 * FinishedPlaying.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Logic;
using DG.Tweening;

public class CourseVideoHeadPanel : BaseUIForm {

	public MediaPlayer mediaPlayer;
	/// <summary>
	/// 显示界面的时候调用的方法
	/// </summary>
	public override void Display () {
		base.Display();

		mediaPlayer.Play();
		// Clearing the listeners before adding the handler keeps repeated Display calls from
		// registering it twice, so one finished video triggers PlayFinished once.
		mediaPlayer.Events.RemoveAllListeners();
		mediaPlayer.Events.AddListener(MediaEventHandler);
	}

	void  MediaEventHandler(MediaPlayer arg0, MediaPlayerEvent.EventType arg1, ErrorCode arg2)
	{
		switch (arg1)
		{
			case MediaPlayerEvent.EventType.Closing: break;
			case MediaPlayerEvent.EventType.Error: break;
			case MediaPlayerEvent.EventType.FirstFrameReady: break;
			case MediaPlayerEvent.EventType.MetaDataReady: break;
			case MediaPlayerEvent.EventType.ReadyToPlay: break;
			case MediaPlayerEvent.EventType.Started: break;
			case MediaPlayerEvent.EventType.FinishedPlaying:
				PlayFinished();
				break;
			case MediaPlayerEvent.EventType.StartedBuffering: break;
			case MediaPlayerEvent.EventType.FinishedBuffering: break;
			case MediaPlayerEvent.EventType.Stalled: break;
			case MediaPlayerEvent.EventType.Unstalled: break;
			case MediaPlayerEvent.EventType.StartedSeeking: break;
			case MediaPlayerEvent.EventType.FinishedSeeking: break;
			case MediaPlayerEvent.EventType.ResolutionChanged: break;
			case MediaPlayerEvent.EventType.SubtitleChange: break;
			default:
				// Only event types not listed above reach here and get logged.
				Debug.Log(arg1);
				break;
		}
	}

	public void PlayFinished() {
		mediaPlayer.Stop();
		CourseManager.GetInstance().OnModuleComplete();
		UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.CourseVideoHeadPanel);
	}
	
}
