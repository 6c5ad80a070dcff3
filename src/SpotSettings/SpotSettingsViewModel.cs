using SpotLib;
using SpotLibApp.Common;

namespace SpotLibApp.SpotSettings
{
    /// <summary>
    /// View Model class for the spot settings view, edits the settings of one spot
    /// </summary>
    class SpotSettingsViewModel : BindableBase
    {
        //declarations
        private API api;
        private int spotId;

        /// <summary>
        /// Raised after save or cancel, and the main view model responds by showing the spots
        /// view again.
        /// </summary>
        public delegate void ToSpotViewHandler();
        public event ToSpotViewHandler ToSpotView;

        /// <summary>
        /// A command property for the save button
        /// </summary>
        public RelayCommand SaveCommand { get; private set; }

        /// <summary>
        /// A command property for the cancel button
        /// </summary>
        public RelayCommand CancelCommand { get; private set; }

        private SpotParameters settings;

        /// <summary>
        /// The settings of the spot being edited
        /// </summary>
        public SpotParameters Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.SetProperty(ref this.settings, value);
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public SpotSettingsViewModel()
        {
            this.SaveCommand = new RelayCommand(this.OnSave);
            this.CancelCommand = new RelayCommand(this.OnCancel);
        }

        /// <summary>
        /// The reference passed in is kept for reading and writing the spot settings.
        /// </summary>
        public void OnAPIInit(ref API api)
        {
            this.api = api;
        }

        /// <summary>
        /// Loads the settings of the spot
        /// </summary>
        /// <param name="spotId">ID of the spot whose settings are edited</param>
        public void Init(int spotId)
        {
            this.spotId = spotId;
            this.Settings = this.api.GetSpotSettings(spotId);
        }

        /// <summary>
        /// Writes the edited settings to the spot and goes back to the spots view
        /// </summary>
        private void OnSave()
        {
            this.api.SetSpotSettings(this.spotId, this.Settings);
            this.ToSpotView();
        }

        /// <summary>
        /// Leaves the edits unsaved and goes back to the spots view
        /// </summary>
        private void OnCancel()
        {
            this.ToSpotView();
        }
    }
}
