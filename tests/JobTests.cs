/*
 * Runs the game's scenes frame by frame through Host and checks each behaviour by its visible
 * result: positions, drawn text, the loaded level, spawned objects and played sounds. Each test
 * starts from a fresh state, and most then enter the prison level through StartLevel, feed input
 * with Hold or Press, and advance time with Frame or Run. Host, GameTime and GameManager are
 * reached statically and shared between tests, so parallel runs are switched off and state is
 * rebuilt before each test. Stops rebuilds the state again itself, so one test can call it several
 * times.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the scenes as the example builds them, then the rules that the jobs rest
/// on. The stand-in engine is static, so each test starts it afresh.
/// </summary>
public class JobTests {
	/// <summary>
	/// xUnit builds a new instance for every Fact, so Restart runs before each test.
	/// </summary>
	public JobTests() {
		Restart();
	}

	/// <summary>
	/// Clears Host's world, undoes any pause an earlier test left in GameTime, and registers the
	/// scenes so Host.Load and level changes can find them.
	/// </summary>
	static void Restart() {
		Host.Reset();
		GameTime.ResumeGame();
		Scenes.Register();
	}

	// From the title, as a player reaches the prison level.
	static GameObject StartLevel() {
		// Level 0 is the title, and clicking Start Game loads level 1, as the title test asserts.
		// The Player only exists once that level is loaded.
		Host.Load(0);
		Host.Click("Start Game");
		return GameObject.Find("Player");
	}

	static Transform Find(string name) {
		return GameObject.Find(name).transform;
	}

	[Fact]
	public void TitleMenuShowsTheStoryQuitsAndStarts() {
		Host.Load(0);
		Host.Click("Story");
		Host.Frame();
		Assert.Contains(Host.drawn, text => text.StartsWith("A year after"));
		Assert.DoesNotContain("Start Game", Host.drawn);
		Host.Click("Back");
		Host.Frame();
		Assert.Contains("Start Game", Host.drawn);
		Assert.DoesNotContain("Back", Host.drawn);
		Host.Click("Quit Game");
		Assert.True(Host.quit);
		Host.Click("Start Game");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void VerticalMovesAlongTheCamerasFlattenedForward() {
		Transform player = StartLevel().transform;
		ThirdPersonMovement movement = player.GetComponent<ThirdPersonMovement>();
		// A yaw of 90 points the camera's forward along +x, and the 30 degree pitch tilts it
		// downward. Flattening that forward keeps the motion level, which is why z must stay 0 and
		// the player must face yaw 90.
		Find("Main Camera").rotation = Quaternion.Euler(30,90,0);
		Host.Hold("Vertical",1);
		Host.Run(0.5f);
		float early = movement.CurrentMovementSpeed();
		Host.Run(0.5f);
		// The speed after half a second must be at least 0.5 and trail the speed after a full
		// second by at least 0.5, which shows acceleration. The final speed must also stay at or
		// below 4.5.
		Assert.InRange(early,0.5f,movement.CurrentMovementSpeed() - 0.5f);
		Assert.InRange(movement.CurrentMovementSpeed(),0,4.5f);
		Assert.InRange(player.position.x,1,3);
		Assert.Equal(0,player.position.z,3);
		Assert.Equal(90,player.eulerAngles.y,1);
		// One frame after release lets the player settle. The next frame must then show a speed of
		// exactly 0 and no movement at all.
		Host.Hold("Vertical",0);
		Host.Frame();
		Vector3 stopped = player.position;
		Host.Frame();
		Assert.Equal(0,movement.CurrentMovementSpeed());
		Assert.Equal(stopped,player.position);
	}

	[Fact]
	public void JumpLiftsThePlayerAndItLandsAgain() {
		Transform player = StartLevel().transform;
		Host.Run(0.2f);
		float ground = player.position.y;
		Host.Press("Jump");
		Host.Run(0.3f);
		// The ground height is sampled after 0.2 s of settling. At 0.3 s into the jump the player
		// must be more than one unit above it, and by 1.8 s back to it within three decimals.
		Assert.True(player.position.y > ground + 1);
		Host.Run(1.5f);
		Assert.Equal(ground,player.position.y,3);
	}

	[Fact]
	public void WalkingOffAStepSnapsDownOntoTheFloor() {
		Transform player = StartLevel().transform;
		GameObject step = new GameObject("Step");
		step.layer = Find("Floor").gameObject.layer;
		// The 2 by 0.6 by 2 box sits at the origin on the floor's layer, and the player starts 0.3
		// above its resting height of 1. No frame may show a y strictly between 1.01 and 1.29, so
		// the player must drop to the floor at once instead of falling through in-between heights.
		step.AddComponent<BoxCollider>().size = new Vector3(2,0.6f,2);
		player.position = new Vector3(0,1.3f,0);
		Host.Hold("Vertical",1);
		for(int frame = 0; frame < 90; frame++) {
			Host.Frame();
			Assert.False(player.position.y > 1.01f && player.position.y < 1.29f);
		}
		Assert.Equal(1,player.position.y,3);
	}

	[Fact]
	public void CameraIsPulledInByTheBackWallAndOrbitsAtItsDistance() {
		StartLevel();
		Host.Frame();
		Transform camera = Find("Main Camera");
		// After one frame the camera sits at z -3.75, nearer than the orbit distance of 8 checked
		// later.
		Assert.Equal(-3.75f,camera.position.z,3);
		Host.Hold("Mouse X",1);
		Host.Run(0.5f);
		Assert.Equal(90,camera.eulerAngles.y,1);
		// Half a second of Mouse X at 1 turns the yaw to 90. The distance from a point 1.2 above
		// CameraSubject must then still be 8.
		Assert.Equal(8,(camera.position - Find("CameraSubject").position - Vector3.up * 1.2f).magnitude,3);
	}

	[Fact]
	public void DeathFocusEasesThePitchTowardTwentyWhileTheYawDrifts() {
		StartLevel();
		Host.Frame();
		Transform camera = Find("Main Camera");
		camera.GetComponent<ThirdPersonCamera>().ActivateDeathFocus();
		Host.Hold("Mouse X",1);
		Host.Run(1);
		// After a second the pitch must lie between 10 and 19, easing toward 20 without reaching
		// it. The yaw must stay between 1 and 10, far below the 90 that full Mouse X reaches in
		// half a second without death focus.
		Assert.InRange(camera.eulerAngles.x,10,19);
		Assert.InRange(camera.eulerAngles.y,1,10);
	}

	// The x of each patrol point that the sentry reaches, in order.
	static List<float> Stops(bool loopPath, Vector3[] patrolPoints, float seconds) {
		Restart();
		StartLevel();
		PatrolRoute route = GameObject.Find("Sentry").GetComponent<PatrolRoute>();
		route.loopPath = loopPath;
		// A null array keeps the scene's own patrol points.
		route.patrolPoints = patrolPoints ?? route.patrolPoints;
		List<float> stops = new List<float>();
		// seconds times 60 frames assumes 60 frames a second, as 2 / 60f does in the end screen
		// test.
		for(int frame = 0; frame < seconds * 60; frame++) {
			bool moving = route.agent.remainingDistance > 0;
			Host.Frame();
			// A stop is counted only when remainingDistance was above 0 before the frame and is
			// exactly 0 after it.
			if(moving && route.agent.remainingDistance == 0) {
				stops.Add(route.transform.position.x);
			}
		}
		return stops;
	}

	[Fact]
	public void SentryPatrolsBackAndForthOrRoundTheLoop() {
		// Without looping the sentry reverses at the end, giving -6, 0, 6, 0, -6. With looping it
		// goes from 6 straight back to -6. A single point gives one stop, at x 3.
		Assert.Equal(new float[] { -6, 0, 6, 0, -6 },Stops(false,null,17.5f));
		Assert.Equal(new float[] { -6, 0, 6, -6 },Stops(true,null,15));
		Assert.Equal(new float[] { 3 },Stops(false,new[] { new Vector3(3,1,12) },8));
	}

	[Fact]
	public void PausedClockHoldsTheSentryAndThePlayer() {
		Transform player = StartLevel().transform, sentry = Find("Sentry");
		Host.Hold("Vertical",1);
		Host.Run(0.5f);
		GameTime.PauseGame();
		// One frame after pausing fixes both positions, and a further second of frames must leave
		// them unchanged.
		Host.Frame();
		Vector3 playerAt = player.position, sentryAt = sentry.position;
		Host.Run(1);
		Assert.Equal(playerAt,player.position);
		Assert.Equal(sentryAt,sentry.position);
		GameTime.ResumeGame();
		Host.Run(0.5f);
		Assert.NotEqual(playerAt,player.position);
		Assert.NotEqual(sentryAt,sentry.position);
	}

	[Fact]
	public void SentrySeesThePlayerWhoDiesAndTheLevelRestarts() {
		GameObject player = StartLevel();
		player.transform.position = new Vector3(0,1,8);
		Host.Frame();
		// At (0,1,8) the player is seen within one frame. After 0.2 s there must be just one beam
		// root and no Player.
		Assert.NotNull(GameObject.Find("RayBeam(Clone)"));
		Host.Run(0.2f);
		Assert.Single(Host.Roots(),root => root.name == "RayBeam(Clone)");
		Assert.Null(GameObject.Find("Player"));
		Host.Run(3);
		// By 3 s a different Player object must exist, back at (0,1,0).
		Assert.NotSame(player,GameObject.Find("Player"));
		Assert.Equal(new Vector3(0,1,0),Find("Player").position);
	}

	[Fact]
	public void CoverWallHidesThePlayerFromTheSentry() {
		GameObject player = StartLevel();
		player.transform.position = new Vector3(6,1,8);
		// Player and sentry share x 6 and stand four units apart along z. For a whole second no
		// beam may spawn and the same Player must remain.
		Find("Sentry").position = new Vector3(6,1,12);
		Host.Run(1);
		Assert.Null(GameObject.Find("RayBeam(Clone)"));
		Assert.Same(player,GameObject.Find("Player"));
	}

	[Fact]
	public void RayGunKillsTheSentryAndIsUsedUp() {
		GameObject player = StartLevel();
		Host.Press("Fire1");
		Host.Run(0.3f);
		Assert.Null(GameObject.Find("Sentry"));
		// A hit removes the OneShotGun component. The second Fire1 press must then leave just one
		// RayBlast clone among the roots.
		Assert.Null(player.GetComponent<OneShotGun>());
		Host.Press("Fire1");
		Host.Run(0.3f);
		Assert.Single(Host.Roots(),root => root.name == "RayBlast(Clone)");
	}

	[Fact]
	public void RayGunThatMissesIsKept() {
		GameObject player = StartLevel();
		// A yaw of -90 aims the shot away from the sentry, so it misses and the gun stays.
		player.transform.rotation = Quaternion.Euler(0,-90,0);
		Host.Press("Fire1");
		Host.Run(0.3f);
		Assert.NotNull(GameObject.Find("Sentry"));
		Assert.NotNull(player.GetComponent<OneShotGun>());
	}

	[Fact]
	public void GoalCompletesTheLevelOnceEvenWhenReachedAgain() {
		StartLevel().transform.position = new Vector3(0,1,24);
		Host.Frame();
		Assert.Contains("LEVEL COMPLETE",Host.drawn);
		Host.Frame();
		// The goal's call again while the message shows.
		GameManager.LevelComplete();
		// After the repeat call, level 1 must still be loaded at 2.9 s and level 2 by 5.9 s.
		Host.Run(2.9f);
		Assert.Equal(1,Application.loadedLevel);
		Host.Run(3);
		Assert.Equal(2,Application.loadedLevel);
	}

	[Fact]
	public void EndScreenShowsTheCursorDropsTheManagerAndGoesBackToTitle() {
		StartLevel();
		Host.Frame();
		Assert.False(Screen.showCursor);
		Application.LoadLevel(2);
		// Two frames at 60 a second let level 2 start, after which the cursor shows and no Manager
		// remains.
		Host.Run(2 / 60f);
		Assert.True(Screen.showCursor);
		Assert.Null(GameObject.Find("Manager"));
		Host.Click("Back to Title");
		Assert.Equal(0,Application.loadedLevel);
	}

	[Fact]
	public void ManagerOutlivesALevelLoadAndIsMadeWhenMissing() {
		Host.Load(0);
		Host.Frame();
		GameManager manager = GameManager.Instance;
		Host.Click("Start Game");
		Assert.Same(manager,GameManager.Instance);
		GameManager.DestroyManager();
		Host.Frame();
		Assert.Null(GameObject.Find("Manager"));
		// Reading Instance after the old manager is gone creates a new Manager object.
		Assert.NotSame(manager,GameManager.Instance);
		Assert.NotNull(GameObject.Find("Manager"));
	}

	[Fact]
	public void WalkingDrivesMovementSpeedAndPlaysFootsteps() {
		GameObject player = StartLevel();
		Host.Hold("Vertical",1);
		Host.Run(1);
		float speed = player.GetComponent<ThirdPersonMovement>().CurrentMovementSpeed();
		Assert.True(speed > 0);
		Assert.Equal(speed,player.GetComponent<Animator>().GetFloat("MovementSpeed"));
		Assert.Contains("Footstep",Host.sounds);
	}

	[Fact]
	public void PatrolGizmosJoinNeighbouringPointsInRed() {
		StartLevel();
		Vector3 left = new Vector3(-6,1,12), middle = new Vector3(0,1,12), right = new Vector3(6,1,12);
		// Three points give two red segments, joining only neighbours, with none from right back
		// to left.
		Assert.Equal(new[] { (left, middle, Color.red), (middle, right, Color.red) },Host.DrawGizmos());
	}
}
