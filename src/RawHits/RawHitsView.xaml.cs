using System.Windows.Controls;

namespace SpotLibApp.RawHits
{
    /// <summary>
    /// Interaction logic for RawHitsView.xaml
    /// </summary>
    public partial class RawHitsView : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public RawHitsView()
        {
            InitializeComponent();
        }
    }
}
