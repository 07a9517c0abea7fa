/*
 * Bundles connection settings: thread and site time limits, thread count, agent identity, login,
 * proxy flag, address, port and proxy login.
 */
namespace brilaTro
{
	struct wConnection
	{

		internal int maxThreadTime;
		internal int maxThreadNums;
		internal int maxSiteTime;
		internal string AgentID;
		internal string userID;
		internal string PassWord;
		internal bool proxy;
		internal string proxyAddress;
		internal int proxyPort;
		internal string proxyUserID;
		internal string proxyPassWord;


	}


}
