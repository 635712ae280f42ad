// The host's part for the win screen: builds it as a scene would and runs 12 s of frames.
using System;
using System.Linq;
using UnityEngine;

var cameraObject = new GameObject("Main Camera");
cameraObject.tag = "MainCamera";
cameraObject.transform.position = new Vector3(0f, 1f, -10f);
cameraObject.AddComponent<Camera>();

// Three players at x = -4, 0 and 4, each with the Animator whose "laugh" flag the loop reads.
var players = new Transform[3];
for (int i = 0; i < players.Length; i++)
{
    var player = new GameObject("Player " + (i + 1));
    player.transform.position = new Vector3(-4f + 4f * i, 0f, 0f);
    player.AddComponent<Animator>();
    player.AddComponent<PlayerSwitchController>();
    players[i] = player.transform;
}

// The players array goes into the controller's field by reflection, as a scene file would set it.
Engine.Set(new GameObject("Win Screen").AddComponent<WinScreenController>(), "players", players);

string laughing = "";
// 360 steps of 1/30 s make the 12 s.
for (int frame = 1; frame <= 12 * 30; frame++)
{
    Engine.Step(1f / 30f);
    string now = string.Join(", ", players.Where(p => p.GetComponent<Animator>().GetBool("laugh")).Select(p => p.name));
    // A line is printed when the set of laughing players changes, and every 30th frame (once per
    // simulated second) even without a change.
    if (now != laughing || frame % 30 == 0)
    {
        laughing = now;
        Console.WriteLine($"t={frame / 30f:0.0}s camera x={cameraObject.transform.position.x:0.00} laughing: {now}");
    }
}
