using System;
using System.Xml;

namespace Jalrono.Net
{
    // Selection, creation and data access of XmlDataBase: the selected element (m_xmlRoot) is the
    // SelectedIndex-th element named RootName in the document; its data are the texts of its
    // child elements.
    public partial class XmlDataBase
    {
        #region Selection

        // gets the selected element
        public XmlElement Root { get { return m_xmlRoot; } }

        // gets the number of elements of this base type in the document
        public int Count
        {
            get { return (m_xmlDoc == null) ? 0 : m_xmlDoc.GetElementsByTagName(m_sRootName).Count; }
        }

        // selects an element of this base type by its index in the document; -1 (or an index out
        // of range) selects none
        public int SelectedIndex
        {
            get { return m_iSelectedIndex; }
            set
            {
                XmlNodeList xmlList = (m_xmlDoc == null) ? null : m_xmlDoc.GetElementsByTagName(m_sRootName);
                if (xmlList == null || value < 0 || value >= xmlList.Count)
                {
                    m_iSelectedIndex = -1;
                    m_xmlRoot = null;
                }
                else
                {
                    m_iSelectedIndex = value;
                    m_xmlRoot = (XmlElement)xmlList[value];
                }
                OnNewRootSelected();
            }
        }

        // creates a new element of this base type in the parent, selects it and fills it (OnCreate)
        public XmlElement CreateInParent(XmlNode xmlParent)
        {
            m_xmlRoot = (XmlElement)AddChildNode(xmlParent, m_sRootName);

            XmlNodeList xmlList = m_xmlDoc.GetElementsByTagName(m_sRootName);
            for (int i = 0; i < xmlList.Count; i++)
                if (xmlList[i] == m_xmlRoot)
                    m_iSelectedIndex = i;

            OnCreate();
            OnNewRootSelected();
            return m_xmlRoot;
        }

        #endregion
        #region Data

        public XmlNode AddChildNode(XmlNode xmlParent, string sName)
        {
            XmlNode xmlNode = m_xmlDoc.CreateElement(sName);
            xmlParent.AppendChild(xmlNode);
            return xmlNode;
        }

        public XmlNode AddChildNode(XmlNode xmlParent, string sName, string sValue)
        {
            XmlNode xmlNode = AddChildNode(xmlParent, sName);
            xmlNode.InnerText = sValue;
            return xmlNode;
        }

        // text of the child element of the selected element; "" if there is none
        public string GetDataString(string sName)
        {
            XmlNode xmlNode = (m_xmlRoot == null) ? null : m_xmlRoot.SelectSingleNode(sName);
            return (xmlNode == null) ? "" : xmlNode.InnerText;
        }

        // sets the text of the child element of the selected element, creating the child if needed
        public void SetDataString(string sName, string sValue)
        {
            if (m_xmlRoot == null)
                return;
            XmlNode xmlNode = m_xmlRoot.SelectSingleNode(sName);
            if (xmlNode == null)
                AddChildNode(m_xmlRoot, sName, sValue);
            else
                xmlNode.InnerText = sValue;
        }

        public int GetDataInt32(string sName)
        {
            string sValue = GetDataString(sName);
            return (sValue.Length == 0) ? 0 : Int32.Parse(sValue, m_xNFI);
        }

        public void SetDataInt32(string sName, int iValue)
        {
            SetDataString(sName, iValue.ToString(m_xNFI));
        }

        public bool GetDataBool(string sName)
        {
            string sValue = GetDataString(sName);
            return (sValue.Length != 0) && Boolean.Parse(sValue);
        }

        public void SetDataBool(string sName, bool bValue)
        {
            SetDataString(sName, bValue ? "true" : "false");
        }

        #endregion
    }

    public partial class XmlLogEvent
    {
        // stores the date and the time of the event
        public void SetDateTime(DateTime xTime)
        {
            Day = xTime.Day;
            Month = xTime.Month;
            Year = xTime.Year;
            Hour = xTime.Hour;
            Minute = xTime.Minute;
            Second = xTime.Second;
        }

    }
}
