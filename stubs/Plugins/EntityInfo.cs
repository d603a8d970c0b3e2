// Stand-in for the SpotGamer web portal SDK's request details (user type, token, id, page).
namespace SpotGamer
{
	public class EntityInfo
	{
		public int userType;
		public string AuthToken;
		public string userID;
		public string PageName;
	}
}
