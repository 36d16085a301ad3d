using System;
using System.Xml;

namespace Jalrono.Net
{
// Load, select, read and save half of DongleDB. The database is an XML file: the root element
// holds one <dongle id="..."> element per dongle, each dongle one element per licence
// (with an "id" attribute and an <expire> date).
public partial class DongleDB
{
    #region Load / Save

    /// <summary>
    /// Loads the database; on failure Error / ErrorDetail tell why and false is returned.
    /// </summary>
    public bool Load(string sFilename)
    {
        m_sFilename = sFilename;
        m_xmlDoc = null;
        m_xmlRoot = null;
        m_xmlDngList = null;
        m_xmlDng = null;
        m_xmlLicList = null;
        m_xmlLic = null;
        m_sError = "";
        m_sErrorDetail = "";
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(sFilename);
            m_xmlDoc = xmlDoc;
            m_xmlRoot = xmlDoc.DocumentElement;
            m_xmlDngList = m_xmlRoot.ChildNodes;
            return true;
        }
        catch (Exception xEx)
        {
            m_sError = "Unable to load dongle database " + sFilename;
            m_sErrorDetail = xEx.Message;
            return false;
        }
    }

    /// <summary>
    /// Saves the database to the file it was loaded from.
    /// </summary>
    public void Save()
    {
        if (m_xmlDoc != null)
            m_xmlDoc.Save(m_sFilename);
    }

    public string Filename { get { return m_sFilename; } }
    public string Error { get { return m_sError; } }
    public string ErrorDetail { get { return m_sErrorDetail; } }

    #endregion
    #region Selection

    /// <summary>
    /// Selects the dongle with the given id and its licences; false if there is none.
    /// </summary>
    public bool Select(int iID)
    {
        m_xmlDng = null;
        m_xmlLicList = null;
        m_xmlLic = null;
        if (m_xmlRoot == null)
            return false;

        m_xmlDng = m_xmlRoot.SelectSingleNode(string.Format("dongle[@id=\"{0}\"]", iID));
        if (m_xmlDng != null)
            m_xmlLicList = m_xmlDng.ChildNodes;
        return m_xmlDng != null;
    }

    /// <summary>
    /// Selects the licence at the given index of the selected dongle.
    /// </summary>
    public unsafe void SelectLic(int iIndex)
    {
        if (m_xmlDng == null)
            throw NoDongleSelected.Create("SelectLic", null, null, 0);
        if (iIndex < 0 || iIndex >= LicenceCount)
            throw ElementNotAvailable.Create("licence " + iIndex, null, null, 0);
        m_xmlLic = m_xmlLicList[iIndex];
    }

    #endregion
    #region Licence data

    /// <summary>
    /// Text of an element (XPath relative to the selected licence).
    /// </summary>
    public unsafe string GetLicData(string sPath)
    {
        if (m_xmlLic == null)
            throw NoLicenceSelected.Create("GetLicData", null, null, 0);
        XmlNode xmlNode = m_xmlLic.SelectSingleNode(sPath);
        if (xmlNode == null)
            throw ElementNotAvailable.Create(sPath, null, null, 0);
        return xmlNode.InnerText;
    }

    /// <summary>
    /// Value of an attribute of the selected licence.
    /// </summary>
    public unsafe string GetLicAttribute(string sName)
    {
        if (m_xmlLic == null)
            throw NoLicenceSelected.Create("GetLicAttribute", null, null, 0);
        XmlNode xmlAttr = m_xmlLic.Attributes == null ? null : m_xmlLic.Attributes.GetNamedItem(sName);
        if (xmlAttr == null)
            throw AttributeNotAvailable.Create(sName, null, null, 0);
        return xmlAttr.InnerText;
    }

    /// <summary>
    /// Expiry date of the selected licence.
    /// </summary>
    public unsafe DateTime GetLicExpire()
    {
        string sDay = GetLicData("expire/day");
        string sMonth = GetLicData("expire/month");
        string sYear = GetLicData("expire/year");
        int iDay, iMonth, iYear;
        if (!int.TryParse(sDay, out iDay) || !int.TryParse(sMonth, out iMonth) || !int.TryParse(sYear, out iYear)
            || iMonth < 1 || iMonth > 12 || iYear < 1 || iYear > 9999 || iDay < 1 || iDay > DateTime.DaysInMonth(iYear, iMonth))
            throw InvalidElementData.Create("expire " + sDay + "." + sMonth + "." + sYear, null, null, 0);
        return new DateTime(iYear, iMonth, iDay);
    }

    #endregion
    #region XML helpers

    protected XmlNode AddChildNode(XmlNode xmlParent, string sName)
    {
        XmlNode xmlNode = m_xmlDoc.CreateElement(sName);
        xmlParent.AppendChild(xmlNode);
        return xmlNode;
    }

    protected XmlNode AddChildNode(XmlNode xmlParent, string sName, string sValue)
    {
        XmlNode xmlNode = AddChildNode(xmlParent, sName);
        xmlNode.InnerText = sValue;
        return xmlNode;
    }

    #endregion
}
}
