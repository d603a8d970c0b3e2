using System.Collections.Generic;

/// <summary>
/// Nicknames shown on the top of player cards, by license number; a card without one shows none.
/// </summary>
public class CardNickname
{
	Dictionary<int, string>	_dicNickname	= new Dictionary<int, string>();

	public void SetNickname(int iLicenseNumber, string strNickname)
	{
		_dicNickname[iLicenseNumber] = strNickname;
	}

	public string GetNickname(int iLicenseNumber)
	{
		string strNickname;
		return _dicNickname.TryGetValue(iLicenseNumber, out strNickname) ? strNickname : string.Empty;
	}
}
