// Stand-in for the SpotGamer web portal SDK's result type: a result code and a '|'-separated extra value.
namespace SpotGamer
{
	public class SPGResult
	{
		public string Result;
		public string ExtraValue;

		public SPGResult(string strResult, string strExtraValue)
		{
			Result = strResult;
			ExtraValue = strExtraValue;
		}
	}
}
