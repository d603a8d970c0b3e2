/*
 * Fixed item ids of the two one-time items, 88001 and 88002.
 */
namespace Defines
{
	public enum ItemID
	{
		OneTimeAdVideo = 88001,
		OneTImeAdOfferWall = 88002,
	}
}
