/*
 * Slides menu panels on and off screen and then scales the play button. Awake stores each panel's
 * starting anchored position, and Start runs the entry coroutine. MenuOut returns the panels in
 * reverse order to the stored positions and shrinks the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUIAnimation : MonoBehaviour
{
    /*NOTATION:
     * 
     * Sliding In,Slide,Playbtn,InterAd glow
     * 
     * */
    public static MenuUIAnimation staticscript_menuUIAnim;

    public GameObject mg_playbtn;


    public GameObject mg_playBtnGlow;

    [Header("Slide UI Menu")]
    public SlideUI[] mscript_SlideArray;
    [Header("PositionToMove OnScreen")]
    public Vector3[] mv_uiMovePosition;

    private Vector3[] mv_iniPosi;

    private void Awake() {
        // Each panel needs a RectTransform, and mv_uiMovePosition needs at least as many entries,
        // since entry indexes it with the same i.
        mv_iniPosi = new Vector3[mscript_SlideArray.Length];
        for (int i = 0; i < mv_iniPosi.Length; i++) {
            mv_iniPosi[i] = mscript_SlideArray[i].gameObject.GetComponent<RectTransform>().anchoredPosition;
        }

    }

    private void OnEnable() {
        if (staticscript_menuUIAnim == null) {
            staticscript_menuUIAnim = this;
        }
    }

    private void OnDisable() {
        if (staticscript_menuUIAnim != null) {
            staticscript_menuUIAnim = null;
        }
    }


    // Use this for initialization
    void Start()
    {
        MenuIn(0);
    }

    public void MenuIn(float _delayIn) {
        StartCoroutine(OnEntryAnimation(_delayIn, e_MENUSTATE.Menu));
    }

    public void MenuOut(float _delayOut) {

        StartCoroutine(OnExitAnimation(_delayOut));
    }

    /// <summary>
    /// to Play the play Button and Intertitial Glow again when menu reintroduced
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayIn() {
        yield return new WaitForSeconds(0);
        iTween.ScaleTo(mg_playbtn, iTween.Hash("Scale", Vector3.one, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
        // On completion iTween calls TitleFloat on this object, whose body is empty.
        iTween.ScaleTo(mg_playBtnGlow, iTween.Hash("Scale", Vector3.one, "time", 0.25, "Delay", 0, "easetype", iTween.EaseType.linear, "OnComplete", "TitleFloat", "OnCompleteTarget", this.gameObject));

    }

    /// <summary>
    /// to Play the play Button and Intertitial Glow again when menu Exit
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayOut() {
        yield return new WaitForSeconds(0);
        iTween.ScaleTo(mg_playbtn, iTween.Hash("Scale", Vector3.zero, "time", 0.5, "easetype", iTween.EaseType.linear));
        // The glow is scaled to one here as in PlayIn, so only the play button shrinks on exit.
        iTween.ScaleTo(mg_playBtnGlow, iTween.Hash("Scale", Vector3.one, "time", 0.25, "Delay", 0, "easetype", iTween.EaseType.linear));
    }

    public void TitleFloat() {

    }

    /* In-Method Param
     * _delay      : Delay given before entry animation
     * nextState   : Menu state to swtich to once animation done
     * */
    public IEnumerator OnEntryAnimation(float _delay, e_MENUSTATE nextState) {
        // The button is collapsed before the delay so it stays hidden until PlayIn scales it back.
        mg_playbtn.GetComponent<RectTransform>().localScale = Vector3.zero;

        yield return new WaitForSeconds(_delay);
        // Panels start 0.15 seconds apart, so three panels take 0.45 seconds before the state
        // changes, then 0.75 seconds more pass before PlayIn.
        for (int i = 0; i < mscript_SlideArray.Length; i++) {
            if (nextState == e_MENUSTATE.Menu) {
                mscript_SlideArray[i].SetSlideValue(1.0f, 0.0f, mv_uiMovePosition[i]);
            }
            yield return new WaitForSeconds(0.15f);
        }
        StaticVariables.mMenuState = nextState;

        yield return new WaitForSeconds(0.75f);
        StartCoroutine(PlayIn());

    }

    public IEnumerator OnExitAnimation(float _delay) {
        yield return new WaitForSeconds(_delay);
        // The menu state is not changed on exit, and the gap between panels is 0.05 seconds.
        for (int i = mscript_SlideArray.Length - 1; i >= 0; i--) {

            mscript_SlideArray[i].SetSlideValue(1.0f, 0.0f, mv_iniPosi[i]);

            yield return new WaitForSeconds(0.05f);

        }

        StartCoroutine(PlayOut());

    }
}
