using System;
using System.Collections.ObjectModel;
using System.Windows;
using SpotLib;
using SpotLibApp.Common;

namespace SpotLibApp.Presences
{
    /// <summary>
    /// View Model class for the presences view, lists the tags near each spot
    /// </summary>
    class PresencesViewModel : BindableBase
    {
        //declarations
        private API api;

        private ObservableCollection<PresenceEvent> spotPresences;

        /// <summary>
        /// Collection of the presence events, shared with the spots view model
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
        public PresencesViewModel(ObservableCollection<PresenceEvent> spotPresences)
        {
            this.SpotPresences = spotPresences;
        }

        /// <summary>
        /// The reference passed in is kept, and the Presence event of each API instance passed
        /// here is subscribed.
        /// </summary>
        public void OnAPIInit(ref API api)
        {
            this.api = api;

            this.api.Presence += api_Presence;
        }

        /// <summary>
        /// Method that is called when the presence event happens, it replaces the presence of
        /// the same tag at the same spot or appends a new one
        /// </summary>
        /// <param name="sender">object that called the method</param>
        /// <param name="e">event arguments</param>
        private void api_Presence(object sender, EventArgs e)
        {
            PresenceEvent presenceEvent = (PresenceEvent)e;

            // The collection is bound to the view and is changed on the UI thread, while the API
            // event arrives on another thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                for (int i = 0; i < this.SpotPresences.Count; i++)
                {
                    if (this.SpotPresences[i].SpotId == presenceEvent.SpotId &&
                        this.SpotPresences[i].TagId == presenceEvent.TagId)
                    {
                        this.SpotPresences[i] = presenceEvent;
                        return;
                    }
                }
                this.SpotPresences.Add(presenceEvent);
            }));
        }
    }
}
