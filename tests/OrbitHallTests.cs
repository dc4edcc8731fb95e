/*
 * Loads scene 1 in the constructor, then tests orbiting, hotspot inspection, the menu and map
 * buttons, and the launch checks stored in PlayerPrefs. The launch tests rely on HallTest's
 * PlayerPrefs folder. Calling Host.Start again with the same folder acts as a later launch. A
 * nested folder gives another first launch.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OrbitHallTests : HallTest
{
    public OrbitHallTests()
    {
        Run("load 1");
    }

    [Fact]
    public void OrbitAndInspect()
    {
        // Neither the orbit drag nor the click at 5 5 may lock the view or show tips.
        Run("click Exhibit", "drag 3 0 10", "click 5 5");
        Assert.False(Get<cam>("Main Camera").viewLock || Shown("ObjectTips"));
        Near(-8.66f, 5, -5, Camera.position);
        Run("click PointA", "wait 1.1");
        Near(8.5f, 0, 0, Camera.rotation.eulerAngles);
        Run("drag 5 0 3");
        Near(-3, 1.8f, 0, Camera.position);
        Assert.True(Get<cam>("Main Camera").viewLock);
        Assert.True(Get<HotPoint>("Exhibit").Islock);
        Assert.Equal(8, Host.Find("Exhibit").layer);
        Run("click Exhibit", "wait 0.1");
        Assert.Equal("An exhibit", Get<Text>("ObjectTips").text);
        Assert.True(Shown("Quit"));
        Run("press Quit");
        Assert.False(Get<cam>("Main Camera").viewLock || Shown("ObjectTips") || Shown("Quit"));
        // Exhibit's yaw must grow by 60 degrees in one second after Quit, within 0.1.
        float y = Get<Transform>("Exhibit").rotation.eulerAngles.y;
        Run("wait 1");
        Assert.Equal(y + 60, Get<Transform>("Exhibit").rotation.eulerAngles.y, 0.1);
        // tips is taken before ExitTips so that the same ObjectTips object can be checked as
        // inactive after the next click.
        ObjectTips tips = Get<Item>("Exhibit").ObejctTips;
        Run("send Exhibit ExitTips", "wait 0.1", "click Exhibit", "wait 0.1");
        Assert.False(tips.gameObject.activeSelf);
    }

    [Fact]
    public void OrbitHallButtons()
    {
        // Pressing MapPointB twice still leaves the camera at PointB's x, at a height of 1.8.
        Run("press Menu", "press Map", "press MapPointB", "press MapPointB");
        Near(3, 1.8f, 0, Camera.position);
        Near(3, 0, 0, Get<Transform>("PointB").position);
        Run("press Map", "press Withdraw");
        Assert.False(Shown("Maps"));
        Assert.True(Shown("ObjButton") && Shown("QuitDialog"));
        Run("press Cancel", "press Determine");
        Assert.False(Shown("ObjButton") || Shown("QuitDialog"));
        Run("press Withdraw", "press Determine");
        Assert.True(Application.isPlaying);
        Run("platform Android", "press Determine");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void TrialCheckRefusesLaterLaunch()
    {
        Run("load 0", "wait 0.1");
        Assert.False(Shown("Shuiyin"));
        // Host.Start keeps the current PlayerPrefs folder, so this start reads what the first
        // launch stored.
        Host.Start();
        Run("platform Android", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("miwen"));
        Assert.True(Shown("Shuiyin"));
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void TrialCutoffDateEveryFrame()
    {
        PlayerPrefs.folder = Path.Combine(PlayerPrefs.folder, "fresh");
        Host.Start();
        // isTime is a non-public instance field. If it is renamed or made static, GetField returns
        // null and the SetValue call throws.
        typeof(jiaMi).GetField("isTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Get<jiaMi>("jiaMi"), true);
        Run("wait 0.1", "platform Android");
        // Shuiyin is hidden by hand, and one frame later it must be shown again.
        Host.Find("Shuiyin").SetActive(false);
        Run("wait 0.1");
        Assert.True(Shown("Shuiyin"));
        Assert.False(Application.isPlaying);
    }
}
