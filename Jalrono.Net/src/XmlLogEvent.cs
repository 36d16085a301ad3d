/*
 * One log event, stored as child values of a "log_event" element. The date and time are split into
 * separate integer fields, alongside a success flag and name, description, command and result
 * texts. Each property reads or writes its child through the base class's typed GetData and
 * SetData calls, so no value is cached in a field. CopyDataTo copies the same eleven fields one by
 * one to another event.
 */
using System;

namespace Jalrono.Net
{
    public partial class XmlLogEvent : XmlDataBase
    {
        protected static string sm_sRootName = "log_event";

        #region Construction/Destrcution/Info

        public XmlLogEvent()
        {
            // Copies the static name into a string of its own, as XmlLog does.
            m_sRootName = String.Copy(XmlLogEvent.sm_sRootName);
            m_xmlRoot = null;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Reads the same "name" child as Name, but has no setter.
        /// </summary>
        public string SelectedName { get { return GetDataString("name"); } }

        /// <summary>
        /// Day, month and year are separate children, so setting a full date takes three separate
        /// SetDataInt32 writes.
        /// </summary>
        public int Day { get { return GetDataInt32("day"); } set { SetDataInt32("day", value); } }
        public int Month { get { return GetDataInt32("month"); } set { SetDataInt32("month", value); } }
        public int Year { get { return GetDataInt32("year"); } set { SetDataInt32("year", value); } }

        public int Hour { get { return GetDataInt32("hour"); } set { SetDataInt32("hour", value); } }
        public int Minute { get { return GetDataInt32("minute"); } set { SetDataInt32("minute", value); } }
        public int Second { get { return GetDataInt32("second"); } set { SetDataInt32("second", value); } }

        public bool Success { get { return GetDataBool("success"); } set { SetDataBool("success", value); } }

        public string Name { get { return GetDataString("name"); } set { SetDataString("name", value); } }
        public string Description { get { return GetDataString("description"); } set { SetDataString("description", value); } }
        public string Command { get { return GetDataString("command"); } set { SetDataString("command", value); } }
        public string Result { get { return GetDataString("result"); } set { SetDataString("result", value); } }

        #endregion

        /// <summary>
        /// Copies the date and time first, then the flag and the texts. Any field added to the
        /// event must also be added here to be copied.
        /// </summary>
        public void CopyDataTo(XmlLogEvent xTrg)
        {
            xTrg.SetDataInt32("day", GetDataInt32("day"));
            xTrg.SetDataInt32("month", GetDataInt32("month"));
            xTrg.SetDataInt32("year", GetDataInt32("year"));
            xTrg.SetDataInt32("hour", GetDataInt32("hour"));
            xTrg.SetDataInt32("minute", GetDataInt32("minute"));
            xTrg.SetDataInt32("second", GetDataInt32("second"));

            xTrg.SetDataBool("success", GetDataBool("success"));
            xTrg.SetDataString("name", GetDataString("name"));
            xTrg.SetDataString("description", GetDataString("description"));
            xTrg.SetDataString("command", GetDataString("command"));
            xTrg.SetDataString("result", GetDataString("result"));
        }

        protected override XmlDataBase OnNewInstance()
        {
            return new XmlLogEvent();
        }

        protected override void OnNewRootSelected() 
        {
        }
    }
}
