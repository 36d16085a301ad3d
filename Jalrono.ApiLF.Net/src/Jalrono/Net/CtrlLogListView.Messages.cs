/*
 * The other half of CtrlLogListView: a status message becomes a row of the list (type, message,
 * source, seconds since the message before it), a progress message moves the progress bar.
 */
namespace Jalrono.Net
{
    using System.Globalization;
    using System.Windows.Forms;

    partial class CtrlLogListView
    {
        public void AddMessage(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue)
        {
            // A bit test rather than an equality test, so any message sharing a bit with PROGRESS
            // goes to the progress handler, even when combined with other flags, and adds no row.
            if ((eMsg & EStatusMessage.PROGRESS) != 0)
            {
                OnStatusProgress(eSource, eMsg, sSourceName, sMessage, iValue);
                return;
            }
            // The last column holds the seconds since the previous row, with three decimals in
            // invariant culture. For example, a previous row at 10.0 and a current time of 12.3456
            // give "2.346". m_dLastTime changes only when a row is added, so progress messages do
            // not shorten the next interval.
            double dNow = global::Module1.GetClockSeconds();
            ListViewItem xItem = new ListViewItem(new string[] { eMsg.ToString(), sMessage, sSourceName,
                (dNow - m_dLastTime).ToString("0.000", CultureInfo.InvariantCulture) });
            m_dLastTime = dNow;
            rxListView.Items.Add(xItem);
            // Scrolls the list so the newest row is shown.
            xItem.EnsureVisible();
        }

        /// <summary>
        /// No clamping happens here, so iValue must already lie within iMin..iMax.
        /// </summary>
        protected void OnProgressBarInit(int iMin, int iValue, int iMax, int iStep)
        {
            progBarLog.Minimum = iMin;
            progBarLog.Maximum = iMax;
            progBarLog.Step = iStep;
            progBarLog.Value = iValue;
        }

        protected void OnProgressBarSetValue(int iValue)
        {
            // Clamps to the bar's range before assigning. With a range of 0..100, 130 becomes 100
            // and -5 becomes 0.
            progBarLog.Value = System.Math.Max(progBarLog.Minimum, System.Math.Min(progBarLog.Maximum, iValue));
        }

        protected void OnProgressBarStep(int iValue)
        {
            // iValue counts steps, not units. A value of 40, a step of 10 and an iValue of 3 give
            // 70, clamped by OnProgressBarSetValue.
            OnProgressBarSetValue(progBarLog.Value + iValue * progBarLog.Step);
        }

        protected void OnProgressBarFinished()
        {
            progBarLog.Value = progBarLog.Maximum;
        }
    }
}
