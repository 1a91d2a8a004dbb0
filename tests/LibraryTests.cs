/*
 * Exercises the BELDAFEN helper components on their own. Each test builds the GameObjects a scene
 * would hold and drives them through public calls or simulated touches and pointer events. It then
 * advances frames with Engine and checks positions, axis values and callback counts. The Operation
 * helper pairs a TransformOperation with a separate target transform, which the first four tests
 * move, jump, rotate or scale. The Delay, X1Parent, swipe and joystick tests stand alone, and
 * every assertion reads state only after Engine.Run or Engine.Frame has let the components update.
 */
using System;
using System.Reflection;
using BELDAFEN;
using BELDAFEN.Animation;
using BELDAFEN.InputX;
using BELDAFEN.TimeX;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The BELDAFEN library: each test does the scene's part and runs frames.</summary>
public class LibraryTests : Fresh
{
    /// <summary>
    /// Creates the operation and the transform it acts on as two separate GameObjects, joined
    /// through setT. This lets a test watch the target move and later destroy the target without
    /// touching the operation's object.
    /// </summary>
    static TransformOperation Operation(out Transform target)
    {
        target = new GameObject("Target").transform;
        TransformOperation op = new GameObject("Operation").AddComponent<TransformOperation>();
        op.setT(target);
        return op;
    }

    [Fact]
    public void TransformOperation_MovesToItsTargetInTheGivenTime_ThenCallsBack()
    {
        TransformOperation op = Operation(out Transform mover);
        Transform goal = new GameObject("Goal").transform;
        goal.position = new Vector3(10, 0, 0);
        int done = 0;
        // SetPathAction returns the object whose SetAction registers the completion callback. The
        // counter shows it fires once, and only after arrival.
        op.SetPathAction().SetAction(() => done++);
        op.MoveInTime(goal, 1f);
        Engine.Run(0.5f);
        // Halfway through a one-second move toward x = 10 the target should be near 5. The 4–6
        // window leaves room for frame step size.
        Assert.InRange(mover.position.x, 4f, 6f);
        Assert.Equal(0, done);
        // The 0.5 + 0.6 = 1.1 seconds run exceeds the one-second duration, so the target must sit
        // exactly on the goal and have called back once.
        Engine.Run(0.6f);
        Assert.Equal(goal.position, mover.position);
        Assert.Equal(1, done);
    }

    [Fact]
    public void TransformOperation_PathJumpRotateAndScale_ReachTheirEnds()
    {
        TransformOperation op = Operation(out Transform mover);
        op.SetPathAction();
        // The path is 8 units long: 4 along z, then 4 along x. A quarter of its 2 seconds should
        // cover about 2 units, still on the first leg, with the target facing along it.
        op.MoveInPathWithVector(new[] { new Vector3(0, 0, 4), new Vector3(4, 0, 4) }, 2f, true, false);
        Engine.Run(0.5f);
        Assert.InRange(mover.position.z, 1.5f, 2.5f);
        Assert.True(mover.forward.z > 0.9f, "faces the end of its leg");
        // A total of 2.2 s is past the 2-second duration, so the target must rest on the last
        // waypoint.
        Engine.Run(1.7f);
        Assert.Equal(new Vector3(4, 0, 4), mover.position);

        mover.position = Vector3.zero;
        // At mid-jump the target is expected about one unit up. After 1.1 s it should be back on
        // the ground at the end point.
        op.JumpInTimeWithVector(new Vector3(4, 0, 0), 1f, 2f);
        Engine.Run(0.5f);
        Assert.InRange(mover.position.y, 0.9f, 1.1f);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(4, 0, 0), mover.position);

