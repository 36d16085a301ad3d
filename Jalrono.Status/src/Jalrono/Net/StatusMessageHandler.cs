using Jalrono.Net;

namespace Jalrono.Net
{
	//Class wrapper
	public delegate void StatusMessageHandler(Jalrono.Net.EStatusSource eSource, Jalrono.Net.EStatusMessage eMsg, string sSourceName, string sMessage, int iValue);
}
