namespace Jalrono.Net
{
	//Status message group definition
	public enum EStatusMsgGrp : int
	{
		Text = 65536, //0x00010000 (message consists of normal text)
		None = 0,
		Progress = 131072, //0x00020000 (message consists of progress information)
	}
}
