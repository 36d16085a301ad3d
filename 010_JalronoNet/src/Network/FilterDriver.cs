using System;

namespace Jalrono.Net.Network
{
    public partial class FilterDriver : IDisposable
    {
        #region Members
        private string m_sNetworkInterfaceID;
        private string m_sIDName;
        private string m_sDescription;
        #endregion

        #region Methods
        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Implementation

        /// <summary>
        ///     Releases the driver object and suppresses its finalization
        ///     </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion // Methods

        #region Properties

        /// <summary>
        ///     Gets the Windows ID name of the selected kernel-mode driver
        ///     </summary>
        public string IDName
        {
            get { return m_sIDName; }
        }

        /// <summary>
        ///     Gets the Windows Description of the selected kernel-mode driver
        ///     </summary>
        public string Description
        {
            get { return m_sDescription; }
        }
        /// <summary>
        ///     Gets a value indicated if the driver and the specified interface element are active
        ///     </summary>
        public bool Active
        {
            get { return _IsActive(); }
        }

        /// <summary>
        ///     Gets a value indicated if the driver and the specified interface element are installed
        ///     </summary>
        public bool Installed
        {
            get { return _IsInstalled(); }
        }

        #endregion // Properties

        #region Constructors
        /// <summary>
        ///     Creates a New instance of the FilterDriver class
        /// </summary>
        /// <param name="sIDName">
        ///     Name with which the driver is identified in the Windows driver list
        /// </param>
        /// <param name="sDescription">
        ///     Description with which the driver is identified in the Windows driver list
        /// </param>
        /// <param name="sNetworkInterfaceID">
        ///     Interface element ID for which the driver must filter buffers
        ///     </param>
        public FilterDriver(string sIDName, string sDescription, string sNetworkInterfaceID)
        {
            m_sIDName = sIDName;
            m_sDescription = sDescription;
            m_sNetworkInterfaceID = sNetworkInterfaceID;
        }

        #endregion // Constructors
    }
}
