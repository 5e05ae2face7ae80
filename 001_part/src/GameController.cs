/*
 * Holds the game's settings, screen scale factors, online-account flags, shop text, level tables
 * and service handles in public static fields, so any script can reach them without a reference to
 * this component. Awake keeps the object alive across scene loads. Start creates the three
 * services, derives scale factors from the screen size, fills the shop with offline text and
 * calibrates the accelerometer. It then either loads saved settings or, on the first run, seeds
 * the defaults. OnApplicationQuit writes the changed settings back to PlayerPrefs and disposes
 * what Start created, so it depends on Start having run.
 */
using UnityEngine;
using System;
using System.Collections; 
using System.Collections.Generic;

[System.Serializable]
public class GameController : MonoBehaviour
{
	public static float Smoothing;
	public static int PhysMat;
	public static float CalibX;
	public static float CalibZ;
	public static int PlayerActualSpeed; 
	
	/// <summary>
	/// CameraTilt and CameraTiltBolInt mirror each other because PlayerPrefs stores ints, not
	/// bools: the bool is saved as 1 or 0 at quit and rebuilt in Start, where any nonzero value
	/// counts as true.
	/// </summary>
	public static bool CameraTilt = true;
	public static int CameraTiltBolInt = 1;
	/// <summary>
	/// These initial values are what the first launch writes to PlayerPrefs; later launches replace
	/// them with the saved values.
	/// </summary>
	public static float Sensib = 30;
	public static float CamSensib = 20;
	public static float BallMass = 20;
	public static float SoundLevel = 1;
	public static float MusicLevel = 0.5f;
	public static bool OFHasFriends;   
	public static bool OFLoggedIn; 
	public static bool OFReLoggedIn;
	public static bool OFApproved;
	public static bool ChallengeActive = false; 
	public static bool PURE = true;
	public static int TotUnviewedChallenges;
	public static int TotUnviewedMessages;
	public static int TotPendingFriends;
	public static string OFplayername;
	public static string OFplayerID;
	public static int PlayerRank;
	public static string PlayerScore;
	public static int PlayerGlobalRank;
	public static string UserImageUrl;
	public static string firstOnActualTrackName;
	public static string firstOnActualTrackScore;
	bool OFSearchFriend;
    public static string NewsUrl = "http://www.news.example/data/denews.txt";
	public static string ChallengeSender;
	public static int OFScoresMaxPages = 40;
	public static int numScorePage = 1;
	public static bool challengeLaunched;
	public static bool hasStartedImgDownload;
	public static Texture2D smartDeviceLoadPic;
	public static string longString = "User is offline";
	public static string shortString = string.Empty;
	public static string myString;
	public static string[] incomingChallengeKeys = new string[4];
	public static string[] outgoingChallengeKeys = new string[4];
	
	
	/// <summary>
	/// The quaternion is set only by CalibrateAccelerometerByQuaternion; the matrix and invertedZ
	/// are set by CalibrateAccelerometer, which is the one Start calls.
	/// </summary>
	public static Quaternion calibrationQuaternion;
	public static Matrix4x4 calibrationMatrix;
	public static bool invertedZ;
	public static bool invertedCTRLiPad;
	
	public static bool oniPad;
	public static bool fourthGen;
	/// <summary>
	/// Scale of the screen against a 480x320 baseline, set in Start; it stays 1 on screens that
	/// match neither device test.
	/// </summary>
	public static float multipw;
	public static float multiph;
	public static int ActualLevel = 1;
	public static int ActualWorld;
	public static string[] WorldStrings = new string[6];
	public static int loginOffset;
	public static int FirstLaunch;
	public static int hasBoughtLitTank;
	public static int hasBoughtMedTank;
	public static int hasBoughtHiTank;
	public static int hAutoRefill = 1;
	public static int alwaysChooseBall = 1;
	/// <summary>
	/// These defaults match what the first launch seeds into PlayerPrefs: NumTvL 5000, NumSvL 100
	/// and Sfxtc 100.
	/// </summary>
	public static int TotalHydrogen = 5000;
	public static int MaxHydrogen = 100000;
	public static int HydrogenLeft = 100;
	public static int forceFeedbackEnabled = 1;
	public static int hTankCapacity = 100;
	public static int numDjLeft = 5;
	public static int numAbLeft = 25;
	public static float contentScaleFactor = 1.0f;
	public static int lockScreenRotation;
	public static int allowSmoothing;
	public static bool samsungTablet;
	public static OpenFeintFacade openFeint;
	public static Vibrator vibration;
	public static AdMobGoogle adManager;
	
