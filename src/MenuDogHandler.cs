/*
 * Animates three menu objects in and back out. Awake records their starting positions and
 * publishes this instance statically. Each enable schedules StartMenu 0.15 seconds later, which
 * shows the particle object and runs scale and move tweens. IniPosi restores the recorded
 * positions and unit scale and hides everything, so the next enable replays the animation.
 */
using UnityEngine;

public class MenuDogHandler : MonoBehaviour {
    public static MenuDogHandler staticscript_MenuDogHandler;

    public GameObject mg_GS;
    public GameObject mg_SD;
    public GameObject mg_DAL;

    public Vector3 mv_GS;
    public Vector3 mv_SD;
    public Vector3 mv_DAL;

    public GameObject _PArticle;

    private void Awake(){
        mv_GS = mg_GS.transform.position;
        mv_SD = mg_SD.transform.position;
        mv_DAL = mg_DAL.transform.position;


        // This is assigned unconditionally, so the most recently awakened instance is the one
        // reachable statically.
        staticscript_MenuDogHandler = this;
    }

    private void OnEnable() {
        Invoke("StartMenu", 0.15f);
    }

    public void StartMenu() {
        _PArticle.SetActive(true);

        ScaleDog();
        PositionChange();
    }

    public void ScaleDog() {
        mg_GS.SetActive(true);
        mg_SD.SetActive(true);
        mg_DAL.SetActive(true);

        // mg_GS scales to 2.2 over 2.2 seconds, while the other two reach 2 in 2 seconds.
        iTween.ScaleTo(mg_DAL, iTween.Hash("x", 2, "y", 2, "time", 2, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(mg_GS, iTween.Hash("x", 2.2, "y", 2.2, "time", 2.2, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(mg_SD, iTween.Hash("x", 2, "y", 2, "time", 2, "easetype", iTween.EaseType.easeInOutSine));
    }

    public void PositionChange() {
        iTween.MoveTo(mg_DAL, iTween.Hash("x", -4.3, "y", -6.72, "z", 2.02, "time", 2, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(mg_GS, iTween.Hash("x", -6.3394, "y", -6.73, "z", 1.4955, "time", 2, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(mg_SD, iTween.Hash("x", -8.2, "y", -6.778, "z", 2.18, "time", 2, "easetype", iTween.EaseType.easeInOutSine));
    }

    public void IniPosi() {

        mg_GS.transform.position = mv_GS;
        mg_SD.transform.position = mv_SD;
        mg_DAL.transform.position = mv_DAL;

        // Scale resets to one rather than to a recorded value, unlike position.
        mg_GS.transform.localScale = Vector3.one;
        mg_SD.transform.localScale = Vector3.one;
        mg_DAL.transform.localScale = Vector3.one;


        mg_GS.SetActive(false);
        mg_SD.SetActive(false);
        mg_DAL.SetActive(false);
        _PArticle.SetActive(false);
    }
}
