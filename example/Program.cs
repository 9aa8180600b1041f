// The start: builds the scene, runs its frames and delivers the fox's collision with each prey named.
using System;
using UnityEngine;

// Build makes one prey per command-line argument, all at the same spot, and runs every script's
// Start before returning the fox.
var fox = Scene.Build (args);
// The controls flag comes from the PlayerScript on the fox's parent, which GetComponentInParent
// reaches through the parent link set in Build.
string State () => $"time scale {Time.timeScale}, main camera {fox.MainCam.enabled}, controls {fox.gameObject.GetComponentInParent<PlayerScript> ().enabled}";
foreach (var name in args) {
	// One real second is 50 frames of 0.02 s, so each prey updates before the fox reaches it.
	Engine.Run (1);
	Console.WriteLine ($"The fox catches the {name}:");
	var prey = Scene.Catch (fox, name);
	// The first MonoBehaviour on a prey is its movement script, because Transform, Collider and
	// Animation are not MonoBehaviours.
	var script = prey.GetComponent<MonoBehaviour> ();
	Console.WriteLine ($"  flash \"{fox.flash_text.text}\", {State ()}, {script.GetType ().Name} {script.enabled}, tag {prey.tag}, animation {prey.animation.playing}");
	// The fox still touches its catch.
	Scene.Catch (fox, name);
	// At the 0.2 time scale, six real seconds give at least 1.2 s of game time, which is past the
	// one-second kill cam the tests time.
	Engine.Run (6);
	Console.WriteLine ($"  after the kill cam: score \"{fox.scoretextmesh.text}\", saved {PlayerPrefs.GetInt ("ScoreValue")}, flash \"{fox.flash_text.text}\", {State ()}");
}

public static class Scene {
	// The fox joined to its cameras, controls and texts, and one prey a name, a little ahead of it.
	public static foxcollision Build (params string[] names) {
		// Objects and coroutines from the previous scene go, but the species counts and saved
		// prefs stay.
		Engine.Clear ();
		var player = Add<PlayerScript> ("Player");
		var fox = Add<foxcollision> ("Fox");
		fox.transform.parent = player.transform;
		fox.gameObject.AddComponent<Animation> ();
		fox.MainCam = Add<Camera> ("MainCam");
		// This tag is what lets Camera.main find it.
		fox.MainCam.tag = "MainCamera";
		fox.MainCam.gameObject.AddComponent<AudioSource> ();
		fox.SecondCam = Add<Camera> ("SecondCam");
		fox.SecondCam.enabled = false;
		fox.SecondCam.gameObject.AddComponent<Animation> ();
		fox.joystick1 = Add<Renderer> ("joystick1").gameObject;
		fox.joystick2 = Add<Renderer> ("joystick2").gameObject;
		fox.scoretextmesh = Add<TextMesh> ("score");
		fox.flash_text = Add<TextMesh> ("flash");
		fox.pauseBtn = new GameObject ("pauseBtn");
		fox.chickensound = new AudioClip { name = "chickensound" };
		fox.frogSound = new AudioClip { name = "frogSound" };
		fox.ratSound = new AudioClip { name = "ratSound" };
		fox.SquirrelSound = new AudioClip { name = "SquirrelSound" };
		foreach (var name in names) {
			var prey = Add<Collider> (name).gameObject;
			prey.tag = "Enemy";
			// From the fox at the origin, LookAt at (1, 0, 1) gives atan2(1, 1), which is a yaw of
			// 45°.
			prey.transform.position = new Vector3 (1, 0, 1);
			prey.AddComponent<Animation> ();
			// Any name other than Chicken or Rabbit gets the critter script.
			if (name == "Chicken")
				prey.AddComponent<RandomMove> ();
			else if (name == "Rabbit")
				prey.AddComponent<RandomMove2> ();
			else
				prey.AddComponent<EnAn_critterBehavior> ();
		}
		// Start is sent only now, once every object and field is set.
		Engine.Start ();
		return fox;
	}

	// The physics part: the fox touches that prey.
	public static GameObject Catch (foxcollision fox, string name) {
		// An unknown name gives null here, and the next line then throws.
		var prey = Engine.objects.Find (o => o.name == name);
		// SendMessage calls OnCollisionEnter on each script of the fox object.
		fox.gameObject.SendMessage ("OnCollisionEnter", new Collision { collider = prey.GetComponent<Collider> () });
		return prey;
	}

	static T Add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();
}