	public bool adStarted;
	
	/// <summary>
	/// Ten slots each, matching Start's loop over indices 0 to 9, which fills every slot with
	/// offline placeholder text.
	/// </summary>
	public static string[] priceShopItems = new string[10];
	public static string[] titleShopItems = new string[10];
	public static string[] descrShopItems = new string[10];
	
	/// <summary>
	/// Eight rows of five names; OFALcode, OFLBcode and pScore below share the same 8-by-5 shape,
	/// while OFAWcode has a single row of five.
	/// </summary>
	public static string[][] altName = new string[][] {
		new string[] { "Symmetry", "Choices", "Ice park", "Easypeezy", "Magnetic Fields" },
		new string[] { "Where To?", "Urban", "Snow balls", "The Dragon", "Speed Lanes" },
		new string[] { "Bonus Freak", "Parking Lot", "Northern", "Get Down", "Metro Station" },
		new string[] { "Carousel", "The Jungle", "Winter Mills", "Tricky Slopes", "Elevators" },
		new string[] { "Broken Road", "Traffic", "Harder and Harder", "Spiral Course", "Static Orbit" },
		new string[] { "Dunes", "City Escape", "Snow Storm", "Great Wall", "Zero Gravity" },
		new string[] { "Mellow Yellow", "Lot of Lots", "Extreme Challenge", "Cobra", "Pushing Aliens" },
		new string[] { "Carousel Inferno", "Heavy Traffic", "Final Course", "Longest Trip", "Back on Earth" }
	};
	
	public static int[][] OFAWcode = new int[][] {
		new int[] { 141013, 162973, 162983, 958442, 198594 }
	};
	public static int[][] OFALcode = new int[][] {
		new int[] { 205703, 206343, 206423, 958402, 833362 },
		new int[] { 205953, 206353, 206433, 1630572, 833372 },
		new int[] { 205993, 206363, 206443, 198634, 867142 },
		new int[] { 206293, 206373, 206463, 198644, 867602 },
		new int[] { 206303, 206383, 206473, 198654, 867612 },
		new int[] { 206313, 206393, 206483, 958412, 867622 },
		new int[] { 206323, 206403, 206493, 958422, 867632 },
		new int[] { 206333, 206413, 206503, 958432, 867662 }
	};
	public static string[][] OFLBcode = new string[][] {
		new string[] { "117443", "126413", "177593", "736377", "644724" },
		new string[] { "117463", "152713", "177603", "1145357", "644734" },
		new string[] { "117473", "152723", "177613", "117383", "645384" },
		new string[] { "117483", "152733", "177623", "117393", "645394" },
		new string[] { "117493", "152763", "177633", "117403", "645404" },
		new string[] { "117503", "152803", "177643", "735567", "645414" },
		new string[] { "117513", "152813", "177653", "735597", "645424" },
		new string[] { "117523", "152823", "177663", "735607", "645434" }
	};
	public static int[][] pScore = new int[][] {
		new int[] { 10000, 23000, 20000, 10000, 20000 },
		new int[] { 20000, 30000, 10000, 10000, 30000 },
		new int[] { 10000, 30000, 20000, 13000, 40000 },
		new int[] { 13000, 30000, 33000, 13000, 43000 },
		new int[] { 30000, 30000, 33000, 30000, 50000 },
		new int[] { 33000, 33000, 40000, 20000, 40000 },
		new int[] { 40000, 43000, 40000, 23000, 50000 },
		new int[] { 23000, 43000, 50000, 33000, 60000 }
	};
	int startupcounter;
	public static GameController AppInstance;
	
	/// <summary>
	/// Keeps this object across scene loads, so OnApplicationQuit still runs and saves the settings
	/// after the first scene is gone.
	/// </summary>
	void  Awake (){    
    UnityEngine.Object.DontDestroyOnLoad(this);    
	}
	
