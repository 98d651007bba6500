/*
 * Pins down the behaviour of the game scripts by driving the stub engine directly, one xUnit fact
 * per script or group. Each test builds its objects by hand, makes contact by sending
 * OnTriggerEnter both ways, and advances time with Frame, which fills Input and then calls
 * Engine.Frame. The engine's scene and flags are static, so the constructor resets them before
 * each test. Movement and DyingPlayer assemble the player and run one frame, so Start has been
 * called before any input arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this clears the scene, quit flag, cursor and
    /// requested scene before every test.
    /// </summary>
    public JobTests() => Engine.Reset();

    static readonly Vector3 forward = new(0, 0, 1);

    static GameObject Thing(string tag)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.AddComponent<Collider>();
        return thing;
    }

    static void Enter(GameObject a, GameObject b)
    {
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    /// <summary>
    /// Sets at most one axis and one key for a single frame; with no axis given, it writes 0 under
    /// the empty name. fixedSteps 0 skips FixedUpdate.
    /// </summary>
    static void Frame(string axis = "", float value = 0, KeyCode? key = null, int fixedSteps = 1)
    {
        Input.axes.Clear();
        Input.axes[axis] = value;
        if (key != null) Input.keysDown.Add(key.Value);
        Engine.Frame(fixedSteps);
    }

    /// <summary>
    /// Positions count as equal within a distance of 1e-4, which absorbs float rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-4f);

    static PlayerMovement Movement(GameObject player)
    {
        player.AddComponent<Rigidbody>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.moveSpeed = 5;
        movement.jumpSpeed = 3;
        movement.turnSpeed = 90;
        Frame();
        return movement;
    }

    static GameObject DyingPlayer()
    {
        var corpse = new GameObject("Corpse");
        corpse.AddComponent<Rigidbody>();
        corpse.AddComponent<ThrowDeadCorpse>();
        // Kept out of the scene, the template's ThrowDeadCorpse never runs; only Instantiate's
        // copies are scene objects, each with a fresh started flag and coroutine list.
        Engine.scene.Remove(corpse);
        var player = Thing("Player");
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<playerDeath>().clone = corpse;
        // The first frame runs with the player at (0, 1, 0), the spot the tests below expect
        // respawns to return to.
        Frame();
        return player;
    }

    [Fact]
    public void WalksAlongItsMinusAxesAndTurnsWithTheMouse()
    {
        var player = Thing("Player");
        Movement(player);
        // With moveSpeed 5 and deltaTime 0.02, one step is 0.1: Vertical 1 is expected to take z
        // to -0.1, and Horizontal 1 to take x to -0.1.
        Frame("Vertical", 1);
        Frame("Horizontal", 1);
        Near(new Vector3(-0.1f, 0, -0.1f), player.transform.position);
        // No fixed step this frame; turnSpeed 90 with Mouse X 1 is expected to turn the player 90
        // degrees to face +x, without moving it.
        Frame("Mouse X", 1, fixedSteps: 0);
        Near(new Vector3(1, 0, 0), player.transform.rotation * forward);
        // Now facing +x, Vertical 1 moves x from -0.1 to -0.2 and leaves z alone.
        Frame("Vertical", 1);
        Near(new Vector3(-0.2f, 0, -0.1f), player.transform.position);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndEscapeQuits()
    {
        var body = Movement(Thing("Player")).GetComponent<Rigidbody>();
        float Jump(float vy) { body.velocity.y = vy; Frame(key: KeyCode.Space); return body.velocity.y; }
        // Expected: no jump while falling at -1, a jump from 0 to 6, none while rising, none from
        // 0 again until a frame at -1 comes between, then a jump again.
        Assert.Equal(-1, Jump(-1));
        Assert.Equal(6, Jump(0), 4);
        Assert.Equal(6, Jump(6), 4);
        Assert.Equal(0, Jump(0));
        Assert.Equal(-1, Jump(-1));
        Assert.Equal(6, Jump(0), 4);
        Frame(key: KeyCode.Escape);
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void BaeTriggerShowsTheTextAndEndsControlAndRespawns()
    {
        var player = DyingPlayer();
        var baeText = Movement(player).baeText = new GameObject("Bae Text");
        baeText.SetActive(false);
        // Touching the trigger is expected to show the text at once, before any frame runs.
        Enter(player, Thing("Bae Trigger"));
        Assert.True(baeText.activeSelf);
        Frame("Vertical", 1);
        // The player is expected far from its start at (0, 1, 0), not one 0.1 step away as a walk
        // would give.
        Near(new Vector3(-5.15f, 0.508f, -3.62f), player.transform.position);
        // In the fall test a y of -1.5 brings the player back to (0, 1, 0); here a y of -2 is
        // expected to stay.
        player.transform.position.y = -2;
        Frame();
        Assert.Equal(-2, player.transform.position.y);
    }

    [Fact]
    public void MouseUpTiltsTheCameraUp()
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<CameraYMovement>().turnSpeed = 10;
        Frame("Mouse Y", 1);
        Assert.True((camera.transform.rotation * forward).y > 0.1f);
    }

    [Fact]
    public void CursorIsHiddenAfterTheFirstFrame()
    {
        new GameObject("Camera").AddComponent<HideMouse>();
        Frame();
        Assert.False(Cursor.visible);
    }

    static void Exit<T>(string scene) where T : Component, new()
    {
        var exit = Thing("Exit");
        exit.AddComponent<T>();
        Enter(Thing("Yoga Ball"), exit);
        // A yoga ball entering must request no scene; only an object tagged Player does.
        Assert.Null(SceneManager.requested);
        Enter(Thing("Player"), exit);
        Assert.Equal(scene, SceneManager.requested);
        // Cleared so the next exit's null check starts fresh, because Engine.Reset runs only once
        // per test.
        SceneManager.requested = null;
    }

    [Fact]
    public void EachExitAsksForItsSceneWhenThePlayerEnters()
    {
        Exit<LoadNextLevel>("Scenes/harambeZoo");
        Exit<LoadNextLevel1>("Scenes/Level_2");
        Exit<LoadNextLevel2>("Scenes/Level_3");
        Exit<LoadNextLevel3>("Scenes/Scene");
    }

    [Fact]
    public void PressedButtonDropsAndSinksTheGateToMinusTen()
    {
        // Both tags are expected to press a button; objects from the first pass stay in the scene
        // during the second.
        foreach (var tag in new[] { "Player", "Yoga Ball" })
        {
            var gate = new GameObject("Gate");
            var button = Thing("Button");
            button.transform.position = new Vector3(2, 0.3f, 3);
            button.AddComponent<PushButton>().Door = gate;
            Frame();
            // A Kill object touching the button must leave the gate at y 0.
            Enter(Thing("Kill"), button);
            Frame();
            Assert.Equal(0, gate.transform.position.y);
            Enter(Thing(tag), button);
            Frame();
            Near(new Vector3(2, 0, 3), button.transform.position);
            // One frame after the press, the button has dropped 0.3 to y 0 and the gate has sunk
            // 0.1.
            Assert.Equal(-0.1f, gate.transform.position.y, 4);
            // At 0.1 a frame, the gate needs 99 more frames to reach -10; the 120 frames also
            // check that it stops there.
            for (int i = 0; i < 120; i++) Frame();
            Assert.Equal(-10, gate.transform.position.y);
        }
    }

    [Fact]
    public void DoorOpensStepByStepOnce()
    {
        var door = new GameObject("Door").AddComponent<doorOpen>();
        door.OpenPosition = new Vector3(0, 1, 0);
        door.StartCoroutine(door.OpenUp());
        // Engine.Frame advances the coroutine once per frame, after Update; the first step covers
        // a quarter of the distance, to y 0.25.
        Frame();
        Near(new Vector3(0, 0.25f, 0), door.transform.position);
        for (int i = 0; i < 5; i++) Frame();
        // The check uses == on the record's fields, so the door must land exactly on OpenPosition.
        Assert.True(door.transform.position == door.OpenPosition);
        door.transform.position = new Vector3(0, 0, 0);
        // With the door reset by hand, a second run of the coroutine must not move it.
        door.StartCoroutine(door.OpenUp());
        Frame();
        Assert.Equal(0, door.transform.position.y);
    }

    [Fact]
    public void PlayerOnThePlateDropsThePlank()
    {
        var plank = new GameObject("Plank").AddComponent<Rigidbody>();
        plank.useGravity = false;
        var plate = Thing("Plate");
        plate.AddComponent<harambeZooPlatDown>().plank = plank.gameObject;
        Frame();
        Enter(Thing("Yoga Ball"), plate);
        // A yoga ball must not drop the plank; the player turns gravity on and sinks the plate by
        // 0.1.
        Assert.False(plank.useGravity);
        Enter(Thing("Player"), plate);
        Assert.True(plank.useGravity);
        Assert.Equal(-0.1f, plate.transform.position.y, 4);
    }

    [Fact]
    public void FallRespawnsKillAndWaterLeaveCorpses()
    {
        var player = DyingPlayer();
        player.transform.position = new Vector3(3, -1.5f, 0);
        Frame();
        Near(new Vector3(0, 1, 0), player.transform.position);
        player.transform.position = new Vector3(3, 1, 0);
        // Kill is expected to respawn the player at (0, 1, 0) and undo this 90-degree turn as
        // well.
        player.transform.Rotate(0, 90, 0);
        Enter(player, Thing("Kill"));
        Near(new Vector3(0, 1, 0), player.transform.position);
        Near(forward, player.transform.rotation * forward);
        player.transform.position = new Vector3(4, 1, 0);
        // Water leaves the player where it is, but still leaves a corpse behind.
        Enter(player, Thing("Water"));
        Near(new Vector3(4, 1, 0), player.transform.position);
        // FindAll keeps scene order, so corpses[0] comes from Kill and corpses[1] from Water; a
        // corpse from the fall would have come first and failed this check.
        var corpses = Engine.scene.FindAll(o => o.name == "Corpse");
        Near(new Vector3(3, 1, 0), corpses[0].transform.position);
        Near(new Vector3(4, 1, 0), corpses[1].transform.position);
    }

    [Fact]
    public void CorpseIsThrownOnItsFirstFrame()
    {
        Enter(DyingPlayer(), Thing("Kill"));
        // On its first frame, the corpse is expected to be thrown with velocity (0, 5, -2).
        Frame();
        Near(new Vector3(0, 5, -2), Engine.scene.Find(o => o.name == "Corpse").GetComponent<Rigidbody>().velocity);
    }
}
