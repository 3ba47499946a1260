/*
 * Each test starts a scene with Program.Start, feeds it input lines through Program.Run as
 * standard input would, and reads objects back from the active scene by name. Engine and Input are
 * static, so each Start replaces the scene and input left by the previous test. Output captures
 * what the lines print, for tests that check printed text or that only keep it off the console.
 * Times follow from frame counts at 0.1 s per frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of shared/JOBS.md, through the scenes and input lines of the start, then
// the rules that the jobs rest on.
public class JobTests {

    /// <summary>
    /// Objects come back in scene order, and a name that is absent gives an empty array, on which
    /// Get then throws.
    /// </summary>
    static GameObject[] All(string name)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Where(go => go.name == name).ToArray();
    }

    static Transform Get(string name) { return All(name)[0].transform; }

    static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The check passes when the two points are less than 0.01 apart.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    // Runs the lines and returns what they printed.
    static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Scene loads during these lines print through sceneLoaded, so "scene NAME" lines end up
        // in the result.
        Console.SetOut(output);
        foreach (string line in lines)
            Program.Run(line);
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void MenuPanelFadesOutOverThreeSeconds()
    {
        Program.Start();
        Image panel = Get("Panel").GetComponent<Image>();
        // 15 frames are 1.5 s, which is half of the fade.
        Program.Run("wait 15");
        Assert.Equal(0.5f, panel.color.a, 2);
        Program.Run("wait 15");
        Assert.Equal(0f, panel.color.a, 2);
    }

    [Fact]
    public void PlayLoadsDemoScene()
    {
        Program.Start();
        Program.Run("tap Play");
        Assert.Equal("DemoScene", ActiveScene);
    }

    [Fact]
    public void CardboardButtonTogglesVRAndStepsItsSprite()
    {
        Program.Start();
        Transform camera = Get("Main Camera");
        Image button = Get("CardboardButton").GetComponent<Image>();
        Action<bool> assertVR = on =>
        {
            Assert.Equal(on, camera.GetComponent<Cardboard>().VRModeEnabled);
            Assert.Equal(on, camera.GetComponent<Cardboard>().enabled);
            Assert.Equal(on, camera.GetComponent<StereoController>().enabled);
            Assert.Equal(on, camera.GetComponent<CardboardHead>().enabled);
        };
        Program.Run("wait 2");
        assertVR(true);
        Assert.Equal("cardboard3", button.sprite.name);
        Program.Run("tap Cardboard");
        assertVR(false);
        Assert.Equal("cardboard1", button.sprite.name);
        Program.Run("wait 2");
        Assert.Equal("cardboard0", button.sprite.name);
        Program.Run("tap Cardboard");
        assertVR(true);
    }

    [Fact]
    public void CameraFollowsTheGyroscopeOrTurnsByHandWithinNinetyDegreesOfPitch()
    {
        Program.Start();
        Transform camera = Get("Main Camera");
        // A phone flat on its back looks down; held upright it looks at the horizon.
        Program.Run("gyro 0 0 0 1");
        // The identity attitude gives a downward forward, and a 90 degree turn about x gives (0,
        // 0, -1).
        Near(new Vector3(0, -1, 0), camera.forward);
        Program.Run("gyro 0.7071068 0 0 0.7071068");
        Near(new Vector3(0, 0, -1), camera.forward);
        // A long drag down stops at looking straight down; Look within the blend back keeps it.
        Program.Run("tap Look");
        // "drag 0 0" first holds the button at the origin. The move to -10000 then gives a Mouse Y
        // axis of -1000 in a single frame.
        Program.Run("drag 0 0");
        Program.Run("drag 0 -10000 wait 30");
        // "mouse" without drag releases the button before Gyro is tapped.
        Program.Run("mouse 0 0 tap Gyro");
        Program.Run("tap Look wait 11");
        Near(new Vector3(0, -1, 0), camera.forward);
        Program.Run("tap Gyro wait 11");
        Near(new Vector3(0, 0, -1), camera.forward);

        Program.Start("--no-gyro");
        Assert.False(All("GyroButton")[0].activeSelf);
        Program.Run("drag 0 0");
        Program.Run("drag 100 0 wait 30");
        // The 100 pixel move gives a Mouse X axis of 10 in its first frame.
        Assert.InRange(Get("Main Camera").rotation.eulerAngles.y, 200f, 245f);
    }

    [Fact]
    public void HardSetRotationHoldsTheCameraUntilFollowGyroIsSetAgain()
    {
        Program.Start();
        Transform camera = Get("Main Camera");
        Program.Run("gyro 0.7071068 0 0 0.7071068");
        GyroCam.Instance.HardSetRotation(Quaternion.Euler(0, 90, 0));
        Program.Run("wait 10");
        Near(new Vector3(1, 0, 0), camera.forward);
        GyroCam.Instance.FollowGyro = true;
        Program.Run("wait 10");
        Near(new Vector3(0, 0, -1), camera.forward);
    }

    [Fact]
    public void KeysWalkAndTurnThePlayerAndOnAndroidTouchesDo()
    {
        Program.Start("--scene", "DemoScene");
        Transform player = Get("Main Camera");
        // Ten frames forward and four back leave six frames, or 0.6 s, of forward walking, and z =
        // 3 fits a speed of 5 units per second.
        Output("+W wait 10", "-W +S wait 4");
        Near(new Vector3(0, 0, 3), player.position);
        Output("-S +D wait 10");
        Assert.Equal(5f, player.rotation.eulerAngles.y, 2);

        Program.Start("--android", "--scene", "DemoScene");
        player = Get("Main Camera");
        // On Android one touch starts walking and a second touch stops it: 10 frames reach z = 5
        // and the next 5 frames add nothing.
        Program.Run("touch wait 10");
        Near(new Vector3(0, 0, 5), player.position);
        Program.Run("touch wait 5");
        Near(new Vector3(0, 0, 5), player.position);
    }

    [Fact]
    public void ShotsFlyToShootrangeAndMouseTurnsTheViewWithinEightyFiveDegrees()
    {
        Program.Start("--scene", "ShootGame");
        // With Spawner inactive, no ghosts appear that the bullet could meet.
        All("Spawner")[0].SetActive(false);
        Program.Run("+W");
        // "+W" ran one frame and fired a bullet. The clone first updates in the next frame,
        // because Engine wakes new components at the start of a frame.
        Transform bullet = Get("Bullet(Clone)");
        Program.Run("-W wait 8");
        // Eight frames at 2 units each (speed 20 times 0.1 s) put the bullet at z = 16.
        Near(new Vector3(0, 0, 16), bullet.position);
        Program.Run("wait 7");
        // Seven more frames cover the remaining 14 units to z = 30, and the bullet destroys itself
        // on arrival.
        Assert.Empty(All("Bullet(Clone)"));
        Program.Run("touch");
        Assert.Single(All("Bullet(Clone)"));

        // The -10000 move would pitch far past 85 degrees, but the view stops at 85.
        Program.Run("+A mouse 100 -10000");
        Vector3 view = Get("Main Camera").rotation.eulerAngles;
        Assert.Equal(85f, view.x, 2);
        Assert.Equal(50f, view.y, 2);
    }

    [Fact]
    public void KeysEnemyAndFinishChangeScenes()
    {
        Program.Start("--scene", "DemoScene");
        Program.Run("+N");
        Assert.Equal("ShootGame", ActiveScene);
        Program.Run("-N +M");
        Assert.Equal("DemoScene", ActiveScene);
        // Turn 45 degrees to the left, toward Enemy, and walk into it.
        string output = Output("-M +A wait 90", "-A +W wait 30");
        Assert.Contains("Character hit by enemy" + Environment.NewLine + "scene DemoScene", output);

        Program.Start("--scene", "DemoScene");
        // 100 frames at 5 units per second reach Finish at z = 50.
        Output("+W wait 100");
        Assert.Equal("ShootGame", ActiveScene);

        // Outside DemoScene, Finish does nothing; Enemy restarts it all the same.
        foreach (string tag in new[] { "Finish", "Enemy" })
        {
            // The object is created at the origin, where the ShootGame camera's collider already
            // overlaps it, so the one frame of Output("") raises OnTriggerEnter.
            GameObject trigger = new GameObject(tag);
            trigger.tag = tag;
            trigger.AddComponent<Collider>().isTrigger = true;
            Assert.Equal(tag == "Enemy", Output("").Contains("scene DemoScene"));
        }
    }

    [Fact]
    public void ATouchStartsAndStopsTheWalkerAndWWalksIt()
    {
        Program.Start("--scene", "DemoScene");
        Transform walker = Get("Walker");
        Program.Run("touch wait 10");
        Near(new Vector3(3, 0, 5), walker.position);
        Program.Run("touch wait 5");
        Near(new Vector3(3, 0, 5), walker.position);
        Output("+W wait 4");
        Near(new Vector3(3, 0, 7), walker.position);
    }

    [Fact]
    public void KnightsFaceTheCameraAsItMoves()
    {
        Program.Start("--scene", "DemoScene");
        Output("+W wait 10");
        Vector3 camera = Get("Main Camera").position;
        foreach (Transform knight in new[] { Get("Knight1"), Get("Knight2") })
            Near((camera - knight.position) * (1 / Vector3.Distance(camera, knight.position)), knight.forward);
    }

    [Fact]
    public void SpeechBubbleGrowsWithinRangeAndShrinksOutside()
    {
        Program.Start("--scene", "DemoScene");
        Transform pivot = Get("Pivot");
        Program.Run("");
        Assert.Equal(0.01f, pivot.localScale.x, 3);
        // In the 10th frame the player comes within 20 of GhostShootInteraction.
        Output("+W wait 10");
        Assert.Equal(0.11f, pivot.localScale.x, 3);
        Output("-W wait 9");
        Assert.Equal(1f, pivot.localScale.x, 3);
        Output("+S wait 2");
        Assert.Equal(0.01f, pivot.localScale.x, 3);
    }

    [Fact]
    public void GhostWaveSpawnsTwentyAndEndsInDemoSceneWhenAllAreShot()
    {
        Program.Start("--android", "--scene", "ShootGame");
        // 440 frames are 44 seconds of spawning.
        Output("wait 440");
        GameObject[] ghosts = All("Ghost(Clone)");
        Assert.Equal(20, ghosts.Length);
        // The test turns the camera as Cardboard's head tracking would, then taps to shoot.
        string output = "";
        foreach (GameObject ghost in ghosts)
        {
            // Aiming before each touch sends the shot at that ghost, and 12 frames give the bullet
            // up to 24 units of flight.
            Get("Main Camera").LookAt(ghost.transform);
            output += Output("touch wait 12");
        }
        output += Output("wait 5");
        // The kill count 20 must appear on a printed line of its own.
        Assert.Contains(Environment.NewLine + "20" + Environment.NewLine, output);
        Assert.Equal("DemoScene", ActiveScene);
    }

    [Fact]
    public void GhostDirectionsAreUnitLengthAndNeverBelowTheCamera()
    {
        for (int i = 0; i < 1000; i++)
        {
            Vector3 direction = SpawnSpherical.OnUnitSphere();
            Assert.Equal(1f, Vector3.Distance(direction, Vector3.zero), 4);
            // The y range asserts that no ghost direction points below the camera's height.
            Assert.InRange(direction.y, 0f, 0.7f);
        }
    }

    [Fact]
    public void TouchTextShowsTheTouchesOfThisFrame()
    {
        Program.Start();
        Text text = Get("TouchText").GetComponent<Text>();
        Program.Run("touch touch");
        // Two touch words on one line give a count of 2. The next line's frame sees 0, because
        // EndFrame resets touches.
        Assert.Equal("2", text.text);
        Program.Run("");
        Assert.Equal("0", text.text);
    }
}