	void Start()
	{
		Debug.Log("OpenFeint trying to initialize");
		
		// The handles are static, so a second controller's Start would replace them and the
		// earlier objects would never be disposed.
		openFeint = new OpenFeintFacade();
		
		openFeint.Init("Mad O Ball 3D Universal", "YOUR_PRODUCT_KEY", "YOUR_PRODUCT_SECRET", "YOUR_APP_ID", 3);
		
		adManager = new AdMobGoogle();
		adManager.Init("YOUR_ADMOB_ID", string.Empty);
		adStarted = true;
		
		ActualWorld = (int)Worlds.East;
		

		
		Debug.Log ("DDD screen width: " + Screen.width + " height: " + Screen.height); 
		
		// Device classes come from exact pixel sizes, and both flags can be set at once: an
		// 800x580 screen gets fourthGen from its width and oniPad from its height.
		if (Screen.width == 800 || Screen.width == 848 || Screen.width == 854 || Screen.width == 960) // 800 per iPhone4, 848 per iPad2, 854 per ZTE_v9, 960 per HTC One V
			fourthGen = true;
	  	// True when the width is at least 976, when the height is 1024, 976, 580 or 1004, or when
	  	// the width is 580.
	  	if (Screen.width >= 976 || Screen.width == 1024 || Screen.height == 1024 || Screen.height == 976 || Screen.width == 976 || Screen.width == 1280 || Screen.width == 1004 || Screen.height == 580 || Screen.width == 580 || Screen.height == 1004) //976 is de ipad finale, 1280 per SAMSUNG_GT-P7510, 1004 per HTC Nexus One, 580 iPhone4configCIO
				oniPad = true;

		// Locks play to landscape and keeps the screen awake for the whole session.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;



		
		// Runs on every start, overwriting any shop text saved in PlayerPrefs until real store
		// data replaces it.
		for (int b = 0; b < 10; b++)
		{
		PlayerPrefs.SetString("Item"+b+"Price", "Price");
		PlayerPrefs.SetString("Item"+b+"Title", "Network not reachable");
		PlayerPrefs.SetString("Item"+b+"Descr", "Can't connect to the iTunes Store, check your internet connection");
		priceShopItems[b] = "NA";
		titleShopItems[b] = "Network not reachable";
		descrShopItems[b] = "Can't connect to the iTunes Store, check your internet connection";
		}
		
		// Example: 1024x768 gives multipw 1024/480 ≈ 2.133, multiph 768/320 = 2.4 and loginOffset
		// 4; a height of 752 also sets samsungTablet.
		if (oniPad) {
			multipw = Screen.width/480f;
			multiph = Screen.height/320f;
			if (Screen.height == 752)
				samsungTablet = true;
			loginOffset = 4;
			Debug.Log ("multipw: " + multipw + " multiph: " + multiph); 
		}
		else {
			multipw = 1;
			multiph = 1;
			loginOffset = 7;
		}
		

		
		// This block runs after the oniPad branch, so it wins: the same scale formula applies, but
		// loginOffset becomes 2 even when oniPad is set. For example, 960x640 gives 2 and 2.
		if (fourthGen) {
			multipw = Screen.width/(480f);
			multiph = Screen.height/320f;
			loginOffset = 2;
		}
		
		WorldStrings[3] = "East";WorldStrings[0] = "South"; WorldStrings[1] = "West"; WorldStrings [2] = "North"; WorldStrings[4] = "OuterSpace"; WorldStrings[5] = "Tutorial";
		
		// GetInt returns 0 for a missing key, so a fresh install takes the else branch, and that
		// branch sets FirstLaunch to 1 for the next start.
		FirstLaunch = PlayerPrefs.GetInt("FirstLaunch");
		
		// Takes whatever tilt the device has at this moment as the neutral pose.
		CalibrateAccelerometer();
		
		if (FirstLaunch == 1)
		{
		CamSensib = PlayerPrefs.GetFloat("CamSensi");
		// If the key is missing it is written as 30 and Sensib keeps its current value.
		if (PlayerPrefs.HasKey("Sensit"))
		Sensib = PlayerPrefs.GetFloat("Sensit", 30);
		else
		PlayerPrefs.SetFloat("Sensit", 30); 
		// These reads have no default, so an absent key yields 0; PhysMat is never seeded here, so
		// it reads 0 unless the key was saved earlier.
		BallMass = PlayerPrefs.GetFloat("BallMass");
		Smoothing = PlayerPrefs.GetFloat("Smoothing");
		CameraTiltBolInt = PlayerPrefs.GetInt("CameraTiltBolInt");
		PhysMat = PlayerPrefs.GetInt("PhysMat");
		// NumSvL is read twice, and the later read, which has no default, decides HydrogenLeft;
		// once the key is seeded, both reads return the same number.
		HydrogenLeft = PlayerPrefs.GetInt("NumSvL", 100);
		TotalHydrogen = PlayerPrefs.GetInt("NumTvL", 5000);
		hTankCapacity = PlayerPrefs.GetInt("Sfxtc", 100);
		HydrogenLeft = PlayerPrefs.GetInt("NumSvL");
		hAutoRefill = PlayerPrefs.GetInt("hAR", 1);
		forceFeedbackEnabled = PlayerPrefs.GetInt("ffE");
			
		if (CameraTiltBolInt != 0)
		CameraTilt = true;
		else CameraTilt = false;
		} else 
		{
        // The first run seeds every setting plus locked worlds, so later launches find the keys
        // they read above.
        PlayerPrefs.SetFloat("CamSensi", CamSensib);
		PlayerPrefs.SetFloat("Sensit", Sensib);
		PlayerPrefs.SetFloat("BallMass", BallMass);
		PlayerPrefs.SetFloat("Smoothing", Smoothing);
	    PlayerPrefs.SetInt("CameraTiltBolInt", CameraTiltBolInt);
		PlayerPrefs.SetInt("unlocked_Tutorial", 0);
		PlayerPrefs.SetInt("unlocked_East", 0);
		PlayerPrefs.SetInt("unlocked_South", 0);
		PlayerPrefs.SetInt("unlocked_West", 0);
		PlayerPrefs.SetInt("unlocked_North", 0);
		PlayerPrefs.SetInt("FirstLaunch", 1);
		PlayerPrefs.SetInt("NumSvL", 100);
		PlayerPrefs.SetInt("NumTvL", 5000);
		PlayerPrefs.SetInt("Sfxtc", 100);
		PlayerPrefs.SetInt("ffE", 1);
		}
		
		vibration = new Vibrator();
		vibration.Init();
		
	}
	
