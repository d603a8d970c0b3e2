/*
 * Builds and fills a player card from a left or right prefab inside a parent object.
 * InstantiatePrefab loads both prefabs on first use, stores the player in the static _stPlayer,
 * and clones one prefab; the clone's Start later reads that static field and passes it to Set. The
 * player must therefore be stored before the clone's Start runs. DeDestroy clears the statics so
 * the next call reloads both prefabs.
 */
using UnityEngine;

public class Mom : MonoBehaviour
{
    public exSprite _sprPhoto;
    public exSprite _sprPos;
    public exSprite _sprPoten;
    public exSprite _sprFlag;
    public T3DynamicFont _fontName;

    public static GameObject _goPrefabL = null;
    public static GameObject _goPrefabR = null;
    public static Defines.STPlayer _stPlayer = null;

    public static void DeDestroy()
    {
        _stPlayer = null;

        _goPrefabL = null;
        _goPrefabR = null;
    }

    public static void InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        // Only the left prefab is checked, so both are reloaded together whenever it is null.
        if (null == _goPrefabL)
        {
            _goPrefabL = Resources.Load("Prefab/Schedule/MomL") as GameObject;
            _goPrefabR = Resources.Load("Prefab/Schedule/MomR") as GameObject;
        }

        // aParam[0] must be a bool and aParam[1] an STPlayer, or these casts throw.
        bool bIsLeft = (bool)aParam[0];
        _stPlayer = (Defines.STPlayer)aParam[1];

        if (bIsLeft)
        {
            GameObject go = Object.Instantiate(_goPrefabL) as GameObject;
            T3BaseObject.SetParent(go, goParent, new Vector3(-460, 210, -10));
        }
        else
        {
            GameObject go = Object.Instantiate(_goPrefabR) as GameObject;
            T3BaseObject.SetParent(go, goParent, new Vector3(460, 210, -10));
        }
    }

    // Use this for initialization
    void Start ()
    {
        Set(_stPlayer);
    }

    public void Set(Defines.STPlayer stPlayer)
    {
        AMisc.SetPhotoByWeb(_sprPhoto, "rs"+stPlayer.iResID);

        // The {0:00} format pads to two digits, so a cost level of 3 gives "card_level03".
        AMisc.SetImage(_sprPoten, string.Format("Images/Card/card_level{0:00}", stPlayer.iCostLevel));
        AMisc.SetImage(_sprPos, "squad_player_position_" + stPlayer.GetPosAbName());
        AMisc.SetImage(_sprFlag, string.Format("Images/Squad/squad_player_nation_{0:00}", (int)stPlayer.ePlayerNationID));

        AMisc.SetTextDynamic(_fontName, stPlayer.GetPlayerName());
    }
}
