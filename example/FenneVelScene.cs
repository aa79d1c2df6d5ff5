/*
 * Builds the FenneVel level in code on the engine's frame loop and lets the command loop look
 * objects up by name. Start clears what was kept, registers Build under the level name and loads
 * it, so Build runs inside Engine.Load. There Refresh is held off, so no script wakes until every
 * field below is set. Build makes the roots and containers, three previews, dashboards and cars
 * with two cameras each, the HUD widgets, obstacles, a spawner and a loading screen. It then hands
 * them to FenneVelGame and FenneVelSelect through their public fields; index i of previews,
 * dashboards and cars is made in the same loop pass.
 */
using System;
using System.Linq;
using UnityEngine;
using EVP;
using UnityStandardAssets.CrossPlatformInput;

// The scene FenneVel, built in code with the host's inspector values, as Unity would load it
public static class FenneVelScene
{
	public const string Level = "FenneVel";

	// A fresh start: the level registered and loaded, nothing kept from an earlier scene
	public static void Start()
	{
		// Reset only clears the kept flags and any pending async load; the Load below then
		// destroys every root object, since none is kept any more.
		Engine.Reset();
		LoadingScreen.Instance = null;
		// Load indexes levels by name and throws for an unknown one, so registering must come
		// first; a later LoadLevelAsync with this name also finds this builder.
		Engine.levels[Level] = Build;
		Engine.Load(Level);
	}

