namespace Jalrono.Net
{
	//Class wrapper
	public enum EStatusSource : int
	{
		ACG_RMSE = 3276802, //0x00320002 (sub source RMSE) see /c EACalibParam32StatusSrcSub
		ACG_Iteration = 3276801, //0x00320001 (sub source Iteration) see /c EACalibParam32StatusSrcSub
		ACG_Stage = 3276800, //0x00320000 (main source and sub source Stage) see /c EACalibParam32StatusSrcSub
		MC_AcceptedModels = 3211267, //0x00310003 (sub source "Accepted models") see /c EMultiCalibParamStatusSrcMain and /c EMultiCalibParamStatusSrcSubEntry
		MC_Status = 3211266, //0x00310002 (sub source "Status") see /c EMultiCalibParamStatusSrcMain and /c EMultiCalibParamStatusSrcSubEntry
		MC_CreatingModelProgress = 3211265, //0x00310001 (sub source "Creating model progress") see /c EMultiCalibParamStatusSrcMain and /c EMultiCalibParamStatusSrcSubEntry
		MC_CalibrationProgress = 3211264, //0x00310000 (sub source "Calibration progress") see /c EMultiCalibParamStatusSrcMain and /c EMultiCalibParamStatusSrcSubEntry
		App = 4099, //0x00001003 (message has been created in the application (e.g.LFLumenRT) context)
		Compute = 4098, //0x00001002 (message has been created by compute module. e.g.dehaze)
		CameraDriver = 4097, //0x00001001 (message has been created by the camera driver)
		ECG_CameraServer = CameraDriver,
		API_GrayCapture = 2, //0x00000002 (message has been created by the API in gray scale mode)
		API = 1, //0x00000001 (message has been created by the API)
		Unknown = 0, //0x00000000 (source is unknown)
		Camera = 4096, //0x00001000 (message has been created by the camera (e.g. int corrupt at acquisition...))
	}
}
