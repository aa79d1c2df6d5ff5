using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using EVP;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static FenneVelScene;

// The engine stand-in keeps the scene in static state: one test at a time, each on a freshly built scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, through the scene that example/ builds, then the rules the jobs rest on
public class FenneVelTests
{
	/// <summary>
	/// Holds everything written to the console, so Printed can read back sound, damage, URL and
	/// error lines; xUnit builds a new instance for each test, so no test sees another's output.
	/// </summary>
	private StringWriter output = new StringWriter();

	public FenneVelTests()
	{
		// Redirecting before Start means lines printed while the scene is built are captured too.
		Console.SetOut(output);
		FenneVelScene.Start();
		Frames(1);
	}

	static bool Shown(string name)
	{
		return Find(name).activeSelf;
	}

	/// <summary>
	/// value defaults to null for messages that take no argument, such as OnClick or SwitchRight.
	/// </summary>
	static void Send(string name, string method, object value = null)
	{
		Find(name).SendMessage(method, value);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	static void Load()
	{
		Send("Select", "Load");
		Frames(1);
	}

	/// <summary>
	/// Speed is set before the collision message, so the player's handler reads the speed given
	/// here.
	/// </summary>
	static void Hit(string name, float speed)
	{
		FenneVelGame.Instance.carController.speed = speed;
		FenneVelGame.Instance.player.SendMessage("OnCollisionEnter", new Collision { gameObject = Find(name) });
	}

	/// <summary>
	/// Keeps only lines that start with the prefix, with the prefix removed and the rest trimmed,
	/// which also drops a trailing carriage return; "sound: Beep" with prefix "sound:" gives
	/// "Beep".
	/// </summary>
	string[] Printed(string prefix)
	{
		return output.ToString().Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Trim()).ToArray();
	}

