using System.Windows.Controls;

namespace SpotLibApp.Spots
{
    /// <summary>
    /// Interaction logic for SpotsView.xaml
    /// </summary>
    public partial class SpotsView : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public SpotsView()
        {
            InitializeComponent();
        }
    }
}
