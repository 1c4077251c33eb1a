/*
 * Checks that DisableAnimator turns off the Animator on its object after more than 0.9 s but no
 * later than 1.1 s.
 */
using UnityEngine;
using Xunit;

public class EngineTests : SceneTest
{
    [Fact]
    public void DisableAnimatorSwitchesTheAnimatorOffAfterOneSecond()
    {
        var anim = Add<Animator>();
        anim.gameObject.AddComponent<DisableAnimator>();
        Engine.Run(0.9f);
        Assert.True(anim.enabled);
        Engine.Run(0.2f);
        Assert.False(anim.enabled);
    }
}
