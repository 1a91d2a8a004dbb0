using System.IO;
using BELDAFEN;
using UnityEngine;
using Xunit;

/// <summary>What the engine stand-in's physics, camera, tweens and rendering make work.</summary>
public class EngineTests : Fresh
{
    /// <summary>
    /// A 20 by 1 by 20 box centred at y -0.5, so its top is at y 0.
    /// </summary>
    static GameObject Floor()
    {
        GameObject floor = new GameObject("floor", typeof(BoxCollider));
        floor.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        floor.transform.position = new Vector3(0, -0.5f, 0);
        return floor;
    }

    [Fact]
    public void Ball_FallsReboundsFromTheFloor_AndATapSpeedsItUpOncePerBounce()
    {
        Floor();
        GameObject ball = new GameObject("Ball", typeof(SphereCollider), typeof(Rigidbody), typeof(Ball));
        ball.transform.position = new Vector3(0, 5, 0);
        Rigidbody rb = ball.GetComponent<Rigidbody>();

        Engine.Run(0.5f);
        Assert.True(rb.velocity.y < 0);
        float before = rb.velocity.y;
        Input.SetTouch(TouchPhase.Began, Vector2.zero);
        Engine.Frame();
        // A tap multiplies the downward speed by about six: from -5, say, the check accepts -32 to
        // -28.
        Assert.InRange(rb.velocity.y, before * 6 - 2, before * 6 + 2);
        Input.SetTouch(TouchPhase.Ended, Vector2.zero);
        Engine.Frame();
        Input.SetTouch(TouchPhase.Began, Vector2.zero);
        float fast = rb.velocity.y;
        Engine.Frame();
        // Velocity is negative, so staying above 1.5 times the earlier value means the second
        // press, sent after a release, gave no second boost.
        Assert.True(rb.velocity.y > fast * 1.5f, "a second tap in the same fall does nothing");

        Engine.Run(1f);
        Assert.Contains("floor", Debug.lines);
        Assert.True(ball.transform.position.y > 0.4f, "the ball stays above the floor");
        Input.SetTouch(TouchPhase.Ended, Vector2.zero);
        // Waits at most 200 frames for the ball to fall faster than 3 per second after the bounce,
        // then checks that a tap speeds it up again.
        for (int i = 0; i < 200 && rb.velocity.y > -3; i++) Engine.Frame();
        before = rb.velocity.y;
        Input.SetTouch(TouchPhase.Began, Vector2.zero);
        Engine.Frame();
        Assert.InRange(rb.velocity.y, before * 6 - 2, before * 6 + 2);
    }

    [Fact]
    public void Drag2D_FollowsTheMouseWithinItsBounds()
    {
        GameObject camera = new GameObject("Camera", typeof(Camera));
        camera.tag = "MainCamera";
        Camera cam = camera.GetComponent<Camera>();
        cam.orthographic = true;
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject box = new GameObject("Box", typeof(BoxCollider), typeof(Drag2D));
        Drag2D drag = box.GetComponent<Drag2D>();
        drag.cam = cam;
        drag.type = Drag2D.DragType.xAxis;
        drag.maxX = new GameObject("MaxX").transform;
        drag.maxX.position = new Vector3(2, 0, 0);

        Vector3 start = cam.WorldToScreenPoint(box.transform.position);
        Input.SetTouch(TouchPhase.Began, start);
        Engine.Frame();
        Assert.True(drag.isDrag);
        Input.SetTouch(TouchPhase.Moved, cam.WorldToScreenPoint(new Vector3(1, 3, 0)));
        Engine.Frame();
        // The pointer went to world (1, 3, 0), but an xAxis drag keeps y, so only x follows.
        Assert.Equal(new Vector3(1, 0, 0), box.transform.position);
        Input.SetTouch(TouchPhase.Moved, cam.WorldToScreenPoint(new Vector3(4, 0, 0)));
        Engine.Frame();
        // The pointer reached x 4, but the box stops at maxX's x of 2.
        Assert.Equal(new Vector3(2, 0, 0), box.transform.position);
        Input.SetTouch(TouchPhase.Ended, cam.WorldToScreenPoint(new Vector3(4, 0, 0)));
        Engine.Frame();
        Assert.False(drag.isDrag);
    }

    [Fact]
    public void TrackAI_TruckFollowsItsPathFacingAlong_AndStopsAtItsLastPoint()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        GameObject truck = new GameObject("Truck", typeof(BoxCollider), typeof(Rigidbody), typeof(TrackAI));
        truck.GetComponent<Rigidbody>().isKinematic = true;
        TrackAI ai = truck.GetComponent<TrackAI>();
        ai.blast = new GameObject("Blast");
        ai.timeToReach = 4f;
        ai.points = new Transform[3];
        Vector3[] at = { new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(20, 0, 20) };
        for (int i = 0; i < 3; i++) { ai.points[i] = new GameObject("Point" + i).transform; ai.points[i].position = at[i]; }

        Engine.Run(1f);
        // One second into the four of timeToReach, z must lie between 2 and 15, partway toward the
        // points at z 10 and 20.
        Assert.True(truck.transform.position.z > 2 && truck.transform.position.z < 15);
        Assert.True(truck.transform.forward.z > 0.5f, "faces along the path");
        Engine.Run(3.2f);
        // 1 + 3.2 seconds passes the four of timeToReach and leaves the truck exactly on the last
        // point.
        Assert.Equal(at[2], truck.transform.position);
    }

    [Fact]
    public void HiResScreenShots_WritesAPngOfTheScaledScreenWhenKIsPressed()
    {
        string folder = Path.Combine(Path.GetTempPath(), "shots-" + System.Guid.NewGuid());
        Directory.CreateDirectory(folder);
        Application.dataPath = folder;
        GameObject camera = new GameObject("Camera", typeof(Camera), typeof(HiResScreenShots));
        camera.GetComponent<HiResScreenShots>().scale = 2;
        Engine.Frame();
        Input.SetKey(KeyCode.K, true);
        Engine.Frame();
        Input.SetKey(KeyCode.K, false);

        // A scale of 2 times Screen's 1920x1080 gives the 3840x2160 in the name, and Assert.Single
        // also shows that one press writes one file.
        string[] files = Directory.GetFiles(folder, "screen_3840x2160_*.png");
        Assert.Single(files);
        byte[] png = File.ReadAllBytes(files[0]);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
        // Bytes 16 to 19 hold the IHDR width in big-endian order, after the 8-byte signature and
        // the chunk's 4-byte length and 4-byte type.
        Assert.Equal(3840, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        Directory.Delete(folder, true);
    }
}
