using System;
using System.Linq;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// The app's services: sounds, textures and caches, downloads, logs, share, push and permissions.
/// </summary>
public class ServicesTests : ScriptTest
{
    private static AudioSource Playing(string clip)
    {
        return GameObject.Find("AudioSourceContent").GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == clip && s.isPlaying);
    }

    [Fact]
    public void SoundsPlayOnceLoopAndStop()
    {
        UIManager.GetInstance().ShowUIForms("SplishAniPage");
        Assert.NotNull(Playing("HotFixLoding_pre_Mic"));
        Assert.True(Player.RunUntil(() => Playing("HotFixLoding_pre_Mic") == null, 3));

        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PLAY_LOOP_START, "CourseLoading");
        Player.RunUntil(() => false, 1.5f);
        AudioSource loop = Playing("CourseLoading");
        Assert.True(loop.loop);
        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PLAY_LOOP_END, "CourseLoading.mp3");
        Assert.False(loop.isPlaying);

        int ended = 0;
        AudioClipManager.getSingleton().PlayOnceWithCallback("CourseEnter", () => ended++);
        Assert.Same(loop, Playing("CourseEnter"));
        Assert.True(Player.RunUntil(() => ended == 1, 3));
        AudioClipManager.getSingleton().PlayOnceWithCallback("CourseLoaded", () => ended++);
        AudioClipManager.getSingleton().StopPlayAndRunCallback("CourseLoaded");
        Assert.Equal(2, ended);

        AudioClipManager.getSingleton().PlayOnce("NoSuchClip");
        Assert.True(Logged("Audio Clip is null name: NoSuchClip"));
        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PlAY_ONCE, "CoursePauseAlert");
        Assert.NotNull(Playing("CoursePauseAlert"));
    }
}
