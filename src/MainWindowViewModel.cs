/*
 * Acts as the main window's view model: it checks administrator rights, builds the content view
 * models, creates and initializes the API, and swaps which content view model is shown while
 * highlighting the matching navigation button. The spots and presences view models share one
 * presence collection owned here. The spots view model's LoadSpotSettings event opens the spot
 * settings view, and that view's ToSpotView event leads back through OnSpotsSaveCancel.
 * InitializeAPI can be called again to replace the API, deinitializing the previous instance
 * first. Closing the window deinitializes the API.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows;
using System.Windows.Media;
using SpotLibApp.AppSettings;
using SpotLibApp.Common;
using SpotLibApp.Presences;
using SpotLibApp.RawHits;
using SpotLibApp.SpotSettings;
using SpotLibApp.Spots;
using SpotLib;

namespace SpotLibApp
{
    /// <summary>
    /// Class is the main view model
    /// </summary>
    class MainWindowViewModel : BindableBase, IApiInitialization
    {
        //declarations
        private API api;
        /// <summary>
        /// While true, OnSpots shows the spot settings view instead of the spot list;
        /// LoadSpotSettings sets it and OnSpotsSaveCancel clears it.
        /// </summary>
        private bool isSpotSettingsOpen;

        //Binding Properties

        private Brush spotsButtonBackground;

        /// <summary>
        /// Background of the spots button
        /// </summary>
        public Brush SpotsButtonBackground
        {
            get
            {
                return this.spotsButtonBackground;
            }
            set
            {
                this.SetProperty(ref this.spotsButtonBackground, value);
            }
        }

        private Brush presencesButtonBackground;

        /// <summary>
        /// Background of the pressences button
        /// </summary>
        public Brush PresencesButtonBackground
        {
            get
            {
                return this.presencesButtonBackground;
            }
            set
            {
                this.SetProperty(ref this.presencesButtonBackground, value);
            }
        }

        private Brush hitsButtonBackground;

        /// <summary>
        /// Background of the hits button
        /// </summary>
        public Brush HitsButtonBackground
        {
            get
            {
                return this.hitsButtonBackground;
            }
            set
            {
                this.SetProperty(ref this.hitsButtonBackground, value);
            }
        }

        private Brush settingsButtonBackground;

        /// <summary>
        /// Background of the settings button
        /// </summary>
        public Brush SettingsButtonBackground
        {
            get
            {
                return this.settingsButtonBackground;
            }
            set
            {
                this.SetProperty(ref this.settingsButtonBackground, value);
            }
        }

        private ConnectionSettings connectionSettings;

        /// <summary>
        /// Connetcion settings
        /// </summary>
        public ConnectionSettings ConnectionSettings
        {
            get
            {
                return this.connectionSettings;
            }
            set
            {
                this.SetProperty(ref this.connectionSettings, value);
            }
        }

        /// <summary>
        /// A command property for spot button
        /// </summary>
        public RelayCommand SpotsCommand { get; private set; }

        /// <summary>
        /// A command property for pressence button
        /// </summary>
        public RelayCommand PresencesCommand { get; private set; }

        /// <summary>
        /// A command property for raw hits button
        /// </summary>
        public RelayCommand RawHitsCommand { get; private set; }

        /// <summary>
        /// A command property for app settings button
        /// </summary>
        public RelayCommand AppSettingsCommand { get; private set; }

        private SpotsViewModel spotsViewModel;
        private SpotSettingsViewModel spotSettingsViewModel;
        private PresencesViewModel presencesViewModel;
        private RawHitsViewModel rawHitsViewModel;
        private AppSettingsViewModel appSettingsViewModel;

        /// <summary>
        /// Holds whichever of the five content view models the window is currently showing.
        /// </summary>
        private BindableBase currentContentViewModel;

        /// <summary>
        /// The currently visible content view model
        /// </summary>
        public BindableBase CurrentContentViewModel
        {
            get
            {
                return this.currentContentViewModel;
            }
            set
            {
                this.SetProperty(ref this.currentContentViewModel, value);
            }
        }

        /// <summary>
        /// The same instance is handed to the spots and presences view models, so presences removed
        /// by the spots view model disappear from the presences view as well.
        /// </summary>
        private ObservableCollection<PresenceEvent> spotPresences;

        /// <summary>
        /// The collection of the presence events
        /// </summary>
        public ObservableCollection<PresenceEvent> SpotPresences
        {
            get
            {
                return this.spotPresences;
            }
            set
            {
                this.SetProperty(ref this.spotPresences, value);
            }
        }

        private string statusBarText;

        /// <summary>
        /// Text on the status bar
        /// </summary>
        public string StatusBarText
        {
            get
            {
                return this.statusBarText;
            }
            set
            {
                this.SetProperty(ref this.statusBarText, value);
            }
        }

        private string operatingModus;

        /// <summary>
        /// Operating modus
        /// </summary>
        public string OperatingModus
        {
            get
            {
                return this.operatingModus;
            }
            set
            {
                this.SetProperty(ref this.operatingModus, value);
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public MainWindowViewModel()
        {
            // The initial colours match OnSpots: the view being shown gets 205 and the other
            // buttons get 231, so the spots button starts highlighted.
            this.SpotsButtonBackground =
                new SolidColorBrush(Color.FromRgb(205, 205, 205));
            this.PresencesButtonBackground =
                new SolidColorBrush(Color.FromRgb(231, 231, 231));
            this.HitsButtonBackground =
                new SolidColorBrush(Color.FromRgb(231, 231, 231));
            this.SettingsButtonBackground =
                new SolidColorBrush(Color.FromRgb(231, 231, 231));

            // The rights check comes before anything else; on failure the constructor returns
            // early, so the commands, the content view models and the API are never created.
            if (!IsAdministrator())
            {
                MessageBox.Show("You need administrator rights to run this application",
                    "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                return;
            }

            // A null api means no API exists yet; DeInitAPI and SpotsViewModel_LoadSpotSettings
            // both test for it.
            this.api = null;
            this.SpotsCommand = new RelayCommand(this.OnSpots);
            this.PresencesCommand = new RelayCommand(this.OnPresences);
            this.RawHitsCommand = new RelayCommand(this.OnRawHits);
            this.AppSettingsCommand = new RelayCommand(this.OnAppSettings);

            this.SpotPresences = new ObservableCollection<PresenceEvent>();
            this.ConnectionSettings = new ConnectionSettings();

            // The spots and presences view models receive the same presence collection created
            // just above.
            this.spotsViewModel = new SpotsViewModel(this.SpotPresences);
            this.spotSettingsViewModel = new SpotSettingsViewModel();
            this.presencesViewModel = new PresencesViewModel(this.SpotPresences);
            this.rawHitsViewModel = new RawHitsViewModel();
            // The app settings view model receives this object, which implements
            // IApiInitialization, along with the connection settings instance current at this
            // point.
            this.appSettingsViewModel =
                new AppSettingsViewModel(this, this.connectionSettings);

            this.connectionSettings = new ConnectionSettings();

            try
            {
                // The first API is created from the values in the connectionSettings field; the
                // status text is set only if initialization does not throw.
                InitializeAPI(this.connectionSettings.IsTelnetActive,
                    this.connectionSettings.PortNumber,
                    this.connectionSettings.IpAddress);
                this.StatusBarText = "Spot Lib successfully initialized";
            }
            // if init invalid operation exception
            catch (InvalidOperationException exc)
            {
                // InitializeAPI may have stored a new API before Init threw, so any instance that
                // did initialize is shut down before reporting the failure.
                this.DeInitAPI();
                MessageBox.Show(exc.ToString(), "Cannot initialize API",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                this.StatusBarText = "Cannot initialize the Spot Lib";
            }
            catch (Exception exc)
            {
                // Any other exception is only shown; the status bar text is left unset in this
                // case.
                MessageBox.Show(exc.ToString());
            }

            // The navigation events are wired after the API attempt, and the spots view is shown
            // whether or not initialization succeeded.
            this.spotsViewModel.LoadSpotSettings +=
                SpotsViewModel_LoadSpotSettings;
            this.spotSettingsViewModel.ToSpotView += OnSpotsSaveCancel;
            this.CurrentContentViewModel = this.spotsViewModel;
        }

        /// <summary>
        /// Check if user has administrator privilegies
        /// </summary>
        /// <returns>True if user has administrator privilegies, false otherwise</returns>
        public static bool IsAdministrator()
        {
            // Reads the Windows identity of the current process and tests it for membership in the
            // built-in Administrators role.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Comming back from the save/cancel button
        /// </summary>
        private void OnSpotsSaveCancel()
        {
            // The flag has to be cleared first, otherwise OnSpots would show the spot settings
            // view again instead of the spot list.
            this.isSpotSettingsOpen = false;
            this.OnSpots();
        }

        /// <summary>
        /// Shut down all worker thread
        /// </summary>
        /// <param name="sender">object which invoked the method</param>
        /// <param name="e">event arguments</param>
        internal void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Deinitialization runs on the UI dispatcher; the CancelEventArgs is left untouched,
            // so closing is never cancelled here.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.DeInitAPI();
            }));
        }

        /// <summary>
        /// Helping method that checks if API instance exists
        /// and was succesfully initialized
        /// </summary>
        private void DeInitAPI()
        {
            // DeInit is called only on an instance that reports IsInit, so a null or failed API is
            // skipped; the field keeps its reference either way.
            if (this.api != null && api.IsInit)
            {
                this.api.DeInit();
            }
        }

        /// <summary>
        /// Event which is invoked by spotsviewmodel
        /// for spot settings
        /// </summary>
        /// <param name="spotId">ID of the spot for which the settings are to be displayed</param>
        private void SpotsViewModel_LoadSpotSettings(int spotId)
        {
            // The status text changes even when the API is not ready and the view does not switch.
            this.StatusBarText = "Spot Settings";

            // Spot settings open only with a live API; the flag is set so that pressing the spots
            // button later returns to these settings rather than the spot list.
            if (this.api != null && api.IsInit)
            {
                this.isSpotSettingsOpen = true;
                // The settings view model is initialized for the chosen spot before it becomes the
                // visible content.
                this.spotSettingsViewModel.Init(spotId);
                this.CurrentContentViewModel = spotSettingsViewModel;
            }
            else
            {
                MessageBox.Show("API is not initialized, cannot load spot settings!", "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Method that cahnges current view to spots view
        /// </summary>
        private void OnSpots()
        {
            // For example, open a spot's settings, press Presences, then press Spots: the flag is
            // still true, so the settings view comes back instead of the spot list.
            if (!this.isSpotSettingsOpen)
            {
                this.CurrentContentViewModel = this.spotsViewModel;
                this.StatusBarText = "Spots";
                // Button brushes are replaced through the dispatcher, so each button gets a new
                // brush and raises its own change notification.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.SpotsButtonBackground =
                        new SolidColorBrush(Color.FromRgb(205, 205, 205));
                    this.PresencesButtonBackground =
                        new SolidColorBrush(Color.FromRgb(231, 231, 231));
                    this.HitsButtonBackground =
                        new SolidColorBrush(Color.FromRgb(231, 231, 231));
                    this.SettingsButtonBackground =
                        new SolidColorBrush(Color.FromRgb(231, 231, 231));
                }));
            }
            // if isSpotSettingsOpen is true
            else
            {
                // Only the content changes in this branch; the status text and button colours stay
                // as they were.
                this.CurrentContentViewModel = spotSettingsViewModel;
            }
        }

        /// <summary>
        /// Method that cahnges current view to presences view
        /// </summary>
        private void OnPresences()
        {
            // Leaving for presences does not clear isSpotSettingsOpen, so an open settings view is
            // restored by the next OnSpots call.
            this.CurrentContentViewModel = this.presencesViewModel;
            this.StatusBarText = "Presences";
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.SpotsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.PresencesButtonBackground =
                    new SolidColorBrush(Color.FromRgb(205, 205, 205));
                this.HitsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.SettingsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
            }));
        }

        /// <summary>
        /// Method that cahnges current view to raw hits view
        /// </summary>
        private void OnRawHits()
        {
            // Same pattern as the presences switch, with the raw hits button highlighted at 205.
            this.CurrentContentViewModel = this.rawHitsViewModel;
            this.StatusBarText = "RawHits";
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.SpotsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.PresencesButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.HitsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(205, 205, 205));
                this.SettingsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
            }));
        }

        /// <summary>
        /// Method that cahnges current view to app settings view
        /// </summary>
        private void OnAppSettings()
        {
            // The app settings view gets the highlight; isSpotSettingsOpen is unchanged here too.
            this.CurrentContentViewModel = this.appSettingsViewModel;
            this.StatusBarText = "Settings";
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.SpotsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.PresencesButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.HitsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(231, 231, 231));
                this.SettingsButtonBackground =
                    new SolidColorBrush(Color.FromRgb(205, 205, 205));
            }));
        }

        /// <summary>
        /// Method that is invoeked by Application when api with 
        /// the other settings is to be initialized
        /// </summary>
        /// <param name="isTelnetActive">Is telnet active</param>
        /// <param name="portNumber">Chosen port number</param>
        /// <param name="ipAddress">Ip address</param>
        public void InitializeAPI(bool isTelnetActive,
            int portNumber,
            string ipAddress)
        {
            // The whole replacement runs through the UI dispatcher, so the api field and the
            // content view models are updated in one step on that thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // An existing API is deinitialized before being replaced; DeInitAPI itself skips
                // an instance that never finished Init.
                if (this.api != null)
                {
                    this.DeInitAPI();
                }

                // Telnet mode builds the API from the IP address and port; normal mode uses only
                // the port. OperatingModus shows which one was chosen.
                if (isTelnetActive)
                {
                    this.api = new API(ipAddress, portNumber);
                    this.OperatingModus = "Modus: Telnet";
                }
                else
                {
                    this.api = new API(portNumber);
                    this.OperatingModus = "Modus: Normal";
                }
                // If Init throws, the field already holds the new instance and the content view
                // models below still hold the previous one, so callers must catch the exception.
                api.Init();
                // Each content view model is given the new instance; SpotsViewModel, for example,
                // stores the reference and subscribes to its Spot event.
                this.spotsViewModel.OnAPIInit(ref this.api);
                this.presencesViewModel.OnAPIInit(ref this.api);
                this.rawHitsViewModel.OnAPIInit(ref this.api);
                this.spotSettingsViewModel.OnAPIInit(ref this.api);
            }));
        }

        /// <summary>
        /// Method that changes back to the spots view
        /// </summary>
        public void ChangeToView()
        {
            // Goes through OnSpots, so an open spot settings view is shown again instead of the
            // spot list.
            this.OnSpots();
        }
    }
}
