/*
 * Clears shared data and runs a garbage collection when this scene starts, then loads the SIntro
 * scene once the current frame ends.
 */
using UnityEngine;
using System.Collections;

public class SEmpty : MonoBehaviour {

    void Start()
    {
        SharedData.DestroySharedData();
        MemoryUtil.GC();

        Debug.Log("SEmpty Start");
        StartCoroutine(LoadIntro());
    }

    // SIntro
    IEnumerator LoadIntro()
    {
        yield return new WaitForEndOfFrame();
        Application.LoadLevel("SIntro");
    }
}
