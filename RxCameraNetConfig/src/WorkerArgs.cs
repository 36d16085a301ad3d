/*
 * What the three background workers of Form1 hand on: the item the run is for (its MAC, so the
 * update pass can select it again), the camera and card to apply, and the outcome flags the
 * completion handlers read.
 */
class WorkerArgs
{
    /// <summary>Camera address is stored in the camera (persistent) rather than for this session.</summary>
    public bool bSetPermAfter;
    /// <summary>MAC of the selected card or camera (12 hex digits).</summary>
    public string sMac;
    public CamInfo camInfo;
    public CardInfo cardInfo;
    /// <summary>The camera picks a valid address in its card's subnet itself.</summary>
    public bool bForceValid;
    /// <summary>The next update pass waits for the camera to come back with its new settings.</summary>
    public bool bWaitForNewSettings;
    public bool bUnknownFail;
    public bool bCameraInUse;
    public bool bDontUpdateAfterApply;
    public bool bAcqSuccess;
    public string sError;
    public bool bErrorWithString;
}
