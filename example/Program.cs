// The host's part: builds level 0 in code as a Unity level would, runs its frames with the throttle
// held, then sends the tractor into the respawn trigger.
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

static class Program {

	static GameObject Child(string name, GameObject parent) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Inactive, so its scripts get no Awake, Start or Update and Find calls skip it;
	/// Object.Instantiate makes active copies of it.
	/// </summary>
	static GameObject Prefab(string name) {
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	// Sets a field as the level does, private ones too.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// The Body carries the collider and the tag the scripts compare against; the camera follows it
	/// and the respawn trigger receives it.
	/// </summary>
	static GameObject Tractor() {
		var tractor = new GameObject("Tractor");
		var player = tractor.AddComponent<PlayerController>();
		// maxSpeed is not public, so it goes through the reflection helper.
		Set(player, "maxSpeed", 300f);
		player._wheels = new[] { Child("BackWheel", tractor), Child("FrontWheel", tractor) };
		foreach (GameObject wheel in player._wheels) {
			wheel.AddComponent<WheelJoint2D>();
		}
		GameObject body = Child("Body", tractor);
		body.tag = "Vechicle";
		body.AddComponent<PolygonCollider2D>();
		return tractor;
	}

	/// <summary>
	/// Application.LoadLevel calls this after destroying every root object, so each load, reloads
	/// from the scripts included, rebuilds the whole scene; the level index is ignored.
	/// </summary>
	static void BuildLevel(int level) {
		GameObject tractor = Tractor();
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<CamEffect>();
		// The camera targets the Body child rather than the tractor root, so the root is reached
		// later through target.root.
		cam.AddComponent<Camera2DFollow>().target = tractor.GetComponentInChildren<PolygonCollider2D>().transform;

		var sky = new GameObject("Sky").AddComponent<NewParallax>();
		sky._cam = cam.transform;
		sky._layers = new[] { Child("Stars", sky.gameObject).AddComponent<MeshRenderer>() };
		var hills = new GameObject("Hills").AddComponent<Paralax>();
		Set(hills, "_cam", cam);
		hills.layers = new[] { Child("Near", hills.gameObject), Child("Far", hills.gameObject) };
		// Clouds hang under the camera and move with it; made while the camera sits at z -10, they
		// get local z 10 and stay at world z 0.
		var clouds = Child("Clouds", cam).AddComponent<Parallax>();
		clouds.gameObject.AddComponent<MeshRenderer>();
		clouds._mat = new Material();
		clouds.speed = 0.01f;

		var respawn = new GameObject("Respawn").AddComponent<RespawnMenu>();
		respawn._point = Child("RespawnPoint", respawn.gameObject).transform;
		respawn._point.position = new Vector3(100, 5, 0);
		// A second, inactive tractor serves as the respawn's template; being inactive, it is
		// skipped by FindObjectOfType and FindWithTag.
		respawn._tractor = Tractor();
		respawn._tractor.SetActive(false);
		respawn._zombie = Prefab("Zombie");
		// zomb starts as a live, active copy of the inactive prefab.
		respawn.zomb = Object.Instantiate(respawn._zombie);

		var fatman = new GameObject("Fatman").AddComponent<Fatman>();
		fatman._head = Child("Head", fatman.gameObject);
		fatman._head.AddComponent<Rigidbody2D>();
		fatman._spine = Child("Spine", fatman.gameObject);
		var skins = fatman.gameObject.AddComponent<PlayerSettings>();
		// Each skin field gets its own inactive prefab named after the field.
		foreach (string part in new[] { "_hairs", "_hairHulk", "_spiderEye", "_ironHead", "_capHead", "_deadEye" }) {
			Set(skins, part, Prefab(part));
		}
		fatman.gameObject.AddComponent<PlayerPose>()._pose = new[] { Child("Sit", fatman.gameObject), Child("Stand", fatman.gameObject) };

		var settings = new GameObject("Settings").AddComponent<GameSettings>();
		settings._sliderCam = Child("Zoom", settings.gameObject).AddComponent<Slider>();
		settings._sliderSlowMo = Child("SlowMo", settings.gameObject).AddComponent<Slider>();

		var stick = new GameObject("Stick").AddComponent<PyramideStick>();
		stick.gameObject.AddComponent<Enemy>();
		stick._pForse = new[] { new GameObject("Block").AddComponent<Enemy>(), new GameObject("Block").AddComponent<Enemy>() };

		var crate = new GameObject("Crate");
		crate.AddComponent<FixedJoint2D>();
		crate.AddComponent<Items.Up>();
		var pedal = new GameObject("Pedal");
		pedal.AddComponent<Rigidbody2D>();
		pedal.AddComponent<Pedal>()._speed = 3;
		var press = new GameObject("Press");
		press.AddComponent<Rigidbody2D>();
		press.AddComponent<SliderJoint2D>();
		press.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Head" };
		press.AddComponent<Press>();
		var ramp = new GameObject("Ramp");
		Set(ramp.AddComponent<Rampa>(), "_rampa", new[] { ramp.AddComponent<PolygonCollider2D>(), ramp.AddComponent<PolygonCollider2D>() });
		var rope = new GameObject("Rope").AddComponent<Rope>();
		rope.gameObject.AddComponent<LineRenderer>().positionCount = 4;
		rope._empty = Prefab("RopeUnit");
		rope._empty.AddComponent<Rigidbody2D>();
		rope._empty.AddComponent<HingeJoint2D>();
		new GameObject("Nitro").AddComponent<Nitro>();
	}

	static void Main() {
		// buildLevel must be set before LoadLevel, which calls it; the level is built at once, not
		// on the next frame.
		Application.buildLevel = BuildLevel;
		Application.LoadLevel(0);
		// Holding Jump stands for the throttle; it stays held until cleared after the loop.
		CnInputManager.heldButtons.Add("Jump");
		for (int frame = 1; frame <= 60; frame++) {
			Application.RunFrame();
			var player = Object.FindObjectOfType<PlayerController>();
			// The host's physics: the tractor rolls as its wheels turn.
			player.transform.position += new Vector3(player.currentSpeed * 0.01f, 0, 0);
			// Prints on frames 20, 40 and 60.
			if (frame % 20 == 0) {
				Vector3 cam = GameObject.FindWithTag("MainCamera").transform.position;
				System.Console.WriteLine($"frame {frame}: speed {player.currentSpeed}, wheel motor {player._wheels[0].GetComponent<WheelJoint2D>().motor.motorSpeed}, camera at {cam.x:0.##}, {cam.y:0.##}");
			}
		}
		CnInputManager.heldButtons.Clear();

		// Plays the physics' part of the tractor body reaching the respawn trigger by sending the
		// Body's collider; FindWithTag finds the live body, since the template's is inactive.
		Object.FindObjectOfType<RespawnMenu>().gameObject.SendMessage("OnTriggerEnter2D", GameObject.FindWithTag("Vechicle").GetComponent<PolygonCollider2D>());
		// One more frame gives any scripts made during the respawn their Awake and Start, and runs
		// every Update once.
		Application.RunFrame();
		// target is the new vehicle's Body; root climbs to its top object for position and name.
		Transform target = Object.FindObjectOfType<Camera2DFollow>().target;
		System.Console.WriteLine($"respawned: new tractor at {target.root.position}, camera follows {target.root.gameObject.name}/{target.gameObject.name}");
	}
}
