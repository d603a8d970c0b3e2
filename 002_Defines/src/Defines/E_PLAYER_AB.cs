namespace Defines
{
	// Stat codes of ResponseUpgradeStat, 0x00 to 0x17 (SCard).
	public enum E_PLAYER_AB
	{
		AGE = 0,
		SPD,
		PAC,
		STA,
		PAS,
		CRS,
		CTL,
		DBL,
		SHT,
		FKC,
		PNT,
		SLD,
		HEA,
		AGG,
		RFX,
		LDS,
		CON,
		CPS,
		PER,
		INT,
		AMB,
		LOY,
		SUL,
		FAV,
	}
}
