/*
 * Shows the AbleAge prefab under the intro object with the logo2 image. After about 2.8 seconds it
 * destroys its own object and moves the intro to the effect state; Visible resets the static
 * timer.
 */
using UnityEngine;

public class Intro03AbleAge : MonoBehaviour {
    
    static float _fTime;
    
    public static void Visible(SIntro intro) {
        GameObject goPrefabIntroLogo = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Title/AbleAge"));
        T3BaseObject.SetParent(goPrefabIntroLogo, intro.gameObject);
        _fTime = 0;
        AMisc.SetImage(goPrefabIntroLogo, "Images/intro/logo2", false);
    }

    void Update() {
        _fTime += Time.deltaTime;
        if (2.8 < _fTime) {
            _fTime = 0;
            GameObject.Destroy(gameObject);
            SIntro._this.SetState(SIntro.E_STATE.S05_EFFECT);
        }
    }
}
