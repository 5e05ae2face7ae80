/*
 * Runs the player ball for one race or tutorial scene, counting time in fixed physics steps at 50
 * per game second. Start sets up the ball model, physics material, HUD objects and screen offsets
 * from GameController values. Update turns filtered accelerometer tilt, or mouse movement, into
 * the shared dir vector, and FixedUpdate turns dir into tilted Physics.gravity while grounded.
 * FixedUpdate also runs touch buttons, jumps, the intro countdown, crash, dizzy and sleep effects,
 * and the end-of-level fade. Collision callbacks judge each landing by fall height, OnGUI draws
 * the menus and tutorial cards, and LevelCompleted scores the run against the track's target time.
 */
using System;

[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class RigidController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Used only as rigidbody.maxAngularVelocity in Start, so it caps the spin rate in radians per
	/// second, not linear speed.
	/// </summary>
	private float maxSpeed;

	/// <summary>
	/// Divided by 100 with integer division when a jump fires, so the default 500 gives an upward
	/// velocity of exactly 5.
	/// </summary>
	private int jumpSpeed;

	/// <summary>
	/// Replaced in Start by GameController.Sensib. It scales dir into the horizontal parts of
	/// Physics.gravity, so the largest tilt of 0.225 gives 0.225 * 50 = 11.25 with the constructor
	/// default.
	/// </summary>
	private float multiplierForce;

	/// <summary>
	/// Physics steps per game second. fixedDeltaTime is set to 1 / constantFixedTime * timeScale,
	/// and every step counter in this class is compared with multiples of it, so 3 *
	/// constantFixedTime = 150 steps = 3 seconds at normal speed.
	/// </summary>
	private int constantFixedTime;

	private UnityEngine.GameObject MainCam;

	public UnityEngine.ParticleEmitter zParticleEmitter;

	private UnityEngine.GameObject blobShadow;

	private UnityEngine.GameObject sciaEmitter;

	private UnityEngine.GameObject aspawn;

	/// <summary>
	/// Touches not Ended or Canceled in the current step. More than one during the intro skips it,
	/// and any count above zero counts as input that wakes a sleeping ball.
	/// </summary>
	private int fingerCount;

	/// <summary>
	/// Cleared near the start of each FixedUpdate, then set by a touch or the space key and used in
	/// the same step, so a jump request never carries over to a later step.
	/// </summary>
	[System.NonSerialized]
	public static bool jump;

	/// <summary>
	/// Steps since LevelCompleted; FixedUpdate uses it to time the HUD fade, the slowdown and the
	/// end panels, and OnGUI waits for it before showing end buttons.
	/// </summary>
	private int levelEndCounter;

	private ThirdPersonStatus thirdPersonS;

	/// <summary>
	/// Steps spent airborne since the last landing or reset; FixedUpdate calls KillHealth once it
	/// passes 10.
	/// </summary>
	private int inAirCounter;

	/// <summary>
	/// Never read or written in this class.
	/// </summary>
	private float contactOldY;

	/// <summary>
	/// Incremented each active step while not grounded and zeroed on landing, so it counts steps
	/// since the ball left the ground; a jump is still allowed while it is under 5.
	/// </summary>
	private int groundedTime;

	/// <summary>
	/// Open collision contacts: OnCollisionEnter adds one and OnCollisionExit removes one, clamped
	/// at 0. Only the first contact (state reaching 1) counts as a landing.
	/// </summary>
	private int state;

	private int subScore;

	/// <summary>
	/// Steps since the last jump, climbing by one per active step and stopping at 5. Mobile jumps
	/// need it at 5, which spaces jumps at least 5 steps apart.
	/// </summary>
	private int jumpLimit;

	private int shotcounter;

	private bool ispaused;

	private bool ispausedtutorial;

	private bool isLoading_gone;

	private bool hasLoadStarted;

	/// <summary>
	/// Height of the ball when its last contact ended. OnCollisionEnter subtracts the landing
	/// height from it to get the fall height.
	/// </summary>
	[System.NonSerialized]
	public static float inAirOldY;

	/// <summary>
	/// 0 means no dizzy effect. Otherwise FixedUpdate counts it up one per step and changes the
	/// controls in stages until it passes 500 and is reset.
	/// </summary>
	[System.NonSerialized]
	public static int isDrunk;

	/// <summary>
	/// 0 in normal play. A hard landing sets it to 1, and FixedUpdate counts it up with the ball
	/// hidden until it passes constantFixedTime, then calls Die.
	/// </summary>
	[System.NonSerialized]
	public static int AboutToDie;

	[System.NonSerialized]
	public static bool InvertControls;

	/// <summary>
	/// Static, so it can be read without a reference to this component. It is set by the collision
	/// callbacks and cleared in Start and when the ball spawns.
	/// </summary>
	[System.NonSerialized]
	public static bool grounded;

	/// <summary>
	/// Each tut flag works the same way: 0 means the card is not shown, 1 means OnGUI pauses the
	/// game and shows the card, and tutorialWin moves it to 2 once dismissed.
	/// </summary>
	[System.NonSerialized]
	public static int tutStarted;

	[System.NonSerialized]
	public static int tutHud;

	[System.NonSerialized]
	public static int tutCheck;

	[System.NonSerialized]
	public static int tutCurve;

	[System.NonSerialized]
	public static int tutHole;

	[System.NonSerialized]
	public static int tutSlope;

	[System.NonSerialized]
	public static int tutDanger;

	[System.NonSerialized]
	public static int tutTimeBonus;

	/// <summary>
	/// Tilt input for the current frame, each axis clamped to ±0.225 in Update and applied as
	/// gravity in FixedUpdate.
	/// </summary>
	[System.NonSerialized]
	public static UnityEngine.Vector3 dir;

	/// <summary>
	/// Name of the intro camera clip. It is built in Start, and the intro counts as running while
	/// the main camera's animation reports this clip as playing.
	/// </summary>
	[System.NonSerialized]
	public static string animationString;

	/// <summary>
	/// Infinity marks that no earlier sample exists, so the first frame skips smoothing and does
	/// not lerp from a meaningless value.
	/// </summary>
	private float lastZ;

	private float lastX;

	/// <summary>
	/// Set when the grounded ball has exactly zero linear and angular velocity. It stays set until
	/// input wakes the ball.
	/// </summary>
	private bool fAsleep;

	private int fAsleep_timer;

	private bool input_received;

	private bool isLoading;

	private bool neverDiedSession;

	/// <summary>
	/// The filter factor is (1/60) / 0.1 ≈ 0.167, so each accelerometer sample moves the filtered
	/// value about one sixth of the way toward the new reading.
	/// </summary>
	private float LowPassKernelWidthInSeconds;

	private float AccelerometerUpdateInterval;

	private float LowPassFilterFactor;

	private UnityEngine.Vector3 lowPassValue;

	private UnityEngine.Vector3 IphoneAcc;

	private UnityEngine.Vector3 IphoneDeltaAcc;

	private float BallMass;

	private float smooth;

	private UnityEngine.GameObject PS;

	private UnityEngine.GameObject DrunkB;

	private UnityEngine.GameObject DrunkB2;

	/// <summary>
	/// Indexed by GameController.PhysMat in Start. There are eight materials, named from stringhe
	/// at the same index.
	/// </summary>
	private UnityEngine.PhysicMaterial[] PM;

	private string[] stringhe;

	private UnityEngine.Texture2D OFchallengeimage;

	private UnityEngine.GameObject playermetal;

	private UnityEngine.GameObject playerblue;

	private UnityEngine.GameObject playerobj;

	private UnityEngine.GameObject GUILoading;

	private UnityEngine.GameObject ENDTIME;

	private UnityEngine.GameObject GUIReady;

	private UnityEngine.GameObject GUIGo;

	private UnityEngine.GameObject GUIFps;

	private UnityEngine.GameObject GUIBolla;

	private UnityEngine.GameObject GUIhlevel;

	private UnityEngine.GameObject GUIGamemenu;

	private UnityEngine.GameObject GUIEndlevelOK;

	private UnityEngine.GameObject GUIEndlevelBAD;

	private UnityEngine.GameObject GUISpeedGauge;

	private UnityEngine.GameObject GUIFlashButton;

	private UnityEngine.GameObject SKIPINFO;

	private UnityEngine.GameObject SpaceSkybox;

	private UnityEngine.GameObject Puff_Particles;

	private int animtimer;

	private GUITimer timescript;

	private UnityEngine.GameObject timerobj;

	private UnityEngine.GameObject mphobj;

	private GUImph mphscript;

	private GUIHUD hudscript;

	private UnityEngine.GameObject hudobj;

	private UnityEngine.GameObject HUDbottom;

	private GameController o_script;

	/// <summary>
	/// playerstate takes one of the three values below. activeStandBy is never assigned, so it is
	/// 0, which makes it distinct from activeForPlaying (1) and waitingForLoad (-1).
	/// </summary>
	private int playerstate;

	private int waitingForLoad;

	private int activeStandBy;

	private int activeForPlaying;

	private string trackname_gui;

	private string tracktarget_gui;

	private string codestring;

	private string achlevelstring;

	private int achl;

	private string trackName;

	private SpecialFollow CameraMono;

	private UnityEngine.Rect windowRectTutorial;

	/// <summary>
	/// skipfadec counts up to 50 and back down while skipfadew toggles direction, which pulses the
	/// skip hint's alpha between 0 and 0.5.
	/// </summary>
	private int skipfadec;

	private int skipfadew;

	/// <summary>
	/// Pixel offsets added to GUI rectangles. Start overwrites them for the screen sizes it
	/// recognises; an unlisted size on the oniPad path keeps 23, 30 and 0.
	/// </summary>
	private int ipadbutoff;

	private int ipadbutxoff;

	private int gen4Off;

	private UnityEngine.TrailRenderer TR;

	private UnityEngine.Material trailmat;

	private UnityEngine.Material trailmat2;

	private UnityEngine.GameObject DirLight;

	private float oldDirIntensity;

	private int forceFeedback;

	private int loop_at_index;

	/// <summary>
	/// Passed with loop_at_index (-1) to VibratePattern when the ball becomes dizzy.
	/// </summary>
	private long[] thepattern;

	/// <summary>
	/// Sets defaults; Start later replaces multiplierForce, BallMass and smooth with GameController
	/// values, so the numbers here only last until Start runs.
	/// </summary>
	public RigidController()
	{
		maxSpeed = 17f;
		jumpSpeed = 500;
		constantFixedTime = 50;
		lastZ = UnityEngine.Mathf.Infinity;
		lastX = UnityEngine.Mathf.Infinity;
		neverDiedSession = true;
		LowPassKernelWidthInSeconds = 0.1f;
		AccelerometerUpdateInterval = 1f / 60f;
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		lowPassValue = UnityEngine.Vector3.zero;
		IphoneAcc = UnityEngine.Vector3.zero;
		BallMass = 2f;
		multiplierForce = 50f;
		smooth = 5f;
		PM = new UnityEngine.PhysicMaterial[8];
		stringhe = new string[8];
		waitingForLoad = -1;
		activeForPlaying = 1;
		ipadbutoff = 23;
		ipadbutxoff = 30;
		loop_at_index = -1;
		thepattern = new long[]
		{
			20L,
			25L,
			20L,
			25L,
			44L,
			30L,
			25L,
			40L,
			25L,
			50L,
			25L,
			70L,
			77L,
			60L,
			50L,
			55L,
			50L,
			40L,
			20L,
			30L,
			77L,
			50L,
			10L,
			250L,
			50L,
			40L,
			25L,
			50L,
			25L,
			70L,
			77L,
			60L,
			50L,
			55L,
			50L,
			40L,
			20L,
			30L,
			77L,
			50L,
			10L,
			300L,
			40L,
			25L,
			50L,
			25L,
			70L,
			77L,
			60L,
			50L,
			55L,
			50L,
			40L,
			20L,
			30L,
			77L,
			50L,
			10L
		};
	}

	public virtual void Awake()
	{
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
			// Seeding the filter with the current reading means it starts at the real tilt instead
			// of ramping up from zero over the first frames.
			lowPassValue = UnityEngine.Input.acceleration;
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
			// The screen must not dim during play, since tilt-only play can go a long time without
			// a touch.
			UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
		}
		else
		{
			lowPassValue = UnityEngine.Vector3.zero;
			// On other platforms Update reads mouse axes, so the cursor is locked and hidden to
			// keep those deltas flowing.
			UnityEngine.Screen.lockCursor = true;
			UnityEngine.Screen.showCursor = false;
		}
		thirdPersonS = (ThirdPersonStatus)UnityEngine.Object.FindObjectOfType(typeof(ThirdPersonStatus));
		if (!thirdPersonS)
		{
			UnityEngine.Debug.Log("No link to Level Status");
		}
		// Static, so it is cleared here on every scene load; otherwise a value set earlier would
		// carry into the new level.
		InvertControls = false;
	}

	/// <summary>
	/// Runs once before the first Update. Besides building the scene state, it sets playerstate to
	/// standby and disables gravity, so the ball waits until the intro camera clip finishes.
	/// </summary>
	public virtual void Start()
	{
		forceFeedback = GameController.forceFeedbackEnabled;
		// Records in PlayerPrefs that a game session has begun.
		UnityEngine.PlayerPrefs.SetInt("mbGameSession", 1);
		o_script = (GameController)UnityEngine.Object.FindObjectOfType(typeof(GameController));
		if (!o_script)
		{
			UnityEngine.Debug.Log("No link to Game Status");
		}
		// Stops the GameController's music from looping; FixedUpdate then fades it out by 0.002
		// per step, about 10 seconds from full volume.
		o_script.gameObject.audio.loop = false;
		// Level numbers start at 1 and index these tables at Level-1. World is used as the index
		// without change; the rows hold the five race worlds only, so the tutorial skips them.
		if (GameController.ActualWorld != (int)Worlds.Tutorial)
		{
			codestring = GameController.OFLBcode[GameController.ActualLevel - 1][GameController.ActualWorld];
			achl = GameController.OFALcode[GameController.ActualLevel - 1][GameController.ActualWorld];
			achlevelstring = string.Empty + achl;
			trackName = GameController.altName[GameController.ActualLevel - 1][GameController.ActualWorld];
		}
		// Set before OnGUI's challenge check runs, so that branch does not reload the scene while
		// this Start's challenge state is in place.
		GameController.challengeLaunched = true;
		// Refills the tank from the reserve. For example, capacity 100, 30 left and 50 in reserve:
		// the 70 needed is not less than 50, so 30 + 50 = 80 is left and the reserve drops to 0.
		// Both values are written back to PlayerPrefs.
		if (GameController.hAutoRefill == 1)
		{
			if (GameController.TotalHydrogen > GameController.hTankCapacity - GameController.HydrogenLeft)
			{
				int refill = GameController.hTankCapacity - GameController.HydrogenLeft;
				GameController.TotalHydrogen -= refill;
				GameController.HydrogenLeft = GameController.hTankCapacity;
			}
			else
			{
				GameController.HydrogenLeft += GameController.TotalHydrogen;
				GameController.TotalHydrogen = 0;
			}
			UnityEngine.PlayerPrefs.SetInt("NumSvL", GameController.HydrogenLeft);
			UnityEngine.PlayerPrefs.SetInt("NumTvL", GameController.TotalHydrogen);
		}
		playermetal = UnityEngine.GameObject.Find("Grey_color");
		playerblue = UnityEngine.GameObject.Find("blue_glow");
		UnityEngine.Transform parent = playermetal.transform.parent;
		// PhysMat 0 and 4 keep the built-in marble models, with 4 only recoloured red below. The
		// other values destroy those models and create a replacement ball under the same parent,
		// then resize the sphere collider to match it.
		if (GameController.PhysMat != 0 && GameController.PhysMat != 4)
		{
			UnityEngine.Object.Destroy(playermetal);
			UnityEngine.Object.Destroy(playerblue);
			playermetal = null;
			playerblue = null;
			UnityEngine.SphereCollider sphereCollider = (UnityEngine.SphereCollider)GetComponent(typeof(UnityEngine.SphereCollider));
			switch (GameController.PhysMat)
			{
			case 1:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballPin"), parent.position, parent.rotation);
				sphereCollider.radius = 0.4f;
				break;
			case 2:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballGolf"), parent.position, parent.rotation);
				sphereCollider.radius = 0.45f;
				break;
			case 3:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballTennis"), parent.position, parent.rotation);
				sphereCollider.radius = 0.6f;
				break;
			case 4:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballTennis"), parent.position, parent.rotation);
				sphereCollider.radius = 0.6f;
				break;
			case 5:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballBasket"), parent.position, parent.rotation);
				sphereCollider.radius = 0.85f;
				break;
			case 6:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballBeach"), parent.position, parent.rotation);
				sphereCollider.radius = 0.9f;
				break;
			case 7:
				playerobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("balls/ballSoccer"), parent.position, parent.rotation);
				sphereCollider.radius = 0.6f;
				playerobj.transform.localScale = new UnityEngine.Vector3(0.0625f, 0.0625f, 0.0625f);
				break;
			}
			playerobj.name = "playerobj";
			playerobj.transform.parent = parent;
			playerobj.layer = 8;
		}
		if (GameController.PhysMat == 4)
		{
			playermetal.transform.renderer.material = (UnityEngine.Material)UnityEngine.Resources.Load("balls/Materials/ball_metal_red");
			playerblue.transform.renderer.material = (UnityEngine.Material)UnityEngine.Resources.Load("balls/Materials/ball_color_red");
		}
		// Resets the inertia orientation and applies the damping values before the run starts;
		// each jump resets inertiaTensorRotation again.
		rigidbody.inertiaTensorRotation = UnityEngine.Quaternion.identity;
		rigidbody.maxAngularVelocity = maxSpeed;
		rigidbody.drag = 0.05f;
		rigidbody.angularDrag = 0.5f;
		multiplierForce = GameController.Sensib;
		BallMass = GameController.BallMass;
		smooth = GameController.Smoothing;
		stringhe[0] = "Space Marble";
		stringhe[1] = "Pinball";
		stringhe[2] = "Golf ball";
		stringhe[3] = "Tennis ball";
		stringhe[4] = "Space Marble";
		stringhe[5] = "Basketball";
		stringhe[6] = "Beach ball";
		stringhe[7] = "Soccer ball";
		// Builds all eight materials every Start, although only the one at index PhysMat is
		// assigned to the collider.
		for (int i = 0; i < 8; i++)
		{
			PM[i] = new UnityEngine.PhysicMaterial(stringhe[i]);
		}
		PM[0].dynamicFriction = 0.7f;
		PM[0].staticFriction = 0.5f;
		PM[0].bounciness = 0.25f;
		PM[0].frictionCombine = UnityEngine.PhysicMaterialCombine.Maximum;
		PM[0].bounceCombine = UnityEngine.PhysicMaterialCombine.Multiply;
		PM[1].dynamicFriction = 0.5f;
		PM[1].staticFriction = 0.5f;
		PM[1].bounciness = 0.25f;
		PM[1].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[1].bounceCombine = UnityEngine.PhysicMaterialCombine.Multiply;
		PM[2].dynamicFriction = 0.75f;
		PM[2].staticFriction = 0.5f;
		PM[2].bounciness = 0.1f;
		PM[2].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[2].bounceCombine = UnityEngine.PhysicMaterialCombine.Multiply;
		PM[3].dynamicFriction = 0.85f;
		PM[3].staticFriction = 0.65f;
		PM[3].bounciness = 0.5f;
		PM[3].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[3].bounceCombine = UnityEngine.PhysicMaterialCombine.Maximum;
		PM[4].dynamicFriction = 0.7f;
		PM[4].staticFriction = 0.5f;
		PM[4].bounciness = 0.1f;
		PM[4].frictionCombine = UnityEngine.PhysicMaterialCombine.Maximum;
		PM[4].bounceCombine = UnityEngine.PhysicMaterialCombine.Multiply;
		PM[5].dynamicFriction = 0.75f;
		PM[5].staticFriction = 0.75f;
		PM[5].bounciness = 0.75f;
		PM[5].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[5].bounceCombine = UnityEngine.PhysicMaterialCombine.Maximum;
		PM[6].dynamicFriction = 0.25f;
		PM[6].staticFriction = 0.25f;
		PM[6].bounciness = 0.25f;
		PM[6].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[6].bounceCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[7].dynamicFriction = 0.75f;
		PM[7].staticFriction = 0.75f;
		PM[7].bounciness = 0.25f;
		PM[7].frictionCombine = UnityEngine.PhysicMaterialCombine.Average;
		PM[7].bounceCombine = UnityEngine.PhysicMaterialCombine.Maximum;
		// PhysMat must be between 0 and 7, or this indexing throws.
		collider.material = PM[GameController.PhysMat];
		rigidbody.mass = BallMass;
		levelEndCounter = 0;
		DirLight = UnityEngine.GameObject.Find("Directional light");
		oldDirIntensity = DirLight.light.intensity;
		ENDTIME = UnityEngine.GameObject.Find("ENDtime");
		GUIReady = UnityEngine.GameObject.Find("GUIready");
		GUIGo = UnityEngine.GameObject.Find("GUIgo");
		GUIFps = UnityEngine.GameObject.Find("GUIfps");
		GUIFps.guiText.enabled = false;
		GUILoading = UnityEngine.GameObject.Find("GUIloading");
		GUIGamemenu = UnityEngine.GameObject.Find("GUIgamemenu");
		GUIEndlevelBAD = UnityEngine.GameObject.Find("GUIendBAD");
		GUIEndlevelOK = UnityEngine.GameObject.Find("GUIendOK");
		SKIPINFO = UnityEngine.GameObject.Find("GUIskipinfo");
		GUIBolla = UnityEngine.GameObject.Find("GUIbolla");
		HUDbottom = UnityEngine.GameObject.Find("GUIHUDbottom");
		timerobj = UnityEngine.GameObject.Find("GUItime");
		timescript = (GUITimer)timerobj.GetComponent(typeof(GUITimer));
		mphobj = UnityEngine.GameObject.Find("GUImph");
		mphscript = (GUImph)mphobj.GetComponent(typeof(GUImph));
		GUISpeedGauge = UnityEngine.GameObject.Find("GUImphg");
		GUISpeedGauge.guiTexture.enabled = false;
		GUIFlashButton = UnityEngine.GameObject.Find("GUIflashbut");
		GUIFlashButton.guiTexture.enabled = false;
		hudobj = UnityEngine.GameObject.Find("GUIHUD");
		hudscript = (GUIHUD)hudobj.GetComponent(typeof(GUIHUD));
		zParticleEmitter = UnityEngine.GameObject.Find("zZz_pe").particleEmitter;
		sciaEmitter = UnityEngine.GameObject.Find("Pivot_scia");
		TR = (UnityEngine.TrailRenderer)sciaEmitter.GetComponent(typeof(UnityEngine.TrailRenderer));
		trailmat = TR.material;
		trailmat2 = (UnityEngine.Material)UnityEngine.Resources.Load("trailboost");
		Puff_Particles = UnityEngine.GameObject.Find("Puff_Particles");
		blobShadow = UnityEngine.GameObject.Find("BlobShadow");
		MainCam = UnityEngine.GameObject.Find("Main Camera");
		CameraMono = (SpecialFollow)MainCam.GetComponent(typeof(SpecialFollow));
		// Turns the intro clip's length in seconds into a step count; for example, a 30-second
		// clip gives animtimer 1500, which FixedUpdate counts down.
		animtimer = (int)(constantFixedTime * MainCam.animation.clip.length);
		hudobj.audio.volume = GameController.SoundLevel;
		audio.volume = GameController.SoundLevel;
		GUIReady.audio.volume = GameController.SoundLevel;
		GUIGo.audio.volume = GameController.SoundLevel;
		zParticleEmitter.audio.volume = GameController.SoundLevel;
		// Level 1 of the Tutorial world gets the tutorial intro clip and clears every tutorial
		// card flag, so each card can show once during this run.
		if (GameController.ActualLevel == 1 && GameController.ActualWorld == (int)Worlds.Tutorial)
		{
			animationString = "MainCam_Start_Tutorial";
			trackname_gui = "Tutorial";
			tutStarted = 0;
			tutHud = 0;
			tutCheck = 0;
			tutCurve = 0;
			tutHole = 0;
			tutSlope = 0;
			tutDanger = 0;
			tutTimeBonus = 0;
		}
		else
		{
			int targetScore = GameController.pScore[GameController.ActualLevel - 1][GameController.ActualWorld];
			trackname_gui = GameController.altName[GameController.ActualLevel - 1][GameController.ActualWorld];
			// Target scores pack a time as minutes * 10000 + seconds * 100 + hundredths. For
			// example, 12345 splits into 1 minute, 23 seconds and 45 hundredths and reads
			// 1'23''.45.
			int minutes = targetScore / 10000;
			int seconds = (targetScore - minutes * 10000) / 100;
			int hundredths = targetScore - minutes * 10000 - seconds * 100;
			tracktarget_gui = minutes + "'" + seconds + "''." + hundredths;
			// Levels below 10 have one digit and get a leading zero, so level 7 gives "_Level07"
			// while level 12 gives "_Level12".
			if (GameController.ActualLevel.ToString().Length == 1)
			{
				animationString = "MainCam_Start_" + GameController.WorldStrings[GameController.ActualWorld] + "_Level0" + GameController.ActualLevel;
			}
			else
			{
				animationString = "MainCam_Start_" + GameController.WorldStrings[GameController.ActualWorld] + "_Level" + GameController.ActualLevel;
			}
		}
		playerstate = activeStandBy;
		neverDiedSession = true;
		// Gravity stays off and the ball stays hidden until FixedUpdate sees the intro clip end.
		rigidbody.useGravity = false;
		audio.Stop();
		audio.velocityUpdateMode = UnityEngine.AudioVelocityUpdateMode.Fixed;
		HUDbottom.guiTexture.enabled = false;
		blobShadow.active = false;
		GUIBolla.guiTexture.enabled = false;
		SKIPINFO.guiTexture.enabled = true;
		// challengeLaunched was set true above, so the challenge icon loads whenever a challenge
		// is active.
		if (GameController.ChallengeActive && GameController.challengeLaunched)
		{
			OFchallengeimage = (UnityEngine.Texture2D)UnityEngine.Resources.Load("ChallengeIcon");
		}
		if (GameController.oniPad || GameController.fourthGen)
		{
			// In the Tutorial and oSpace worlds the scene's skybox is replaced: levels above 5 get
			// one prefab and the others get another, and the new skybox follows the main camera.
			if (GameController.ActualWorld == (int)Worlds.Tutorial || GameController.ActualWorld == (int)Worlds.oSpace)
			{
				SpaceSkybox = UnityEngine.GameObject.Find("aSkybox");
				UnityEngine.Object.Destroy(SpaceSkybox);
				SpaceSkybox = null;
				if (GameController.ActualLevel > 5)
				{
					SpaceSkybox = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("aSkybox_ipad"));
				}
				else
				{
					SpaceSkybox = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("bSkybox_ipad"));
				}
				FollowTransform followTransform = (FollowTransform)SpaceSkybox.GetComponent(typeof(FollowTransform));
				followTransform.targetTransform = MainCam.transform;
			}
		}
		if (GameController.oniPad)
		{
			GUIGamemenu.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("Ingame_menu");
			GUIFlashButton.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("boost_ipad");
			GUIEndlevelBAD.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("end_level_bad_ipad");
			GUIEndlevelOK.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("end_level_ok_ipad");
			// Hand-tuned offsets for recognised resolution pairs; other sizes keep the
			// constructor's offsets.
			if ((UnityEngine.Screen.width == 1024 || UnityEngine.Screen.width == 1004) || UnityEngine.Screen.width == 976)
			{
				if (UnityEngine.Screen.height == 600)
				{
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = 220f;
					SKIPINFO.guiTexture.pixelInset = skipInset;
					ipadbutoff = 2;
					ipadbutxoff = 30;
					gen4Off = 40;
				}
				if (UnityEngine.Screen.height == 580)
				{
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = 250f;
					SKIPINFO.guiTexture.pixelInset = skipInset;
					ipadbutoff = 2;
					ipadbutxoff = 30;
					gen4Off = 38;
				}
				if (UnityEngine.Screen.height == 552)
				{
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = 220f;
					SKIPINFO.guiTexture.pixelInset = skipInset;
					ipadbutoff = 2;
					ipadbutxoff = 30;
					gen4Off = 36;
				}
				if (UnityEngine.Screen.height == 768)
				{
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = 280f;
					SKIPINFO.guiTexture.pixelInset = skipInset;
					ipadbutoff = 23;
					ipadbutxoff = 30;
					gen4Off = 0;
				}
			}
			if (UnityEngine.Screen.width == 1280 || UnityEngine.Screen.width == 1196)
			{
				if (UnityEngine.Screen.height == 720)
				{
					ipadbutoff = 2;
					ipadbutxoff = 36;
					gen4Off = 80;
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = UnityEngine.Screen.height / 2 - 54;
					SKIPINFO.guiTexture.pixelInset = skipInset;
				}
				if (UnityEngine.Screen.height == 800)
				{
					ipadbutoff = 2;
					ipadbutxoff = 36;
					gen4Off = 87;
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = UnityEngine.Screen.height / 2 - 94;
					SKIPINFO.guiTexture.pixelInset = skipInset;
				}
				if (UnityEngine.Screen.height == 752)
				{
					ipadbutoff = 2;
					ipadbutxoff = 36;
					gen4Off = 80;
					UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
					skipInset.y = UnityEngine.Screen.height / 2 - 74;
					SKIPINFO.guiTexture.pixelInset = skipInset;
				}
			}
			UnityEngine.Rect flashInset = GUIFlashButton.guiTexture.pixelInset;
			// Integer division: a screen height of 768 gives x = -384 - 90 = -474.
			flashInset.x = -UnityEngine.Screen.height / 2 - 90;
			flashInset.y = -181f;
			flashInset.width = 98f;
			flashInset.height = 98f;
			GUIFlashButton.guiTexture.pixelInset = flashInset;
			// The menu and end-level panels are stretched to fill the screen and centred, since
			// their inset origin is the middle of the texture.
			UnityEngine.Rect menuInset = GUIGamemenu.guiTexture.pixelInset;
			menuInset.width = UnityEngine.Screen.width;
			menuInset.height = UnityEngine.Screen.height;
			menuInset.x = -UnityEngine.Screen.width / 2;
			menuInset.y = -UnityEngine.Screen.height / 2;
			GUIGamemenu.guiTexture.pixelInset = menuInset;
			UnityEngine.Rect endBadInset = GUIEndlevelBAD.guiTexture.pixelInset;
			endBadInset.width = UnityEngine.Screen.width;
			endBadInset.height = UnityEngine.Screen.height;
			endBadInset.x = -UnityEngine.Screen.width / 2;
			endBadInset.y = -UnityEngine.Screen.height / 2;
			GUIEndlevelBAD.guiTexture.pixelInset = endBadInset;
			UnityEngine.Rect endOkInset = GUIEndlevelOK.guiTexture.pixelInset;
			endOkInset.width = UnityEngine.Screen.width;
			endOkInset.height = UnityEngine.Screen.height;
			endOkInset.x = -UnityEngine.Screen.width / 2;
			endOkInset.y = -UnityEngine.Screen.height / 2;
			GUIEndlevelOK.guiTexture.pixelInset = endOkInset;
			UnityEngine.Rect loadingInset = GUILoading.guiTexture.pixelInset;
			loadingInset.y = -UnityEngine.Screen.height / 2;
			GUILoading.guiTexture.pixelInset = loadingInset;
			windowRectTutorial = new UnityEngine.Rect(272f, 224f, 480f, 320f);
		}
		else if (GameController.fourthGen)
		{
			GUIGamemenu.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("Ingame_menu");
			GUIEndlevelBAD.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("end_level_bad_ipad");
			GUIEndlevelOK.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("end_level_ok_ipad");
			GUIFlashButton.guiTexture.texture = (UnityEngine.Texture)UnityEngine.Resources.Load("boost_ipad");
			UnityEngine.Rect flashInset = GUIFlashButton.guiTexture.pixelInset;
			flashInset.x = -390f;
			flashInset.y = -181f;
			flashInset.width = 98f;
			flashInset.height = 98f;
			GUIFlashButton.guiTexture.pixelInset = flashInset;
			UnityEngine.Rect skipInset = SKIPINFO.guiTexture.pixelInset;
			skipInset.y = 200f;
			SKIPINFO.guiTexture.pixelInset = skipInset;
			UnityEngine.Rect hudBottomInset = HUDbottom.guiTexture.pixelInset;
			hudBottomInset.y = -306f;
			HUDbottom.guiTexture.pixelInset = hudBottomInset;
			UnityEngine.Vector2 fpsOffset = GUIFps.guiText.pixelOffset;
			fpsOffset.y = -276f;
			GUIFps.guiText.pixelOffset = fpsOffset;
			UnityEngine.Rect menuInset = GUIGamemenu.guiTexture.pixelInset;
			menuInset.width = UnityEngine.Screen.width;
			menuInset.height = UnityEngine.Screen.height;
			menuInset.x = -UnityEngine.Screen.width / 2;
			menuInset.y = -UnityEngine.Screen.height / 2;
			GUIGamemenu.guiTexture.pixelInset = menuInset;
			UnityEngine.Rect endBadInset = GUIEndlevelBAD.guiTexture.pixelInset;
			endBadInset.width = UnityEngine.Screen.width;
			endBadInset.height = UnityEngine.Screen.height;
			endBadInset.x = -UnityEngine.Screen.width / 2;
			endBadInset.y = -UnityEngine.Screen.height / 2;
			GUIEndlevelBAD.guiTexture.pixelInset = endBadInset;
			UnityEngine.Rect endOkInset = GUIEndlevelOK.guiTexture.pixelInset;
			endOkInset.width = UnityEngine.Screen.width;
			endOkInset.height = UnityEngine.Screen.height;
			endOkInset.x = -UnityEngine.Screen.width / 2;
			endOkInset.y = -UnityEngine.Screen.height / 2;
			GUIEndlevelOK.guiTexture.pixelInset = endOkInset;
			UnityEngine.Rect loadingInset = GUILoading.guiTexture.pixelInset;
			loadingInset.y = -UnityEngine.Screen.height / 2 + 40;
			GUILoading.guiTexture.pixelInset = loadingInset;
			ipadbutoff = -12;
			ipadbutxoff = 26;
			gen4Off = 10;
			// The tutorial window is half the screen wide and starts a quarter in from the left,
			// so it is centred horizontally.
			windowRectTutorial = new UnityEngine.Rect(UnityEngine.Screen.width / 4, UnityEngine.Screen.height / 3, UnityEngine.Screen.width / 2, UnityEngine.Screen.height * 0.75f);
		}
		else
		{
			// The base layout uses no offsets and a 480x320 tutorial window at the origin.
			ipadbutoff = 0;
			ipadbutxoff = 0;
			gen4Off = 0;
			windowRectTutorial = new UnityEngine.Rect(0f, 0f, 480f, 320f);
		}
		UnityEngine.Vector2 endTimeOffset = ENDTIME.guiText.pixelOffset;
		endTimeOffset.x = UnityEngine.Screen.width / 2;
		ENDTIME.guiText.pixelOffset = endTimeOffset;
		GUIGamemenu.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.55f);
		// The ball is hidden during the intro; FixedUpdate shows it again at spawn.
		switch (GameController.PhysMat)
		{
		case 0:
		case 4:
			playermetal.transform.renderer.enabled = false;
			playerblue.transform.renderer.enabled = false;
			break;
		default:
			playerobj.transform.renderer.enabled = false;
			break;
		}
		// Starts the fall-height baseline at the spawn height, so the first landing is measured
		// from there.
		inAirOldY = transform.position.y;
		grounded = false;
		// Takes the height-level display object from a static on SpecialFollow and hides it until
		// play starts.
		GUIhlevel = SpecialFollow.hlevelgui;
		GUIhlevel.renderer.enabled = false;
	}

	/// <summary>
	/// Judges only the first contact after being airborne (state == 1), and only while health is
	/// above 0. The drop since the last contact ended chooses the result: more than 5 units
	/// crashes, more than 3 makes the ball dizzy, and anything less just puffs.
	/// </summary>
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		state++;
		if (state > 0)
		{
			UnityEngine.ContactPoint contactPoint = collision.contacts[0];
			// Rotation that turns world up onto the surface normal, so the spawned effects line up
			// with the surface that was hit.
			UnityEngine.Quaternion contactRotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, contactPoint.normal);
			UnityEngine.Vector3 position = transform.position;
			if (state == 1)
			{
				grounded = true;
				groundedTime = 0;
				if (ThirdPersonStatus.health > 0)
				{
					// For example, leaving a ledge at y = 10 and landing at y = 4 gives fallHeight
					// 6, which takes the crash path.
					float fallHeight = inAirOldY - rigidbody.position.y;
					if (fallHeight > 5f)
					{
						if (thirdPersonS.deathCrashSound && (GameController.PhysMat == 0 || GameController.PhysMat == 4))
						{
							PlayAudioClip(thirdPersonS.deathCrashSound, position, 1f);
						}
						if (forceFeedback == 1 && isDrunk < 1)
						{
							GameController.vibration.Vibrate(250L);
						}
						// Crash: spawns the debris effect, stops the ball and starts the
						// AboutToDie countdown that FixedUpdate finishes with Die.
						PS = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("sbriciola"), position, contactRotation);
						PS.active = true;
						AboutToDie = 1;
						rigidbody.angularVelocity = UnityEngine.Vector3.zero;
						rigidbody.velocity = UnityEngine.Vector3.zero;
						rigidbody.AddForce(0f, 5f, 0f);
						thirdPersonS.RestoreHealth();
						inAirCounter = 0;
					}
					else if (fallHeight > 3f)
					{
						UnityEngine.Vector3 birdPosition = position;
						UnityEngine.Quaternion birdRotation = contactRotation;
						if (thirdPersonS.drunkSound)
						{
							PlayAudioClip(thirdPersonS.drunkSound, birdPosition, 1f);
						}
						// Landing again while already dizzy (isDrunk above 1) sets the stage back
						// to 2 without new birds. FixedUpdate increments before its == 2 check, so
						// no new random push fires.
						if (isDrunk > 1)
						{
							isDrunk = 2;
							thirdPersonS.RestoreHealth();
							inAirCounter = 0;
							audio.Play();
						}
						else
						{
							// A fresh dizzy landing raises the effect half a unit and places two
							// bird effects at different angles, then starts the dizzy stages by
							// setting isDrunk to 1.
							birdPosition.y += 0.5f;
							birdRotation.eulerAngles = new UnityEngine.Vector3(45f, 0f, 0f);
							DrunkB = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Drunk_Birds"), birdPosition, birdRotation);
							birdRotation.eulerAngles = new UnityEngine.Vector3(-45f, 22.5f, 0f);
							DrunkB2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Drunk_Birds"), birdPosition, birdRotation);
							isDrunk = 1;
							if (forceFeedback == 1)
							{
								GameController.vibration.VibratePattern(thepattern, loop_at_index);
							}
							audio.Play();
							thirdPersonS.RestoreHealth();
							inAirCounter = 0;
						}
					}
					else
					{
						// Normal landing: a short 50 ms buzz when not dizzy, a dust puff copied
						// from the scene's Puff_Particles template that deletes itself, and the
						// struck sound.
						if (forceFeedback == 1 && isDrunk < 1)
						{
							GameController.vibration.Vibrate(50L);
						}
						UnityEngine.Vector3 puffPosition = position;
						puffPosition.y += 0.1f;
						UnityEngine.GameObject puff = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Puff_Particles, puffPosition, contactRotation);
						puff.active = true;
						puff.renderer.enabled = true;
						UnityEngine.ParticleAnimator particleAnimator = (UnityEngine.ParticleAnimator)puff.particleEmitter.GetComponent(typeof(UnityEngine.ParticleAnimator));
						particleAnimator.autodestruct = true;
						if (thirdPersonS.struckSound)
						{
							zParticleEmitter.audio.PlayOneShot(thirdPersonS.struckSound);
						}
						audio.Play();
						thirdPersonS.RestoreHealth();
						inAirCounter = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends a contact. When no contacts remain, the ball is airborne: it records the take-off
	/// height for the next fall check and pauses the rolling sound.
	/// </summary>
	public virtual void OnCollisionExit()
	{
		state--;
		if (state < 1)
		{
			grounded = false;
			// Clamps state at 0 so extra exit events cannot push the count below zero and delay
			// the next landing.
			state = 0;
			inAirOldY = rigidbody.position.y;
			audio.Pause();
		}
	}

	/// <summary>
	/// Immediate-mode GUI, called several times per frame. It picks the skin for the screen class
	/// and then draws, in order: the challenge icon, the intro name window, tutorial cards, and
	/// either the pause menu or the end-of-level screen.
	/// </summary>
	public virtual void OnGUI()
	{
		bool isShown = true;
		// Turned off by default; it is turned on only when a GUI.Window is drawn.
		useGUILayout = false;
		if (GameController.oniPad || GameController.fourthGen)
		{
			if (hudscript.iPadgSkin)
			{
				UnityEngine.GUI.skin = hudscript.iPadgSkin;
			}
			else
			{
				UnityEngine.Debug.Log("StartMenuGUI : GUI Skin object missing!");
			}
		}
		else if (hudscript.gSkin)
		{
			UnityEngine.GUI.skin = hudscript.gSkin;
		}
		else
		{
			UnityEngine.Debug.Log("StartMenuGUI : GUI Skin object missing!");
		}
		// The challenge icon is shown except during the intro steps from 2 to 250, where the intro
		// window holds that space.
		if (GameController.ChallengeActive && GameController.challengeLaunched && (animtimer <= 1 || animtimer > 5 * constantFixedTime))
		{
			if (MainCam.animation.IsPlaying(animationString))
			{
				if (GameController.oniPad || GameController.fourthGen)
				{
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(60 * GameController.multipw + ipadbutoff * 1.75f, 274 * GameController.multiph + ipadbutoff / 5, 50 * GameController.multiph, 29 * GameController.multiph), OFchallengeimage);
				}
				else
				{
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(75 * GameController.multipw + ipadbutoff * 1.75f, 284 * GameController.multiph + ipadbutoff / 5, 50 * GameController.multiph, 29 * GameController.multiph), OFchallengeimage);
				}
			}
			else if (GameController.oniPad || GameController.fourthGen)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(105 * GameController.multipw + ipadbutoff * 1.5f, (297 + ipadbutoff / 4 - gen4Off / 2) * GameController.multiph, 50f, 29f), OFchallengeimage);
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(65 * GameController.multipw + ipadbutoff * 1.5f, 275 * GameController.multiph, 50f, 29f), OFchallengeimage);
			}
		}
		// When a challenge is active but not yet launched, this reads the incoming challenge's
		// world, level and sender from PlayerPrefs, sets the loading picture for the screen class
		// and reloads through DummyScene.
		if (GameController.ChallengeActive && !GameController.challengeLaunched)
		{
			GameController.challengeLaunched = true;
			hasLoadStarted = true;
			GameController.ActualWorld = UnityEngine.PlayerPrefs.GetInt("IncomingChallengeWorld");
			GameController.ActualLevel = UnityEngine.PlayerPrefs.GetInt("IncomingChallengeLevel");
			GameController.ChallengeSender = UnityEngine.PlayerPrefs.GetString("IncomingChallengeUser");
			string challengeMessage = "Beat " + GameController.ChallengeSender + " on " + GameController.altName[GameController.ActualLevel - 1][GameController.ActualWorld] + " time to beat: " + UnityEngine.PlayerPrefs.GetString("IncomingChallengeTime");
			UnityEngine.Debug.Log(challengeMessage);
			GameController.myString = challengeMessage;
			if (GameController.oniPad)
			{
				GameController.smartDeviceLoadPic = null;
				GameController.smartDeviceLoadPic = new UnityEngine.Texture2D(1024, 600);
				GameController.smartDeviceLoadPic = (UnityEngine.Texture2D)UnityEngine.Resources.Load("challenge_ipad");
			}
			else if (GameController.fourthGen)
			{
				GameController.smartDeviceLoadPic = null;
				GameController.smartDeviceLoadPic = new UnityEngine.Texture2D(800, 480);
				GameController.smartDeviceLoadPic = (UnityEngine.Texture2D)UnityEngine.Resources.Load("challenge_ipad");
			}
			else
			{
				GameController.smartDeviceLoadPic = null;
				GameController.smartDeviceLoadPic = new UnityEngine.Texture2D(480, 320);
				GameController.smartDeviceLoadPic = (UnityEngine.Texture2D)UnityEngine.Resources.Load("challenge");
			}
			UnityEngine.Application.LoadLevel("DummyScene");
		}
		if (MainCam.animation.IsPlaying(animationString))
		{
			// The level name window shows while animtimer is between 400 and 1449, that is, from
			// 29 to 8 seconds of intro remaining.
			if (animtimer >= 8 * constantFixedTime && animtimer < 29 * constantFixedTime)
			{
				UnityEngine.Rect nameWindowRect = default(UnityEngine.Rect);
				if (GameController.oniPad)
				{
					nameWindowRect = new UnityEngine.Rect(60 * GameController.multipw, 267 * GameController.multiph, 360 * GameController.multipw, 50 * GameController.multiph);
				}
				else if (GameController.fourthGen)
				{
					nameWindowRect = new UnityEngine.Rect(60 * GameController.multipw, 267 * GameController.multiph, 360 * GameController.multipw, 90f);
				}
				else
				{
					nameWindowRect = new UnityEngine.Rect(60f, 267f, 360f, 57f);
				}
				useGUILayout = true;
				nameWindowRect = UnityEngine.GUI.Window(0, nameWindowRect, new UnityEngine.GUI.WindowFunction(levelNameWin), string.Empty);
			}
			if (animtimer < 8 * constantFixedTime)
			{
				useGUILayout = false;
			}
		}
		// Any card flag equal to 1 freezes time and physics stepping and shows the card.
		// tutorialWin moves the flag to 2 and restores time when the button is pressed.
		if (tutStarted == 1 || tutHud == 1 || tutCheck == 1 || tutCurve == 1 || tutDanger == 1 || tutHole == 1 || tutSlope == 1 || tutTimeBonus == 1)
		{
			useGUILayout = true;
			UnityEngine.Time.timeScale = 0f;
			UnityEngine.Time.fixedDeltaTime = 0f;
			audio.Stop();
			ispausedtutorial = true;
			ispaused = true;
			windowRectTutorial = UnityEngine.GUI.Window(0, windowRectTutorial, new UnityEngine.GUI.WindowFunction(tutorialWin), string.Empty, hudscript.WindowTutorial);
		}
		// The pause menu is drawn only for a player pause, not while a tutorial card holds the
		// game paused.
		if (ispaused && !ispausedtutorial)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(319 * GameController.multipw, 260 * GameController.multiph + ipadbutoff, 32 * GameController.multipw, 32 * GameController.multipw), string.Empty, "OFach"))
			{
				GameController.openFeint.LaunchDashboardWithLeaderboardID(codestring);
			}
			// The Tutorial level has no target time; other tracks unpack pScore in the same way as
			// Start.
			string targetText = null;
			if (GameController.ActualLevel == 1 && GameController.ActualWorld == (int)Worlds.Tutorial)
			{
				targetText = "None";
			}
			else
			{
				int targetScore = GameController.pScore[GameController.ActualLevel - 1][GameController.ActualWorld];
				int minutes = targetScore / 10000;
				int seconds = (targetScore - minutes * 10000) / 100;
				int hundredths = targetScore - minutes * 10000 - seconds * 100;
				targetText = minutes + "'" + seconds + "''." + hundredths;
			}
			if (GameController.oniPad)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(125 * GameController.multipw, 296 * GameController.multiph + ipadbutoff + gen4Off / 4, 217 * GameController.multipw, 53 * GameController.multiph), targetText);
			}
			else if (GameController.fourthGen)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(125 * GameController.multipw, 296 * GameController.multiph + ipadbutoff + gen4Off, 217 * GameController.multipw, 53 * GameController.multiph), targetText);
			}
			else
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(125f, 291f, 217f, 53f), targetText);
			}
			if (GameController.oniPad || GameController.fourthGen)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(125 * GameController.multipw, 257 * GameController.multiph + ipadbutoff, 217 * GameController.multipw, 53 * GameController.multiph), GameController.WorldStrings[GameController.ActualWorld] + " - level " + GameController.ActualLevel + ": ''" + trackname_gui + "''", "WhiteText");
			}
			else
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(125f, 245f, 217f, 33f), GameController.WorldStrings[GameController.ActualWorld] + " - " + trackname_gui, "WhiteText");
			}
			// Restores normal time before loading, because timeScale is static and a paused value
			// of 0 would carry into the reloaded scene.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(129 * GameController.multipw, 65 * GameController.multiph + ipadbutoff, 217 * GameController.multipw, 58 * GameController.multiph), "RESTART", hudscript.redStyle))
			{
				ispaused = false;
				System.GC.Collect();
				UnityEngine.Time.timeScale = 1f;
				// With timeScale 1 this sets fixedDeltaTime to 1 / 50 = 0.02 seconds, matching the
				// step counts used throughout the class.
				UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
				GUIGamemenu.guiTexture.enabled = false;
				GUILoading.guiTexture.enabled = true;
				SpecialFollow.altezza = 2f;
				inAirOldY = transform.position.y;
				inAirCounter = 0;
				thirdPersonS.RestoreHealth();
				switch (GameController.PhysMat)
				{
				case 0:
				case 4:
					playermetal.transform.renderer.enabled = true;
					playerblue.transform.renderer.enabled = true;
					break;
				default:
					playerobj.transform.renderer.enabled = true;
					break;
				}
				if (GameController.adManager.isAdVisible())
				{
					GameController.adManager.HideAd();
				}
				UnityEngine.Application.LoadLevel("DummyScene");
			}
			// Resume shows the ad again, restores time and sound, and shows the ball again, which
			// the pause path does not hide here.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(129 * GameController.multipw, 124 * GameController.multiph + ipadbutoff, 217 * GameController.multipw, 58 * GameController.multiph), "RESUME", hudscript.redStyle))
			{
				ispaused = false;
				System.GC.Collect();
				if (!GameController.adManager.isAdVisible())
				{
					GameController.adManager.ShowAd();
				}
				UnityEngine.Time.timeScale = 1f;
				UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
				GUIGamemenu.guiTexture.enabled = false;
				SpecialFollow.altezza = 2f;
				inAirOldY = transform.position.y;
				inAirCounter = 0;
				audio.Play();
				switch (GameController.PhysMat)
				{
				case 0:
				case 4:
					playermetal.transform.renderer.enabled = true;
					playerblue.transform.renderer.enabled = true;
					break;
				default:
					playerobj.transform.renderer.enabled = true;
					break;
				}
			}
			// Guarded by isLoading so repeated frames cannot start a second load of the main menu.
			if (!isLoading && UnityEngine.GUI.Button(new UnityEngine.Rect(129 * GameController.multipw, 183 * GameController.multiph + ipadbutoff, 217 * GameController.multipw, 58 * GameController.multiph), "MAIN MENU", hudscript.redStyle))
			{
				ispaused = false;
				UnityEngine.Time.timeScale = 1f;
				UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
				System.GC.Collect();
				SpecialFollow.altezza = 2f;
				isLoading = true;
				GUIGamemenu.guiTexture.enabled = false;
				inAirOldY = transform.position.y;
				inAirCounter = 0;
				UnityEngine.Application.LoadLevel("logoscreen");
			}
		}
		else if (!hasLoadStarted)
		{
			// End buttons appear once the end sequence has run more than 180 steps (3.6 * 50),
			// after the panels have faded in.
			if (playerstate == waitingForLoad && levelEndCounter > constantFixedTime * 3.6f)
			{
				if (GameController.ActualLevel == 1 && GameController.ActualWorld == (int)Worlds.Tutorial)
				{
					if (!GameController.oniPad && !GameController.fourthGen)
					{
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, 480f, 320f), (UnityEngine.Texture)UnityEngine.Resources.Load("screen_tutorial"));
						UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 60f, 320f, 30f), " WELL DONE !!!");
						UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 90f, 320f, 135f), "You are ready to begin your adventure. Beat all the target times in a zone to advance to the next one, and remember, stay balanced in your life too!!");
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(130f, 220f, 220f, 60f), "EXIT TUTORIAL", hudscript.blueStyle))
						{
							GUILoading.guiTexture.enabled = true;
							UnityEngine.Application.LoadLevel("DummyMenu");
						}
					}
					else
					{
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(272f, 224f, 480f, 320f), (UnityEngine.Texture)UnityEngine.Resources.Load("screen_tutorial"));
						UnityEngine.GUI.Label(new UnityEngine.Rect(352f, 284f, 320f, 30f), " WELL DONE !!!");
						UnityEngine.GUI.Label(new UnityEngine.Rect(352f, 314f, 320f, 135f), "You are ready to begin your race. Beat all the target times in a zone to advance to the next one !");
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(402f, 435f, 220f, 66f), "EXIT TUTORIAL", hudscript.blueStyle))
						{
							GUILoading.guiTexture.enabled = true;
							UnityEngine.Application.LoadLevel("DummyMenu");
						}
					}
				}
				else
				{
					// Each button fires on the frame it is released, and each one starts a scene
					// load that ends this run.
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(412 * GameController.multipw - ipadbutoff, 32 * GameController.multiph + ipadbutoff, 36 * GameController.multipw, 36 * GameController.multipw), string.Empty, "OFach"))
					{
						GameController.openFeint.LaunchDashboardWithLeaderboardID(codestring);
					}
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(24 * GameController.multipw, 20 * GameController.multiph + ipadbutoff, 48 * GameController.multipw, 48 * GameController.multipw), string.Empty, hudscript.greenOFStyle))
					{
						GameController.openFeint.LaunchDashboard();
					}
					// isShown is true, so this compares the fail panel's enabled state with true:
					// the target time is shown on a failed run, on the larger screen classes only,
					// and not while loading.
					if (GUIEndlevelBAD.guiTexture.enabled == isShown && (GameController.oniPad || GameController.fourthGen) && !isLoading)
					{
						int targetScore = GameController.pScore[GameController.ActualLevel - 1][GameController.ActualWorld];
						int minutes = targetScore / 10000;
						int seconds = (targetScore - minutes * 10000) / 100;
						int hundredths = targetScore - minutes * 10000 - seconds * 100;
						string text = minutes + "'" + seconds + "''." + hundredths;
						UnityEngine.GUI.Label(new UnityEngine.Rect(240f, 220 - gen4Off * 5, 320f, 30f), "Target time was: " + text);
					}
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(42 * GameController.multipw + ipadbutxoff, 200 * GameController.multiph - (ipadbutoff - gen4Off / 2), 110f * GameController.multipw, 58 * GameController.multiph), "MAIN MENU"))
					{
						GUILoading.guiTexture.enabled = true;
						SpecialFollow.altezza = 2f;
						UnityEngine.Application.LoadLevel("logoscreen");
					}
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(182 * GameController.multipw, 200 * GameController.multiph - (ipadbutoff - gen4Off / 2), 110 * GameController.multipw, 58 * GameController.multiph), "RESTART"))
					{
						GUILoading.guiTexture.enabled = true;
						SpecialFollow.altezza = 2f;
						if (GameController.adManager.isAdVisible())
						{
							GameController.adManager.HideAd();
						}
						UnityEngine.Application.LoadLevel("DummyScene");
					}
					// Next-track order: level 2 jumps to 6, skipping levels 3 to 5, and going past
					// 8 returns to the main menu. For example, 2 goes to 3, which becomes 6, and 8
					// goes to 9, which loads logoscreen.
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(322 * GameController.multipw - ipadbutxoff, 200 * GameController.multiph - (ipadbutoff - gen4Off / 2), 110 * GameController.multipw, 58 * GameController.multiph), "NEXT TRACK") && !isLoading)
					{
						SpecialFollow.altezza = 2f;
						isLoading = true;
						hasLoadStarted = true;
						GameController.ActualLevel++;
						if (GameController.ActualLevel == 3)
						{
							GameController.ActualLevel = 6;
						}
						if (GameController.adManager.isAdVisible())
						{
							GameController.adManager.HideAd();
						}
						if (GameController.ActualLevel == 9)
						{
							ispaused = false;
							System.GC.Collect();
							GUILoading.guiTexture.enabled = true;
							UnityEngine.Application.LoadLevel("logoscreen");
						}
						else
						{
							UnityEngine.Application.LoadLevel("DummyScene");
						}
					}
				}
			}
		}
		else if (UnityEngine.Application.isLoadingLevel)
		{
			// After a load this object started, OnGUI only watches it. Once
			// Application.isLoadingLevel has been true and then reports false, the shared loading
			// picture is released.
			isLoading_gone = true;
		}
		else if (isLoading_gone)
		{
			GameController.smartDeviceLoadPic = null;
		}
	}

	/// <summary>
	/// Runs every rendered frame, but only while playing. It reads tilt or mouse input, smooths it
	/// toward the previous frame's value and writes the clamped result into dir.
	/// </summary>
	public virtual void Update()
	{
		float zInput = 0f;
		float xInput = 0f;
		if (playerstate == activeForPlaying)
		{
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
			{
				IphoneAcc = UnityEngine.Input.acceleration;
				// The raw accelerometer reading is low-pass filtered, then GameController applies
				// its calibration through FixAcceleration.
				IphoneAcc = LowPassFilterAccelerometer(IphoneAcc);
				UnityEngine.Vector3 fixedAcceleration = o_script.FixAcceleration(IphoneAcc);
				xInput = fixedAcceleration.x;
				// invertedZ picks which sign of the forward tilt axis means forward.
				zInput = ((!GameController.invertedZ) ? (0f - fixedAcceleration.y) : fixedAcceleration.y);
			}
			else
			{
				// Mouse movement stands in for tilt: vertical motion drives xInput and horizontal
				// motion drives zInput, both negated.
				xInput = 0f - UnityEngine.Input.GetAxis("Mouse Y");
				zInput = 0f - UnityEngine.Input.GetAxis("Mouse X");
				if (ispaused && UnityEngine.Input.GetKeyDown("escape"))
				{
					ispaused = false;
					UnityEngine.Time.timeScale = 1f;
					GUIGamemenu.guiTexture.enabled = false;
					GUIFps.guiText.enabled = true;
					UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
				}
			}
			if (!(smooth <= 0f) && lastZ != UnityEngine.Mathf.Infinity)
			{
				// With smooth 5 and a 0.02 s frame, t = 0.1, so going from 0 toward a new reading
				// of 0.2 gives 0.02 this frame.
				zInput = UnityEngine.Mathf.Lerp(lastZ, zInput, smooth * UnityEngine.Time.deltaTime);
			}
			lastZ = zInput;
			if (!(smooth <= 0f) && lastX != UnityEngine.Mathf.Infinity)
			{
				xInput = UnityEngine.Mathf.Lerp(lastX, xInput, smooth * UnityEngine.Time.deltaTime);
			}
			lastX = xInput;
			if (!InvertControls)
			{
				// The axes cross over: xInput goes to dir.z and zInput to dir.x. Inverted controls
				// swap which input feeds each axis and negate dir.x.
				dir.z = UnityEngine.Mathf.Clamp(xInput, -0.225f, 0.225f);
				dir.x = UnityEngine.Mathf.Clamp(zInput, -0.225f, 0.225f);
			}
			else
			{
				dir.x = 0f - UnityEngine.Mathf.Clamp(xInput, -0.225f, 0.225f);
				dir.z = UnityEngine.Mathf.Clamp(zInput, -0.225f, 0.225f);
			}
		}
	}

	/// <summary>
	/// Runs at the fixed rate and does most of the gameplay: touch buttons and jumps, the intro
	/// countdown and spawn, the end sequence, and during play the crash, dizzy, tilt-gravity,
	/// air-time and sleep logic.
	/// </summary>
	public virtual void FixedUpdate()
	{
		float spinSpeed = 0f;
		int touchX = 0;
		int touchY = 0;
		input_received = false;
		// Fades out the GameController's music, for which Start turned looping off.
		if (o_script.audio.isPlaying && o_script.audio.volume > 0f)
		{
			o_script.audio.volume -= 0.002f;
		}
		if (!ispaused && playerstate == activeForPlaying)
		{
			if (!grounded)
			{
				groundedTime++;
			}
			// jumpLimit rises to 5 and stops, so mobile jumps need 5 steps since the last one.
			if (jumpLimit < 5)
			{
				jumpLimit++;
			}
			if (jumpLimit > 1000)
			{
				jumpLimit = 100;
			}
		}
		jump = false;
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
			fingerCount = 0;
			// During the intro only fingers are counted, so FixedUpdate can skip the intro on a
			// touch with more than one finger.
			if (playerstate == activeStandBy)
			{
				int i = 0;
				UnityEngine.Touch[] touches = UnityEngine.Input.touches;
				int length = touches.Length;
				while (i < length)
				{
					if (touches[i].phase != UnityEngine.TouchPhase.Ended && touches[i].phase != UnityEngine.TouchPhase.Canceled)
					{
						fingerCount++;
						touchX = (int)touches[i].position.x;
						touchY = (int)touches[i].position.y;
					}
					i++;
				}
			}
			if (playerstate == activeForPlaying && !ispaused && !ispausedtutorial)
			{
				int i = 0;
				UnityEngine.Touch[] touches = UnityEngine.Input.touches;
				int length = touches.Length;
				while (i < length)
				{
					if (touches[i].phase != UnityEngine.TouchPhase.Ended && touches[i].phase != UnityEngine.TouchPhase.Canceled)
					{
						fingerCount++;
						touchX = (int)touches[i].position.x;
						touchY = (int)touches[i].position.y;
						// Touch positions start at the bottom-left corner of the screen. On the
						// 480x320 base layout, scaled by multipw and multiph, this zone is the
						// top-left corner, where the pause button sits.
						if (touchX > 0 && touchX < 50 * GameController.multipw && touchY > 270 * GameController.multiph)
						{
							ispaused = true;
							if (GameController.adManager.isAdVisible())
							{
								GameController.adManager.HideAd();
							}
							GUIGamemenu.guiTexture.enabled = true;
							GUIFps.guiText.enabled = false;
							audio.Pause();
							if (forceFeedback == 1 && isDrunk < 1)
							{
								GameController.vibration.Vibrate(50L);
							}
							UnityEngine.Time.timeScale = 0f;
							UnityEngine.Time.fixedDeltaTime = 0f;
						}
						else if (touchX > 0 && touchX < 64 * GameController.multipw && touchY < 64 * GameController.multiph)
						{
							// Touching the bottom-left zone boosts while hydrogen lasts, using one
							// unit per step for as long as the finger stays there. When hydrogen
							// is empty, the trail and sound go back to normal.
							if (GameController.HydrogenLeft > 0)
							{
								audio.clip = thirdPersonS.boostSound;
								if (!audio.isPlaying)
								{
									audio.Play();
								}
								if (touches[i].phase == UnityEngine.TouchPhase.Began)
								{
									if (forceFeedback == 1 && isDrunk < 1)
									{
										GameController.vibration.Vibrate(50L);
									}
									zParticleEmitter.audio.PlayOneShot(thirdPersonS.boostStart);
								}
								TR.time = 0.45f;
								TR.startWidth = 0.75f;
								TR.endWidth = 0.1f;
								TR.material = trailmat2;
								// Horizontal speed grows 2.5% per step while |vx| + |vz| is below
								// 45; for example, vx 20 and vz 0 become 20.5.
								if (!(UnityEngine.Mathf.Abs(rigidbody.velocity.x) + UnityEngine.Mathf.Abs(rigidbody.velocity.z) >= 45f))
								{
									UnityEngine.Vector3 boostedVelocity = rigidbody.velocity;
									boostedVelocity.x = rigidbody.velocity.x * 1.025f;
									boostedVelocity.z = rigidbody.velocity.z * 1.025f;
									rigidbody.velocity = boostedVelocity;
								}
								audio.pitch = 1f + UnityEngine.Mathf.Abs(rigidbody.velocity.z + rigidbody.velocity.x) * 0.01f;
								GameController.HydrogenLeft--;
								GUIFlashButton.guiTexture.color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
							}
							else
							{
								TR.material = trailmat;
								TR.time = 0.35f;
								TR.startWidth = 0.45f;
								TR.endWidth = 0.05f;
								audio.Pause();
								audio.clip = thirdPersonS.mainSound;
							}
						}
						else if (touchX > 416 * GameController.multipw && touchX < 479 * GameController.multipw && touchY > 250 * GameController.multiph)
						{
							// Top-right corner: plays the HUD sound and recalibrates the
							// accelerometer.
							hudobj.audio.Play();
							o_script.CalibrateAccelerometer();
						}
						else if (touches[i].phase == UnityEngine.TouchPhase.Began && (grounded || groundedTime < 5) && jumpLimit >= 5 && !jump)
						{
							// Any other new touch is a jump if the ball is grounded, or left the
							// ground fewer than 5 steps ago, and jumpLimit is at 5.
							jump = true;
						}
					}
					else if (audio.clip != thirdPersonS.mainSound)
					{
						TR.material = trailmat;
						TR.time = 0.35f;
						TR.startWidth = 0.45f;
						TR.endWidth = 0.05f;
						audio.Pause();
						audio.clip = thirdPersonS.mainSound;
					}
					i++;
				}
			}
			if (GameController.HydrogenLeft > 0)
			{
				// The button darkens as hydrogen runs low: at 100 each channel is 0.85, at 50 it
				// is 0.85 - 50/166 ≈ 0.55, and at 1 it is about 0.25, the empty grey.
				GUIFlashButton.guiTexture.color = new UnityEngine.Color(0.85f - (100 - GameController.HydrogenLeft) / 166f, 0.85f - (100 - GameController.HydrogenLeft) / 166f, 0.85f - (100 - GameController.HydrogenLeft) / 166f, 0.5f);
			}
			else
			{
				GUIFlashButton.guiTexture.color = new UnityEngine.Color(0.25f, 0.25f, 0.25f, 0.5f);
			}
		}
		else
		{
			// The desktop jump check allows groundedTime up to 5, one step more than the touch
			// check, and has no jumpLimit spacing.
			jump = UnityEngine.Input.GetKeyDown("space");
			jump = jump && (grounded || groundedTime <= 5);
			// The tab key pauses, recalibrates and collects garbage. On desktop, Update's escape
			// handling unpauses.
			if (UnityEngine.Input.GetKeyDown("tab"))
			{
				ispaused = true;
				GUIGamemenu.guiTexture.enabled = true;
				UnityEngine.Time.timeScale = 0f;
				UnityEngine.Time.fixedDeltaTime = 0f;
				audio.Pause();
				o_script.CalibrateAccelerometer();
				System.GC.Collect();
			}
		}
		if (!ispaused && playerstate == activeForPlaying && jump)
		{
			rigidbody.inertiaTensorRotation = UnityEngine.Quaternion.identity;
			UnityEngine.Vector3 jumpVelocity = rigidbody.velocity;
			// Keeps the horizontal velocity and replaces the vertical part; 500 / 100 gives an
			// upward speed of 5 from integer division.
			jumpVelocity.y = jumpSpeed / 100;
			rigidbody.velocity = jumpVelocity;
			jumpLimit = 0;
			jump = false;
			fingerCount = 0;
			// Sets the shared health to 13 on each jump.
			ThirdPersonStatus.health = 13;
			zParticleEmitter.audio.PlayOneShot(thirdPersonS.jumpSound);
		}
		// The intro runs while the camera clip plays: animtimer counts down one per step, and the
		// skip hint pulses.
		if (MainCam.animation.IsPlaying(animationString))
		{
			animtimer--;
			if (skipfadew != 0)
			{
				if (skipfadec <= 0)
				{
					skipfadew = 0;
				}
				skipfadec--;
			}
			else
			{
				skipfadec++;
				if (skipfadec >= 50)
				{
					skipfadew = 1;
				}
			}
			SKIPINFO.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, skipfadec / 100f);
			// At 150 steps left (3 seconds) the Ready graphic and sound appear and the ad is
			// shown.
			if (animtimer == 3 * constantFixedTime)
			{
				SKIPINFO.guiTexture.enabled = false;
				GUIReady.guiTexture.enabled = true;
				GUIReady.audio.Play();
				if (!GameController.adManager.isAdVisible())
				{
					GameController.adManager.ShowAd();
				}
			}
			// At 50 steps left Go replaces Ready; at 1 the clip is stopped, so the next step takes
			// the spawn branch below.
			if (animtimer == 1 * constantFixedTime)
			{
				GUIReady.guiTexture.enabled = false;
				GUIGo.guiTexture.enabled = true;
				GUIGo.audio.Play();
			}
			if (animtimer == 1)
			{
				MainCam.animation.Stop();
			}
			// Skipping is refused once Ready or Go is showing. Otherwise it jumps the clip to 85%
			// and animtimer to 149, so the countdown continues from Ready without a second Ready
			// cue at 150.
			if (fingerCount > 1 || UnityEngine.Input.GetKeyDown("space"))
			{
				if (!GUIReady.guiTexture.enabled && !GUIGo.guiTexture.enabled)
				{
					animtimer = 3 * constantFixedTime - 1;
					MainCam.animation[animationString].normalizedTime = 0.85f;
					ENDTIME.guiText.enabled = false;
					GUIReady.guiTexture.enabled = true;
					GUIGo.guiTexture.enabled = false;
					GUIReady.audio.Play();
					if (!GameController.adManager.isAdVisible())
					{
						GameController.adManager.ShowAd();
					}
					SKIPINFO.guiTexture.enabled = false;
					fingerCount = 0;
					if (forceFeedback == 1 && isDrunk < 1)
					{
						GameController.vibration.Vibrate(100L);
					}
				}
			}
		}
		else if (playerstate == activeStandBy && !ispaused)
		{
			// First step after the intro: switches to playing, turns on the HUD, timer and speed
			// readouts, and places the ball one unit above the start spawn point with the camera
			// 2.5 units above it.
			playerstate = activeForPlaying;
			timescript.enabled = true;
			timerobj.guiText.enabled = true;
			mphscript.enabled = true;
			mphobj.guiText.enabled = true;
			hudscript.enabled = true;
			hudobj.guiTexture.enabled = true;
			GUISpeedGauge.guiTexture.enabled = true;
			GUIhlevel.renderer.enabled = true;
			GUIFlashButton.guiTexture.enabled = true;
			GUIBolla.guiTexture.enabled = true;
			GUIGo.guiTexture.enabled = false;
			aspawn = UnityEngine.GameObject.Find("spawnPoint1START");
			UnityEngine.Vector3 spawnPosition = aspawn.transform.position;
			transform.position = spawnPosition + UnityEngine.Vector3.up;
			MainCam.transform.position = spawnPosition + UnityEngine.Vector3.up * 2.5f;
			switch (GameController.PhysMat)
			{
			case 0:
			case 4:
				playermetal.transform.renderer.enabled = true;
				playerblue.transform.renderer.enabled = true;
				break;
			default:
				playerobj.transform.renderer.enabled = true;
				break;
			}
			if (GameController.ActualWorld != (int)Worlds.Tutorial)
			{
				// Outside the Tutorial, GUIFps is shown only when logged in with a rank or an
				// active challenge.
				if (GameController.OFLoggedIn && (GameController.PlayerRank > 0 || GameController.ChallengeActive))
				{
					GUIFps.guiText.enabled = true;
				}
				else
				{
					GUIFps.guiText.enabled = false;
				}
			}
			// Gravity comes on only now, so the ball could not fall during the intro.
			blobShadow.active = true;
			rigidbody.useGravity = true;
			grounded = false;
			SingleRing singleRing = (SingleRing)aspawn.GetComponent(typeof(SingleRing));
			singleRing.SpawnRing();
		}
		// End sequence, counted from the 5 that LevelCompleted sets. The first FixedUpdate makes
		// it 6, and the HUD alpha 0.5 - c * 0.05 falls from 0.2 to 0 at step 10; at step 11 the
		// HUD is hidden.
		if (playerstate == waitingForLoad)
		{
			levelEndCounter++;
			if (levelEndCounter > 1 && levelEndCounter < constantFixedTime / 5 + 1)
			{
				hudobj.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f - levelEndCounter * 0.5f / 10f);
				GUISpeedGauge.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f - levelEndCounter * 0.5f / 10f);
				GUIFlashButton.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f - levelEndCounter * 0.5f / 10f);
			}
			if (levelEndCounter == constantFixedTime / 5 + 1)
			{
				hudobj.guiTexture.enabled = false;
				GUISpeedGauge.guiTexture.enabled = false;
				GUIhlevel.renderer.enabled = false;
				GUIFlashButton.guiTexture.enabled = false;
				mphobj.guiText.enabled = false;
			}
			// Between steps 11 and 109 a moving ball gets more drag each step, random puffs about
			// 47% of the time, and time slows by 0.001 per step with fixedDeltaTime kept in step.
			if (levelEndCounter > constantFixedTime / 5f && levelEndCounter < constantFixedTime * 2.2f)
			{
				if (rigidbody.angularVelocity != UnityEngine.Vector3.zero || rigidbody.velocity != UnityEngine.Vector3.zero)
				{
					rigidbody.drag++;
					rigidbody.angularDrag += 2f;
					float puffChance = UnityEngine.Random.value;
					if (puffChance >= 0.533f)
					{
						UnityEngine.GameObject puff = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Puff_Particles, transform.position, transform.rotation);
						puff.renderer.enabled = true;
					}
					if (!(UnityEngine.Time.timeScale <= 0f))
					{
						UnityEngine.Time.timeScale -= 0.001f;
						UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
					}
				}
			}
			// 2.78 * 50 = 139, so a counter between 140 and 150 jumps to 151 and time returns to
			// normal speed.
			if (levelEndCounter > constantFixedTime * 2.78f && levelEndCounter < constantFixedTime * 3 + 1)
			{
				levelEndCounter = constantFixedTime * 3 + 1;
				UnityEngine.Time.timeScale = 1f;
				UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
			}
			// After step 110 the ball is put to sleep and the end panels fade in with alpha c *
			// 0.0025: 0.3775 at step 151 and 0.5 at step 200.
			if (levelEndCounter > constantFixedTime * 2.2f)
			{
				rigidbody.Sleep();
				GUIEndlevelOK.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, levelEndCounter * 0.5f / 200f);
				GUIEndlevelBAD.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, levelEndCounter * 0.5f / 200f);
			}
			// After step 180 the final time text fades in with alpha c / 300, about 0.6 at step
			// 181, which is also when OnGUI starts drawing the end buttons.
			if (levelEndCounter > constantFixedTime * 3.6f)
			{
				ENDTIME.guiText.material.color = new UnityEngine.Color(1f, 1f, 1f, levelEndCounter / 300f);
			}
			// After step 250 all end graphics are fully faded in and the counter is held at 251,
			// so these values stay fixed while the screen waits for a button.
			if (levelEndCounter > constantFixedTime * 5)
			{
				ENDTIME.guiText.material.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				GUIEndlevelOK.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f);
				GUIEndlevelBAD.guiTexture.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f);
				if (levelEndCounter > constantFixedTime * 3)
				{
					levelEndCounter = constantFixedTime * 5 + 1;
				}
			}
		}
		// Everything below runs only during active play, not in the intro or the end sequence.
		if (playerstate != activeForPlaying)
		{
			return;
		}
		// Crash countdown: the ball and shadow stay hidden for 50 steps (about one second), then
		// come back, the debris effect is removed and Die is called.
		if (AboutToDie > 0)
		{
			AboutToDie++;
			switch (GameController.PhysMat)
			{
			case 0:
			case 4:
				playermetal.transform.renderer.enabled = false;
				playerblue.transform.renderer.enabled = false;
				break;
			default:
				playerobj.transform.renderer.enabled = false;
				break;
			}
			blobShadow.active = false;
			if (AboutToDie > constantFixedTime)
			{
				AboutToDie = 0;
				switch (GameController.PhysMat)
				{
				case 0:
				case 4:
					playermetal.transform.renderer.enabled = true;
					playerblue.transform.renderer.enabled = true;
					break;
				default:
					playerobj.transform.renderer.enabled = true;
					break;
				}
				blobShadow.active = true;
				UnityEngine.Object.Destroy(PS);
				PS = new UnityEngine.GameObject();
				thirdPersonS.Die();
			}
		}
		// Dizzy stages in steps since landing: step 2 gives a random push of up to 500 on each
		// horizontal axis, and after step 500 the effect ends, vibration stops and the birds are
		// removed.
		if (isDrunk > 0)
		{
			isDrunk++;
			if (isDrunk == 2)
			{
				rigidbody.AddForce(UnityEngine.Random.value * 500f, 0f, UnityEngine.Random.value * 500f);
			}
			if (isDrunk < 100)
			{
				dir.x = 0f - dir.z;
				dir.z = 0f - dir.x;
			}
			if (isDrunk >= 100 && isDrunk < 250)
			{
				// From step 100 to 249 both tilt axes are negated, so tilting left rolls the ball
				// right.
				dir.x = 0f - dir.x;
				dir.z = 0f - dir.z;
			}
			if (isDrunk >= 250 && isDrunk < 500)
			{
				// From step 250 to 499 the ball gets a random sideways nudge between -100 and 100
				// on each horizontal axis every step.
				rigidbody.AddForce(-100f + UnityEngine.Random.value * 200f, 0f, -100f + UnityEngine.Random.value * 200f);
			}
			if (isDrunk > 500)
			{
				isDrunk = 0;
				if (forceFeedback == 1)
				{
					GameController.vibration.Cancel();
				}
				if (DrunkB)
				{
					UnityEngine.Object.Destroy(DrunkB);
					DrunkB = new UnityEngine.GameObject();
				}
				if (DrunkB2)
				{
					UnityEngine.Object.Destroy(DrunkB2);
					DrunkB2 = new UnityEngine.GameObject();
				}
			}
		}
		// Tilt beyond 0.06 on either axis, or any touch, counts as input; only this wakes a
		// sleeping ball below.
		if (fingerCount > 0 || !(UnityEngine.Mathf.Abs(dir.x) <= 0.06f) || !(UnityEngine.Mathf.Abs(dir.z) <= 0.06f))
		{
			input_received = true;
		}
		// Health 2 hides the ball, and health below 3 also hides the trail.
		if (ThirdPersonStatus.health == 2)
		{
			switch (GameController.PhysMat)
			{
			case 0:
			case 4:
				playermetal.transform.renderer.enabled = false;
				playerblue.transform.renderer.enabled = false;
				break;
			default:
				playerobj.transform.renderer.enabled = false;
				break;
			}
		}
		if (ThirdPersonStatus.health < 3)
		{
			// The trail shows only above a combined speed of 2 and while health is at least 3.
			sciaEmitter.renderer.enabled = false;
		}
		else if (!(UnityEngine.Mathf.Abs(rigidbody.velocity.x) + UnityEngine.Mathf.Abs(rigidbody.velocity.y) + UnityEngine.Mathf.Abs(rigidbody.velocity.z) <= 2f))
		{
			sciaEmitter.renderer.enabled = true;
		}
		else
		{
			sciaEmitter.renderer.enabled = false;
		}
		// For example, an angular velocity of (3, 0, 4) gives spinSpeed 7, PlayerActualSpeed 14,
		// rolling pitch 0.57 and volume 0.14.
		spinSpeed = UnityEngine.Mathf.Abs(rigidbody.angularVelocity.x) + UnityEngine.Mathf.Abs(rigidbody.angularVelocity.y) + UnityEngine.Mathf.Abs(rigidbody.angularVelocity.z);
		GameController.PlayerActualSpeed = (int)(spinSpeed * 2f);
		if (grounded)
		{
			if (spinSpeed > 5.5f)
			{
				audio.pitch = 0.5f + spinSpeed * 0.01f;
				audio.volume = 0f + spinSpeed * 0.02f;
			}
			else
			{
				audio.pitch = 0.5f;
				audio.volume = 0f;
			}
			// Tilt works by tipping the world's gravity, not by pushing the ball. This sets the
			// global Physics.gravity, so every rigidbody in the scene feels it, while the vertical
			// part stays unchanged.
			UnityEngine.Vector3 tiltGravity = UnityEngine.Physics.gravity;
			tiltGravity.x = dir.x * multiplierForce;
			UnityEngine.Physics.gravity = tiltGravity;
			tiltGravity = UnityEngine.Physics.gravity;
			tiltGravity.z = dir.z * multiplierForce;
			UnityEngine.Physics.gravity = tiltGravity;
			if (rigidbody.angularVelocity == UnityEngine.Vector3.zero && rigidbody.velocity == UnityEngine.Vector3.zero)
			{
				fAsleep = true;
			}
		}
		else
		{
			// Horizontal gravity is removed in the air, so tilt cannot steer a jump or a fall.
			UnityEngine.Vector3 airGravity = UnityEngine.Physics.gravity;
			airGravity.x = 0f;
			UnityEngine.Physics.gravity = airGravity;
			airGravity = UnityEngine.Physics.gravity;
			airGravity.z = 0f;
			UnityEngine.Physics.gravity = airGravity;
			if (!ispaused)
			{
				if (AboutToDie == 0)
				{
					inAirCounter++;
				}
				// More than 10 airborne steps (about 0.2 seconds) calls KillHealth, and the
				// counter restarts, so a long fall calls it again every 11 steps.
				if (inAirCounter > 10)
				{
					thirdPersonS.KillHealth();
					inAirCounter = 0;
				}
			}
		}
		if (fAsleep)
		{
			fAsleep_timer++;
		}
		if (fAsleep_timer >= constantFixedTime)
		{
			// After 50 motionless steps the sleep effect is placed half a unit above the ball with
			// its rotation's x, y and z parts zeroed, and emission starts.
			if (fAsleep_timer == constantFixedTime)
			{
				UnityEngine.Quaternion sleepRotation = zParticleEmitter.gameObject.transform.rotation;
				sleepRotation.x = 0f;
				zParticleEmitter.gameObject.transform.rotation = sleepRotation;
				sleepRotation = zParticleEmitter.gameObject.transform.rotation;
				sleepRotation.y = 0f;
				zParticleEmitter.gameObject.transform.rotation = sleepRotation;
				sleepRotation = zParticleEmitter.gameObject.transform.rotation;
				sleepRotation.z = 0f;
				zParticleEmitter.gameObject.transform.rotation = sleepRotation;
				zParticleEmitter.gameObject.transform.position = transform.position;
				UnityEngine.Vector3 sleepPosition = zParticleEmitter.gameObject.transform.position;
				sleepPosition.y = transform.position.y + 0.5f;
				zParticleEmitter.gameObject.transform.position = sleepPosition;
				zParticleEmitter.emit = true;
			}
			// The scene light dims by 0.005 per step down to 0.255, and the snore sound starts
			// once the light drops below that level.
			if (!(DirLight.light.intensity <= 0.255f))
			{
				DirLight.light.intensity -= 0.005f;
				if (!zParticleEmitter.audio.isPlaying && !(DirLight.light.intensity >= 0.255f))
				{
					zParticleEmitter.audio.Play();
				}
			}
		}
		// Input wakes the ball: a small upward force, then the sleep state, particles, sound and
		// light intensity are reset.
		if (!input_received || !fAsleep)
		{
			return;
		}
		rigidbody.AddForce(0f, 50f, 0f);
		fAsleep = false;
		fAsleep_timer = 0;
		zParticleEmitter.emit = false;
		zParticleEmitter.audio.Stop();
		DirLight.light.intensity = oldDirIntensity;
	}

	/// <summary>
	/// Stops the timer and readouts and switches playerstate to the end sequence FixedUpdate runs.
	/// Outside the Tutorial it scores the run, updates achievements and leaderboards, and stores
	/// local bests; in the Tutorial it records the tutorial as finished.
	/// </summary>
	public virtual void LevelCompleted()
	{
		string endTime = null;
		int bestScore = 0;
		int worldAchievement = 0;
		string timeKey = null;
		string scoreKey = null;
		string unlockKey = null;
		mphscript.StopMph();
		mphobj.guiText.enabled = false;
		timescript.StopTimer();
		timerobj.guiText.enabled = false;
		GUIBolla.guiTexture.enabled = false;
		levelEndCounter = 1;
		// From this point FixedUpdate skips all play logic and runs only the end-sequence counter,
		// which starts from the 5 set below.
		playerstate = waitingForLoad;
		levelEndCounter = 5;
		fAsleep = false;
		fAsleep_timer = 0;
		audio.Pause();
		// Copies the final clock text; it starts fully transparent and FixedUpdate fades it in
		// after step 180.
		ENDTIME.guiText.text = timescript.guiText.text;
		ENDTIME.guiText.material.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
		ENDTIME.guiText.enabled = true;
		endTime = ENDTIME.guiText.text;
		if (GameController.ActualWorld != (int)Worlds.Tutorial)
		{
			// Packs the finished time in the same format as pScore, then subtracts it from the
			// target, so a positive value means the target was beaten. For example, target 12345
			// and a time of 1'20''.00 (12000) give 345, beating it by 3.45 seconds.
			subScore += GUITimer.minutes * 10000;
			subScore += GUITimer.seconds * 100;
			subScore += GUITimer.fraction;
			subScore = GameController.pScore[GameController.ActualLevel - 1][GameController.ActualWorld] - subScore;
			UnityEngine.PlayerPrefs.SetInt("NumSvL", GameController.HydrogenLeft);
			if (subScore > 0)
			{
				if (thirdPersonS.levelCompleteSound)
				{
					GUIEndlevelOK.guiTexture.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
					GUIEndlevelOK.guiTexture.enabled = true;
					UnityEngine.AudioSource.PlayClipAtPoint(thirdPersonS.levelCompleteSound, MainCam.transform.position, 2f);
				}
				if (GameController.openFeint.isUserLoggedIn())
				{
					GameController.openFeint.UnlockAchievement(achl);
				}
				if (GameController.openFeint.isUserLoggedIn())
				{
					GameController.openFeint.SubmitHighScore(subScore, endTime, codestring, false);
				}
				unlockKey = GameController.WorldStrings[GameController.ActualWorld] + GameController.ActualLevel + "_unlocked";
				UnityEngine.PlayerPrefs.SetInt(unlockKey, 1);
				float worldProgress = 0f;
				// World progress counts levels 1, 2, 6, 7 and 8, adding 20 for each unlocked one,
				// so all five give 100. Levels 3 to 5 are skipped, matching the next-track order
				// in OnGUI.
				for (int level = 1; level < 9; level++)
				{
					switch (level)
					{
					default:
						unlockKey = GameController.WorldStrings[GameController.ActualWorld] + level + "_unlocked";
						if (UnityEngine.PlayerPrefs.GetInt(unlockKey) == 1)
						{
							worldProgress += 20f;
						}
						break;
					case 3:
					case 4:
					case 5:
						break;
					}
				}
				worldAchievement = GameController.OFAWcode[0][GameController.ActualWorld];
				if (GameController.openFeint.isUserLoggedIn())
				{
					GameController.openFeint.UpdateAchievement(worldAchievement, worldProgress, true);
				}
			}
			else if (thirdPersonS.levelUncompleteSound)
			{
				GUIEndlevelBAD.guiTexture.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
				GUIEndlevelBAD.guiTexture.enabled = true;
				UnityEngine.AudioSource.PlayClipAtPoint(thirdPersonS.levelUncompleteSound, MainCam.transform.position, 2f);
			}
			// Local best scores and times are stored per world and level under keys built from the
			// world name and level number.
			scoreKey = GameController.WorldStrings[GameController.ActualWorld] + GameController.ActualLevel + "_score";
			timeKey = GameController.WorldStrings[GameController.ActualWorld] + GameController.ActualLevel + "_time";
			bestScore = UnityEngine.PlayerPrefs.GetInt(scoreKey);
			// Finishing while the dizzy effect is still running unlocks an achievement and removes
			// the effect.
			if (isDrunk > 0 && isDrunk < 502)
			{
				if (GameController.openFeint.isUserLoggedIn())
				{
					GameController.openFeint.UnlockAchievement(958452);
				}
				isDrunk = 0;
				if (DrunkB)
				{
					UnityEngine.Object.Destroy(DrunkB);
					DrunkB = new UnityEngine.GameObject();
				}
				if (DrunkB2)
				{
					UnityEngine.Object.Destroy(DrunkB2);
					DrunkB2 = new UnityEngine.GameObject();
				}
			}
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first finish on a track is
			// always saved. After that, a save needs a higher margin over the target, even a
			// negative one.
			if (subScore > bestScore || bestScore == 0)
			{
				UnityEngine.PlayerPrefs.SetInt(scoreKey, subScore);
				UnityEngine.PlayerPrefs.SetString(timeKey, ENDTIME.guiText.text);
			}
		}
		else
		{
			UnityEngine.AudioSource.PlayClipAtPoint(thirdPersonS.levelCompleteSound, MainCam.transform.position, 2f);
			UnityEngine.PlayerPrefs.SetInt("HasFinishedTutorial", 1);
		}
		System.GC.Collect();
		audio.Pause();
	}

	/// <summary>
	/// Exponential smoothing: each call moves lowPassValue a fixed fraction, LowPassFilterFactor,
	/// toward the new sample and returns the result, so it must be called once per reading to keep
	/// its timing.
	/// </summary>
	public virtual UnityEngine.Vector3 LowPassFilterAccelerometer(UnityEngine.Vector3 newSample)
	{
		lowPassValue = UnityEngine.Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor);
		return lowPassValue;
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; it tags the object as
	/// Player.
	/// </summary>
	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	/// <summary>
	/// Multiplying by mass makes the change in velocity independent of BallMass: with mass 2 and
	/// theforce 10, a force of 20 is applied along direzione.
	/// </summary>
	public virtual void SuperSpeed(UnityEngine.Vector3 direzione, float theforce)
	{
		rigidbody.AddForce(direzione * theforce * rigidbody.mass);
	}

	/// <summary>
	/// Ignores its argument and stops the ball completely, then puts the rigidbody to sleep until a
	/// force or collision wakes it.
	/// </summary>
	public virtual void SuperBreak(object theforce)
	{
		rigidbody.velocity = UnityEngine.Vector3.zero;
		rigidbody.angularVelocity = UnityEngine.Vector3.zero;
		rigidbody.Sleep();
	}

	/// <summary>
	/// Same as SuperBreak: the argument is ignored and the ball is stopped and put to sleep.
	/// </summary>
	public virtual void SuperAirBreak(object theforce)
	{
		rigidbody.velocity = UnityEngine.Vector3.zero;
		rigidbody.angularVelocity = UnityEngine.Vector3.zero;
		rigidbody.Sleep();
	}

	/// <summary>
	/// Same calculation as SuperSpeed: the force is scaled by mass so every ball gets the same
	/// acceleration.
	/// </summary>
	public virtual void SuperBoost(UnityEngine.Vector3 direzione, float theforce)
	{
		rigidbody.AddForce(direzione * theforce * rigidbody.mass);
	}

	/// <summary>
	/// Window callback for tutorial cards. It draws every card whose flag is 1, and the button
	/// moves each of those flags to 2, then unpauses and restores normal time and physics stepping.
	/// </summary>
	public virtual void tutorialWin(int windowID)
	{
		if (tutStarted == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(164f, 61f, 152f, 93f), (UnityEngine.Texture)UnityEngine.Resources.Load("tutball"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 160f, 320f, 160f), "To control the ball, gently tilt the device.");
		}
		if (tutHud == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(38f, 12f, 409f, 71f), (UnityEngine.Texture)UnityEngine.Resources.Load("tuthud"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 85f, 320f, 160f), "Up in the left corner, the pause button, touching the top right corner will instantly calibrate.");
		}
		if (tutCheck == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(165f, 61f, 150f, 90f), (UnityEngine.Texture)UnityEngine.Resources.Load("tutcheck"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 150f, 320f, 140f), "Life is better with it. The ball will restart from here.");
		}
		if (tutCurve == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(208f, 51f, 64f, 64f), UnityEngine.GameObject.Find("BalloonCurveDanger").guiTexture.texture);
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 105f, 320f, 140f), "This means that you have to be ready for a tight curve. Slow down and bend the device accordingly.");
		}
		if (tutHole == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(208f, 51f, 64f, 64f), UnityEngine.GameObject.Find("BalloonHoleDanger").guiTexture.texture);
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 105f, 320f, 140f), "This advice means you need to press one of the jump buttons to cross the gap in the track !");
		}
		if (tutSlope == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(208f, 51f, 64f, 64f), UnityEngine.GameObject.Find("BalloonSlopeDanger").guiTexture.texture);
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 105f, 320f, 140f), "You can get a lot of speed riding down the slopes, try to keep your ball straight the whole way !");
		}
		if (tutDanger == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(208f, 61f, 64f, 64f), UnityEngine.GameObject.Find("BalloonGenericDanger").guiTexture.texture);
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 120f, 320f, 140f), "Right after this advice may follow any kind of danger. Be prepared !");
		}
		if (tutTimeBonus == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(176f, 58f, 128f, 92f), (UnityEngine.Texture)UnityEngine.Resources.Load("tutime"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 150f, 320f, 140f), "This clocks give you 1 or 5 seconds !");
		}
		// The button returns true only on the frame it is released; until then the game stays
		// paused.
		if (!UnityEngine.GUI.Button(new UnityEngine.Rect(130f, 220f, 220f, 44f), "OK, LET'S ROLL!", hudscript.blueStyle))
		{
			return;
		}
		if (tutStarted == 1)
		{
			tutStarted++;
		}
		if (tutHud == 1)
		{
			tutHud++;
		}
		if (tutCheck == 1)
		{
			tutCheck++;
		}
		if (tutCurve == 1)
		{
			tutCurve++;
		}
		if (tutHole == 1)
		{
			tutHole++;
		}
		if (tutSlope == 1)
		{
			tutSlope++;
		}
		if (tutDanger == 1)
		{
			tutDanger++;
		}
		if (tutTimeBonus == 1)
		{
			tutTimeBonus++;
		}
		// Clears both pause flags together, because OnGUI's pause menu checks ispaused without
		// ispausedtutorial.
		ispaused = false;
		ispausedtutorial = false;
		UnityEngine.Time.timeScale = 1f;
		UnityEngine.Time.fixedDeltaTime = 1f / constantFixedTime * UnityEngine.Time.timeScale;
	}

	/// <summary>
	/// Window callback for the intro banner. It shows a series of one-line messages chosen by how
	/// many intro steps remain, with different series for challenges, signed-in players, offline
	/// players and the Tutorial.
	/// </summary>
	public virtual void levelNameWin(int windowID)
	{
		string timeKey = null;
		string localBest = null;
		// The local best is read only for worlds below Tutorial when not signed in, the only case
		// that displays it. A missing key reads as an empty string and becomes "not set yet".
		if (GameController.ActualWorld < (int)Worlds.Tutorial && !GameController.OFLoggedIn)
		{
			timeKey = GameController.WorldStrings[GameController.ActualWorld] + GameController.ActualLevel + "_time";
			localBest = UnityEngine.PlayerPrefs.GetString(timeKey);
			if (localBest == string.Empty)
			{
				localBest = "not set yet";
			}
		}
		// The world and track name shows from 1350 steps left until the window closes at 1450.
		if (animtimer >= 27 * constantFixedTime)
		{
			UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), GameController.WorldStrings[GameController.ActualWorld] + " - " + trackname_gui);
		}
		string rankSuffix = null;
		if (GameController.ActualWorld < (int)Worlds.Tutorial)
		{
			if (GameController.ChallengeActive)
			{
				if (animtimer >= 22 * constantFixedTime && animtimer < 27 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), UnityEngine.PlayerPrefs.GetString("IncomingChallengeUser") + " challenged you");
				}
				if (animtimer >= 8 * constantFixedTime && animtimer < 22 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0 * GameController.multipw, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Time to beat:" + UnityEngine.PlayerPrefs.GetString("IncomingChallengeTime"));
				}
			}
			else if (GameController.OFLoggedIn)
			{
				// Ordinal suffix: last two digits from 11 to 13 take "th", otherwise the last
				// digit picks it. For example, 112 gives "th", 121 gives "st", 22 gives "nd" and 3
				// gives "rd".
				if (GameController.PlayerRank > 0)
				{
					rankSuffix = null;
					string lastTwoDigits = null;
					string rankText = GameController.PlayerRank.ToString();
					string lastDigitText = rankText.Substring(rankText.Length - 1, 1);
					int lastDigit = int.Parse(lastDigitText);
					if (rankText.Length > 1)
					{
						lastTwoDigits = rankText.Substring(rankText.Length - 2, 2);
						if (int.Parse(lastTwoDigits) < 11 || int.Parse(lastTwoDigits) > 13)
						{
							switch (lastDigit)
							{
							case 1:
								rankSuffix = "st";
								break;
							case 2:
								rankSuffix = "nd";
								break;
							case 3:
								rankSuffix = "rd";
								break;
							default:
								rankSuffix = "th";
								break;
							}
						}
						else
						{
							rankSuffix = "th";
						}
					}
					else
					{
						switch (lastDigit)
						{
						case 1:
							rankSuffix = "st";
							break;
						case 2:
							rankSuffix = "nd";
							break;
						case 3:
							rankSuffix = "rd";
							break;
						default:
							rankSuffix = "th";
							break;
						}
					}
				}
				// Signed-in series: rank from 1100 to 1349 steps left, personal record from 800 to
				// 1099, and world record from 400 to 799.
				if (animtimer >= 22 * constantFixedTime && animtimer < 27 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Your Rank: " + GameController.PlayerRank + rankSuffix);
				}
				if (animtimer >= 16 * constantFixedTime && animtimer < 22 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0 * GameController.multipw, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Your Record: " + GameController.PlayerScore);
				}
				if (animtimer >= 8 * constantFixedTime && animtimer < 16 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0 * GameController.multipw, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "World Record: " + GameController.firstOnActualTrackScore);
				}
			}
			else
			{
				// Offline series: target time from 1100 to 1349 steps left, then local best from
				// 400 to 1099.
				if (animtimer >= 22 * constantFixedTime && animtimer < 27 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Target Time: " + tracktarget_gui);
				}
				if (animtimer >= 8 * constantFixedTime && animtimer < 22 * constantFixedTime)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Local Best: " + localBest);
				}
			}
		}
		else
		{
			// Tutorial or higher worlds: two fixed messages from 400 to 1099 steps left;
			// tracktarget_gui is not set for the Tutorial in Start, so it adds nothing there.
			if (animtimer >= 16 * constantFixedTime && animtimer < 22 * constantFixedTime)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Time to learn !");
			}
			if (animtimer >= 8 * constantFixedTime && animtimer < 16 * constantFixedTime)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 15 * GameController.multiph, 360 * GameController.multipw, 40 * GameController.multiph), "Get Ready !" + tracktarget_gui);
			}
		}
	}

	/// <summary>
	/// Plays a clip at a world position through a temporary object, so the sound is not tied to the
	/// ball's own AudioSource and can overlap the rolling sound.
	/// </summary>
	public virtual UnityEngine.AudioSource PlayAudioClip(UnityEngine.AudioClip clip, UnityEngine.Vector3 position, float volume)
	{
		UnityEngine.GameObject audioObject = new UnityEngine.GameObject("One shot audio");
		audioObject.transform.position = position;
		UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)audioObject.AddComponent(typeof(UnityEngine.AudioSource));
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.Play();
		// Destroys the temporary object once the clip's length has passed, which stops the sound
		// and frees the object.
		UnityEngine.Object.Destroy(audioObject, clip.length);
		return audioSource;
	}
}
