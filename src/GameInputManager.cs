using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a static reference to the first enabled instance; disabling any instance clears it.
/// </summary>
public class GameInputManager : MonoBehaviour {
    public static GameInputManager staticscript_gameInput;
    private void OnEnable() {
        if (staticscript_gameInput == null) {
            staticscript_gameInput = this;
        }
    }
    private void OnDisable() {
        if (staticscript_gameInput != null) {
            staticscript_gameInput = null;
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Input(string _input)
    {
        switch (_input)
        {
            case "Retry":
                // Retry reloads the level being played.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
        }
    }

}
