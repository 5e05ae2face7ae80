using UnityEngine;

/**
 * Submits a score / unlocks an achievement to OpenFeint
 * from a test scene.
 * 
 * Setup: Create an appropriate leadership/achievement on the OpenFeint
 *      website beforehand. Copy it's respective ID into the "submit score"
 *      and "submit achievement" buttons below.
 */
public class OpenFeintTest : MonoBehaviour {
    private OpenFeintFacade openFeint;
    
    // Start is called at the beginning of play
    void Start () {
        // Created in Start because OnGUI calls methods on this field every frame.
        openFeint = new OpenFeintFacade();
    }
    
    // OnGUI is called periodically by Unity to draw
    // onto the screen using a very simple API
    void OnGUI() {

        // Your OpenFeint developer credentials
        string appID = null;
        string appKey = null;
        string appSecret = null;
        string productKey = null;

        // Testing parameters - Replace with your own leaderboard/achievement IDs
        string testLeaderboardID = null;
        int testScore = 42;
        int testAchievementID = 1337;
        
        
        // Button to initialize OpenFeint using the credentials above
        GUI.enabled = appID != null
                      && appKey != null
                      && appSecret != null
                      && productKey != null
                      && !openFeint.isInitialized();
        // When disabled, the label reports status: logged in wins over initialized, and the error
        // text shows only when credentials are missing before initialization.
        if(GUI.Button(new Rect(10,10,300,80),
                      GUI.enabled
                        ? "Initialize OpenFeint"
                        : openFeint.isUserLoggedIn()
                            ? "OpenFeint Initialized"
                            : openFeint.isInitialized()
                                ? "Initializing..."
                                : "Error: Provide OpenFeint login data" ))
        {
            openFeint.Init(
                appID,
                appKey,
                appSecret,
                productKey,
                1);
        }

        // Button to open the OpenFeint dashboard
        GUI.enabled = openFeint.isUserLoggedIn();
        if(GUI.Button(new Rect(10,110,300,80),
            "Open OpenFeint Dashboard"))
        {
            openFeint.OpenDashboard();
        }
        
        // Button to submit a test score
        GUI.enabled = GUI.enabled && !(testLeaderboardID == null);
        if(GUI.Button(new Rect(10,210,300,80),
            "Submit score ("+testScore+") to "+testLeaderboardID))
        {
            openFeint.SubmitScore(testLeaderboardID, testScore);
        }
        
        // Button to unlock a test achievement
        GUI.enabled = openFeint.isUserLoggedIn();
        if(GUI.Button(new Rect(10,310,300,80),
            "Submit achievement ("+testAchievementID+") to OpenFeint"))
        {
            openFeint.SubmitAchievement(testAchievementID);
        }
        
        // Resetting GUI.enabled before OnGUI returns keeps the disabled state of the last buttons
        // from carrying into other controls drawn this frame.
        GUI.enabled = true;
    }
}
