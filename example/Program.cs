// Plays the engine's part for one level built in code, one frame a line of standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builds one level of a player, a camera and trigger objects, then runs one frame for each line of
// standard input until input runs out or Application.isPlaying turns false. Each comma-separated
// item on a line does one of these: sets an input axis, presses a key, forces the player's
// vertical speed or height, starts the door's coroutine, or makes the player or ball touch a named
// object. Any other item is echoed as unknown. After Engine.Frame runs the scripts, one line
// reports the state of every object. The invariant culture makes float parsing and printing use
// "." on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Maps each name given to Thing to its object, so "enter" and "roll" items can find their target;
// a repeated name replaces the earlier entry.
var things = new Dictionary<string, GameObject>();

GameObject Thing(string name, string tag = "Untagged")
{
    var thing = new GameObject(name) { tag = tag };
    // This collider is what Touch hands to the other side's OnTriggerEnter.
    thing.AddComponent<Collider>();
    return things[name] = thing;
}

// Delivers one trigger contact to both objects, each receiving the other's Collider, so scripts on
// either side can react.
void Touch(GameObject a, GameObject b)
{
    a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
    b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
}

var player = Thing("Player", "Player");
player.transform.position = new Vector3(0, 1, 0);
var body = player.AddComponent<Rigidbody>();
var movement = player.AddComponent<PlayerMovement>();
movement.moveSpeed = 5;
movement.jumpSpeed = 3;
movement.turnSpeed = 1;
var baeText = movement.baeText = new GameObject("Bae Text");
baeText.SetActive(false);
// Template for dead bodies, taken out of the scene so Engine.Frame never runs its ThrowDeadCorpse;
// copies made by Instantiate join the scene through the GameObject constructor and are counted
// below.
var corpse = new GameObject("Corpse");
corpse.AddComponent<Rigidbody>();
corpse.AddComponent<ThrowDeadCorpse>();
Engine.scene.Remove(corpse);
player.AddComponent<playerDeath>().clone = corpse;

var camera = new GameObject("Camera");
camera.AddComponent<CameraYMovement>().turnSpeed = 1;
camera.AddComponent<HideMouse>();

Thing("Kill", "Kill");
Thing("Water", "Water");
Thing("Bae", "Bae Trigger");
Thing("Exit").AddComponent<LoadNextLevel>();
Thing("Exit1").AddComponent<LoadNextLevel1>();
Thing("Exit2").AddComponent<LoadNextLevel2>();
Thing("Exit3").AddComponent<LoadNextLevel3>();
var gate = Thing("Gate");
gate.transform.position = new Vector3(4, 0, 6);
var button = Thing("Button");
button.transform.position = new Vector3(4, 0.2f, 3);
button.AddComponent<PushButton>().Door = gate;
var plank = Thing("Plank");
plank.AddComponent<Rigidbody>().useGravity = false;
Thing("Plate").AddComponent<harambeZooPlatDown>().plank = plank;
var door = Thing("Door").AddComponent<doorOpen>();
door.transform.position = new Vector3(-4, 0, 2);
door.OpenPosition = new Vector3(-4, 1, 2);
var ball = Thing("Yoga Ball", "Yoga Ball");
ball.AddComponent<Rigidbody>();
ball.AddComponent<yogaController>();
string[] axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };

for (int frame = 1; Application.isPlaying && Console.ReadLine() is string line; frame++)
{
    // Axes are cleared every line, so an axis the line does not name reads 0; Engine.Frame clears
    // pressed keys itself.
    Input.axes.Clear();
    foreach (var item in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
    {
        // "Mouse X=0.5" splits into two parts and sets that axis to 0.5; an axis not listed or a
        // value that does not parse falls through to "unknown".
        var axis = item.Split('=');
        if (axis.Length == 2 && axes.Contains(axis[0]) && float.TryParse(axis[1], out var value)) Input.axes[axis[0]] = value;
        else if (item == "Space") Input.keysDown.Add(KeyCode.Space);
        else if (item == "Escape") Input.keysDown.Add(KeyCode.Escape);
        else if (item == "down") body.velocity.y = -1;
        else if (item == "land") body.velocity.y = 0;
        else if (item == "fall") player.transform.position.y = -2;
        else if (item == "open") door.StartCoroutine(door.OpenUp());
        else if (item.StartsWith("enter ") && things.TryGetValue(item[6..], out var thing)) Touch(player, thing);
        else if (item.StartsWith("roll ") && things.TryGetValue(item[5..], out thing)) Touch(ball, thing);
        else Console.WriteLine($"unknown: {item}");
    }
    Engine.Frame();
    var forward = new Vector3(0, 0, 1);
    var corpses = Engine.scene.Where(o => o.name == "Corpse").ToList();
    var last = corpses.LastOrDefault();
    // Rotating the forward vector by a rotation gives the direction that object faces.
    Console.WriteLine($"{frame}: player {player.transform.position} faces {player.transform.rotation * forward}"
        + $" vy {body.velocity.y:F2} cursor {(Cursor.visible ? "shown" : "hidden")}"
        + $" | camera faces {camera.transform.rotation * forward} | gate {gate.transform.position}"
        + $" button {button.transform.position} door {door.transform.position} plank {(plank.GetComponent<Rigidbody>().useGravity ? "falls" : "holds")}"
        + $" | corpses {corpses.Count}{(last == null ? "" : $", last at {last.transform.position} moving {last.GetComponent<Rigidbody>().velocity}")}"
        + $" | bae text {(baeText.activeSelf ? "shown" : "hidden")} | scene {SceneManager.requested ?? "none"}");
}
// Printed only when Application.Quit ended the loop, not when input ran out.
if (!Application.isPlaying) Console.WriteLine("quit");
