/*
 * Scrolls the renderer's main texture each frame, setting its offset to elapsed time times
 * scrollSpeed on X, Y or both.
 */
using UnityEngine;

public class MaterialOffsetChange : MonoBehaviour {

    public Renderer rend;

    public bool Xaxis = false;
    public bool Yaxis = false;

    public bool DownToTop;

    float Xoffset;
    float Yoffset;
    public float scrollSpeed = 0.5F;

    void Start() {
        rend = GetComponent<Renderer>();
    }

    void Update() {

        // With both axes set, DownToTop has no effect. With Y alone and DownToTop set, time 4 at
        // speed 0.5 gives a Y offset of -2.
        if (Yaxis && Xaxis) {
            Xoffset = Time.time * scrollSpeed;
            Yoffset = Time.time * scrollSpeed;
        }

        else if (Xaxis) {
            Xoffset = Time.time * scrollSpeed;
        }

        else if (Yaxis) {
            if (DownToTop){
                Yoffset = (Time.time * scrollSpeed)* -1;
            }
            else{
                Yoffset = Time.time * scrollSpeed;
            }
        }

        rend.material.SetTextureOffset("_MainTex", new Vector2(Xoffset, Yoffset));
    }
}
