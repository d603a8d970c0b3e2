using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CupSeason
{
	public EfficientAdapter _adapterSeason		= new EfficientAdapter();
	
	public void Init()
	{
		T3ListViewShuttleVertical listview = GameObject.Find("SCup/L/ListSeason").GetComponent<T3ListViewShuttleVertical>();
		listview.SetAdapter(_adapterSeason);
		_adapterSeason.SetScrollView(listview);
		// The list starts hidden and without a scroll listener, and it is shown elsewhere.
		_adapterSeason.GetScrollView().RemoveListener();
		
		_adapterSeason.GetScrollView().gameObject.SetActive(false);
	}
	
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// 시즌 내에서 가지는 탭별 데이타
		/// </summary>
		private List<Defines.STCupMatchInfo>			_listMatch;
		/// <summary>
		/// 모든 시즌 데이타
		/// </summary>
		private Dictionary<int, Defines.STCupInfo> _dicCup = new Dictionary<int, Defines.STCupInfo>();
		#region Method
		
		/// <summary>
		/// Clearing here also empties the list the caller passed to SetData, since the same
		/// instance is held.
		/// </summary>
		public void OnDestroy()
		{
			_listMatch.Clear();
		}
		
		public void SetData(ref List<Defines.STCupInfo> listCup, ref List<Defines.STCupMatchInfo> listCupMatch)
		{
			_dicCup.Clear();
			
			// 모든 시즌 정리
			for (int i = 0; i < listCup.Count; i++)
			{
				Defines.STCupInfo stCup = listCup[i];
				// Dictionary.Add throws on a duplicate iGAMESID, so every cup in listCup must have
				// a distinct ID.
				_dicCup.Add(stCup.iGAMESID, stCup);
			}
			
			// 시즌 전체 기록 리스트
			_listMatch = listCupMatch;
		}
		
		/// <summary>
		/// 전체 데이터의 리스트 개수를 반환한다.
		/// </summary>
		/// <remarks>
		/// 들어온 자료에 따라 결과는 달라지므로 반드시 오버라이딩 해주어야한다.
		/// </remarks>
		/// <returns></returns>
		public override int getCount()
		{
			// SetData must have run first, or _listMatch is null.
			return _listMatch.Count;
		}
		
		/// <summary>
		/// 한 화면에 렌더될 수 있는 최대 개수를 반환한다.
		/// </summary>
		/// <remarks>
		/// 10이상의 값이 요구되나 높을수록 부하가 높아지기에 10이상인 지점에서 적당한 수를 설정한다.
		/// N_SCROLL_05 문서를 참조할 것
		/// </remarks>
		public override int getShuttleCount()
		{
			return 9;
		}
		
		/// <summary>
		/// 끝에서 몇개 전에 미리 로딩할 것인지를 지정. 
		/// 이 값을 높일수록 리스트에 최초로 보여지는 값을 보여줄 때 걸리는 시간은 높아지나, 리스트의 끝에도달해서 추가 로딩하는 값을 묘사할 때 걸리는 프로시저를 줄일 수 있다.
		/// 화면에 1~3개의 값이 추가 되던가 하는 현상을 개선해준다.
		/// ScrollView N_SCROLL_05 문서를 참조할 것
		/// 기본값은 1
		/// </summary>
		/// <remarks>
		/// 가질 수 있는 값은 아래와 같다.
		/// 1 ~ getShuttleCount() / 2
		/// 만약 한 화면에 9개의 Cell을 가질 수 있다면, ShuttleSeekJump는 가질 수 있는 값이 1~4이다.
		/// </remarks>
		public override int getShuttleSeekJump()
		{
			return 1;
		}
		
		/// <summary>
		/// Shuttle 리스트 뷰의 넓이
		/// </summary>
		public override int getShuttleWidth()
		{
			return 70;
		}
		
		public override void Complete()
		{
			AMisc.Progress(false, true);
		}
			
		/// <summary>
		/// Shuttle 뷰 모델을 생성하고 반환한다.
		/// </summary>
		/// <remarks>
		/// Shuttle 뷰 모델을 따로 가지는 이유는 2가지 이다.
		/// Ⅰ. 뷰 모델의 종류에 따라
		/// Ⅱ. Shuttle 과 함께 사용되는 AlignType 에 영향을 받는다.
		/// N_SCROLL_05 문서를 참조할 것
		/// </remarks>
		public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
		{
			if (null == goProto)
			{
				// The loaded prefab is written back through ref so later shuttles reuse it instead
				// of loading again.
				goProto = (GameObject) Resources.Load("prefab/Cup/CellSeason");
			}
			
			GameObject goView = (GameObject) GameObject.Instantiate(goProto);
			goView.name = "Cell" + iShuttleIdx;
			return goView;
		}
		
		/// <summary>
		/// 넘어온 view 모델에 값을 세팅한다.
		/// </summary>
		public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			string strCell = "Cell" + iShuttleIdx;
			
			// Cells alternate between bar_1 and bar_2 by shuttle index, for example index 0 uses
			// bar_1 and index 1 uses bar_2.
			AMisc.SetImage(strCell, string.Format("Images/Cup/bar_{0}",  1 + (iShuttleIdx % 2)), false);
			
			// The cell background is set before the lookup, so a match whose cup is unknown keeps
			// its background while its other fields are not rewritten.
			Defines.STCupMatchInfo stMatch = _listMatch[iPosition];
			
			if (!_dicCup.ContainsKey(stMatch.iGamesID))
			{
				yield return null;
				yield break;
			}
			
			Defines.STCupInfo stCup = _dicCup[stMatch.iGamesID];
			
			string strname = string.Empty;
			
			// A games type not listed leaves strname empty, so the image path becomes
			// "Images/Cup/".
			switch (stCup.eGAMESTYPE)
			{
				case Defines.E_GAMESTYPE.AMA3LGCUP:
				case Defines.E_GAMESTYPE.AMA2LGCUP:
				case Defines.E_GAMESTYPE.AMA1LGCUP:
					strname = "ama_m";
					break;
				case Defines.E_GAMESTYPE.PROLGCUP:
					strname = "procup_m";
					break;
				case Defines.E_GAMESTYPE.FREECUP:
					strname = "greencup_m";
					break;
				case Defines.E_GAMESTYPE.SILVERCUP:
					strname = "yellowcup_m";
					break;
				case Defines.E_GAMESTYPE.GOLDCUP:
					strname = "redcup_m";
					break;
				case Defines.E_GAMESTYPE.CHAMPIONCUP:
					strname = "purplecup_m";
					break;
			}

			AMisc.SetImage(strCell + "/1cell", "Images/Cup/" + strname, false);

			AMisc.SetTextDynamic(strCell + "/2font", stMatch.iDayOfSeason + "Day");

			string strRank = string.Empty;

			switch (stMatch.iRank)
			{
				case 1 :
					AMisc.SetImage(strCell + "/3cell", "Images/Cup/winner", false);
					break;
				case 2:
					AMisc.SetImage(strCell + "/3cell", "Images/Cup/runnerup", false);
					break;
				default:
					// Ranks above 2 show the size of the round reached as 2^rank, so rank 3 shows
					// "8" and rank 4 shows "16".
					strRank = ((int)Mathf.Pow(2, stMatch.iRank)).ToString();
					AMisc.SetImage(strCell + "/3cell", "Images/Cup/round", false);
					break;
			}

			AMisc.SetTextDynamic(strCell + "/3cell/font", strRank);
			
			AMisc.SetTextDynamic(strCell + "/4font", stCup.iJOINEDTEAMCOUNT.ToString("n0"));
			AMisc.SetTextDynamic(strCell + "/5font", stMatch.iWinCount.ToString());
			AMisc.SetTextDynamic(strCell + "/6font", stMatch.iPkWinCount.ToString());

			T3Time timeStart = new T3Time(stCup.iSTARTDATE);
			T3Time timeEnd = new T3Time(stCup.iENDDATE);
			string strDate = string.Empty;

			// If start and end fall on the same day, only the end time is shown. In the same month
			// the end shows month.day and time. Otherwise the full end date is printed on the
			// second line.
			if ((timeStart.Year == timeEnd.Year) && (timeStart.Month == timeEnd.Month) && (timeStart.Day == timeEnd.Day))
			{
				strDate = string.Format("{0}. {1:00}.{2:00} {3:00}:{4:00}\n~ {5:00}:{6:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Hour, timeEnd.Minute);
			}
			else if ((timeStart.Year == timeEnd.Year) && (timeStart.Month == timeEnd.Month) && (timeStart.Day != timeEnd.Day))
			{
				strDate = string.Format("{0}. {1:00}.{2:00} {3:00}:{4:00}\n~ {5:00}.{6:00} {7:00}:{8:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Month, timeEnd.Day, timeEnd.Hour, timeEnd.Minute);
			}
			else
			{
				strDate = string.Format("{0}. {1:00}.{2:00} {3:00}:{4:00}\n{5}. {6:00}.{7:00} {8:00}:{9:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Year, timeEnd.Month, timeEnd.Day, timeEnd.Hour, timeEnd.Minute);
			}

			AMisc.SetTextDynamic(strCell + "/7font", strDate);

			yield return null;
		}
		
		/// <summary>
		/// 리스트에서 밖으로 사라질 때 그 시점에 해야 하는 행위를 담는다.
		/// 연출과 함수에서 지정한 시점에서 작동한다.
		/// </summary>
		public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
		
		#endregion Method
	}
}
