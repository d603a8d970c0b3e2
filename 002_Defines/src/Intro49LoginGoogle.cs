/*
 * Stores the intro reference and logs the step; no next state is set.
 */
using UnityEngine;

public class Intro49LoginGoogle {
    private static SIntro _intro;    
    
    public static void Visible(SIntro intro) {
        _intro = intro;

        Debug2.Log("Intro49LoginGoogle");
    }
    
    
    ~Intro49LoginGoogle() {
        _intro = null;
    }    
    
}
