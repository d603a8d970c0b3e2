/*
 * Shows the player's tickets as five ticket-or-blank sprites plus a countdown or surplus label,
 * polling shared data every frame. CalcTicketCount sums the counts of inventory rows with item
 * type 93 into SharedData.iTicket. Update redraws the sprites whenever that total changes. Below
 * five tickets, it also refreshes the timer once per second and asks the cache service for ticket
 * info when the countdown reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HomeTopTicket : MonoBehaviour 
{
	public static HomeTopTicket _this;
	
	public List<exSprite>	_listTicket;
	
	public T3DynamicFont	_dfontTime;
	
	Texture2D				_texTicket;
	Texture2D				_texTicketBlank;
	
	float				_fTimeTick;
	
	int					_iLastTicket;		// 최근 총 티켓 수
	
	void Start () 
	{
		_this				= this;
		
		// Starting at -1 makes the first Update redraw the sprites for any nonnegative total.
		_iLastTicket		= -1;
		
		CalcTicketCount();
	}
	
	public void Update()
	{
		if (5 > SharedData.iTicket)
		{	
			_fTimeTick		+= Time.deltaTime;
			if (1.0f <= _fTimeTick)
			{	
				int iTimeSec		= SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
				
				DrawTime(iTimeSec);

				// Subtracting one rather than zeroing keeps the fractional remainder, so ticks
				// stay aligned to whole seconds.
				_fTimeTick--;

				// 0 이하면 티켓 갱신
				if (0 >= iTimeSec)
				{
					// This request repeats every second for as long as the countdown stays at or
					// below zero.
					BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo2(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
				}
			}
		}
		
		// 보유 티켓이 변경 되었으면
		if (_iLastTicket != SharedData.iTicket)
		{
			_iLastTicket		= SharedData.iTicket;
			DrawTicket();
		}
	}
	
	public void DrawTicket()
	{
		// 0 ~ nowTicket 까지 티켓 표시
		for (int i=0; i<5; i++)
		{
			if (i < SharedData.iTicket)
			{
				AMisc.SetImage(_listTicket[i], "home_top_ticket_ticket");
			}
			else
			{
				AMisc.SetImage(_listTicket[i], "home_top_ticket_blank");
			}
		}
	}
	
	void DrawTime(int iTimeSec)
	{
		if (5 == SharedData.iTicket)
		{	// 시간 출력은 보류
			AMisc.SetTextDynamic(_dfontTime, "+0");
		}
		else if (5 < SharedData.iTicket)
		{	// 보유 티켓이 5개 초과면 + 보유 수 - 5 출력
			int iHaveTicket		= SharedData.iTicket - 5;
			if (10000 < iHaveTicket)
			{	// 보유 개수가 1만개 초과면 9999 출력.
				iHaveTicket		= 9999;
			}
			
			AMisc.SetTextDynamic(_dfontTime, string.Format("+{0}", iHaveTicket.ToString("n0")));
		}
		else
		{	// 시간 계산
			
			// 티켓 갱신주기 마이너스 처리
			iTimeSec			= Mathf.Max(0, iTimeSec);
			int iMin		= iTimeSec / 60;
			// For example, 125 seconds gives 2 and 5, shown as 02:05.
			int iSec		= iTimeSec % (60);
			
			AMisc.SetTextDynamic(_dfontTime, string.Format("{0:00}:{1:00}", iMin, iSec));
		}
	}
	
	#region Func
	
	public static void CalcTicketCount()
	{
		SharedData.iTicket		= 0;
		
		var		list			= from row in SharedData.listInven
			where 93 == row.sItemType
				select row;
		
		List <Defines.STInven>	listTicket	= list.ToList();
		
		for (int i=0; i<listTicket.Count; i++)
		{
			SharedData.iTicket += listTicket[i].sItemCount;
		}
		
		if (null != _this)
		{
			int iTimeSec		=  SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
			_this.DrawTime(iTimeSec);
		}
	}
	
	#endregion
	
	public static void DeDestroy()
	{
		_this	= null;
	}
}
