using System;
using System.Collections.ObjectModel;
using System.Windows;
using SpotLib;
using SpotLibApp.Common;

namespace SpotLibApp.RawHits
{
    /// <summary>
    /// View Model class for the raw hits view, lists every hit as it arrives
    /// </summary>
    class RawHitsViewModel : BindableBase
    {
        private ObservableCollection<RawHitEvent> rawHits;

        /// <summary>
        /// Collection of the raw hit events
        /// </summary>
        public ObservableCollection<RawHitEvent> RawHits
        {
            get
            {
                return this.rawHits;
            }
            set
            {
                this.SetProperty(ref this.rawHits, value);
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public RawHitsViewModel()
        {
            this.RawHits = new ObservableCollection<RawHitEvent>();
        }

        /// <summary>
        /// The RawHit event of each API instance passed here is subscribed.
        /// </summary>
        public void OnAPIInit(ref API api)
        {
            api.RawHit += api_RawHit;
        }

        /// <summary>
        /// Method that is called when the raw hit event happens, it appends the hit
        /// </summary>
        /// <param name="sender">object that called the method</param>
        /// <param name="e">event arguments</param>
        private void api_RawHit(object sender, EventArgs e)
        {
            RawHitEvent rawHitEvent = (RawHitEvent)e;

            // The collection is bound to the view and is changed on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.RawHits.Add(rawHitEvent);
            }));
        }
    }
}
