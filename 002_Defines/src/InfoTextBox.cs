/*
 * Sets and commits the text of the first T3DynamicFont found on this object or its children when
 * it wakes.
 */
using UnityEngine;

public class InfoTextBox : MonoBehaviour {
     T3DynamicFont labelText;
    
    void Awake()
    {
        labelText = GetComponentInChildren<T3DynamicFont>();
    }

    public void SetText(string text)
    {

        labelText.text = text;
        labelText.Commit();
    }
}