	[Fact]
	public void Job01_StartsOnTheSelectScreenWithTimePaused()
	{
		Assert.True(Shown("SelectContainer"));
		Assert.False(Shown("GameContainer"));
		Assert.True(Shown("Preview0"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("LoadingPanel"));
		Assert.Equal("Loading", Find("LoadingLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Job02_CarChoiceShowsOnePreviewAndWrapsAtBothEnds()
	{
		// With three previews starting at 0, right goes 0→1→2 and then wraps to 0, and left from 0
		// wraps to 2.
		foreach ((string step, int shown) in new[] { ("SwitchRight", 1), ("SwitchRight", 2), ("SwitchRight", 0), ("SwitchLeft", 2) })
		{
			Send("Select", step);
			// Comparing with a one-item array checks that exactly one preview shows and that it is
			// the expected one.
			Assert.Equal(new[] { "Preview" + shown }, Enumerable.Range(0, 3).Select(i => "Preview" + i).Where(Shown));
		}
	}

	[Fact]
	public void Job03_LoadOpensTheChosenCar()
	{
		Send("Select", "SwitchRight");
		Send("Select", "Load");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Dashboard1") && Shown("Car1"));
		Assert.Same(Find("Car1").GetComponent<VehicleController>(), FenneVelGame.Instance.carController);
		Assert.False(Shown("SelectContainer"));
		Assert.True(Shown("GameContainer"));
	}

	[Fact]
	public void Job04_CountdownShows321GoWithBeepsThenHides()
	{
		Load();
		UI2DSprite sprite = Find("Countdown").GetComponent<UI2DSprite>();
		List<string> seen = new List<string>();
		// The 300-frame limit bounds the wait; a null sprite is skipped, and a name is recorded
		// only when it differs from the previous one.
		for (int i = 0; i < 300; i++)
		{
			Frames(1);
			if (sprite.sprite2D && sprite.sprite2D.name != seen.LastOrDefault())
			{
				seen.Add(sprite.sprite2D.name);
				Assert.True(sprite.transform.localScale.x > 1.9f, "the scale tween restarts at each sprite");
			}
		}
		Assert.Equal(new[] { "3", "2", "1", "Go" }, seen);
		Assert.Equal(new[] { "Beep", "Beep", "Beep", "Go" }, Printed("sound:"));
		Assert.False(Shown("Countdown"));
	}

	[Fact]
	public void Job05_NeedleTurnsWithSpeedEitherWay()
	{
		Load();
		Transform needle = Find("Needle").transform;
		// 20 and -20 must both give 320 degrees, so the sign of the speed does not change the
		// needle.
		foreach (float speed in new[] { 20f, -20f })
		{
			FenneVelGame.Instance.carController.speed = speed;
			Frames(1);
			Assert.Equal(320, needle.rotation.eulerAngles.z, 2);
		}
		Speedometer speedometer = Find("Speedometer").GetComponent<Speedometer>();
		speedometer.maxSpeed = 150;
		// Resending Start makes the new maxSpeed take effect; at 150 the same 20 gives 330, not
		// 320.
		Send("Speedometer", "Start");
		speedometer.UpdateSpeedometer(20);
		Assert.Equal(330, needle.rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void Job06_RudderTurnsTowardTwiceTheSteerAngle()
	{
		Load();
		FenneVelGame.Instance.carController.wheelData[0].steerAngle = 15;
		// The rudder eases toward its target, so 100 frames let it settle: a steer angle of 15
		// gives -30, read back as 330.
		Frames(100);
		Assert.Equal(330, Find("Rudder").transform.rotation.eulerAngles.z, 1);
	}

	[Fact]
	public void Job07_ControlsChooserSwitchesTiltAndTouch()
	{
		Load();
		Send("Select", "OpenControlsChooser");
		Assert.True(Shown("Controls"));
		Send("Select", "SelectAcceleration");
		Assert.True(Shown("AccelControl") && !Shown("SimpleControl"));
		Send("Select", "SelectSimpleControls");
		Assert.True(Shown("SimpleControl") && !Shown("AccelControl"));
		Send("Select", "CloseControlsChooser");
		Assert.False(Shown("Controls"));
	}

	[Fact]
	public void Job08_TouchButtonsDriveTheHorizontalAxis()
	{
		Load();
		Send("Left", "OnPress", true);
		Assert.Equal(-0.06f, CrossPlatformInputManager.VirtualAxisReference("Horizontal").GetValue, 4);
		Send("Left", "OnPress", false);
		Send("Right", "OnPress", true);
		Assert.Equal(0.06f, CrossPlatformInputManager.VirtualAxisReference("Horizontal").GetValue, 4);
		// Switching to tilt control must remove the Horizontal axis, not merely zero it.
		Send("Select", "SelectAcceleration");
		Assert.False(CrossPlatformInputManager.AxisExists("Horizontal"));
	}

	[Fact]
	public void Job09_WallCrashScalesDamageAndCutsToSlowMotion()
	{
		Load();
		Hit("Wall", 20);
		VehicleDamage damage = Find("Car0").GetComponent<VehicleDamage>();
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 5, 5 }, new[] { damage.damageRadius, damage.multiplier, damage.nodeDamageRadius, damage.maxNodeRotation, damage.nodeRotationRate });
		Assert.True(damage.m_impacting);
		Assert.Single(Printed("Car0: damage sent"));
		Assert.True(Shown("CameraOutside0"));
		Assert.False(Shown("CameraInside0") || Shown("Dashboard0") || Shown("Speedometer") || Shown("SimpleControl") || Shown("AccelControl"));
		Assert.Equal(0.2f, Time.timeScale);
	}

	[Fact]
	public void Job10_OutsideCameraCirclesAtThirtyDegreesASecond()
	{
		Load();
		Hit("Wall", 20);
		// The 130 frames wait out the slow motion; the time scale of 1 asserted below confirms it,
		// so the next 50 frames run at full speed.
		Frames(130);
		Transform camera = Find("CameraOutside0").transform;
		float angle = camera.rotation.eulerAngles.y;
		Frames(50);
		Assert.Equal(angle + 30, camera.rotation.eulerAngles.y, 2);
		Assert.False(camera.GetComponent<VehicleCameraController>().enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job11_FiveBarriersStandInLanesOneStepApart()
	{
		// Barriers are counted before any Load, so they are placed when the scene starts.
		Vector3[] barriers = Engine.objects.Where(o => o.name == "Barrier(Clone)").Select(o => o.transform.position).ToArray();
		Assert.Equal(new float[] { 6, 12, 18, 24, 30 }, barriers.Select(p => p.z).OrderBy(z => z));
		Assert.All(barriers, p => Assert.Contains(p.x, new float[] { -3, 0, 3 }));
		Assert.All(barriers, p => Assert.Equal(0.5f, p.y));
	}

	[Fact]
	public void Job12_BarrierBetweenCarAndOutsideCameraHides()
	{
		Load();
		Hit("Wall", 20);
		GameObject barrier = Engine.objects.First(o => o.name == "Barrier(Clone)");
		MeshRenderer[] renderers = { barrier.GetComponent<MeshRenderer>(), barrier.transform.GetChild(0).GetComponent<MeshRenderer>() };
		Transform camera = Find("CameraOutside0").transform;
		// A camera at the barrier's own position puts the barrier in line with the car. The
		// mirrored position below clears the line, and both renderers must come back.
		camera.position = barrier.transform.position;
		Frames(1);
		Assert.All(renderers, r => Assert.False(r.enabled));
		camera.position = new Vector3(-camera.position.x, 1, -camera.position.z);
		Frames(1);
		Assert.All(renderers, r => Assert.True(r.enabled));
	}

	[Fact]
	public void Job13_RestartReloadsTheLevelBehindTheLoadingScreen()
	{
		Load();
		GameObject oldGame = Find("Game");
		LoadingScreen kept = LoadingScreen.Instance;
		UILabel label = Find("LoadingLabel").GetComponent<UILabel>();
		Send("Restart", "OnClick");
		Frames(1);
		Assert.True(Shown("LoadingPanel"));
		List<string> texts = new List<string>();
		// Polls frame by frame while the level loads and keeps each distinct label text. The extra
		// frame after the loop lets the reloaded scene run its first update.
		while (Application.isLoadingLevel)
		{
			Frames(1);
			if (label.text != texts.LastOrDefault())
			{
				texts.Add(label.text);
			}
		}
		Frames(1);
		Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading" }, texts);
		Assert.False(oldGame);
		Assert.True(Shown("SelectContainer") && !Shown("GameContainer"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("LoadingPanel"));
		// The loading screen survives the reload, and its object exists only once.
		Assert.Same(kept, LoadingScreen.Instance);
		Assert.Single(Engine.objects, o => o.name == "Loading");
	}

	[Fact]
	public void Job14_RateOpensTheStoreLink()
	{
		Load();
		Send("Rate", "OnClick");
		Assert.Equal(new[] { "market://details?id=com.fennevel" }, Printed("open URL:"));
	}

	[Fact]
	public void OnlyTheFirstWallHitCrashesAndSlowMotionNeedsRunningTime()
	{
		// Before Load the time scale is 0, and SlowMo must leave it at 0.
		FenneVelGame.Instance.SlowMo();
		Assert.Equal(0, Time.timeScale);
		Load();
		// A cone is not a wall, so it causes no crash and no outside camera.
		Hit("Cone", 20);
		Assert.False(Shown("CameraOutside0"));
		Assert.Equal(1, Time.timeScale);
		Hit("Wall", 20);
		// A second, faster wall hit must change nothing: the multiplier stays at its first-crash
		// value and damage is sent once.
		Hit("Wall", 40);
		Assert.Equal(0.5f, Find("Car0").GetComponent<VehicleDamage>().multiplier);
		Assert.Single(Printed("Car0: damage sent"));
	}

	[Fact]
	public void RestartNeedsAKnownLevelName()
	{
		Load();
		LoadLevelOnClickAsync restart = Find("Restart").GetComponent<LoadLevelOnClickAsync>();
		// Neither an empty name nor an unknown one starts a load. Across both attempts only one
		// error line is printed, and the current Game object stays.
		foreach (string levelName in new[] { "", "Nowhere" })
		{
			restart.levelName = levelName;
			Send("Restart", "OnClick");
			Frames(1);
			Assert.False(Application.isLoadingLevel);
		}
		Assert.Single(Printed("error:"));
		Assert.True(Find("Game"));
	}
}
