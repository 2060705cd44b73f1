// The start: does the engine's part. Builds the scene, then runs one frame of 0.1 s per typed line
// until the input ends, printing each frame's time, screen and Debug.Log lines, and what the
// renderer would show. Arguments: screen width, height and the target's distance.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

const float frameLength = 0.1f;
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
int width = args.Length > 0 ? int.Parse(args[0]) : 1920;
int height = args.Length > 1 ? int.Parse(args[1]) : 1080;
float distance = args.Length > 2 ? float.Parse(args[2]) : 100;

GunController gun = Scene.Build(width, height, distance);
Transform camera = gun.transform.Find("Main Camera");
Transform reticle = GameObject.Find("Reticle").transform;
Show();

// A line is a comma-separated list of: button names held, "scroll V", "click X Y", "wait S" (hold
// the line's buttons for S seconds of frames; the scroll and the click come on the first frame).
string line;
while ((line = Console.ReadLine()) != null) {
	List<string> held = new List<string>();
	Dictionary<string, float> axes = new Dictionary<string, float>();
	Vector2? click = null;
	float seconds = frameLength;
	foreach (string item in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)) {
		string[] words = item.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "scroll") axes["Mouse ScrollWheel"] = float.Parse(words[1]);
		else if (words[0] == "click") click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		else if (words[0] == "wait") seconds = float.Parse(words[1]);
		else held.Add(item);
	}
	for (int frame = 0; frame < Math.Max(1, (int) Math.Round(seconds / frameLength)); frame++) {
		Console.WriteLine($"-- {Time.time + frameLength:0.0#} s");
		Input.SetFrame(held, frame == 0 ? axes : new Dictionary<string, float>(), frame == 0 ? click : null);
		Engine.Frame(frameLength);
		Show();
	}
}

void Show() {
	GUITexture texture = (GUITexture) reticle.GetComponent(typeof(GUITexture));
	Console.WriteLine($"view: fov {camera.camera.fieldOfView}, sensitivity {((MouseLook) gun.GetComponent("MouseLook")).sensitivityX}"
		+ $"/{((MouseLook) camera.GetComponent("MouseLook")).sensitivityY}, rifle {(gun.Gun.Find("Armature").Find("Group").renderer.enabled ? "shown" : "hidden")}"
		+ $", reticle {(texture.enabled ? "shown" : "hidden")} {texture.pixelInset}, animation {gun.Gun.animation.played ?? "none"}"
		+ $", cursor {(Screen.lockCursor ? "locked" : "free")}");
}
