using System;
using System.IO;
using System.Linq;
using Cinemachine;
using Code;
using Code.Level;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps one scene for the whole process, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before each one; it also resets the
    /// active scene index to 0, which the scene-load assertions compare against.
    /// </summary>
    public JobTests()
    {
        SceneManager.LoadScene(0);
    }

    private static T Make<T>(string name = "Object", string tag = "Untagged") where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.tag = tag;
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Swaps stderr for a buffer while the action runs and returns what was written; the finally
    /// restores the stream even when the action throws, so later tests still log normally.
    /// </summary>
    private static string Logged(Action action)
    {
        var error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }

    private static Image FadeScene()
    {
        var lader = Make<SceneLader>();
        var fade = Make<Image>();
        Engine.Set(lader, "fadeImage", fade);
        Engine.Set(lader, "doelSceneIndex", 3);
        Engine.Set(lader, "fadeSnelheid", 0.5f);
        // One frame so Start has run before the first key press.
        Engine.Step(0.5f);
        return fade;
    }

    [Fact]
    public void KeyFadesToBlackThenLoadsTheTargetSceneOneSecondLater()
    {
        var fade = FadeScene();
        // The expected alphas rise by 0.25 per 0.5 s step, that is 0.5 per second, matching
        // fadeSnelheid: 0.25, then 0.5, then 1 after four steps.
        Engine.Step(0.5f, true);
        Assert.Equal(0.25f, fade.color.a);
        // A second key during the fade starts no second fade.
        Engine.Step(0.5f, true);
        Assert.Equal(0.5f, fade.color.a);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(1f, fade.color.a);
        // Full black comes at the fourth step; the index must still be 0 two steps after that and
        // change to 3 only on the third.
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Step(0.5f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void WithoutAKeyNothingFadesAndNoSceneLoads()
    {
        var fade = FadeScene();
        for (int i = 0; i < 10; i++)
        {
            Engine.Step(0.5f);
        }
        // Ten steps are 5 s without a key, more than a full fade takes at 0.5 per second.
        Assert.Equal(0f, fade.color.a);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PlayerColorFillsOneSlotOfEachPartAndTintsTheImage()
    {
        var playerColor = Make<PlayerColor>();
        var image = Make<Image>();
        Engine.Set(playerColor, "imagePart", image);
        var parts = new[] { "partA", "partB", "partC" }.Select(field =>
        {
            var part = Make<SkinnedMeshRenderer>();
            part.materials = new[] { new Material(), new Material(), new Material() };
            Engine.Set(playerColor, field, part);
            return part;
        }).ToArray();
        var expected = parts.Select(part => part.materials).ToArray();
        var material = new Material { color = new Color(0.2f, 0.4f, 0.6f, 1f) };

        playerColor.SetPlayerColor(material);

        for (int i = 0; i < parts.Length; i++)
        {
            // Only slot i of part i changes (partA slot 0, partB slot 1, partC slot 2); every
            // other slot must keep the same Material object.
            expected[i][i] = material;
            Assert.Equal(expected[i], parts[i].materials);
        }
        Assert.Equal(material.color, playerColor.setColor);
        // The image takes the material's RGB with alpha set to 150/255, about 0.59.
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 150f / 255f), image.color);
    }

    [Fact]
    public void ReadyMarkerFollowsReadyEachFrameAndCanBeHidden()
    {
        var marker = Make<WorldGuiCanvasController>();
        var image = Make<Image>();
        marker.ReadUp = image;
        // Colors are checked only after a Step, so the marker must set them each frame: red while
        // not ready, green while ready.
        Engine.Step(0.1f);
        Assert.Equal(Color.red, image.color);
        marker.ready = true;
        Engine.Step(0.1f);
        Assert.Equal(Color.green, image.color);
        marker.ready = false;
        Engine.Step(0.1f);
        Assert.Equal(Color.red, image.color);
        marker.SetReadyUpImageEnabled(false);
        Assert.False(image.enabled);
    }

    [Fact]
    public void PlayerJoinsAndLeavesTheTargetGroup()
    {
        var manager = Make<CinemachineTargetGroupTargetManager>();
        var group = manager.GetComponent<CinemachineTargetGroup>();
        Engine.Set(manager, "targetGroup", group);
        var input = Make<PlayerInput>("Player");

        manager.AddPlayerInputToTargetGroup(input);
        // Assert.Single fails unless exactly one member was added; that member must carry weight 1
        // and radius 0.
        Assert.Equal((input.transform, 1f, 0f), Assert.Single(group.members));
        Assert.True(manager.IsPlayerInList(input.transform));

        manager.RemovePlayerInputFromTargetGroup(input);
        Assert.False(manager.IsPlayerInList(input.transform));
    }

    // The collider carries a Collectable and a PlayerInput whatever its tag.
    private PlayerInput reported;

    /// <summary>
    /// Makes a fresh end zone and sends it a collision with a new object named and tagged with tag;
    /// reported keeps the PlayerInput the zone's event hands on, and starts null because each test
    /// has its own instance.
    /// </summary>
    private GameObject Touch(string tag)
    {
        var zone = Make<EndGameCollider>();
        zone.OnCollideWithPlayerEvent.AddListener(player => reported = player);
        var collider = Make<Collider>(tag, tag);
        collider.gameObject.AddComponent<Collectable>();
        collider.gameObject.AddComponent<PlayerInput>();
        // SendMessage reaches even a private OnCollisionEnter, on every script of the zone's
        // object, through Engine.Call.
        zone.gameObject.SendMessage("OnCollisionEnter", new Collision(collider));
        return collider.gameObject;
    }

    [Fact]
    public void EndZoneClearsPowerUpsAndReportsPlayers()
    {
        Touch("PowerUp");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Collectable>());
        Assert.Null(reported);

        var player = Touch("Player");
        // The PlayerInput passed on must be the colliding object's own.
        Assert.Same(player.GetComponent<PlayerInput>(), reported);
    }

    [Fact]
    public void EndZoneIgnoresOtherTags()
    {
        var other = Touch("Enemy");
        Assert.NotNull(other.GetComponent<Collectable>());
        Assert.Null(reported);
    }

    [Fact]
    public void HudSetsShowsAndHidesItsTexts()
    {
        var gui = Make<MainGuiCanvasController>();
        var countDown = Make<TextMeshProUGUI>();
        var timer = Make<TextMeshProUGUI>();
        var win = Make<TextMeshProUGUI>();
        var controls = Make<RectTransform>();
        Engine.Set(gui, "countDownTextMesh", countDown);
        Engine.Set(gui, "gameTimerTextMesh", timer);
        Engine.Set(gui, "winTextMesh", win);
        Engine.Set(gui, "controlsAction", controls);

        gui.SetMainGuiText("3");
        gui.ToggleMainGuiTextEnabled(false);
        gui.UpdateTimerDisplay("1:30");
        gui.ToggleGameTimerEnabled(false);
        gui.ToggleDisableControls(false);
        gui.UpdateWinDisplay("Player 2 wins", Color.green);

        Assert.Equal("3", countDown.text);
        Assert.False(countDown.enabled);
        Assert.Equal("1:30", timer.text);
        Assert.False(timer.enabled);
        // The controls are hidden by deactivating the panel's GameObject, not by disabling a
        // component.
        Assert.False(controls.gameObject.activeSelf);
        Assert.Equal("Player 2 wins", win.text);
        Assert.Equal(Color.green, win.color);
    }

    [Fact]
    public void ControlsToggleWithoutAPanelDoesNothing()
    {
        // controlsAction is left unset; the test passes as long as this direct call throws
        // nothing.
        Make<MainGuiCanvasController>().ToggleDisableControls(true);
    }

    [Fact]
    public void BillboardTurnsWithTheMainCameraEachFrame()
    {
        var camera = Make<Camera>("Main Camera", "MainCamera");
        camera.transform.rotation = new Quaternion(0f, 0.6f, 0f, 0.8f);
        var billboard = Make<Code.BillboardFx>();
        var start = new Quaternion(0.8f, 0f, 0f, 0.6f);
        billboard.transform.rotation = start;

        Engine.Step(0.1f);
        Assert.Equal(camera.transform.rotation * start, billboard.transform.rotation);
        camera.transform.rotation = new Quaternion(0f, 0f, 0.6f, 0.8f);
        Engine.Step(0.1f);
        // After the camera turns, the product again uses the original start, so the billboard
        // keeps its first rotation as an offset instead of compounding turns.
        Assert.Equal(camera.transform.rotation * start, billboard.transform.rotation);
    }

    [Fact]
    public void BillboardWithoutAMainCameraLogsAnError()
    {
        Make<Code.BillboardFx>();
        Assert.Contains("No main camera found!", Logged(() => Engine.Step(0.1f)));
    }

    [Fact]
    public void DriftGoesOutToRandomPointsNearTheStartAndBack()
    {
        var drift = Make<WillekeurigeBeweging>();
        var start = new Vector3(10f, 0f, 0f);
        drift.transform.position = start;
        bool away = false;
        int returns = 0;
        // 300 steps of 0.1 s give 30 s of drift.
        for (int i = 0; i < 300; i++)
        {
            Engine.Step(0.1f);
            Vector3 offset = drift.transform.position - start;
            foreach (float axis in new[] { offset.x, offset.y, offset.z })
            {
                // Each axis stays within 1 of the start, with 0.001 slack for float rounding.
                Assert.InRange(axis, -1.001f, 1.001f);
            }
            float distance = Vector3.Distance(drift.transform.position, start);
            if (away && distance < 0.1f)
            {
                returns++;
            }
            // Hysteresis: going beyond 0.2 marks the object away, and it stays away until it comes
            // within 0.1, which counts one return; distances 0.25, 0.15, 0.05 give one return.
            away = distance > 0.2f || away && distance >= 0.1f;
        }
        Assert.True(returns >= 3, returns + " returns");
    }

    // Players at x = -4, 0, 4 in front of a camera at (0, 1, -10).
    private static Transform[] WinScreen(params float[] laughTimers)
    {
        var camera = Make<Camera>("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0f, 1f, -10f);
        var players = laughTimers.Select((laughTimer, i) =>
        {
            var player = Make<PlayerSwitchController>("Player " + (i + 1));
            player.transform.position = new Vector3(-4f + 4f * i, 0f, 0f);
            player.gameObject.AddComponent<Animator>();
            Engine.Set(player, "laughTimer", laughTimer);
            return player.transform;
        }).ToArray();
        Engine.Set(Make<WinScreenController>(), "players", players);
        return players;
    }

    private static bool[] Laughing(Transform[] players)
    {
        return players.Select(p => p.GetComponent<Animator>().GetBool("laugh")).ToArray();
    }

    [Fact]
    public void WinScreenVisitsEachPlayerAfterTheDelayItRegistered()
    {
        var players = WinScreen(5f, 2f, 3f);
        var camera = Camera.main.transform;
        var firstLaugh = new int[players.Length];
        var cameraX = new float[81];
        for (int frame = 1; frame <= 80; frame++)
        {
            Engine.Step(0.1f);
            var laughing = Laughing(players);
            Assert.True(laughing.Count(l => l) <= 1, "two laugh at frame " + frame);
            for (int i = 0; i < players.Length; i++)
            {
                if (laughing[i] && firstLaugh[i] == 0)
                {
                    firstLaugh[i] = frame;
                }
            }
            cameraX[frame] = camera.position.x;
        }
        // Frame 2: the first at once; then 2 s and 3 s later at 10 frames a second. The camera
        // is halfway to the first player half a second after it set off.
        Assert.Equal(new[] { 2, 22, 52 }, firstLaugh);
        // 22 - 2 = 20 frames is the second player's 2 s timer and 52 - 22 = 30 frames the third's
        // 3 s; the first player's 5 s appears nowhere, and only the last player still laughs at
        // frame 80.
        Assert.Equal(new[] { false, false, true }, Laughing(players));
        Assert.Equal(-2f, cameraX[7], 3);
        // The camera sits exactly on each player's x the frame before the next player starts
        // laughing, and it ends at the last player's x with y and z unchanged.
        Assert.Equal(-4f, cameraX[21]);
        Assert.Equal(0f, cameraX[51]);
        Assert.Equal(new Vector3(4f, 1f, -10f), camera.position);
    }

    [Fact]
    public void AControllerOutsidePlayersChangesNoDelay()
    {
        // The stranger, with a 1 s timer, exists before the win screen but is not one of its
        // players.
        Engine.Set(Make<PlayerSwitchController>("Stranger"), "laughTimer", 1f);
        var players = WinScreen(3f, 3f);
        for (int frame = 1; frame <= 31; frame++)
        {
            Engine.Step(0.1f);
        }
        // With 3 s timers the switch is due at frame 2 + 30 = 32: the first player still laughs at
        // 31 and the second takes over at 32, where a 1 s delay would have switched at frame 12.
        Assert.Equal(new[] { true, false }, Laughing(players));
        Engine.Step(0.1f);
        Assert.Equal(new[] { false, true }, Laughing(players));
    }

    [Fact]
    public void ArrayHelperAppendsAndDeletes()
    {
        var array = new[] { "a", "b" };
        Assert.Equal("c", ArrayHelper.AddArrayElement(ref array, "c"));
        Assert.Equal(new[] { "a", "b", "c" }, array);
        ArrayHelper.DeleteArrayElement(ref array, 1);
        Assert.Equal(new[] { "a", "c" }, array);

        var objects = new object[0];
        // With no element given, a new one is appended, and the returned object is the very one
        // stored.
        Assert.Same(ArrayHelper.AddArrayElement(ref objects), Assert.Single(objects));
    }

    [Fact]
    public void ArrayHelperGrowsANullArrayAndKeepsItOnABadIndex()
    {
        string[] array = null;
        ArrayHelper.AddArrayElement(ref array, "a");
        // A null array counts as empty and grows to one element.
        Assert.Equal(new[] { "a" }, array);

        var before = array;
        // Index 1 is past the end of the one-element array and -1 is before its start; each only
        // logs, and the same array stays in place.
        Assert.Contains("invalid index", Logged(() => ArrayHelper.DeleteArrayElement(ref array, 1)));
        Assert.Contains("invalid index", Logged(() => ArrayHelper.DeleteArrayElement(ref array, -1)));
        Assert.Same(before, array);
    }
}
