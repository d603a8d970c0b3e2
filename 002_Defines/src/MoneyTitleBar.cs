using System.Linq;
using UnityEngine;

/// <summary>
/// Home asset bar: DP, FP, GP and the match-ticket count.
/// </summary>
public class MoneyTitleBar : MonoBehaviour
{
	public T3DynamicFont	_dfontDP;
	public T3DynamicFont	_dfontFP;
	public T3DynamicFont	_dfontGP;
	public T3DynamicFont	_dfontTicket;

	public void SetDPCountNumber(int iDP)
	{
		AMisc.SetTextDynamic(_dfontDP, iDP.ToString("n0"));
	}

	public void SetFPCountNumber(int iFP)
	{
		AMisc.SetTextDynamic(_dfontFP, iFP.ToString("n0"));
	}

	public void SetGPCountNumber(int iGP)
	{
		AMisc.SetTextDynamic(_dfontGP, iGP.ToString("n0"));
	}

	public void SetTicketCountNumber(int iTicket)
	{
		AMisc.SetTextDynamic(_dfontTicket, iTicket.ToString());
	}

	// Sums the ticket items of the inventory into SharedData.iTicket and shows it.
	public void CalcTicketCount()
	{
		SharedData.iTicket = SharedData.listInven.Where(row => (int)Defines.E_ITEMTYPE.TICKET == row.sItemType).Sum(row => (int)row.sItemCount);
		SetTicketCountNumber(SharedData.iTicket);
	}
}
