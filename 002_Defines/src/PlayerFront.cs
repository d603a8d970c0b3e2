/*
 * Component that holds one player record on its GameObject.
 */
using UnityEngine;

public class PlayerFront : MonoBehaviour 
{
    public Defines.STPlayer _stPlayer;
}
