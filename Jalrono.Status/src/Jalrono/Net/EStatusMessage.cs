namespace Jalrono.Net
{
	//Class wrapper
	public enum EStatusMessage : int
	{
		Progress_DelayStop = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 5), //Delay with message id "stop" (=updating). Actual status is proceeding but not jet updated e.g. application shall not shut down. waiting anymore
		Progress_DelayStart = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 4), //Delay with message id "start" (waiting). Actual status is not proceeding but come total to a halt. But status can be updated.
		Progress_Finished = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 3), //Finished
		Progress_Step = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 2), //Progress with message ID "step". Iteration display or x from x images step display.
		Progress_Value = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 1), //Progress with message ID "value". The total count of something must be known.
		Progress_Init = ((int) Jalrono.Net.EStatusMsgGrp.Progress | 0), //Initialziation progress
		PROGRESS = (int) Jalrono.Net.EStatusMsgGrp.Progress, PROGRESS_INIT = Progress_Init, PROGRESS_SETVALUE = Progress_Value, PROGRESS_STEP = Progress_Step, PROGRESS_FINISH = Progress_Finished,
		Warning = ((int) Jalrono.Net.EStatusMsgGrp.Text | 7), //Warning. Something might not have worked as expected.
		Fatal = ((int) Jalrono.Net.EStatusMsgGrp.Text | 6), //Fatal error message (-> exit programm)
		Exception = ((int) Jalrono.Net.EStatusMsgGrp.Text | 5), //Exception
		Assertion = ((int) Jalrono.Net.EStatusMsgGrp.Text | 4), //Assertion
		Assert = Assertion,
		Error = ((int) Jalrono.Net.EStatusMsgGrp.Text | 3), //Error message
		QuickInfo = ((int) Jalrono.Net.EStatusMsgGrp.Text | 2), //Info quickly deletes
		Info = ((int) Jalrono.Net.EStatusMsgGrp.Text | 1), //Info text
		None = 0, //Undefined message
		Debug = (int) Jalrono.Net.EStatusMsgGrp.Text, //Message just for debug versions, remove in release version
	}
}
