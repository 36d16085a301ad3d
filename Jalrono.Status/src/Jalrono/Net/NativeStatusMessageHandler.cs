namespace Jalrono.Net
{
	//Class wrapper
	public unsafe delegate void NativeStatusMessageHandler(Jalrono.ApiLF.EStatusSource.ID eSource, Jalrono.ApiLF.EStatusMessage.ID eMsg, sbyte* pcSourceName, sbyte* pcMessage, int iValue, void* pvContext);
}
