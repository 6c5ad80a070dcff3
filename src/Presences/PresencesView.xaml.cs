using System.Windows.Controls;

namespace SpotLibApp.Presences
{
    /// <summary>
    /// Interaction logic for PresencesView.xaml
    /// </summary>
    public partial class PresencesView : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public PresencesView()
        {
            InitializeComponent();
        }
    }
}
