/*
 * Reacts to a scored catch by playing a particle effect, running an achievements check and passing
 * the points to both the on-screen UI and the level data. The first enabled instance is reachable
 * through a static field.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManagerDogCatch : MonoBehaviour {

    //Static Var;
    public static GameManagerDogCatch staticscript_gameManagerDC;

    public ParticleSystem mParticleSys_scoreEffect;
    // Use this for initialization
    private void OnEnable()
    {
        if (staticscript_gameManagerDC == null)
        {
            staticscript_gameManagerDC = this;
        }
    }

    private void OnDisable()
    {
        if (staticscript_gameManagerDC != null)
        {
            staticscript_gameManagerDC = null;
        }
    }

    void Start () {
        // The effect is stopped at start so it only shows once ScoreGot plays it.
        mParticleSys_scoreEffect.Stop();
    }

    public void ScoreGot(int _value)
    {
        mParticleSys_scoreEffect.Play();
        AchievementsHandler.myScript.CheckSwipeBall();
        UIHandler.Instance.OnScoreIncrement(_value, string.Empty);

        LevelData.Instance.OnScoreIncrement(_value);
    }

    public void LevelWin()
    {

    }

}
