using System.Configuration;

namespace SpotLibApp.AppSettings
{
    /// <summary>
    /// How the application connects to the readers, kept in the user's settings between runs
    /// </summary>
    class ConnectionSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Telnet mode when true, normal mode (HTTP interface) otherwise
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsTelnetActive
        {
            get
            {
                return (bool)this["IsTelnetActive"];
            }
            set
            {
                this["IsTelnetActive"] = value;
            }
        }

        /// <summary>
        /// Port of the HTTP interface or of the telnet connection
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8080")]
        public int PortNumber
        {
            get
            {
                return (int)this["PortNumber"];
            }
            set
            {
                this["PortNumber"] = value;
            }
        }

        /// <summary>
        /// Address of the telnet connection
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string IpAddress
        {
            get
            {
                return (string)this["IpAddress"];
            }
            set
            {
                this["IpAddress"] = value;
            }
        }

        /// <summary>
        /// Sets the connection settings and keeps them for the next run
        /// </summary>
        /// <param name="isTelnetActive">Is telnet active</param>
        /// <param name="portNumber">Chosen port number</param>
        /// <param name="ipAddress">Ip address</param>
        public void Save(bool isTelnetActive, int portNumber, string ipAddress)
        {
            this.IsTelnetActive = isTelnetActive;
            this.PortNumber = portNumber;
            this.IpAddress = ipAddress;
            this.Save();
        }
    }
}
