/*
 * Shows a glow on at most one level button. On enable it collects the first child of each direct
 * child, in hierarchy order, and hides them all.
 */
using UnityEngine;

public class LevelSelectionGlowHandler : MonoBehaviour{
    public static LevelSelectionGlowHandler staticscript_glowHandler;

    public GameObject[] mg_glowArray;

    void OnEnable(){
        if (staticscript_glowHandler == null){
            staticscript_glowHandler = this;
        }

        SetUpArray();
    }

    void OnDisable() {
        if (staticscript_glowHandler != null){
            staticscript_glowHandler = null;
        } 
    }

    private void SetUpArray() {
        mg_glowArray = new GameObject[transform.childCount];
        int i = 0;
        foreach (Transform child in transform) {
            // Each direct child must have a child of its own, or GetChild(0) throws.
            mg_glowArray[i] = child.GetChild(0).gameObject;
            i++;
        }

        for (int i1 = 0; i1 < mg_glowArray.Length; i1++) {
            mg_glowArray[i1].SetActive(false);
        }
    }

    public void SetGlowToLevel(int _level) {
        for (int i = 0; i < mg_glowArray.Length; i++) {
            mg_glowArray[i].SetActive(false);
        }
        // _level is 1-based, so level 1 lights the first child's glow, and values outside 1 to the
        // child count throw.
        mg_glowArray[_level - 1].SetActive(true);
    }

}
