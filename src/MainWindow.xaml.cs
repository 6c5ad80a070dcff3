using System.Windows;

namespace SpotLibApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            // The view model is created by the DataContext in the XAML, so InitializeComponent
            // must run before it can be read.
            MainWindowViewModel viewModel = (MainWindowViewModel)this.DataContext;
            this.Closing += viewModel.OnWindowClosing;
        }
    }
}
