using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RecoilTests
{
    [Fact]
    public void KickSettlesBackToZero()
    {
        Engine.Clear();
        var rc = new GameObject("Recoil").AddComponent<recoilController>();
        rc.recoilMax = 10;
        rc.leanInt = 40;
        Engine.Step(0.05f);
        rc.kick();
        Engine.Step(0.05f);
        Assert.Equal(8, rc.leanVal, 3);
        for (int i = 0; i < 4; i++) Engine.Step(0.05f);
        Assert.Equal(0, rc.leanVal);
        Assert.Equal(1, rc.transform.localRotation.w);
    }
}