	/// <summary>
	/// Builds the rotation that turns (0,0,-1) into the current reading and stores its inverse.
	/// Multiplying a later reading by it maps the calibration pose back to (0,0,-1): a device lying
	/// flat reads (0,0,-1), which gives the identity.
	/// </summary>
	public void CalibrateAccelerometerByQuaternion()
	{
		var accelerationSnapshot = Input.acceleration;
		var rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);
		calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
	}
	
	/// <summary>
	/// Meaningful only after CalibrateAccelerometerByQuaternion has run; Start calibrates only the
	/// matrix.
	/// </summary>
	public Vector3 FixAccelerationByQuaternion(Vector3 acceleration)
	{
		var fixedAcceleration = calibrationQuaternion * acceleration;
		return fixedAcceleration;
	}
	
	/// <summary>
	/// Same rotation as the quaternion version, packed into a matrix with zero translation and unit
	/// scale and then inverted.
	/// </summary>
	public void CalibrateAccelerometer() {
     var accelerationSnapshot = Input.acceleration;
     var rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);
     calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1,1,1)).inverse;
	 
	 // Index 0 is m00 in Unity's column-major order. A flat device gives the identity, so m00 is 1
	 // and invertedZ is false; m00 turns negative when the calibration rotation swings the x axis
	 // past 90 degrees.
	 if (calibrationMatrix[0] >= 0) 
		 invertedZ = false;
	 else
		invertedZ = true; 

	}
 
	/// <summary>
	/// MultiplyVector ignores translation, so only the calibration rotation is applied to the
	/// reading.
	/// </summary>
	public Vector3 FixAcceleration(Vector3 accelerator) {
     var fixedAcceleration = calibrationMatrix.MultiplyVector(accelerator);
     return fixedAcceleration;
	}
	
	/// <summary>
	/// As a coroutine it only waits one frame and does nothing on pause or resume.
	/// </summary>
	public IEnumerator OnApplicationPause () {
		yield return null;
	}
	
	void  OnApplicationQuit (){ 
		
	    // Saves the same keys that Start loads when FirstLaunch is 1.
	    PlayerPrefs.SetFloat("CamSensi", CamSensib);
		PlayerPrefs.SetFloat("Sensit", Sensib);
		PlayerPrefs.SetFloat("BallMass", BallMass);
		PlayerPrefs.SetFloat("Smoothing", Smoothing);
		
		if (CameraTilt )
		CameraTiltBolInt = 1;
		else 
		CameraTiltBolInt = 0;
		
	    PlayerPrefs.SetInt("CameraTiltBolInt", CameraTiltBolInt);
		PlayerPrefs.SetInt("NumTvL", TotalHydrogen);
		PlayerPrefs.SetInt("NumSvL", HydrogenLeft);
		PlayerPrefs.SetInt("Sfxtc", hTankCapacity);
		PlayerPrefs.SetInt("ffE", forceFeedbackEnabled);
		
		// Disposes the services created in Start; the next line nulls the static handle.
		openFeint.Dispose();
		
		// Start creates openFeint, adManager and vibration; only adManager is checked for null.
		if (adManager != null)
		adManager.Dispose();
		
		vibration.Dispose();
		
		GameController.AppInstance = null;

	}
	
}
