using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The pitch of the squad screen: eighteen SquadPlayer objects, the eleven starters placed by the
/// formation and the bench beside it (layout by SquadFieldUtil). _listFieldGo, _listFieldScr and
/// _listPlayerField share one order: starters 0..10, then the substitutes.
/// </summary>
public class SquadField : MonoBehaviour
{
	public class STSquadFieldPlayer
	{
		public Defines.STPlayer	_stPlayer;
		public GameObject		_go;
		public int				_iTeamFormatIdx;
		public int				_iType1Index;			// position-ability index of the cell
		public int				_iType2Index;			// cell, line * 5 + seq; -1 on the bench
		public int				_iType2IndexX;
		public int				_iType2IndexY;
		public int				_iType2X;
		public int				_iType2Y;
		public Vector3			_vecTargetPosition;
		public float			_fDistance;
	}

	public const int	FIELD_PLAYER_MAX	= 18;

	static GameObject	_goPrefabPlayer		= null;

	public List<GameObject>		_listFieldGo		= new List<GameObject>();
	public List<SquadPlayer>	_listFieldScr		= new List<SquadPlayer>();
	[HideInInspector]
	public List<STSquadFieldPlayer>	_listPlayerField	= new List<STSquadFieldPlayer>();

	SquadFieldUtil				_scrSquadFieldUtil	= new SquadFieldUtil();

	public static void DeDestroy()
	{
		_goPrefabPlayer = null;
	}

	void Awake()
	{
		if (FIELD_PLAYER_MAX <= _listFieldGo.Count)
			return;

		if (null == _goPrefabPlayer)
			_goPrefabPlayer = (GameObject)Resources.Load("Prefab/Squad/SquadPlayer");

		_listFieldGo.Clear();
		_listFieldScr.Clear();
		for (int i = 0; i < FIELD_PLAYER_MAX; ++i)
		{
			GameObject go = (GameObject)Instantiate(_goPrefabPlayer);
			go.name = "Player" + i;
			T3BaseObject.SetParent(go, gameObject, new Vector3(0f, -450f, -50f - 10f * i));
			_listFieldGo.Add(go);
			_listFieldScr.Add(go.GetComponent<SquadPlayer>());
		}
	}

	// Places the players of the line-up; objects left without a player are hidden.
	public void SetField(Defines.E_LINEUP eLineUp, vsmMatchFormation.FmtFormation fmtFormation, List<Defines.STPlayer> listPlayer)
	{
		_scrSquadFieldUtil.SetSquadField(eLineUp, ref _listFieldGo, ref _listPlayerField, fmtFormation, listPlayer);
		SortByObject();
	}

	// Re-lays the starters by one of SquadFieldUtil's formation tables.
	public void SetFieldFormation(int iFormationIndex, Defines.E_LINEUP eLineUp)
	{
		_scrSquadFieldUtil.SetSquadFieldFormation(ref _listPlayerField, iFormationIndex, eLineUp);
	}

	void SortByObject()
	{
		_listPlayerField.Sort((a, b) => _listFieldGo.IndexOf(a._go).CompareTo(_listFieldGo.IndexOf(b._go)));
		for (int i = 0; i < _listFieldGo.Count; ++i)
			_listFieldGo[i].SetActive(null != _listPlayerField.Find(row => row._go == _listFieldGo[i]));
	}

	// Slides every player from where it stands to its cell.
	public void MoveIn(float fDelay)
	{
		for (int i = 0; i < _listPlayerField.Count; ++i)
		{
			Vector3 vec = _listPlayerField[i]._vecTargetPosition;
			iTween.MoveTo(_listPlayerField[i]._go, iTween.Hash("x", vec.x, "y", vec.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart,
				"delay", fDelay + 0.03f * i, "time", 0.4f));
		}
	}

	public void SetFieldPosition()
	{
		for (int i = 0; i < _listPlayerField.Count; ++i)
			_listPlayerField[i]._go.transform.localPosition = _listPlayerField[i]._vecTargetPosition;
	}

	public void SetButton(int iTag)
	{
		for (int i = 0; i < _listPlayerField.Count; ++i)
			_listPlayerField[i]._go.GetComponent<SquadPlayer>().SetButton(iTag);
	}

	// Copies of the players with the line-up slot each now holds on the field.
	public List<Defines.STPlayer> GetLineUpPlayers(Defines.E_LINEUP eLineUp)
	{
		List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();
		for (int i = 0; i < _listPlayerField.Count; ++i)
		{
			Defines.STPlayer stPlayer = _listPlayerField[i]._stPlayer.Clone();
			stPlayer.SetTeamFormation(eLineUp, _listPlayerField[i]._iTeamFormatIdx);
			listPlayer.Add(stPlayer);
		}
		listPlayer.Sort((a, b) => a.GetTeamFormationIdx(eLineUp).CompareTo(b.GetTeamFormationIdx(eLineUp)));
		return listPlayer;
	}

	public STSquadFieldPlayer Find(ulong ui64PlayerID)
	{
		return _listPlayerField.FirstOrDefault(row => row._stPlayer.ui64PlayerID == ui64PlayerID);
	}
}
