using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Media;
using System.Windows;
using SpotLib;
using SpotLibApp.Common;

namespace SpotLibApp.Spots
{
    /// <summary>
    /// View Model class for the spots view, responsible for all operations at spot
    /// </summary>
    class SpotsViewModel : BindableBase
    {
        //declarations
        private API api;
        /// <summary>
        /// Raised with the selected spot ID, and the main view model responds by opening that
        /// spot's settings.
        /// </summary>
        public delegate void LoadSpotSettingsHandler(int spotId);
        public event LoadSpotSettingsHandler LoadSpotSettings;

        /// <summary>
        /// A command property for going towards spot's settings
        /// </summary>
        public RelayCommand<int> SpotSettingsCommand { get; private set; }

        private ObservableCollection<SpotEvent> spotList;

        /// <summary>
        /// Collection of the spots that are in the range of the reader
        /// </summary>
        public ObservableCollection<SpotEvent> SpotList
        {
            get
            {
                return this.spotList;
            }
            set
            {
                this.SetProperty(ref this.spotList, value);
            }
        }

        private uint spot;

        /// <summary>
        /// Id of the spot to be used for starting connetion
        /// </summary>
        public uint Spot
        {
            get
            {
                return this.spot;
            }
            set
            {
                this.SetProperty(ref this.spot, value);
            }
        }

        private ObservableCollection<PresenceEvent> spotPresences;

        /// <summary>
        /// Collection of the presence events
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

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="spotPresences">collection of the spot presences</param>
        public SpotsViewModel(ObservableCollection<PresenceEvent> spotPresences)
        {
            this.SpotPresences = spotPresences;
            this.SpotSettingsCommand =
                new RelayCommand<int>(this.OnSpotSettings);
            this.SpotList = new ObservableCollection<SpotEvent>();
        }

        /// <summary>
        /// The reference passed in is kept, and the Spot event of each API instance passed here is
        /// subscribed.
        /// </summary>
        public void OnAPIInit(ref API api)
        {
            this.api = api;

            this.api.Spot += api_Spot;
        }

        /// <summary>
        /// A method that raises LoadSpotSettings event
        /// </summary>
        /// <param name="spotId">ID of the selected spot</param>
        private void OnSpotSettings(int spotId)
        {
            // This needs a LoadSpotSettings subscriber. The main view model attaches one in its
            // constructor.
            this.LoadSpotSettings(spotId);
        }

        /// <summary>
        /// Method that is called whene the spot event happens,
        /// it updates the spots which are in range, also updates their
        /// status if changed
        /// </summary>
        /// <param name="sender">object that called the method</param>
        /// <param name="e">event arguments</param>
        private void api_Spot(object sender, EventArgs e)
        {
            // The event is expected to carry a SpotEvent. A null argument passes the cast and is
            // skipped below.
            SpotEvent spotEvent = (SpotEvent)e;

            if (spotEvent != null && this.SpotList != null)
            {
                // The collections are bound to the view and are changed on the UI thread, while
                // the API event may arrive on another thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    bool found = false;

                    for (int i = 0; i < this.SpotList.Count; i++)
                    {
                        // A listed spot whose connection state changed is removed and the new
                        // event is appended, which moves it to the end of the list.
                        if (spotEvent.SpotId == this.SpotList[i].SpotId &&
                            spotEvent.IsConnected != this.SpotList[i].IsConnected)
                        {
                            this.SpotList.Remove(this.SpotList[i]);
                            this.SpotList.Add(spotEvent);
                            found = true;
                        }
                        // Presences of a listed spot with this ID are removed from the shared
                        // collection, which the presences view also shows.
                        if (spotEvent.SpotId == this.SpotList[i].SpotId)
                        {
                            found = true;
                            clearSpotPresences(spotEvent.SpotId);
                        }
                    }

                    // found is set when the spot is already listed. Otherwise the event is
                    // appended.
                    if (!found)
                    {
                        this.SpotList.Add(spotEvent);
                    }
                }));
            }
        }

        /// <summary>
        /// Removing all presences of the removed spot
        /// </summary>
        private void clearSpotPresences(int spotId)
        {
            // The loop walks backwards so a removal does not shift the entries still to be
            // checked.
            for (int i = this.SpotPresences.Count - 1; i > -1; i--)
            {
                if (this.SpotPresences[i].SpotId == spotId)
                {
                    this.SpotPresences.Remove(this.SpotPresences[i]);
                }
            }
        }
    }
}
