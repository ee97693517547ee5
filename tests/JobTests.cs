/*
 * Plays each job of the game through Program.Setup and Program.Run, typing commands as a user
 * would. It then checks the text Host.Screen renders or fields of the components. Play points
 * Host.Out at a fresh StringWriter, builds the prefabs and scene, and runs the commands. Go runs
 * more commands on the same state and returns all output written since Play. Host, Input, Physics
 * and PlayerPrefs keep their state in static fields, which is why the assembly turns off parallel
 * tests. Waits count 1/60-second frames, so wait 0.05 plays three.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game, played through the example's scenes with the commands a user types.
public class JobTests {
	static StringWriter output;

	static string Play(string scene, params string[] commands) {
		Host.Out = output = new StringWriter();
		Program.Setup(scene);
		return Go(commands);
	}
	static string Go(params string[] commands) {
		foreach (var c in commands) Program.Run(c);
		return output.ToString();
	}
	// An object's line on the screen, or null when it isn't shown.
	static string Line(string name) => Host.Screen().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + " "));
	/// <summary>
	/// Host.Find sees only active objects, so this throws NullReferenceException for an inactive or
	/// missing name.
	/// </summary>
	static Transform Find(string name) => Host.Find(name).transform;
	// A one-frame drag that turns the player by that many degrees of yaw.
	static string[] Aim(float yaw) => new[] { FormattableString.Invariant($"touch Moved {yaw / 120} 0"), "wait 0.0167", "touch" };

	[Fact]
	public void ChoosingAMapShowsItsMissionPanelOnce() {
		// Opening Map1 twice must keep the same clone rather than add another. Opening Map2 must
		// replace it, leaving Mission with one child each time.
		Play("Menu", "click ChooseMap OnClick_OpenMap Map1", "wait 0.05");
		var panel = Host.Find("Map1(Clone)");
		Go("click ChooseMap OnClick_OpenMap Map1", "wait 0.05");
		Assert.True(panel && panel == Host.Find("Map1(Clone)"));
		Assert.Equal(1, Find("Mission").childCount);
		Go("click ChooseMap OnClick_OpenMap Map2", "wait 0.05");
		Assert.Null(Line("Map1(Clone)"));
		Assert.Equal(1, Find("Mission").childCount);
		Assert.NotNull(Line("Map2(Clone)"));
	}

	[Fact]
	public void ButtonsLoadScenes() {
		// Three frames are enough for the load the click requests, which Host.Frame runs at the
		// end of the frame it was asked in.
		Play("Menu", "click ChooseMap OnClick_OpenMap Map1", "wait 0.05", "click Map1(Clone) OnClick_LoadScene Level1", "wait 0.05");
		Assert.StartsWith("Level1", Host.Screen());
		Play("Menu", "click ChooseMap OnClick_LoadScene Level1", "wait 0.05");
		Assert.NotNull(Line("Player"));
	}

	[Fact]
	public void AdIsShown() => Assert.Contains("ad shown", Play("Menu", "click ChooseMap ShowAds"));

	[Fact]
	public void ClockFillsWithTheTimeLeft() {
		Play("Level1", "wait 15");
		// After 15 of the 60 seconds, 45/60 = 0.75 of the clock is expected to remain, within
		// 0.01.
		Assert.Equal(0.75f, Find("Clock").GetComponent<Image>().fillAmount, 0.01f);
	}

	[Fact]
	public void DragOrbitsThePlayerWithinItsLimits() {
		// Aim(12) sends dx 0.1 for one frame, using the 120 degrees per unit of delta that the
		// helper assumes.
		Play("Level1", Aim(12));
		Assert.Equal(12, Find("Player").eulerAngles.y, 0.5f);
		Go("touch Moved 0.1 0", "wait 0.1", "touch");
		// Six more frames at dx 0.1 would add 72 degrees at that rate, so the yaw stopping at 20
		// shows the upper limit holding.
		Assert.Equal(20, Find("Player").eulerAngles.y, 0.5f);
		Go("click Player ChangeSpeedZoom", "touch Moved -0.1 0", "wait 0.0167", "touch");
		// While zoomed, one frame at -0.1 is expected to turn only 1.5 degrees, an eighth of the
		// 12 it turns unzoomed.
		Assert.Equal(18.5f, Find("Player").eulerAngles.y, 0.5f);
		Go("wait 3", "touch Stationary 0 0", "wait 0.1", "touch");
		Assert.Equal(18.5f, Find("Player").eulerAngles.y, 0.5f);
	}

	[Fact]
	public void RotateCapsTheTurnSpeedAndEasesBack() {
		Play("Level1");
		// With DragMouseOrbit off, only rotate turns the player; holding dx 1 for a second is
		// expected to stop at 15 degrees.
		Find("Player").GetComponent<DragMouseOrbit>().enabled = false;
		Go("touch Moved 1 0", "wait 1");
		Assert.Equal(15, Find("Player").eulerAngles.y, 0.5f);
		Go("click Player ChangeZoomSpeed", "wait 1", "touch");
		Assert.Equal(19, Find("Player").eulerAngles.y, 0.5f);
		Go("wait 0.5");
		float eased = Find("Player").eulerAngles.y;
		Go("wait 0.5");
		// After the touch ends, the yaw is expected to settle between 19 and 19.2 within half a
		// second and then stay put.
		Assert.Equal(eased, Find("Player").eulerAngles.y, 0.01f);
		Assert.InRange(eased, 19, 19.2f);
	}

	[Fact]
	public void RightButtonTogglesTheScope() {
		Play("Level1", "mouse 1", "wait 0.5");
		Assert.NotNull(Line("CameraZoom"));
		Assert.Null(Line("CameraNormal"));
		Assert.Null(Line("UINormal"));
		Assert.InRange(Find("ZoomFill").GetComponent<Image>().fillAmount, 0.3f, 0.6f);
		Go("wait 0.5");
		Assert.Null(Line("ZoomFill"));
		Assert.NotNull(Line("UIZoom"));
		Go("mouse 1", "wait 0.05");
		Assert.NotNull(Line("CameraNormal"));
		Assert.Null(Line("UIZoom"));
	}

	[Fact]
	public void ShootingATargetCountsItAndMarksIt() {
		// The player starts at the origin facing +z, so a shot without aiming flies at Target1
		// straight ahead.
		Play("Level1", "mouse 1", "wait 0.1", "key Space", "wait 0.1");
		Assert.Contains("\"Target : 1/2\"", Line("Targettxt"));
		Assert.EndsWith("animator idle stopped", Line("Target1"));
		Assert.NotNull(Line("Blood(Clone)"));
		Assert.NotNull(Line("Wound(Clone)"));
		Assert.Contains("sound played 1", Line("HitEffect"));
		Assert.True(Line("Effect1") == null ^ Line("Effect2") == null);
		// The rotation comes right before fov on the screen line, so this asserts the zoom camera
		// is turned away from (0, 0, 0) just after the hit.
		Assert.DoesNotContain("(0.00, 0.00, 0.00) fov", Line("CameraZoom"));
		Go("wait 2.5");
		Assert.NotNull(Line("CameraNormal"));
		Go("wait 1");
		// At 3.6 seconds the Blood clone, with life 3, is gone, while the Wound clone, with life
		// 10, remains.
		Assert.Null(Line("Blood(Clone)"));
		Assert.NotNull(Line("Wound(Clone)"));
	}

	[Fact]
	public void LastTargetFinishesTheLevelWithStars() {
		Play("Level1", "wait 30", "key Space", "wait 0.5");
		// Target1 fell to the first shot; Aim(9.5) turns toward Target2 at x 5, z 30, as seen from
		// the spawner at z 0.5.
		Go(Aim(9.5f));
		Go("key Space", "wait 0.5");
		Assert.Contains("\"Target : 2/2\"", Line("Targettxt"));
		Assert.Contains("scale", Line("Clock"));
		float fill = Find("Clock").GetComponent<Image>().fillAmount;
		Go("wait 4");
		Assert.Equal(fill, Find("Clock").GetComponent<Image>().fillAmount);
		// About 29 of 60 seconds remain, and the level is expected to store 2 stars under its
		// name, which leaves Star3 grey below.
		Assert.Contains("Level1=2", Host.Screen());
		Assert.NotNull(Line("Particle(Clone)"));
		Assert.Null(Line("BackButton"));
		Go("wait 1");
		Assert.DoesNotContain("scale", Line("Rank"));
		Assert.NotNull(Line("BackButton"));
		var grey = Color.grey.ToString();
		Assert.Equal(new[] { false, false, true }, new[] { "Star1", "Star2", "Star3" }.Select(s => Line(s).Contains(grey)));
	}

	[Fact]
	public void ShootingTheVictimLoses() {
		Play("Level1", "wait 0.5");
		var victim = Find("Victim").position;
		// The yaw aims from the spawner, half a unit ahead of the origin, at where the victim has
		// walked to after half a second.
		Go(Aim(MathF.Atan2(victim.x, victim.z - 0.5f) * 180 / MathF.PI));
		Go("key Space", "wait 0.1");
		Assert.EndsWith("animator Panic stopped", Line("Victim"));
		Go("wait 2.6");
		Assert.Contains("scale (0.00", Line("Lose"));
		Go("wait 0.2");
		Assert.Contains("sound played 1", Line("Lose"));
		Go("wait 2");
		Assert.DoesNotContain("scale", Line("Lose"));
	}

	[Fact]
	public void TimerRunningOutLoses() {
		Play("Level1", "wait 62.7");
		Assert.DoesNotContain("sound", Line("Lose"));
		Go("wait 0.2");
		Assert.Contains("sound played 1", Line("Lose"));
	}

	[Fact]
	public void MissZoomsOut() {
		Play("Level1", Aim(16));
		// A yaw of 16 passes both targets, which lie at about 0 and 9.5 degrees. The view is
		// expected to leave the scope between 1.4 and 1.6 seconds after the shot.
		Go("mouse 1", "wait 0.1", "key Space", "wait 1.4");
		Assert.NotNull(Line("CameraZoom"));
		Go("wait 0.2");
		Assert.NotNull(Line("CameraNormal"));
		Assert.Contains("\"Target : 0/2\"", Line("Targettxt"));
		Go("mouse 1", "wait 0.05");
		Assert.NotNull(Line("CameraZoom"));
	}

	[Fact]
	public void FirstShotPanicsVictimsOnceAndATargetCountsOnce() {
		Play("Level1", "key Space", "wait 0.5", "key Space", "wait 0.5");
		// Appending a space makes this match only a state list of exactly Panic, so a second Panic
		// joined by a comma fails it.
		Assert.Contains("animator Panic ", Line("Victim") + " ");
		Assert.Contains("\"Target : 1/2\"", Line("Targettxt"));
		Assert.Contains("sound played 1", Line("HitEffect"));
	}

	[Fact]
	public void BackToMenuAndReplay() {
		Play("Level1", "key Space", "wait 0.1", "click GameController ResetLevel", "wait 0.05");
		Assert.Contains("\"Target : 0/2\"", Line("Targettxt"));
		Assert.EndsWith("animator idle", Line("Target1"));
		Go("click GameController BacktoMenu", "wait 0.05");
		Assert.NotNull(Line("ChooseMap"));
	}

	[Fact]
	public void WalkerFollowsItsPathInOrderAndLoops() {
		Play("Level1");
		var walker = Find("Victim").GetComponent<AIMoving>();
		var order = new List<int> { walker.currentPathObj };
		for (int i = 0; i < 90 && order.Count < 5; i++) {
			Go("wait 0.5");
			if (order.LastOrDefault(-1) != walker.currentPathObj) order.Add(walker.currentPathObj);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, order);
	}

	[Fact]
	public void CarHonksAndShowsOneRandomModelEachLap() {
		Play("Level1", "wait 7");
		Assert.Contains("sound played", Line("Car"));
		var car = Host.Find("Car");
		var seen = new HashSet<string>();
		for (int i = 0; i < 20; i++) {
			// Changingcar is sent directly twenty times; each time exactly one of the two models
			// must be active, and both must turn up.
			Host.Send(car, "Changingcar");
			var shown = new[] { "CarA", "CarB" }.Where(m => Line(m) != null).ToList();
			Assert.Single(shown);
			seen.Add(shown[0]);
		}
		Assert.Equal(2, seen.Count);
	}

	[Fact]
	public void CarPitchesOnAStairByItsDirectionWithinLimits() {
		Play("Level1");
		Transform car = Find("Car"), stair = Find("Stair");
		foreach (var (turn, pitch) in new[] { (180f, 25f), (0f, 335f) })
			for (int i = 0; i < 6; i++) {
				// Each frame the car is put back on the stair, turned either opposite to it or
				// along it. After six frames its pitch must be 25 or 335, that is -25.
				car.position = stair.position;
				stair.eulerAngles = new Vector3(0, car.eulerAngles.y + turn, 0);
				Host.Frame();
				if (i == 5) Assert.Equal(pitch, car.eulerAngles.x, 0.1f);
			}
	}

	[Fact]
	public void BirdSwaysNearItsPlace() {
		Play("Level1", "wait 3");
		Assert.InRange(Vector3.Distance(Find("Bird").position, new Vector3(-10, 8, 40)), 0.01f, 6);
	}

	[Fact]
	public void FollowCameraKeepsBehindAndAboveTheCar() {
		Play("Level1", "wait 5");
		Vector3 car = Find("Car").position, cam = Find("FollowCam").position, look = Find("FollowCam").forward, to = car - cam;
		Assert.Equal(10, MathF.Sqrt(to.x * to.x + to.z * to.z), 0.01f);
		Assert.InRange(cam.y - car.y, 3, 7);
		Assert.Equal(1, (look.x * to.x + look.y * to.y + look.z * to.z) / Vector3.Distance(car, cam), 0.001f);
	}

	[Fact]
	public void PathGizmosDrawBranches() {
		var lines = Play("Level1", "gizmos").Split('\n').Where(l => l.StartsWith("gizmo")).ToList();
		// Point1 links to RouteA1, the first point of Point2's first branch, and RouteB2 links on
		// to Point3. Point4 gets a sphere of radius 0.3, and there are 16 gizmo lines in all.
		Assert.Contains("gizmo line (-4.00, 1.50, 24.00) (-14.00, 1.50, 38.00)", lines);
		Assert.Contains("gizmo line (-10.00, 1.50, 41.00) (-7.00, 1.50, 44.00)", lines);
		Assert.Contains("gizmo sphere (-3.00, 1.50, 36.00) 0.3", lines);
		Assert.Equal(16, lines.Count);
	}

	[Fact]
	public void BulletFliesAlongTheAimAndStopsAtTheTarget() {
		Play("Level1", "key Space", "wait 0.1");
		Assert.InRange(Find("Bullet(Clone)").position.z, 5, 28);
		Go("wait 0.2");
		Assert.Null(Line("Bullet(Clone)"));
		Assert.Contains("\"Target : 1/2\"", Line("Targettxt"));
	}

	[Fact]
	public void CompleteGivesStarsByTheTimeLeft() {
		Play("Level1");
		var timer = Find("Clock").GetComponent<TimerController>();
		Assert.Equal(new[] { 1, 2, 3, 3 }, new[] { 0.2f, 0.5f, 0.6f, 0.9f }.Select(f => { timer.timerClock.fillAmount = f; return timer.Complete(); }));
	}

	[Fact]
	public void ClampAnglesWrapThenClamp() {
		Assert.Equal(new[] { 380f, 350f, 340f }, new[] { 30f, 350f, 180f }.Select(a => rotate.ClampAngle(a, -20, 20)));
		Assert.Equal(new[] { 10f, -10f, 80f, -20f }, new[] { 370f, -370f, 100f, -30f }.Select(a => DragMouseOrbit.ClampAngle(a, -20, 80)));
	}
}
