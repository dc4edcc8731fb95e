/*
 * Drives the starting hall scene with Host commands and checks the camera pose, exhibit state, UI
 * visibility, audio, video and quitting. Each Fact gets a new player and an empty PlayerPrefs
 * folder from the HallTest constructor, so state does not carry from one Fact to the next. Within
 * a Fact, commands run in the order listed, and each assertion reads the scene as those commands
 * left it.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class ExhibitionHallTests : HallTest
{
    [Fact]
    public void LookAround()
    {
        Run("drag -30 0 3", "drag 0 10 10", "drag 0 -10 3");
        Near(60, 90, 0, Camera.rotation.eulerAngles);
        // After the switch to Android, touches turn the view, and the expected pitch drops from 90
        // to 80.
        Run("platform Android", "touch 0 1000", "touch 100 0");
        Near(60, 80, 0, Camera.rotation.eulerAngles);
        // The final pose matches the 8.5 pitch that WalkToHotspot checks after the camera reaches
        // a hotspot.
        Run("platform LinuxPlayer", "drag 30 30", "touch 100 100", "platform WindowsEditor", "click Point1", "wait 2", "drag 30 30");
        Near(8.5f, 0, 0, Camera.rotation.eulerAngles);
    }

    [Fact]
    public void WalkToHotspot()
    {
        Run("click 5 5", "click Point1", "wait 0.5");
        // The split wait checks timing: Item1 is still inactive 0.5 s after the click and active
        // by 1 s.
        Assert.False(Get<Game_Item>("Item1").isActive);
        Run("wait 0.5");
        Near(0, 1.8f, 0, Camera.position);
        Assert.True(Get<Controller_Player>("Main Camera").isLock);
        Assert.True(Get<Game_Item>("Item1").isActive);
        Assert.True(Get<AudioSource>("Item1").isPlaying);
        Assert.True(Shown("Quit"));
        Assert.False(Shown("Menu"));
        // The camera stays at the Point1 spot after Point2 is clicked while the player is locked.
        Run("wait 1", "click Point2", "wait 2");
        Near(0, 1.8f, 0, Camera.position);
        Near(8.5f, 0, 0, Camera.rotation.eulerAngles);
    }

    [Fact]
    public void TurnExhibit()
    {
        Run("wait 1");
        Near(0, 30, 0, Get<Transform>("Item2").rotation.eulerAngles);
        Run("click Point1", "wait 2", "drag 30 0 3");
        Near(0, 270, 0, Get<Transform>("Item1").rotation.eulerAngles);
        // A new GameObject sits at the origin, so Item1 now turns around Vector3.zero, and its
        // distance from that point is checked next.
        Get<Game_Item>("Item1").target = new GameObject("Pivot").transform;
        Run("platform Android", "touch 0 -100 30");
        Assert.InRange(Get<Transform>("Item1").rotation.eulerAngles.x, 300, 359);
        // The precision argument 2 rounds both values to two decimals before they are compared.
        Assert.Equal(2.5, Vector3.Distance(Get<Transform>("Item1").position, Vector3.zero), 2);
    }

    [Fact]
    public void LeaveExhibit()
    {
        Run("click Point2", "wait 2", "press Play", "press Quit");
        Assert.False(Get<Game_Item>("Item2").isActive);
        Assert.False(Get<AudioSource>("Item2").isPlaying);
        Assert.Equal(PlayState.Paused, Get<PlayableDirector>("Item2").state);
        Assert.False(Shown("Item2Hint"));
        Assert.False(Shown("Quit"));
        Assert.True(Shown("Menu"));
        Assert.False(Get<Controller_Player>("Main Camera").isLock);
        // With Point1's targetAudio cleared, Quit must still hide the button and unlock the
        // player.
        Get<Game_HotPoint>("Point1").targetAudio = null;
        Run("click Point1", "wait 2", "press Quit");
        Assert.False(Shown("Quit") || Get<Controller_Player>("Main Camera").isLock);
    }

    [Fact]
    public void PlayAnimation()
    {
        // The waits of 1.9 and 0.2 bracket the moment WanshanTips hides, somewhere between 1.9 and
        // 2.1 s after Play.
        Run("click Point1", "wait 2", "press Play", "wait 1.9");
        Assert.True(Shown("WanshanTips"));
        Run("wait 0.2");
        Assert.False(Shown("WanshanTips"));
        Run("load 0", "click Point2", "wait 2", "press Play");
        Assert.True(Get<Animator>("Item2").GetBool("isPlay"));
        Assert.Equal(PlayState.Playing, Get<PlayableDirector>("Item2").state);
    }

    [Fact]
    public void MenuAndMap()
    {
        Run("press Menu");
        Assert.True(Shown("ObjButton"));
        Run("press Menu", "press Map");
        Assert.False(Shown("ObjButton"));
        Run("press MapPoint2", "press Map");
        Assert.False(Shown("Maps"));
        Near(6, 2, 0, Camera.position);
        Run("drag -30 0");
        Near(0, 30, 0, Camera.rotation.eulerAngles);
    }

    [Fact]
    public void QuitToHostApp()
    {
        // Pressing Withdraw at 14.9 s must not open QuitDialog. The same press is repeated 0.2 s
        // later.
        Run("wait 14.9", "press Withdraw");
        Assert.False(Analytics.enabled || PerformanceReporting.enabled);
        Assert.False(Shown("QuitDialog"));
        Run("wait 0.2", "press Withdraw", "press Cancel", "press Determine");
        Assert.False(Shown("QuitHint") || Shown("QuitDialog"));
        Assert.True(Shown("Withdraw"));
        // Determine leaves the player running on the editor platform and ends play only after the
        // switch to Android.
        Run("press Withdraw", "press Determine");
        Assert.True(Application.isPlaying);
        Run("platform Android", "press Determine");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void HallAudio()
    {
        Run("click Point1", "wait 1");
        Assert.Equal("hall1", Get<AudioSource>("Main Camera").clip.name);
        Assert.False(Get<AudioSource>("Guide").isPlaying);
        Run("press Quit", "press Map", "press MapPoint2", "wait 0.1");
        Assert.Equal("hall2", Get<AudioSource>("Main Camera").clip.name);
        Assert.True(Get<AudioSource>("Main Camera").isPlaying);
    }

    [Fact]
    public void VideoScreen()
    {
        VideoPlayer video = Get<VideoPlayer>("Screen1");
        Run("wait 0.1");
        Assert.Equal("https://videos.example/exhibits/Screen1.mp4", video.url);
        Assert.True(video.isPlaying);
        // The first 90-degree drag pauses the screen video, and a second identical drag resumes
        // it.
        Run("drag 90 0 2");
        Assert.True(video.isPaused);
        Run("drag 90 0 2");
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void Labels()
    {
        Host.Find("Label").AddComponent<Animator>();
        // Label has an Animator for these checks. Its y equals 2 before load 0 and differs after
        // the reload.
        Run("drag -30 0", "wait 2.5");
        Assert.Equal("Exhibit 1", Get<Text>("Item1Tips").text);
        Near(0, 30, 0, Get<Transform>("Item1Tips").rotation.eulerAngles);
        Assert.Equal(2, Get<Transform>("Label").position.y);
        Run("send Item1 HideTips");
        Assert.False(Shown("Item1Tips"));
        Run("send Item1 ShowTips", "load 0", "wait 2.5");
        Assert.True(Shown("Item1Tips"));
        Assert.NotEqual(2, Get<Transform>("Label").position.y);
    }

    [Fact]
    public void MinimapMarker()
    {
        Run("press Map", "press MapPoint2", "wait 0.1");
        Near(6, 0.1f, 0, Get<Transform>("RedPoint").position);
    }

    [Fact]
    public void BackToHall()
    {
        // backToUnity returns the camera to its start at z -10 and restores the menu, even after
        // Point1 was reached.
        Run("press Menu", "click Point1", "wait 2", "send iOSandUnity backToUnity", "wait 0.1");
        Near(0, 1.8f, -10, Camera.position);
        Assert.False(Shown("ObjButton") || Shown("Quit"));
        Assert.True(Shown("Menu"));
        Assert.False(Get<Game_Item>("Item1").isActive);
    }
}
