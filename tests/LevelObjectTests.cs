/*
 * Tests of level props, the camera follow, pickups, checkpoints, danger warnings, teleport, lift,
 * metro bumper, UFO, moving props and pins. Each test starts from Fresh.Play, a booted device with
 * the track loaded, the intro skipped and the ball landed. It then sends trigger and collision
 * messages straight to objects, as physics would, and steps 0.02 s frames. Results are read from
 * transforms, rigidbodies, audio state, the static fields the props set, and Host.Logged. Turns
 * measures each object's rotation over one frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests
{
	/// <summary>
	/// The tolerance is a distance of 0.01, looser than the boot tests.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " vs " + actual);
	}

	// Runs a frame and returns what each object turned in it, as axis times degrees.
	static Vector3[] Turns(params GameObject[] objects)
	{
		// Rotations are taken before the frame so each turn is measured relative to the object's
		// own previous orientation.
		Quaternion[] before = objects.Select(g => g.transform.rotation).ToArray();
		Host.Frame(0.02f);
		return objects.Select((g, i) =>
		{
			// The sign of w picks the shorter way round, so the angle 2·asin(|v|) stays within
			// 180°. For example, 0.2° about y gives (0, 0.2, 0). Below 1e-7 the turn is zero, so a
			// zero vector is never normalized.
			Quaternion d = Quaternion.Inverse(before[i]) * g.transform.rotation;
			Vector3 v = new Vector3(d.x, d.y, d.z) * Math.Sign(d.w);
			return v.magnitude < 1e-7f ? Vector3.zero : v.normalized * (float)(2 * Math.Asin(v.magnitude) * 180 / Math.PI);
		}).ToArray();
	}

	[Fact]
	public void Job20_Camera_FollowsBallAtAltezzaAndSkyboxFollowsCamera()
	{
		Fresh.Play(4, 1);
		GameObject cam = GameObject.Find("Main Camera");
		// After 400 frames (8 s) the camera must sit 3 above and 5 behind the ball on z, at (2, 4,
		// 25). The skybox clone must share its position exactly.
		Fresh.Player.transform.position = new Vector3(2, 1, 30);
		Host.Frames(400, 0.02f);
		Near(new Vector3(2, 4, 25), cam.transform.position);
		Assert.Equal(cam.transform.position, GameObject.Find("bSkybox_ipad(Clone)").transform.position);
	}

	[Fact]
	public void Job21_Pickups_CoinGivesASecondOnceHidesAndGoesAfterItsSound()
	{
		Fresh.Play();
		GameObject coin = GameObject.Find("Coin");
		float start = GUITimer.startTime;
		// Two entries must count once: one second added and one sound logged.
		coin.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		coin.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		GameObject sign = GameObject.Find("GUItimebonus_1(Clone)");
		Assert.Equal(start + 1, GUITimer.startTime);
		Assert.False(coin.renderer.enabled);
		Assert.True(sign.guiTexture.enabled);
		Assert.Equal(1, Host.Logged.Count(l => l == "PlayClipAtPoint: coin"));
		// Both objects still exist after 0.4 s and are gone by 0.6 s. They test false because
		// destroyed objects compare equal to null.
		Host.Frames(20, 0.02f);
		Assert.True(coin && sign);
		Host.Frames(10, 0.02f);
		Assert.False(coin || sign);
	}

	/// <summary>
	/// A coin worth 5 adds 5 s and shows the matching "_5" sign, leaving health at 3. A health
	/// pickup of 2 adds no time, raises health from 3 to 5, and leaves no bonus sign.
	/// </summary>
	[Theory]
	[InlineData(PickupType.Coin, 5, 5, 3, "GUItimebonus_5(Clone)")]
	[InlineData(PickupType.Health, 2, 0, 5, null)]
	public void Job21_Pickups_AmountAndTypePickTheBonus(PickupType type, int amount, int seconds, int health, string sign)
	{
		Fresh.Play();
		Pickup pickup = (Pickup)GameObject.Find("Coin").GetComponent(typeof(Pickup));
		pickup.pickupType = type;
		pickup.amount = amount;
		ThirdPersonStatus.health = 3;
		float start = GUITimer.startTime;
		pickup.gameObject.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Assert.Equal(start + seconds, GUITimer.startTime);
		Assert.Equal(health, ThirdPersonStatus.health);
		Assert.Equal(sign, Host.Objects.Select(g => g.name).FirstOrDefault(n => n.StartsWith("GUItimebonus_") && n.EndsWith("(Clone)")));
	}

	[Fact]
	public void Job22_Checkpoints_PassingOneSwitchesItOnTheOldOffShowsSignAndRearmsWarnings()
	{
		Fresh.Play();
		GameObject first = GameObject.Find("spawnPoint1START"), check = GameObject.Find("Checkpoint"), sign = GameObject.Find("GUIFcheckpoint");
		DangerTrigger warning = (DangerTrigger)GameObject.Find("Danger").GetComponent(typeof(DangerTrigger));
		// On play, the start spawn point is the current respawn, having emitted once and no longer
		// emitting.
		Assert.Same(first.GetComponent(typeof(Respawn)), Respawn.currentRespawn);
		Assert.Equal(1, first.particleEmitter.emitted);
		Assert.False(first.particleEmitter.emit);
		// Starting this sound lets the test see that the checkpoint stops it.
		first.audio.Play();
		warning.gameObject.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		check.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Assert.Same(check.GetComponent(typeof(Respawn)), Respawn.currentRespawn);
		Assert.True(check.particleEmitter.emit && check.audio.isPlaying);
		Assert.False(first.audio.isPlaying);
		Assert.Equal(new Vector2(1, 0.5f), check.transform.Find("spawnCheckVisual").renderer.material.mainTextureOffset);
		Assert.Equal(1, Host.Logged.Count(l => l == "PlayClipAtPoint: checkpoint"));
		// Passing the checkpoint sets the warning's elapsedTime to 500, the re-arming named in the
		// test.
		Assert.Equal(500, warning.elapsedTime);
		Assert.True(sign.renderer.enabled);
		// The sign is hidden after 105 frames (2.1 s). Passing the start point again makes it
		// current, stops the checkpoint's particles and shows the sign again.
		Host.Frames(105, 0.02f);
		Assert.False(sign.renderer.enabled);
		first.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Assert.Same(first.GetComponent(typeof(Respawn)), Respawn.currentRespawn);
		Assert.False(check.particleEmitter.emit);
		Assert.True(sign.renderer.enabled);
	}

	[Fact]
	public void Job22_Checkpoints_OtherCollidersAndASecondPassAreIgnored()
	{
		Fresh.Play();
		GameObject check = GameObject.Find("Checkpoint"), danger = GameObject.Find("Danger");
		Respawn first = Respawn.currentRespawn;
		// The track's collider must not switch the checkpoint.
		check.SendMessage("OnTriggerEnter", GameObject.Find("Track").collider);
		Assert.Same(first, Respawn.currentRespawn);
		check.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		danger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		// A repeat pass is ignored, so the 0 left by the danger entry stays and the checkpoint
		// sound is logged once.
		check.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Assert.Equal(0, ((DangerTrigger)danger.GetComponent(typeof(DangerTrigger))).elapsedTime);
		Assert.Equal(1, Host.Logged.Count(l => l == "PlayClipAtPoint: checkpoint"));
	}

	[Fact]
	public void Job23_DangerWarnings_BalloonBlinksOnEntryOnceUntilRearmed()
	{
		Fresh.Play();
		GameObject danger = GameObject.Find("Danger"), balloon = GameObject.Find("BalloonHoleDanger");
		danger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.True(balloon.guiTexture.enabled);
		// Re-armed mid-blink: hidden, and blinks again on the next entry
		GameObject.Find("Checkpoint").SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.False(balloon.guiTexture.enabled);
		danger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.True(balloon.guiTexture.enabled);
		// 0.26 s in: the second quarter second, off
		Host.Frames(12, 0.02f);
		Assert.False(balloon.guiTexture.enabled);
		// After 4 more seconds, a further entry without re-arming shows nothing. In world 3 the
		// tutorial counter stays 0.
		Host.Frames(200, 0.02f);
		danger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.False(balloon.guiTexture.enabled);
		Assert.Equal(0, RigidController.tutHole);
	}

	[Theory]
	[InlineData(DangerType.Hole, "BalloonHoleDanger")]
	[InlineData(DangerType.Slope, "BalloonSlopeDanger")]
	[InlineData(DangerType.Curve, "BalloonCurveDanger")]
	[InlineData(DangerType.Generico, "BalloonGenericDanger")]
	public void Job23_DangerWarnings_InTutorialEachTypeShowsItsBalloonAndPopup(DangerType type, string balloon)
	{
		// In world 5, the tutorial per the test name, each type shows its own balloon, draws it as
		// a texture and pauses the game with timeScale 0.
		Fresh.Play(5, 1);
		GameObject danger = GameObject.Find("Danger");
		((DangerTrigger)danger.GetComponent(typeof(DangerTrigger))).dangerType = type;
		danger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.True(GameObject.Find(balloon).guiTexture.enabled);
		Assert.Contains(Host.Drawn, r => r.Kind == "Texture" && r.Text == balloon);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Job24_Teleport_CountsDownHoldingBallAndCameraThenMovesBoth()
	{
		Fresh.Play();
		GameObject pad = GameObject.Find("Teleport"), cam = GameObject.Find("Main Camera"), ball = Fresh.Player;
		// Idle, the pad turns 0.2° a frame, that is 10°/s about y.
		Near(new Vector3(0, 0.2f, 0), Turns(pad)[0]);
		for (int i = 1; i < 100; i++)
		{
			pad.SendMessage("OnTriggerStay", ball.collider);
			// 60 steps in: (100 - 40) * 10 degrees a second
			Vector3 turned = Turns(pad)[0];
			if (i == 60)
				Near(new Vector3(0, 12, 0), turned);
		}
		// After 99 stays the countdown ends with its sound playing. The next stay holds the ball
		// still with velocity zeroed and puts the camera at (1.5, 5, 0) above it.
		Assert.True(pad.audio.isPlaying);
		Vector3 held = ball.transform.position;
		ball.rigidbody.velocity = new Vector3(3, 0, 4);
		pad.SendMessage("OnTriggerStay", ball.collider);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Assert.Equal(held, ball.transform.position);
		Assert.Equal(held + new Vector3(1.5f, 5, 0), cam.transform.position);
		Host.Frame(0.02f);
		// One frame later, the next stay moves the ball to the destination and the camera 2.5
		// above it, gives the rigidbody back gravity and physics, and returns the pad to its idle
		// spin.
		pad.SendMessage("OnTriggerStay", ball.collider);
		Assert.Equal(new Vector3(10, 1, 80), ball.transform.position);
		Assert.Equal(new Vector3(10, 3.5f, 80), cam.transform.position);
		Assert.True(ball.rigidbody.useGravity && !ball.rigidbody.isKinematic);
		Near(new Vector3(0, 0.2f, 0), Turns(pad)[0]);
	}

	[Fact]
	public void Job25_Lift_MovesBetweenLimitsPausingWithAClangAndSetsBallAndCameraWhileOn()
	{
		Fresh.Play();
		GameObject lift = GameObject.Find("Lift");
		Rigidbody ball = Fresh.Player.rigidbody;
		foreach (float limit in new float[] { 5, 0 })
		{
			// The lift runs for up to 1100 frames until it passes the limit. It then rests silent
			// for 150 frames (3 s), and two frames later it is moving back with its sound: down
			// from 5, up from 0.
			for (int i = 0; i < 1100 && (limit > 0 ? lift.transform.position.y < limit : lift.transform.position.y > limit); i++)
				Host.Frame(0.02f);
			float y = lift.transform.position.y;
			Assert.Equal(limit, y, 1);
			Host.Frames(150, 0.02f);
			Assert.Equal(y, lift.transform.position.y);
			Assert.False(lift.audio.isPlaying);
			Host.Frames(2, 0.02f);
			Assert.Equal(limit > 0, lift.transform.position.y < y);
			Assert.True(lift.audio.isPlaying);
		}
		Assert.Equal(2, Host.Logged.Count(l => l == "PlayOneShot: clang"));
		// On the lift the ball is slowed, the camera height becomes 7 and the lift is moved to
		// layer 0. After 8 s the camera sits 7 above the ball. Leaving restores 17, 0.05, 0.5, 3
		// and layer 10.
		Collision onLift = new Collision(Fresh.Player.collider);
		lift.SendMessage("OnCollisionStay", onLift);
		Assert.Equal(new float[] { 4, 1, 2, 7, 0 }, new float[] { ball.maxAngularVelocity, ball.drag, ball.angularDrag, SpecialFollow.altezza, lift.layer });
		Host.Frames(400, 0.02f);
		Assert.Equal(Fresh.Player.transform.position.y + 7, GameObject.Find("Main Camera").transform.position.y, 2);
		lift.SendMessage("OnCollisionExit", onLift);
		Assert.Equal(new float[] { 17, 0.05f, 0.5f, 3, 10 }, new float[] { ball.maxAngularVelocity, ball.drag, ball.angularDrag, SpecialFollow.altezza, lift.layer });
	}

	[Fact]
	public void Job26_MetroBumper_MovesOnceEnteredSpeedsUpNearBallAndSoundsWhenHit()
	{
		Fresh.Play();
		GameObject metro = GameObject.Find("Metro"), sponda = GameObject.Find("MetroSponda");
		LiftMoverZXtrigger mover = (LiftMoverZXtrigger)metro.GetComponent(typeof(LiftMoverZXtrigger));
		// The track does not start the metro. The ball does, and the first frame moves it 0.2 on x
		// and z, that is 10 units/s.
		metro.SendMessage("OnTriggerEnter", GameObject.Find("Track").collider);
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(20, 0, 70), metro.transform.position);
		metro.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(20.2f, 0, 70.2f), metro.transform.position);
		// Half a unit above where the bumper carries the sponda in the next frame
		Fresh.Player.transform.position = new Vector3(20.4f, 0.5f, 70.4f);
		Host.Frame(0.02f);
		Assert.Equal(15, mover.speedstep, 3);
		// With the ball near, speedstep becomes 15. Over the two frames from the reposition to
		// this one, the bumper gains 0.5 on each axis, reaching 20.7 and 70.7.
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(20.7f, 0, 70.7f), metro.transform.position);
		sponda.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Track").collider));
		Assert.False(sponda.audio.isPlaying);
		// The sponda sounds only when the ball hits it, not the track.
		sponda.SendMessage("OnCollisionEnter", new Collision(Fresh.Player.collider));
		Assert.True(sponda.audio.isPlaying);
	}

	[Fact]
	public void Job27_Ufo_EntrySwitchesAllOnWithTuneAndOnlyUFOselSpinsOffScreen()
	{
		Fresh.Play();
		GameObject sel = GameObject.Find("UFOsel"), ufo = GameObject.Find("UFO"), trigger = GameObject.Find("UfoTrigger");
		// A track entry must leave both still. On the ball's entry, both spin 0.3° a frame (15°/s)
		// and UFOsel plays its tune.
		trigger.SendMessage("OnTriggerEnter", GameObject.Find("Track").collider);
		Assert.Equal(new[] { Vector3.zero, Vector3.zero }, Turns(sel, ufo));
		trigger.SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Assert.True(sel.audio.isPlaying);
		Vector3[] turned = Turns(sel, ufo);
		Near(new Vector3(0, 0.3f, 0), turned[0]);
		Near(new Vector3(0, 0.3f, 0), turned[1]);
		sel.SendMessage("OnBecameInvisible");
		ufo.SendMessage("OnBecameInvisible");
		turned = Turns(sel, ufo);
		Near(new Vector3(0, 0.3f, 0), turned[0]);
		// Off screen, UFO stops while UFOsel keeps turning, and UFO starts again once visible.
		Assert.Equal(Vector3.zero, turned[1]);
		ufo.SendMessage("OnBecameVisible");
		Near(new Vector3(0, 0.3f, 0), Turns(ufo)[0]);
	}

	[Fact]
	public void Job28_MovingProps_MoveBackAndForthTurnPausingOffScreenPushAndStartKinematic()
	{
		Fresh.Play();
		GameObject mover = GameObject.Find("Mover"), mover2 = GameObject.Find("Mover2"), light = GameObject.Find("MovingLight"), rot = GameObject.Find("Rotator"), slow = GameObject.Find("RotatorSlow");
		Assert.True(GameObject.Find("Police").rigidbody.isKinematic);
		// Awake's push of 100000 over one 0.02 s step on a mass of 1
		Assert.Equal(2000, GameObject.Find("Hammer").rigidbody.velocity.x, 1);
		// Extremes start at 0 and are tracked over 700 frames (14 s). The ranges must come to ±12
		// on Mover x, ±24 on Mover2 z and ±32 on MovingLight x.
		float[] lo = new float[3], hi = new float[3];
		for (int i = 0; i < 700; i++)
		{
			Host.Frame(0.02f);
			float[] p = { mover.transform.position.x, mover2.transform.position.z, light.transform.position.x };
			for (int k = 0; k < 3; k++)
			{
				lo[k] = Math.Min(lo[k], p[k]);
				hi[k] = Math.Max(hi[k], p[k]);
			}
		}
		Assert.Equal(new[] { -12, -24, -32, 12, 24, 32 }, lo.Concat(hi).Select(v => (int)Math.Round(v)));
		// Rotator turns 1.8° a frame about z (90°/s) and RotatorSlow 0.6° about y (30°/s). Both
		// stop when invisible, and Rotator resumes when visible.
		Vector3[] turned = Turns(rot, slow);
		Near(new Vector3(0, 0, 1.8f), turned[0]);
		Near(new Vector3(0, 0.6f, 0), turned[1]);
		rot.SendMessage("OnBecameInvisible");
		slow.SendMessage("OnBecameInvisible");
		Assert.Equal(new[] { Vector3.zero, Vector3.zero }, Turns(rot, slow));
		rot.SendMessage("OnBecameVisible");
		Near(new Vector3(0, 0, 1.8f), Turns(rot)[0]);
	}

	[Fact]
	public void Job29_Pins_HitFallsWithSoundTriggerSoundsOnceIgnoredWhileDropping()
	{
		Fresh.Play();
		GameObject pin = GameObject.Find("Pin"), dropped = GameObject.Find("DroppedPin");
		Collider ball = Fresh.Player.collider;
		// Two trigger entries sound once and leave the pin kinematic. A hit then sounds again and
		// releases it to fall.
		pin.SendMessage("OnTriggerEnter", ball);
		pin.SendMessage("OnTriggerEnter", ball);
		Assert.Equal(1, Host.Logged.Count(l => l == "PlayClipAtPoint: pin"));
		Assert.True(pin.rigidbody.isKinematic);
		pin.SendMessage("OnCollisionEnter", new Collision(ball));
		Assert.Equal(2, Host.Logged.Count(l => l == "PlayClipAtPoint: pin"));
		Assert.False(pin.rigidbody.isKinematic);
		// While dropping, the trigger is ignored. After the pin lands on the track, the landing
		// and the next entry bring the count to 4.
		dropped.SendMessage("OnTriggerEnter", ball);
		Assert.Equal(2, Host.Logged.Count(l => l == "PlayClipAtPoint: pin"));
		dropped.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Track").collider));
		dropped.SendMessage("OnTriggerEnter", ball);
		Assert.Equal(4, Host.Logged.Count(l => l == "PlayClipAtPoint: pin"));
	}
}
