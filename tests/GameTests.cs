using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

// The stand-in's objects and PlayerPrefs are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// Each test starts from an empty level, empty prefs and nothing held.
	public GameTests() {
		// With buildLevel cleared, LoadLevel(0) only destroys every root object with its children,
		// leaving an empty scene with loadedLevel 0.
		Application.buildLevel = null;
		Application.LoadLevel(0);
		PlayerPrefs.DeleteAll();
		Input.axes.Clear();
		CnInputManager.heldButtons.Clear();
	}

	// Sets a private field, as the level does.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// Inactive, so its scripts never run and Find calls skip it; Object.Instantiate gives active
	/// copies of it.
	/// </summary>
	static GameObject Prefab(string name) {
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	/// <summary>
	/// With no wheels passed, params gives an empty array rather than null.
	/// </summary>
	static PlayerController Tractor(float maxSpeed, params GameObject[] wheels) {
		var player = new GameObject("Tractor").AddComponent<PlayerController>();
		player._wheels = wheels;
		Set(player, "maxSpeed", maxSpeed);
		return player;
	}

	/// <summary>
	/// The impact is purely vertical, so relativeVelocity.magnitude equals speed: 7 gives 7.
	/// </summary>
	static void Hit(Component target, GameObject other, float speed) =>
		target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, relativeVelocity = new Vector2(0, speed) });

	[Fact]
	public void Drive_ThrottleTurnsEveryWheel() {
		// The first frame wakes and starts the controller and runs its Update; the second runs
		// Update again, and the expected motor speed of 20 is after both.
		var wheel = new GameObject("Wheel").AddComponent<WheelJoint2D>();
		PlayerController player = Tractor(100, wheel.gameObject);
		CnInputManager.heldButtons.Add("Jump");
		Application.RunFrame();
		Application.RunFrame();
		Assert.Equal(20, wheel.motor.motorSpeed);
	}

	[Fact]
	public void Drive_ThrottleStopsAtMaxSpeedAndBrakeBelowZero() {
		PlayerController player = Tractor(20);
		Input.axes["Horizontal"] = 1;
		Application.RunFrame();
		// Speed is pushed above the limit of 20; the next throttled frame must bring it back to
		// 20.
		player.currentSpeed = 30;
		Application.RunFrame();
		Assert.Equal(20, player.currentSpeed);

		// Full left axis for two frames takes speed from 20 to the expected -5, so braking carries
		// on below zero.
		Input.axes["Horizontal"] = -1;
		Application.RunFrame();
		Application.RunFrame();
		Assert.Equal(-5, player.currentSpeed);
	}

	[Fact]
	public void Restart_EscapeReloadsTheLoadedLevel() {
		// builds adds each built level's index: LoadLevel(3) adds 3 and the Escape reload adds 3
		// again, so 6 shows the reload used loadedLevel and not 0. The constructor's load ran with
		// buildLevel null and added nothing.
		int builds = 0;
		Application.buildLevel = level => {
			builds += level;
			Tractor(0);
		};
		Application.LoadLevel(3);
		Application.RunFrame();
		PlayerController before = Object.FindObjectOfType<PlayerController>();
		// Escape counts as down during the next RunFrame only, since RunFrame clears keysDown at
		// its end.
		Input.keysDown.Add(KeyCode.Escape);
		Application.RunFrame();
		Assert.Equal(6, builds);
		// The overloaded == treats a destroyed object as null, whereas Assert.Null would check the
		// reference, which is still set.
		Assert.True(before == null);
	}

	/// <summary>
	/// A collider Body with the given tag under a Tractor root; the root is returned, and the Body
	/// is what the trigger receives.
	/// </summary>
	static GameObject Vehicle(string tag) {
		var body = new GameObject("Body") { tag = tag };
		body.AddComponent<PolygonCollider2D>();
		body.transform.parent = new GameObject("Tractor").transform;
		return body.transform.root.gameObject;
	}

	[Fact]
	public void Respawn_OnlyTheVehicleIsReplacedAtThePointAndFollowed() {
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<CamEffect>();
		var follow = cam.AddComponent<Camera2DFollow>();
		var respawn = new GameObject("Respawn").AddComponent<RespawnMenu>();
		respawn._point = new GameObject("Point").transform;
		respawn._point.position = new Vector3(5, 6, 7);
		respawn._point.Rotate(0, 0, 30);
		// The inactive template is skipped by FindWithTag and FindObjectOfType.
		respawn._tractor = Vehicle("Vechicle");
		respawn._tractor.SetActive(false);
		// zomb begins as an active copy of the inactive prefab; the assertions later expect that
		// copy destroyed and zomb holding an active object.
		GameObject zombie = respawn.zomb = Object.Instantiate(respawn._zombie = Prefab("Zombie"));
		GameObject old = Vehicle("Vechicle");

		// An untagged body entering the trigger must leave the old vehicle and the zombie alone.
		respawn.gameObject.SendMessage("OnTriggerEnter2D", Vehicle("Untagged").GetComponentInChildren<PolygonCollider2D>());
		Assert.True(old != null && zombie != null);
		// The tagged body's collider now triggers the respawn.
		respawn.gameObject.SendMessage("OnTriggerEnter2D", old.GetComponentInChildren<PolygonCollider2D>());
		Application.RunFrame();

		Assert.True(old == null && zombie == null && respawn.zomb.activeInHierarchy);
		Assert.NotNull(follow.target.GetComponent<PolygonCollider2D>());
		// The point's z of 7 is not kept: the new vehicle stands at the point's x and y with z 0,
		// and takes its 30-degree turn.
		Assert.Equal(new Vector3(5, 6, 0), follow.target.root.position);
		Assert.Equal(30, follow.target.root.rotation.angle);
	}

	/// <summary>
	/// The zoom slider sits on the settings object and the slow-motion one on an object of its own;
	/// the RunFrame runs the script's start-up before the test reads the sliders.
	/// </summary>
	static GameSettings Settings() {
		var settings = new GameObject("Settings").AddComponent<GameSettings>();
		settings._sliderCam = settings.gameObject.AddComponent<Slider>();
		settings._sliderSlowMo = new GameObject("SlowMo").AddComponent<Slider>();
		Application.RunFrame();
		return settings;
	}

	[Fact]
	public void Settings_FirstRunStoresDefaultsAndSlidersStoreChanges() {
		GameSettings settings = Settings();
		// With prefs empty, the sliders show 17 and 1.7.
		Assert.Equal((17f, 1.7f), (settings._sliderCam.value, settings._sliderSlowMo.value));

		settings._sliderCam.value = 30;
		settings._sliderSlowMo.value = 2;
		// Each call stores its slider's current value under its own pref key.
		settings.ChangeCamZoom();
		settings.ChangeSlowMo();
		Assert.Equal((30f, 2f), (PlayerPrefs.GetFloat("sliderCam"), PlayerPrefs.GetFloat("sliderSlowMo")));
	}

	[Fact]
	public void Settings_LaterRunShowsStoredValues() {
		// Stored values take the place of the defaults on start.
		PlayerPrefs.SetFloat("sliderCam", 25);
		PlayerPrefs.SetFloat("sliderSlowMo", 3);
		GameSettings settings = Settings();
		Assert.Equal((25f, 3f), (settings._sliderCam.value, settings._sliderSlowMo.value));
	}

	[Fact]
	public void Poses_SavedPoseShowsAndBothWaysWrapAround() {
		// Pose index 2 is the third of three, so only Wave stays active after the first frame.
		PlayerPrefs.SetInt("curPose", 2);
		var pose = new GameObject("Rider").AddComponent<PlayerPose>();
		pose._pose = new[] { new GameObject("Sit"), new GameObject("Stand"), new GameObject("Wave") };
		Application.RunFrame();
		Assert.Equal(new[] { false, false, true }, pose._pose.Select(p => p.activeInHierarchy));

		// Forward from the last pose wraps to the first, and back from the first wraps to the
		// last, saving 2 again.
		pose.NextPose();
		Assert.True(pose._pose[0].activeInHierarchy);
		pose.BackPose();
		Assert.Equal(2, PlayerPrefs.GetInt("curPose"));
	}

	/// <summary>
	/// Serves as buildLevel so that reloads started by the skin scripts rebuild this same rider;
	/// the level index is ignored. Only the hair and Hulk hair prefabs are set, the two skins the
	/// test uses.
	/// </summary>
	static void RiderLevel(int level) {
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<CamEffect>();
		var fatman = new GameObject("Fatman").AddComponent<Fatman>();
		fatman._head = new GameObject("Head");
		fatman._head.AddComponent<Rigidbody2D>();
		var settings = fatman.gameObject.AddComponent<PlayerSettings>();
		settings._hairs = Prefab("Hairs");
		settings._hairs.AddComponent<HingeJoint2D>();
		settings._hairHulk = Prefab("HulkHair");
	}

	[Fact]
	public void Skins_SavedSkinDressesTheHeadAndChangesRestartTheLevel() {
		Application.buildLevel = RiderLevel;
		PlayerPrefs.SetInt("Skin", 1);
		Application.LoadLevel(0);
		Application.RunFrame();
		GameObject head = Object.FindObjectOfType<Fatman>()._head;
		// Saved skin 1 yields hair whose hinge is tied to the head's Rigidbody2D.
		Assert.Equal(head.GetComponent<Rigidbody2D>(), head.GetComponentInChildren<HingeJoint2D>().connectedBody);

		Object.FindObjectOfType<PlayerSettings>().BuySkin(2);
		Assert.True(head == null);
		Application.RunFrame();
		// Element 0 is the head's own Transform, element 1 its first child.
		Transform hulk = Object.FindObjectOfType<Fatman>()._head.GetComponentsInChildren<Transform>()[1];
		Assert.Equal("HulkHair", hulk.gameObject.name);
		// HulkHair sits 0.4 above the head's origin, scaled 1.4 by 2 with z scale 0.
		Assert.Equal((new Vector3(0, 0.4f, 0), new Vector3(1.4f, 2, 0)), (hulk.localPosition, hulk.localScale));

		// Two ChangeSkin calls give 0 and then 1; the RunFrame between them starts the rebuilt
		// level's scripts before the next lookup.
		Object.FindObjectOfType<PlayerSettings>().ChangeSkin();
		Assert.Equal(0, PlayerPrefs.GetInt("Skin"));
		Application.RunFrame();
		Object.FindObjectOfType<PlayerSettings>().ChangeSkin();
		Assert.Equal(1, PlayerPrefs.GetInt("Skin"));
	}

	[Fact]
	public void BreakableItem_OnlyFastImpactsOfOthersBreakTheJointOnce() {
		// A vehicle's hit at 20 and a rock's at 6 leave the joint; a rock at 7 destroys it, so the
		// breaking speed lies above 6 and at most 7.
		var item = new GameObject("Crate").AddComponent<FixedJoint2D>();
		item.gameObject.AddComponent<Items.Up>();
		Application.RunFrame();
		var rock = new GameObject("Rock");
		Hit(item, new GameObject { tag = "Vechicle" }, 20);
		Hit(item, rock, 6);
		Assert.True(item != null);
		Hit(item, rock, 7);
		Assert.True(item == null);
		// A hit after the joint is gone must not throw.
		Hit(item, rock, 9);
	}

	[Fact]
	public void Parallax_NewParallaxShiftsTexturesByTheCameraAndFollowsIt() {
		var holder = new GameObject("Background").AddComponent<NewParallax>();
		// For a camera at (40, 20, -10) the layer gets sorting order -50 and offset (-1, -0.5),
		// the camera's x and y times -1/40, and the holder moves to the camera's x and y with z 0.
		holder._cam = new GameObject("Camera").transform;
		holder._cam.position = new Vector3(40, 20, -10);
		holder._layers = new[] { holder.gameObject.AddComponent<MeshRenderer>() };
		Application.RunFrame();
		Assert.Equal(-50, holder._layers[0].sortingOrder);
		Assert.Equal(new Vector2(-1, -0.5f), holder._layers[0].material.mainTextureOffset);
		Assert.Equal(new Vector3(40, 20, 0), holder.transform.position);
	}

	[Fact]
	public void Parallax_ParalaxLayersMoveByTheCameraTravelTimesTheirFactor() {
		var cam = new GameObject("Camera");
		var paralax = cam.AddComponent<Paralax>();
		// _cam is private and set by reflection; the layers are not under the camera, so only the
		// script moves them.
		Set(paralax, "_cam", cam);
		paralax.layers = new[] { new GameObject("Near"), new GameObject("Middle"), new GameObject("Far") };
		Application.RunFrame();
		cam.transform.position = new Vector3(40, 0, 0);
		// Between the two frames the camera travels 40 in x; the near, middle and far layers end
		// at -1, -3 and -11.
		Application.RunFrame();
		Assert.Equal(new[] { -1f, -3f, -11f }, paralax.layers.Select(l => l.transform.position.x));
	}

	[Fact]
	public void Parallax_ParallaxScrollsTheTextureByItsOwnTravel() {
		var parallax = new GameObject("Background").AddComponent<Parallax>();
		parallax.gameObject.AddComponent<MeshRenderer>();
		parallax._mat = new Material();
		parallax.speed = 0.5f;
		Application.RunFrame();
		// Only the x travel counts: 4 units times speed 0.5 gives an offset of -2, and the y
		// travel of 9 is ignored.
		parallax.transform.position = new Vector3(4, 9, 0);
		Application.RunFrame();
		Assert.Equal(new Vector2(-2, 0), parallax._mat.mainTextureOffset);
	}

	[Fact]
	public void Pedal_TurnsTwiceInDemoAndWalkingBySquaredBodySpeed() {
		var pedal = new GameObject("Pedal").AddComponent<Pedal>();
		Rigidbody2D body = pedal.gameObject.AddComponent<Rigidbody2D>();
		pedal._speed = 2;
		pedal.demo = true;
		// Demo mode turns the pedal by twice its speed in one frame: 2 gives 4 degrees.
		Application.RunFrame();
		Assert.Equal(4, pedal.transform.rotation.angle);

		pedal._walk = true;
		pedal.demo = false;
		// Over the two walking frames, with body velocities (1, 1) then (3, 0), the angle goes
		// from 4 to -4.
		body.velocity = new Vector2(1, 1);
		Application.RunFrame();
		body.velocity = new Vector2(3, 0);
		Application.RunFrame();
		Assert.Equal(-4, pedal.transform.rotation.angle);
	}

	[Fact]
	public void Press_MotorRunsAboveFiveStopsBelowMinusFiveAndHeadsWeighTriple() {
		var press = new GameObject("Press").AddComponent<Press>();
		var slide = press.gameObject.AddComponent<SliderJoint2D>();
		press.gameObject.AddComponent<Rigidbody2D>().mass = 2;
		press.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Head" };
		// Local y 6 turns the motor on and 0 keeps it on; -6 turns it off and 0 keeps it off, so
		// between -5 and 5 the last state holds.
		foreach ((float y, bool motor) in new[] { (6f, true), (0f, true), (-6f, false), (0f, false) }) {
			press.transform.localPosition = new Vector3(0, y, 0);
			Application.RunFrame();
			Assert.Equal(motor, slide.useMotor);
		}
		// The Head sprite triples mass 2 to 6 once, not once per frame across the four frames.
		Assert.Equal(6, press.GetComponent<Rigidbody2D>().mass);
	}

	[Fact]
	public void PyramidStick_StandsUpOnceWhenTheVehicleWakesAnEnemy() {
		var block = new GameObject("Block").AddComponent<Enemy>();
		var stick = new GameObject("Stick").AddComponent<PyramideStick>();
		stick._pForse = new[] { new GameObject("Block").AddComponent<Enemy>(), block };
		stick.gameObject.AddComponent<Enemy>();
		// The stick starts turned 45 degrees about z.
		stick.transform.Rotate(0, 0, 45);
		// A rock's hit does not wake the block, so the stick keeps its 45 degrees.
		Hit(block, new GameObject("Rock"), 9);
		Application.RunFrame();
		Assert.Equal(45, stick.transform.rotation.angle);

		// The vehicle's hit sets the block's sleep, and the next frame stands the stick upright at
		// 0.
		Hit(block, new GameObject { tag = "Vechicle" }, 9);
		Application.RunFrame();
		// A later turn of 10 degrees survives the next frame, so the stick stands up only once.
		stick.transform.Rotate(0, 0, 10);
		Application.RunFrame();
		Assert.Equal(10, stick.transform.rotation.angle);
	}

	[Fact]
	public void Ramp_OnlyLayerNineEnteringSwitchesToTheSecondCollider() {
		var ramp = new GameObject("Ramp").AddComponent<Rampa>();
		// After start-up, a car on layer 0 entering leaves only the first collider enabled.
		PolygonCollider2D[] colliders = { ramp.gameObject.AddComponent<PolygonCollider2D>(), ramp.gameObject.AddComponent<PolygonCollider2D>() };
		Set(ramp, "_rampa", colliders);
		Application.RunFrame();
		var car = new GameObject("Car").AddComponent<PolygonCollider2D>();
		ramp.gameObject.SendMessage("OnTriggerEnter2D", car);
		Assert.Equal((true, false), (colliders[0].enabled, colliders[1].enabled));

		car.gameObject.layer = 9;
		// A layer-9 entry switches to the second collider, and the exit that follows does not
		// switch back.
		ramp.gameObject.SendMessage("OnTriggerEnter2D", car);
		ramp.gameObject.SendMessage("OnTriggerExit2D", car);
		Assert.Equal((false, true), (colliders[0].enabled, colliders[1].enabled));
	}

	[Fact]
	public void Rope_BuildsHingedUnitsTiedToTheTargetAndTheLineFollowsThem() {
		var rope = new GameObject("Rope").AddComponent<Rope>();
		var line = rope.gameObject.AddComponent<LineRenderer>();
		line.positionCount = 3;
		rope._empty = Prefab("Unit");
		rope._empty.AddComponent<Rigidbody2D>();
		rope._empty.AddComponent<HingeJoint2D>();
		rope._target = new GameObject("Weight").AddComponent<DistanceJoint2D>();
		// The rope is parented while both sit at the origin; the holder then moves to x 10,
		// carrying the rope with it.
		rope.transform.parent = new GameObject("Holder").transform;
		rope.transform.parent.position = new Vector3(10, 0, 0);
		// With three line points, the first frame builds three units as the rope's children.
		Application.RunFrame();

		Assert.Equal(rope.units.Select(u => u.transform), rope.gameObject.GetComponentsInChildren<Transform>().Skip(1));
		// Units stand at the holder's x 10 plus 3, 2 and 1, with y 3, 2 and 1; each unit's hinge
		// joins the unit before it, and the target's joint holds the last unit.
		Assert.Equal(new[] { new Vector3(13, 3, 0), new Vector3(12, 2, 0), new Vector3(11, 1, 0) }, rope.units.Select(u => u.transform.position));
		Assert.Equal(rope.units[1].GetComponent<Rigidbody2D>(), rope.units[2].GetComponent<HingeJoint2D>().connectedBody);
		Assert.Equal(rope.units[2].GetComponent<Rigidbody2D>(), rope._target.connectedBody);

		// The line takes each unit's local position: unit 1 moved locally to (7, 8, 0) appears as
		// that point, not as its world position (17, 8, 0).
		rope.units[1].transform.localPosition = new Vector3(7, 8, 0);
		Application.RunFrame();
		Assert.Equal(new Vector3(7, 8, 0), line.GetPosition(1));
	}
}
