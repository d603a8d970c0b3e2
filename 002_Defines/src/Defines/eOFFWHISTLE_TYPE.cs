/*
 * Off-whistle type codes; the only named code is OFFSIDE, 1.
 */
namespace Defines
{
	public enum eOFFWHISTLE_TYPE
	{
		OFFSIDE = 1,
	}
}
