/*
 * Checks the small scene scripts one test at a time. Each test builds bare GameObjects holding the
 * component under test and sets its public fields. It then drives Engine.Frame or Engine.Run with
 * scripted Input touches and keys. Finally it asserts on transforms, components, non-public
 * members read by reflection, or Debug.lines. Make and Click shorten object creation and a full
 * press-and-release. Tests that need the scene's managers open MainScene and run 0.6 seconds
 * before adding their script.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The small scene scripts: each test makes the objects the script expects, runs
/// frames with the player's input, and checks what the script's summary promises.</summary>
public class SceneScriptTests : Fresh
{
    /// <summary>
    /// Creates a new GameObject carrying T and returns that component. With no name given, the
    /// object takes the type's name, so Make&lt;BirdAI&gt;() yields an object called BirdAI.
    /// </summary>
    static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name, typeof(T)).GetComponent<T>();

    /// <summary>
    /// Runs a whole press and release as two frames. Button 0 is a touch at (960, 540) that begins
    /// and then ends. Any other button is the Mouse1 key going down and then up. Callers see the
    /// state after both frames.
    /// </summary>
    static void Click(int button = 0)
    {
        if (button == 0) { Input.SetTouch(TouchPhase.Began, new Vector2(960, 540)); Engine.Frame(); Input.SetTouch(TouchPhase.Ended, new Vector2(960, 540)); Engine.Frame(); }
        else { Input.SetKey(KeyCode.Mouse1, true); Engine.Frame(); Input.SetKey(KeyCode.Mouse1, false); Engine.Frame(); }
    }

    [Fact]
    public void AlphaChange_SetsAlphaFromTheAngleToTheNearestSideAxis()
    {
        GameObject g = new GameObject("Glass", typeof(MeshRenderer));
        g.AddComponent<AlphaChange>();
        g.transform.eulerAngles = new Vector3(0, 60, 0);
        // The touch is set before the frame so the script has input during that frame.
        Input.SetTouch(TouchPhase.Began, Vector2.zero);
        Engine.Frame();
        // A 60 degree yaw is 30 degrees from the side axis at 90. The expected alpha is that angle
        // over 45: 30/45 ≈ 0.667, compared to three places.
        Assert.Equal(30f / 45f, g.GetComponent<MeshRenderer>().material.color.a, 3);
    }

    [Fact]
    public void BirdAI_BobsBetweenItsLimitsWhileSpinning()
    {
        BirdAI bird = Make<BirdAI>();
        bird.rotationSpeed = 90;
        float min = 0, max = 0;
        // Over 500 frames the lowest and highest y are tracked. Both start at 0, so the ranges
        // below also show that the bird went both above and below its start.
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame();
            min = Mathf.Min(min, bird.transform.position.y);
            max = Mathf.Max(max, bird.transform.position.y);
        }
        Assert.InRange(max, 0.9f, 1.2f);
        Assert.InRange(min, -1.2f, -0.9f);
        // With rotationSpeed 90 the yaw must have left zero by the end of the run.
        Assert.NotEqual(0f, bird.transform.eulerAngles.y);
    }

    [Fact]
    public void RotateRotationAndTouchTemp_TurnWithADrag()
    {
        Rotate rotate = Make<Rotate>();
        Rotation rotation = Make<Rotation>();
        TouchTemp touchTemp = Make<TouchTemp>();
        Vector2 p = new Vector2(960, 540);
        Input.SetTouch(TouchPhase.Began, p); Engine.Frame();
        // Ten moved steps go 10 pixels left each, so the finger ends 100 pixels left of where it
        // began. The ended touch repeats that final spot.
        for (int i = 1; i <= 10; i++) { Input.SetTouch(TouchPhase.Moved, p + new Vector2(-10 * i, 0)); Engine.Frame(); }
        Input.SetTouch(TouchPhase.Ended, p + new Vector2(-100, 0)); Engine.Frame();
        // Each script maps the same 100 pixel leftward drag differently. Rotate ends at yaw 20
        // while its yAngle reads 70. Rotation ends 0.2 degrees below 360. TouchTemp turns by the
        // drag over a 1920 pixel width times 20, about -1.04 degrees. The - 360 undoes eulerAngles
        // wrapping negative angles into 0 to 360.
        Assert.Equal(20f, rotate.transform.eulerAngles.y, 2);
        Assert.Equal(70f, rotate.yAngle, 2);
        Assert.Equal(-0.2f, rotation.transform.eulerAngles.y - 360, 3);
        Assert.Equal(-100f / 1920 * 20, touchTemp.transform.eulerAngles.y - 360, 3);
    }

    [Fact]
    public void TestMid_MapsTheAngleOntoTwoHalves()
    {
        TestMid mid = Make<TestMid>();
        mid.angleValue = 50;
        Engine.Frame();
        // An angle of 50 expects 0.6667 and 10 expects 0.2. One straight scale through zero cannot
        // fit both, since 10 would then give 0.1333, hence the two halves.
        Assert.Equal(0.6667f, mid.transValue, 3);
        mid.angleValue = 10;
        Engine.Frame();
        Assert.Equal(0.2f, mid.transValue, 3);
    }

    [Fact]
    public void TestTrajectory_AClickLaunchesUnderGravity_ARightClickResets()
    {
        TestTrajectory shot = Make<TestTrajectory>();
        shot.velocity = new Vector3(5, 10, 0);
        // One frame runs before the click so the component has had its first update with the
        // velocity set above.
        Engine.Frame();
        Click();
        Engine.Run(1f);
        // After one second from a launch of (5, 10, 0), x should be near 5. Under the default
        // gravity of about -9.81, y should be near 10 - 4.9 ≈ 5.1, hence these ranges.
        Assert.InRange(shot.transform.position.x, 5f, 5.5f);
        Assert.InRange(shot.transform.position.y, 4.5f, 5.5f);
        // A right click must restore both the start position and the starting velocity.
        Click(1);
        Assert.Equal(Vector3.zero, shot.transform.position);
        Assert.Equal(new Vector3(5, 10, 0), shot.velocity);
    }

    [Fact]
    public void Trajectory_APulledObjectLaunchesTowardsHome_AndReturnsAfterTwoSeconds()
    {
        GameObject camera = new GameObject("Camera", typeof(Camera));
        camera.tag = "MainCamera";
        // The camera sits 10 units back on z, so WorldToScreenPoint gives screen points for the z
        // = 0 plane where the stone lies.
        camera.transform.position = new Vector3(0, 0, -10);
        Trajectory shot = new GameObject("Stone", typeof(SphereCollider), typeof(Trajectory)).GetComponent<Trajectory>();
        Camera cam = camera.GetComponent<Camera>();
        Engine.Frame();
        Input.SetTouch(TouchPhase.Began, cam.WorldToScreenPoint(Vector3.zero)); Engine.Frame();
        // Dragging from the stone's spot to x = -2 pulls the stone there, which the next assertion
        // checks.
        Input.SetTouch(TouchPhase.Moved, cam.WorldToScreenPoint(new Vector3(-2, 0, 0))); Engine.Frame();
        Assert.Equal(-2f, shot.transform.position.x, 2);
        // The non-public indicators array is read by reflection so the predicted path can be
        // checked marker by marker.
        GameObject[] markers = (GameObject[])typeof(Trajectory).GetField("indicators", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shot);
        for (int i = 0; i < markers.Length; i++)
        {
            // Marker i stands for time 0.1·i, starting from x = -2 with a horizontal speed of 8.
            // For example, marker 5 at t = 0.5 is expected at x = 2 and y = 0.5·g·0.25.
            float t = 0.1f * i;
            Assert.Equal(-2f + 8 * t, markers[i].transform.position.x, 2);
            Assert.Equal(0.5f * Physics.gravity.y * t * t, markers[i].transform.position.y, 2);
        }
        // Releasing must hide every marker's renderer.
        Input.SetTouch(TouchPhase.Ended, cam.WorldToScreenPoint(new Vector3(-2, 0, 0))); Engine.Frame();
        Assert.All(markers, m => Assert.False(m.GetComponent<Renderer>().enabled));
        Engine.Run(0.5f);
        Assert.True(shot.transform.position.x > 0, "flies right, towards and past home");
        // The extra 1.6 seconds bring the time since release to 2.1, past the two-second mark, so
        // the stone must be back at the origin.
        Engine.Run(1.6f);
        Assert.Equal(Vector3.zero, shot.transform.position);
    }

    [Fact]
    public void TempTween_FollowsItsPathOverTenSeconds()
    {
        TempTween tween = Make<TempTween>();
        // Two path transforms at z = 10 and z = 20 are built in one expression from their
        // positions.
        tween.path = new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 20) }.Select(v => { Transform t = new GameObject("P").transform; t.position = v; return t; }).ToArray();
        Engine.Run(5f);
        // Halfway through the ten seconds the object is expected near the first point, between z =
        // 8 and 12.
        Assert.InRange(tween.transform.position.z, 8f, 12f);
        // A further 5.2 seconds make 10.2 in total, just past the end, so it must sit exactly on
        // the last point.
        Engine.Run(5.2f);
        Assert.Equal(new Vector3(0, 0, 20), tween.transform.position);
    }

    [Fact]
    public void TestGunTestManagerAndUIManager_SwapAndCycleTheirObjects()
    {
        TestGun gun = Make<TestGun>();
        gun.miniGun = new GameObject("Mini");
        gun.machineGun = new GameObject("Machine");
        // Only the machine gun starts inactive, so Change must swap which of the two is active.
        gun.machineGun.SetActive(false);
        gun.Change();
        Assert.False(gun.miniGun.activeSelf);
        Assert.True(gun.machineGun.activeSelf);

        TestManager manager = Make<TestManager>();
        manager.players = Enumerable.Range(0, 6).Select(i => new GameObject("Player" + i)).ToArray();
        Engine.Frame();
        Assert.Single(manager.players, p => p.activeSelf);
        // Holding N for one frame must move the active player from index 0 to index 1.
        Input.SetKey(KeyCode.N, true); Engine.Frame(); Input.SetKey(KeyCode.N, false);
        Assert.True(manager.players[1].activeSelf && !manager.players[0].activeSelf);

        UIManager ui = Make<UIManager>();
        ui.cams = Enumerable.Range(0, 6).Select(i => new GameObject("Cam" + i)).ToArray();
        Engine.Frame();
        // PreviousCam must land on the last of six cameras, index 5, with only that one active.
        // Two NextCam calls then wrap through 0 and stop at index 1.
        ui.PreviousCam();
        Assert.True(ui.cams[5].activeSelf);
        Assert.Single(ui.cams, c => c.activeSelf);
        ui.NextCam();
        ui.NextCam();
        Assert.True(ui.cams[1].activeSelf);
    }

    [Fact]
    public void TempTest_LeftClickShowsTheBlast_RightClickHidesIt()
    {
        TempTest test = Make<TempTest>();
        test.blast = new GameObject("Blast");
        Engine.Frame();
        // The blast is hidden after the first frame. A left click shows it and a right click hides
        // it again.
        Assert.False(test.blast.activeSelf);
        Click();
        Assert.True(test.blast.activeSelf);
        Click(1);
        Assert.False(test.blast.activeSelf);
    }

    [Fact]
    public void SoundTest_PlaysThreeImpactStreamsThroughAGrowingPool()
    {
        SoundTest test = Make<SoundTest>();
        // All three clip arrays share one one-second mono clip, and every min and max range is
        // 0.1, so the three streams are set alike.
        test.metalImpacts = test.flybyImpacts = test.bodyFleshImpacts = new[] { AudioClip.Create("impact", 44100, 1, 44100, false) };
        test.minMetalRange = test.maxMetalRange = test.minFlybyRange = test.maxFlybyRange = test.minBodyFleshRange = test.maxBodyFleshRange = 0.1f;
        Engine.Run(1f);
        // After one second the pool must have grown past ten sources. At least ten must still be
        // playing, and each must be at volume 0.3.
        Assert.True(test.impactAudioSource.Count > 10);
        Assert.True(test.impactAudioSource.Count(s => s.isPlaying) >= 10);
        Assert.All(test.impactAudioSource, s => Assert.Equal(0.3f, s.volume));
    }

    [Fact]
    public void ObjestRepls_PlacesACopyAtEachReplacePoint()
    {
        ObjestRepls repls = Make<ObjestRepls>();
        repls.resObj = new GameObject("Tree");
        repls.replaceObject = new[] { new Vector3(1, 0, 0), new Vector3(5, 0, 2) }.Select(v => { Transform t = new GameObject("Spot").transform; t.position = v; t.localScale = Vector3.one * 2; return t; }).ToArray();
        // Replace1 is invoked by name through Engine.Call with no arguments.
        Engine.Call(repls, "Replace1", null);
        // Each of the two spots yields one child. The second child takes the second spot's
        // position and its scale of 2.
        Assert.Equal(2, repls.transform.childCount);
        Assert.Equal(new Vector3(5, 0, 2), repls.transform.GetChild(1).position);
        Assert.Equal(Vector3.one * 2, repls.transform.GetChild(1).localScale);
    }

    [Fact]
    public void LightingRepositionResizeIkAndTerrain_SetWhatTheySay()
    {
        LightingEffect lighting = Make<LightingEffect>();
        lighting.lt = new[] { Make<Light>(), Make<Light>() };
        GameObject reposition = new GameObject("Panel");
        reposition.transform.position = new Vector3(3, 1, 0);
        reposition.AddComponent<RepositionORTH>();
        // Resize needs a BoxCollider on its own object. With the corner at (1.5, 0.5, 0) the
        // expected box is 3 by 1, with depth 1, for both the collider and the image scale.
        Resize resize = new GameObject("Box", typeof(BoxCollider), typeof(Resize)).GetComponent<Resize>();
        resize.tran = new GameObject("Corner").transform;
        resize.tran.position = new Vector3(1.5f, 0.5f, 0);
        resize.mainImage = new GameObject("Image").transform;
        IKTest ik = Make<IKTest>();
        ik.animator = ik.gameObject.AddComponent<Animator>();
        ik.rightHandObj = new GameObject("Hand").transform;
        // A frame runs before the hand moves and another after, so the IK goal read below comes
        // from the second frame.
        Engine.Frame();
        ik.rightHandObj.position = new Vector3(1, 2, 3);
        ik.rightHandObj.rotation = Quaternion.Euler(0, 45, 0);
        Engine.Frame();

        Assert.All(lighting.lt, l => Assert.Equal(0.2f, l.intensity));
        // A panel at x = 3 should move to 3 × (1920/1080) / 1.5 ≈ 3.556.
        Assert.Equal(3f * (1920f / 1080f) / 1.5f, reposition.transform.position.x, 3);
        Assert.Equal(new Vector3(3, 1, 1), resize.boxCol.size);
        Assert.Equal(new Vector3(3, 1, 1), resize.mainImage.localScale);
        Assert.Equal(new Vector3(1, 2, 3), ik.animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(Quaternion.Euler(0, 45, 0), ik.animator.GetIKRotation(AvatarIKGoal.RightHand));
        Assert.Equal(1f, ik.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void TestTimeAndTempTimeManager_LogWhatTheyMeasure()
    {
        // The scene is opened and run 0.6 seconds so its managers, including
        // TempTimeManager.Instance used below, are in place.
        MainScene.Open();
        Engine.Run(0.6f);
        Make<TestTime>();
        Engine.Frame();
        Assert.Contains("update =0.02", Debug.lines);
        Input.SetKey(KeyCode.B, true); Engine.Frame(); Input.SetKey(KeyCode.B, false);
        Assert.Contains("Time scale=1", Debug.lines);

        TempTimeManager.Instance.StartTime();
        Engine.Run(1f);
        TempTimeManager.Instance.StopTime();
        // "Time Count=" is 11 characters, so Substring(11) is the logged number. It must be within
        // 0.03 of the one second that ran.
        Assert.Contains(Debug.lines, l => l.StartsWith("Time Count=") && Mathf.Abs(float.Parse(l.Substring(11)) - 1f) < 0.03f);
    }

    [Fact]
    public void PingTest_ReportsNoConnectionAfterFiveSeconds()
    {
        Make<PingTest>();
        // The message must be absent at 4.9 seconds and present by 5.2. The string is matched
        // exactly as logged.
        Engine.Run(4.9f);
        Assert.DoesNotContain("Not Conncected", Debug.lines);
        Engine.Run(0.3f);
        Assert.Contains("Not Conncected", Debug.lines);
    }

    [Fact]
    public void LoadScope_ShowsTheDownloadProgress_ThenLoadsItsScene()
    {
        bool built = false;
        // A builder registered under ScoreTest sets a flag when that scene is built, which is how
        // the test sees the load.
        Engine.scenes["ScoreTest"] = () => built = true;
        LoadScope scope = Make<LoadScope>();
        scope.textDetail = Make<UnityEngine.UI.Text>();
        scope.text_prograss = Make<UnityEngine.UI.Text>();
        var shown = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 35; i++)
        {
            Engine.Frame();
            // Only changes of the progress text are recorded, so each shown value appears once, in
            // order.
            if (scope.text_prograss.text != shown.LastOrDefault()) shown.Add(scope.text_prograss.text);
        }
        // Keeping entries that end in % leaves the progress steps, expected as 0 to 80 in steps of
        // 20 within the 35 frames.
        Assert.Equal(new[] { "0%", "20%", "40%", "60%", "80%" }, shown.Where(t => t.EndsWith("%")));
        Assert.True(built);
        Assert.Contains("Finished loading scene ScoreTest", scope.textDetail.text);
        Assert.Contains("Initializ Done", scope.textDetail.text);
    }

    [Fact]
    public void ImageEffects_PassTheirValuesToTheMaterial_AndSwitchOffWithoutAShader()
    {
        GameObject camera = new GameObject("Camera", typeof(Camera));
        EdgeDetectEffect edge = camera.AddComponent<EdgeDetectEffect>();
        GrayscaleEffect gray = camera.AddComponent<GrayscaleEffect>();
        ColorCorrectionEffect color = camera.AddComponent<ColorCorrectionEffect>();
        // One Shader serves the edge and grayscale effects. The color correction effect gets none
        // and is expected to switch itself off.
        edge.shader = gray.shader = new Shader();
        gray.textureRamp = new Texture2D(4, 4);
        gray.rampOffset = 0.3f;
        Engine.Frame();
        // Reads the non-public material property of ImageEffectBase by reflection.
        Material Of(ImageEffectBase e) => (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e);
        // The edge effect must pass 0.04 as _Treshold without the test setting it. Grayscale must
        // pass its ramp offset and the very same ramp texture object.
        Assert.Equal(0.04f, Of(edge).GetFloat("_Treshold"), 4);
        Assert.Equal(0.3f, Of(gray).GetFloat("_RampOffset"));
        Assert.Same(gray.textureRamp, Of(gray).GetTexture("_RampTex"));
        Assert.False(color.enabled);
    }

    [Fact]
    public void SurvivalGunManagerTextHeadshotAndFollowTarget_DoTheirPart()
    {
        MainScene.Open();
        Engine.Run(0.6f);
        // Setting the survival gun to 2 before the player is created must select the gun at index
        // 1. Its animator and muzzle flash must also be handed to PlayerController.
        DataManager.instance.currentSurvivalGun = 2;
        GameObject player = Object.Instantiate(MainScene.Prefab("WavePlayer"));
        Engine.Frame();
        SurvivalGunManager guns = player.GetComponentInChildren<SurvivalGunManager>();
        Assert.True(guns.guns[1].activeSelf && !guns.guns[0].activeSelf);
        Assert.Same(guns.animController[1], guns.GetComponent<PlayerController>().animGun);
        Assert.Same(guns.muzzleFlash[1], guns.GetComponent<PlayerController>().muzzleFlash);

        GameObject headshot = new GameObject("Headshot", typeof(TextHeadshot));
        // TextHeadshot must have hidden its object within 1.1 seconds.
        Engine.Run(1.1f);
        Assert.False(headshot.activeSelf);

        // The zombie finds its target by this exact name. The target sits at (12, 0, 16), which is
        // 20 units from the origin where the zombie starts.
        GameObject target = new GameObject("target_point_zombie_wave_1");
        target.transform.position = new Vector3(12, 0, 16);
        FollowTarget zombie = new GameObject("Zombie", typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(FollowTarget)).GetComponent<FollowTarget>();
        Engine.Run(1f);
        Assert.Equal(target.transform.position, zombie.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Assert.Equal(0, zombie.GetComponent<Animator>().GetInteger("AnimState"));
        // After one second the zombie should have covered 3 to 4 of the 20 units while AnimState
        // stays 0. After four more seconds it should stop about 5 units out, switch to AnimState 1
        // and face the target within one degree.
        Assert.InRange(Vector3.Distance(zombie.transform.position, target.transform.position), 16f, 17f);
        Engine.Run(4f);
        Assert.Equal(1, zombie.GetComponent<Animator>().GetInteger("AnimState"));
        Assert.InRange(Vector3.Distance(zombie.transform.position, target.transform.position), 4.9f, 5f);
        Assert.True(Vector3.Angle(zombie.transform.forward, target.transform.position - zombie.transform.position) < 1f, "keeps facing the target");
    }

    [Fact]
    public void Singletons_TheFirstPersistsAcrossLoads_ACopyDestroysItself()
    {
        // Every listed type is checked the same way. Of two instances made before one frame, the
        // copy's object must be destroyed. The first must survive a level load, and the static
        // instance field must hold the first one's component.
        foreach (System.Type t in new[] { typeof(UI_Singleton), typeof(UICamera_Singleton), typeof(EventSystem_Singleton), typeof(ZombieSpawner_Singleton), typeof(TargetLastShoot) })
        {
            GameObject first = new GameObject("First", t);
            GameObject copy = new GameObject("Copy", t);
            Engine.Frame();
            // Assert.False on a GameObject uses Unity's bool conversion, which is false once the
            // object is destroyed.
            Assert.False(copy);
            Application.LoadLevel("Next");
            Assert.True(first);
            Assert.Same(first.GetComponent(t), t.GetField("instance").GetValue(null));
        }
    }
}
