using SpotLib;
using System.Windows;
using System.Windows.Controls;

namespace SpotLibApp.SpotSettings
{
    /// <summary>
    /// Interaction logic for SpotSettingsView.xaml
    /// </summary>
    public partial class SpotSettingsView : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public SpotSettingsView()
        {
            // InitializeComponent loads the XAML and creates the named sliders, which are null
            // before it runs.
            InitializeComponent();
        }
    }
}
