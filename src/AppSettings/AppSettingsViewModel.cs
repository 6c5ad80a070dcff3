/*
 * Holds the connection settings edited in the settings view: telnet or HTTP mode, IP address and
 * port. Each property setter writes its value through to the shared ConnectionSettings object and
 * marks the settings as changed. The save command then runs on the UI dispatcher. If anything
 * changed, it re-initializes the API with the current values and saves them, and in every case it
 * switches the host back to its view.
 */
using System;
using System.Windows;
using SpotLibApp.Common;

namespace SpotLibApp.AppSettings
{
    /// <summary>
    /// Implemented by the host that owns the API connection; InitializeAPI is called only after an
    /// edit, ChangeToView on every save.
    /// </summary>
    interface IApiInitialization
    {
        void InitializeAPI(bool isTelnetActive, int portNumber, string ipAddress);
        void ChangeToView();
    }

    class AppSettingsViewModel : BindableBase
    {
        private const int HttpInterfacePort = 8080;
        private const int TelnetInterfacePort = 23;

        private IApiInitialization apiInit;
        private ConnectionSettings connectionSettings;

        /// <summary>
        /// Set by every property setter and cleared at the end of the constructor and after each
        /// save, so saving without an edit skips re-initialization and saving.
        /// </summary>
        private bool settingsChanged;

        public RelayCommand SaveSettingsCommand { get; private set; }

        private bool isTelnetActive;

        public bool IsTelnetActive
        {
            get { return isTelnetActive; }
            set
            {
                SetProperty(ref this.isTelnetActive, value);
                connectionSettings.IsTelnetActive = value;
                // Switching mode resets the port to that mode's default, e.g. true gives 23 and
                // false gives 8080, replacing any custom port.
                if (value)
                    PortNumber = TelnetInterfacePort;
                else
                    PortNumber = HttpInterfacePort;

                settingsChanged = true;
            }
        }

        private string ipAddress;
        public string IPAddress
        {
            get { return ipAddress; }
            set
            {
                SetProperty(ref this.ipAddress, value); 
                connectionSettings.IpAddress = value;

                settingsChanged = true;
            }
        }

        private int portNumber;

        public int PortNumber
        {
            get { return portNumber; }
            set
            {
                SetProperty(ref this.portNumber, value);
                connectionSettings.PortNumber = value;

                settingsChanged = true;
            }
        }

        public AppSettingsViewModel(IApiInitialization apiInit, ConnectionSettings connectionSettings)
        {
            this.apiInit = apiInit;
            this.connectionSettings = connectionSettings;
            // The IsTelnetActive setter overwrites PortNumber and connectionSettings.PortNumber with
            // the interface's default, so the saved port is kept first and assigned after it.
            int savedPortNumber = this.connectionSettings.PortNumber;
            IsTelnetActive = this.connectionSettings.IsTelnetActive;
            PortNumber = savedPortNumber;
            IPAddress = this.connectionSettings.IpAddress;

            settingsChanged = false;

            SaveSettingsCommand = new RelayCommand(OnSaveSettings);
        }

        private void OnSaveSettings()
        {

            // Invoke runs the work synchronously on the UI thread, where MessageBox and the view
            // change are shown.
            Application.Current.Dispatcher.Invoke(new Action(
            () =>
            {
                if (settingsChanged)
                {
                    try
                    {
                        // Passes the backing fields, which the setters keep equal to the values in
                        // connectionSettings.
                        apiInit.InitializeAPI(isTelnetActive, portNumber, ipAddress);
                    }
                    // As at start, a reader that cannot be reached is shown, and the settings
                    // are still saved.
                    catch (InvalidOperationException exc)
                    {
                        MessageBox.Show(exc.ToString(), "Cannot initialize API",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    connectionSettings.Save(isTelnetActive, portNumber, ipAddress);
                }

                apiInit.ChangeToView();
                // Cleared after the view change, so a second save with no edits only changes the
                // view.
                settingsChanged = false;
            }));
        }
    }
}