	public static GameObject Find(string name)
	{
		// Engine.objects holds only live objects in creation order, so the first live match wins;
		// the ArgumentException is what the command loop catches and prints for a wrong name.
		return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	// A named object under its parent, with its components
	static GameObject Make(string name, GameObject parent, bool active, params Type[] components)
	{
		// SetActive below only reaches Engine.Refresh, which does nothing while Build runs, so
		// components added after it still wake when Load refreshes the roots.
		GameObject go = new GameObject(name);
		go.transform.parent = parent ? parent.transform : null;
		go.SetActive(active);
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	static void Build()
	{
		GameObject game = Make("Game", null, true, typeof(FenneVelGame), typeof(AudioSource), typeof(FenneVelAudioPlayer));
		GameObject selectContainer = Make("SelectContainer", null, true);
		// Inactive, so nothing under it wakes at load, not even active children like the
		// speedometer, because activeInHierarchy checks every parent.
		GameObject gameContainer = Make("GameContainer", null, false);
		GameObject[] previews = new GameObject[3], dashboards = new GameObject[3], cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			previews[i] = Make("Preview" + i, selectContainer, false);
			dashboards[i] = Make("Dashboard" + i, gameContainer, false);
			// Cars are inactive roots; their active cameras wake once a car is activated, since
			// SetActive refreshes children recursively.
			cars[i] = Make("Car" + i, null, false, typeof(VehicleController), typeof(VehicleDamage), typeof(Player));
			cars[i].GetComponent<VehicleController>().maxSpeedForward = 40;
			VehicleDamage damage = cars[i].GetComponent<VehicleDamage>();
			damage.damageRadius = damage.multiplier = damage.nodeDamageRadius = 1;
			damage.maxNodeRotation = damage.nodeRotationRate = 10;
			Make("CameraInside" + i, cars[i], true, typeof(CameraManager)).GetComponent<CameraManager>().inside = true;
			GameObject outside = Make("CameraOutside" + i, cars[i], true, typeof(CameraManager), typeof(VehicleCameraController));
			// Positions are kept as set, so this is the world point (0, 1, -6), not an offset from
			// the car.
			outside.transform.position = new Vector3(0, 1, -6);
			outside.GetComponent<CameraManager>().timeToEnd = 0.5f;
			outside.GetComponent<VehicleCameraController>().target = cars[i].transform;
		}

		GameObject countdown = Make("Countdown", gameContainer, false, typeof(UI2DSprite), typeof(TweenScale));
		TweenScale tween = countdown.GetComponent<TweenScale>();
		// With from (2, 2, 2), the default to of one and 0.5 s, each played frame moves the factor
		// by 0.02 / 0.5 = 0.04 at timeScale 1, so the shrink takes 25 frames.
		tween.from = new Vector3(2, 2, 2);
		tween.duration = 0.5f;
		GameObject speedometer = Make("Speedometer", gameContainer, true, typeof(Speedometer));
		Speedometer needle = speedometer.GetComponent<Speedometer>();
		needle.speedometerSprite = Make("Needle", speedometer, true).transform;
		needle.maxSpeed = 200;
		needle.fullAngle = 100;
		needle.fakeFactor = 1;
		GameObject rudder = Make("Rudder", gameContainer, true, typeof(UI2DSprite), typeof(Rudder));
		rudder.GetComponent<Rudder>().rudder = rudder.GetComponent<UI2DSprite>();
		rudder.GetComponent<Rudder>().smooth = 5;
		GameObject controls = Make("Controls", gameContainer, false);
		GameObject simpleControl = Make("SimpleControl", gameContainer, true);
		foreach (string side in new[] { "Left", "Right" })
		{
			Make(side, simpleControl, true, typeof(AxisTouchButtonNGUI)).GetComponent<AxisTouchButtonNGUI>().axisValue = side == "Left" ? -1 : 1;
		}
		GameObject accelControl = Make("AccelControl", gameContainer, false);
		// The Restart target is this level's own name, the one Start registered.
		Make("Restart", gameContainer, true, typeof(LoadLevelOnClickAsync)).GetComponent<LoadLevelOnClickAsync>().levelName = Level;
		Make("Rate", gameContainer, true, typeof(FenneVelOpenUrl)).GetComponent<FenneVelOpenUrl>().andoidURL = "market://details?id=com.fennevel";

		FenneVelGame fenneVel = game.GetComponent<FenneVelGame>();
		fenneVel.items = dashboards;
		fenneVel.carModels = cars;
		// Clips carry only a name, which AudioSource prints when one is played.
		fenneVel.sounds = new[] { new AudioClip { name = "Go" }, new AudioClip { name = "Beep" } };
		fenneVel.countdown = new[] { "3", "2", "1", "Go" }.Select(n => new Sprite { name = n }).ToArray();
		fenneVel.countdownSprite = countdown.GetComponent<UI2DSprite>();
		fenneVel.countdownScale = tween;
		fenneVel.speedometer = speedometer;

		FenneVelSelect select = Make("Select", null, true, typeof(FenneVelSelect)).GetComponent<FenneVelSelect>();
		select.items = previews;
		select.selectContainer = selectContainer;
		select.gameContainer = gameContainer;
		select.controlsContainer = controls;
		select.simpleControl = simpleControl;
		select.accelControl = accelControl;

		// Colliders are spheres of radius 0.5 by default: a ray from the origin along +z with a
		// reach of 40 or more meets the wall at z = 40 but passes the cone 3 units away.
		GameObject wall = Make("Wall", null, true, typeof(Collider));
		wall.tag = "Wall";
		wall.transform.position = new Vector3(0, 0, 40);
		Make("Cone", null, true, typeof(Collider)).transform.position = new Vector3(3, 0, 36);
		// Kept inactive and handed to the spawner; Instantiate copies it with its stripe and sets
		// the copy active.
		GameObject barrier = Make("Barrier", null, false, typeof(MeshRenderer), typeof(Collider), typeof(VisibleOrInvisible));
		barrier.transform.position = new Vector3(0, 0.5f, 0);
		barrier.GetComponent<Collider>().radius = 1.5f;
		Make("BarrierStripe", barrier, true, typeof(MeshRenderer));
		Spawner spawner = Make("Spawner", null, true, typeof(Spawner)).GetComponent<Spawner>();
		spawner.step = 6;
		spawner.barrierPrefabs = new[] { barrier };

		GameObject loading = Make("Loading", null, true, typeof(LoadingScreen));
		LoadingScreen loadingScreen = loading.GetComponent<LoadingScreen>();
		loadingScreen.dontDestroy = true;
		loadingScreen.loadingScreen = Make("LoadingPanel", loading, true);
		loadingScreen.loadingLabel = Make("LoadingLabel", loadingScreen.loadingScreen, true, typeof(UILabel)).GetComponent<UILabel>();
	}
}
