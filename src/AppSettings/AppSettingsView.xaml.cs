using System.Windows.Controls;

namespace SpotLibApp.AppSettings
{
    /// <summary>
    /// Interaction logic for AppSettingsView.xaml
    /// </summary>
    public partial class AppSettingsView : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public AppSettingsView()
        {
            InitializeComponent();
        }
    }
}
