/*
 * A popup scene type whose constructor and Init method have empty bodies.
 */
using UnityEngine;

public class FieldOther : PopupScene
{
    public FieldOther()
    {
        
    }

    public void Init()
    {
    }
}
