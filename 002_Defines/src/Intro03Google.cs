/*
 * Shows the Google prefab under the intro object. After about 2.8 seconds it destroys its own
 * object and moves the intro to the effect state; Visible and OnDestroy both reset the static
 * timer.
 */
using UnityEngine;

public class Intro03Google : MonoBehaviour {    
    static float _fTime;
    
    void OnDestroy() {
        _fTime = 0;
    }
    
    public static void Visible(SIntro intro) {
        GameObject goPrefabIntroLogo = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Title/Google"));
        T3BaseObject.SetParent(goPrefabIntroLogo, intro.gameObject);
        _fTime = 0;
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
