/*
 * On start, fills a help panel. It loads the PLAYER_TWO texture from the shared help asset bundle
 * into the background sprite and puts four tutorial strings into the panel's InfoTextBox children.
 */
using UnityEngine;

public class PlayerSecondHelp : MonoBehaviour
{
    public exSprite _bg;

    InfoTextBox[] textArray;


    // Use this for initialization
    void Start()
    {
        // Children come back in hierarchy order, which decides which box gets which string. At
        // least four boxes are needed.
        textArray = transform.GetComponentsInChildren<InfoTextBox>();    // 컴포넌트 배열얻기
        SetBgSprite();
        setTextPlayerTwoInfo();
    }


    void setTextPlayerTwoInfo()
    {
        textArray[0].SetText(StringData.dicTutorial[300019].GetDesc());
        textArray[1].SetText(StringData.dicTutorial[300020].GetDesc());
        textArray[2].SetText(StringData.dicTutorial[300021].GetDesc());
        textArray[3].SetText(StringData.dicTutorial[300022].GetDesc());
    }

    public void SetBgSprite()
    {
        Texture2D texture = (Texture2D)SharedData.wwwAssetHelp.assetBundle.Load("PLAYER_TWO");
        _bg.renderer.material.mainTexture = texture;
        _bg.Commit();
     
    }
}
