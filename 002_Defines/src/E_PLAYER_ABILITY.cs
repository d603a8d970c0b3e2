// Indexes of STPlayer.aiAbValues (Defines.E_PLAYER_AB_TYPE) read by the automatic designation
// (SquadDesignation): MEN_LEADERSHIP, OFF_SHOOT, TEC_HEADING, TEC_TECHNIQUE, OFF_PASS, TEC_CROSS.
public enum E_PLAYER_ABILITY
{
	ALL = 19,
	torrent = 0,
	heading = 13,
	balance = 14,
	pass = 1,
	cross = 15,
}