        int rotated = 0, scaled = 0;
        mover.rotation = Quaternion.identity;
        // Rotation and scale run together with separate callbacks. At 0.5 s each should be about
        // half done (yaw near 45 of 90, scale near 1.5 between 1 and 2), and neither should have
        // called back yet.
        op.SetRotationAction().SetAction(() => rotated++);
        op.RotationInTimeWithVector(new Vector3(0, 90, 0), 1f);
        op.SetScaleAction().SetAction(() => scaled++);
        op.ScaleInTime_Vector(new Vector3(2, 2, 2), 1f);
        Engine.Run(0.5f);
        Assert.InRange(mover.eulerAngles.y, 40f, 50f);
        Assert.InRange(mover.localScale.x, 1.4f, 1.6f);
        Assert.Equal(0, rotated + scaled);
        Engine.Run(0.6f);
        Assert.Equal(90f, mover.eulerAngles.y, 1);
        Assert.Equal(new Vector3(2, 2, 2), mover.localScale);
        Assert.Equal(1, rotated);
        Assert.Equal(1, scaled);
    }

    [Fact]
    public void TransformOperation_LoopScaleReturnsEachCycleAndCallsBack_AndTheHelperGoesWithItsTarget()
    {
        TransformOperation op = Operation(out Transform mover);
        int cycles = 0;
        op.SetScaleAction().SetAction(() => cycles++);
        // Half a cycle in, the scale should be past 2.5. Just after one full cycle it should be
        // back below 1.5, with the callback counted once.
        op.LoopScaleInTimeWithVector(new Vector3(3, 3, 3), 1f);
        Engine.Run(0.5f);
        Assert.True(mover.localScale.x > 2.5f);
        Engine.Run(0.55f);
        Assert.Equal(1, cycles);
        Assert.True(mover.localScale.x < 1.5f);
        // A further full second passes with no second callback, so stopping ends the loop.
        op.StopScaleInTime();
        Engine.Run(1f);
        Assert.Equal(1, cycles);

        // Destroying only the target should lead to the operation being gone a frame later.
        // Assert.False works on the component because a destroyed Unity object converts to false.
        UnityEngine.Object.Destroy(mover.gameObject);
        Engine.Run(0.1f);
        Assert.False(op);
    }

    [Fact]
    public void TransformOperation_WithNoCallbackSet_FinishesItsMoveAndKeepsLoopingItsScale()
    {
        TransformOperation op = Operation(out Transform mover);
        // No SetPathAction or SetScaleAction call is made here, so no callback is set. In 0.8 s
        // the 0.5 s move must still finish, and the scale loop must be in its second cycle,
        // without logging errors.
        op.MoveInTimeWithVector(new Vector3(4, 0, 0), 0.5f);
        op.LoopScaleInTimeWithVector(new Vector3(3, 3, 3), 0.5f);
        Engine.Run(0.8f);
        Assert.Equal(new Vector3(4, 0, 0), mover.position);
        Assert.True(mover.localScale.x > 1.5f, "the second cycle grows again");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Delay_CallsBackOnceItsScaledSecondsHavePassed()
    {
        int calls = 0;
        // 0.9 s falls short of the 1-second wait and 1.1 s passes it. The extra 2 s then shows the
        // callback is not repeated.
        Delay.Instance.WaitForSecond(1f, () => calls++);
        Engine.Run(0.9f);
        Assert.Equal(0, calls);
        Engine.Run(0.2f);
        Assert.Equal(1, calls);
        Engine.Run(2f);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void Delay_RealSecondsPassWhileTheGameIsPaused_ScaledOnesDoNot()
    {
        int real = 0, scaled = 0;
        // With timeScale at 0, only the real-seconds wait may complete after 1.1 s of running.
        Time.timeScale = 0;
        Delay.Instance.WaitForRealSecond(1f, () => real++);
        Delay.Instance.WaitForSecond(1f, () => scaled++);
        Engine.Run(0.9f);
        Assert.Equal(0, real);
        Engine.Run(0.2f);
        Assert.Equal(1, real);
        Assert.Equal(0, scaled);
    }

    [Fact]
    public void X1Parent_CollectsObjectsUnderOneRoot_MadeAgainWhenGone()
    {
        Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
        a.position = new Vector3(1, 2, 3);
        // Both objects end up under one shared root named X1Parent, and a keeps its world
        // position. Once that root is destroyed immediately, the next call must still give c a
        // parent.
        X1Parent.ChildOfX1(a);
        X1Parent.ChildOfX1(b);
        Assert.Equal("X1Parent", a.parent.name);
        Assert.Same(a.parent, b.parent);
        Assert.Equal(new Vector3(1, 2, 3), a.position);
        UnityEngine.Object.DestroyImmediate(a.parent.gameObject);
        Transform c = new GameObject("C").transform;
        X1Parent.ChildOfX1(c);
        Assert.True(c.parent);
    }

    [Fact]
    public void TouchInputSwipe_ReportsTheRightHalfsMoves_AndStopsAtTheEnd()
    {
        // Qualified by namespace because another TouchInput type, the one ObjectiveTests uses,
        // also exists.
        BELDAFEN.InputX.TouchInput swipe = new GameObject("Swipe").AddComponent<BELDAFEN.InputX.TouchInput>();
        Engine.Frame();
        Input.SetTouch(TouchPhase.Began, new Vector2(1500, 500)); Engine.Frame();
        // The 50, −20 move between frames should come out as swipe.x and swipe.y multiplied by
        // Time.deltaTime, to three decimals.
        Input.SetTouch(TouchPhase.Moved, new Vector2(1550, 480)); Engine.Frame();
        Assert.Equal(50 * Time.deltaTime, swipe.x, 3);
        Assert.Equal(-20 * Time.deltaTime, swipe.y, 3);
        Input.SetTouch(TouchPhase.Ended, new Vector2(1550, 480)); Engine.Frame();
        Assert.Equal(0, swipe.x);

        // A gesture starting at x = 100 must leave swipe.x at zero.
        Input.SetTouch(TouchPhase.Began, new Vector2(100, 500)); Engine.Frame();
        Input.SetTouch(TouchPhase.Moved, new Vector2(300, 500)); Engine.Frame();
        Assert.Equal(0, swipe.x);
    }

    [Fact]
    public void Joystick_GivesUnitAxesAndTheAngle_WithinItsRange_AndRestsOnRelease()
    {
        GameObject stick = new GameObject("Joystick");
        stick.transform.position = new Vector3(200, 200, 0);
        Joystick joystick = stick.AddComponent<Joystick>();
        Engine.Frame();
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(200, 200) });
        // A drag 400 units straight up gives unit axes (0, 1) and an angle of 90. The stick itself
        // moves only to y = 350, 150 from its start.
        joystick.OnDrag(new PointerEventData { position = new Vector2(200, 600) });
        Assert.True(joystick.isTouch);
        Assert.Equal(0, joystick.horizontalValue, 3);
        Assert.Equal(1, joystick.verticalValue, 3);
        Assert.Equal(90, joystick.Angel, 3);
        Assert.Equal(new Vector3(200, 350, 0), stick.transform.position);
        // (100, 100) lies equally left of and below the start, so the angle is 225 and the
        // horizontal axis is −cos 45° ≈ −0.7071.
        joystick.OnDrag(new PointerEventData { position = new Vector2(100, 100) });
        Assert.Equal(225, joystick.Angel, 3);
        Assert.Equal(-0.7071f, joystick.horizontalValue, 3);
        // Release returns the stick to its start, zeroes the axis and clears isTouch.
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(new Vector3(200, 200, 0), stick.transform.position);
        Assert.Equal(0, joystick.horizontalValue);
        Assert.False(joystick.isTouch);
    }
}
