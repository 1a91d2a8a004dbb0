using BELDAFEN.TimeX;
using UnityEngine;
using Xunit;

public class LibraryTests : Fresh
{
    [Fact]
    public void Delay_CallsBackOnceItsScaledSecondsHavePassed()
    {
        int calls = 0;
        Delay.Instance.WaitForSecond(1f, () => calls++);
        Engine.Run(0.9f);
        Assert.Equal(0, calls);
        Engine.Run(0.2f);
        Assert.Equal(1, calls);
        Engine.Run(2f);
        Assert.Equal(1, calls);
    }
}
