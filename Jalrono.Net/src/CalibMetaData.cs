/*
 * Holds the descriptive metadata for one calibration record: identifiers, the camera's serial
 * number, type and hardware description, caption and description text, and the main lens with its
 * focus and aperture values, plus flags marking the record as default or master. Each property is
 * a plain get/set over its own private field, with no validation. So whatever a caller assigns is
 * stored as given, including null. ToString returns the caption, so a list that shows these
 * objects displays their captions.
 */
namespace Jalrono.Net
{
	//--------------------------------------------------------------------------------
	public class CalibMetaData
	{
		/// <summary>
		/// Leaves every field at its language default: strings and MainLens null, both doubles 0,
		/// both flags false.
		/// </summary>
		public CalibMetaData()
		{
		}

		//------------------------------------------------------------------------------
		public string UniqueID
		{ 
			get
			{
				return m_sUniqueID;
			}
			set
			{
				m_sUniqueID = value;
			}
		} // UniqueID

		//------------------------------------------------------------------------------
		public string CameraSerial
		{ 
			get
			{
				// CameraSerial is backed by m_sSerialNumber, not by a field named after the
				// property.
				return m_sSerialNumber;
			}
			set
			{
				m_sSerialNumber = value;
			}
		} // CameraSerial

		//------------------------------------------------------------------------------
		public string CameraType		  
		{ 
			get
			{
				return m_sType;
			}
			set
			{
				m_sType = value;
			}
		} // CameraType
 
		//------------------------------------------------------------------------------
		public string CameraHardwareId	  
		{ 
			get
			{
				return m_sHardwareId;
			}
			set
			{
				m_sHardwareId = value;
			}
		} // CameraHardwareId

		//------------------------------------------------------------------------------
		public string Caption	  
		{ 
			get
			{
				return m_sCaption;
			}
			set
			{
				m_sCaption = value;
			}
		} // Caption

		//------------------------------------------------------------------------------
		public string Description	  
		{ 
			get
			{
				return m_sDescription;
			}
			set
			{
				m_sDescription = value;
			}
		} // Description	 

		//------------------------------------------------------------------------------
		public Jalrono.Spec.V2.Net.MainLens MainLens
		{ 
			get
			{
				// Returns the stored reference, so changes a caller makes to the returned lens
				// also change this record's lens.
				return m_xMainLens;
			}
			set
			{
				// Stores the reference without copying; to keep an independent lens, pass a copy
				// made with MainLens's copy constructor.
				m_xMainLens = value;
			}
		} // MainLens

		//------------------------------------------------------------------------------
		public double MainLensFocusData
		{ 
			get
			{
				return m_dMainLensFocusData;
			}
			set
			{
				m_dMainLensFocusData = value;
			}
		} // MainLensFocusData

		//------------------------------------------------------------------------------
		public double MainLensApertureData
		{ 
			get
			{
				return m_dMainLensApertureData;
			}
			set
			{
				m_dMainLensApertureData = value;
			}
		} // MainLensApertureData

		//------------------------------------------------------------------------------
		public bool IsDefaultCalib
		{ 
			get
			{
				return m_bIsDefaultCalib;
			}
			set
			{
				m_bIsDefaultCalib = value;
			}
		} // IsDefaultCalib

		//------------------------------------------------------------------------------
		public bool IsMasterCalib
		{ 
			get
			{
				return m_bIsMasterCalib;
			}
			set
			{
				m_bIsMasterCalib = value;
			}
		} // IsMasterCalib

		//------------------------------------------------------------------------------
		public override string ToString()
		{
			// Returns null while Caption has never been set, so a display that calls ToString gets
			// no text for such a record.
			return this.Caption;		
		} // ToString
 

		//------------------------------------------------------------------------------
		// data members 
		//------------------------------------------------------------------------------
		private string							m_sUniqueID;
		private string							m_sSerialNumber;				//!< Camera serial number
		private string							m_sType;						//!< Camera type
		private string							m_sHardwareId;					//!< Camera HW description
		private string							m_sCaption;
		private string							m_sDescription;
		Jalrono.Spec.V2.Net.MainLens				    m_xMainLens;
		double									m_dMainLensFocusData;
		double									m_dMainLensApertureData;
		/// <summary>
		/// The two flags are independent fields, and nothing in this class stops both from being
		/// true at once.
		/// </summary>
		bool									m_bIsDefaultCalib;
		bool									m_bIsMasterCalib;
	} // class CalibMetaData

}
