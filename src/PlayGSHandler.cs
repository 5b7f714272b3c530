/*
 * Wraps Google Play Game Services sign-in, leaderboards and achievements, and keeps a "SignInBtn"
 * label in step with the sign-in state. If a leaderboard or achievements screen is requested while
 * signed out, the request starts authentication and sets a pending flag. The success handler then
 * opens the pending screens, refreshes the label and clears the flags. A failure just clears the
 * flags. Handlers are attached while the component is enabled.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class PlayGSHandler : MonoBehaviour
{
    [SerializeField]
    private string ClientID;

    [SerializeField]
    private string LeaderBoardID;

    public string[] AchievementIDs;

    /// <summary>
    /// The setter lets other code replace the cached instance. Otherwise the getter finds it in the
    /// scene on demand.
    /// </summary>
    static PlayGSHandler _instance = null;
    public static PlayGSHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayGSHandler)) as PlayGSHandler;
            }
            return _instance;
        }
        set { _instance = value; }

    }

    void Start()
    {
        // Invoke looks the method up by name after 2 seconds, so renaming SetSigninText stops that
        // label refresh without any compile error.
        PlayGameServices.init(ClientID, true, true, true);
        Invoke("SetSigninText", 2);

    }

    /// <summary>
    /// These are pending-request flags set while signed out, not sign-in states.
    /// </summary>
    private bool isLeaderBoardLoggedIn = false;
    private bool isAchievementsLoggedIn = false;


    void OnEnable()
    {
        // Pairs with OnDisable, so a disabled object receives no authentication callbacks.
        GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
    }

    void HandleauthenticationFailedEvent(string obj)
    {
        Debug.Log("PlayGames Authentication failed");
        isLeaderBoardLoggedIn = false;
        isAchievementsLoggedIn = false;

    }

    void HandleauthenticationSucceededEvent(string obj)
    {
        Debug.Log("PlayGames Authentication successful");
        // If both flags are set, both screens are opened.
        if (isLeaderBoardLoggedIn)
        {
            ShowLeaderBoard();
        }
        if (isAchievementsLoggedIn)
        {
            ShowAchievements();

        }

        SetSigninText();

        // The flags are cleared only after showing, so each request is replayed at most once per
        // authentication.
        isLeaderBoardLoggedIn = false;
        isAchievementsLoggedIn = false;
    }

    public void SetSigninText()
    {
        // Find runs on each call. The found object must carry a Text component or GetComponent
        // returns null.
        if (GameObject.Find("SignInBtn"))
        {
            if (PlayGameServices.isSignedIn())
            {
                GameObject.Find("SignInBtn").GetComponent<Text>().text = "Sign Out";
            }
            else
            {
                GameObject.Find("SignInBtn").GetComponent<Text>().text = "Sign In";
            }
        }
    }

    void OnDisable()
    {
        GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
    }

    public void AuthenticatePlayer()
    {
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
    }

    public void SignInOut()
    {
        // Signing in updates the label later, through the success handler. Signing out updates it
        // right away.
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
            
        }
        else
        {
            PlayGameServices.signOut();
            if (GameObject.Find("SignInBtn"))

            {

                GameObject.Find("SignInBtn").GetComponent<Text>().text = "Sign In";
            }
        }

    }


    void ShowLeaderBoards()
    {
        if (PlayGameServices.isSignedIn())
            PlayGameServices.showLeaderboards();
        else
        {
            AuthenticatePlayer();
            // This shares the single-leaderboard flag, so after authentication the handler opens
            // LeaderBoardID's board through ShowLeaderBoard.
            isLeaderBoardLoggedIn = true;

        }
    }

    public void ShowLeaderBoard()
    {
        if (PlayGameServices.isSignedIn())
            PlayGameServices.showLeaderboard(LeaderBoardID);
        else
        {
            AuthenticatePlayer();
            isLeaderBoardLoggedIn = true;

        }

    }

    public void SubmitScore(long score)
    {
        // Submits to LeaderBoardID with an empty tag, without checking sign-in first.
        PlayGameServices.submitScore(LeaderBoardID, score, string.Empty);
    }

    public void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
            PlayGameServices.showAchievements();
        else
        {
            AuthenticatePlayer();
            isAchievementsLoggedIn = true;
        }
    }

    public void UnlockAchievement(string id)
    {
        PlayGameServices.unlockAchievement(id, true);
    }

    public void UnlockAchievements()
    {
        // Only logs.
        Debug.Log("UnlockAchievements");
    }

}
