/*
 * Holds a connection and a writer but defines no request methods.
 */
namespace __OCF_PROXY__
{
	public class Cli2CMessenger
	{	
		//.... Member value
		private BaseNet _kIf;
		private COut _kOut = new COut();

		//.... Implementation
		public Cli2CMessenger (BaseNet kNet)
		{
			_kIf = kNet;
		}
	}
}
