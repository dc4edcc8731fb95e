using UnityEngine;
using Xunit;

public class ExhibitionHallTests : HallTest
{
    [Fact]
    public void WalkToHotspot()
    {
        Run("click Point1", "wait 1");
        Near(0, 1.8f, 0, Camera.position);
        Assert.True(Get<Controller_Player>("Main Camera").isLock);
        Assert.True(Get<Game_Item>("Item1").isActive);
        Assert.True(Get<AudioSource>("Item1").isPlaying);
        Assert.True(Shown("Quit"));
        Assert.False(Shown("Menu"));
    }
}
