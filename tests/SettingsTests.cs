using SpotLibApp.AppSettings;
using Xunit;

namespace SpotLibApp.Tests
{
    /// <summary>
    /// The app settings screen and the connection settings behind it. They share the user's
    /// settings store, so they stay in one class and never run in parallel.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void SwitchingTheInterfaceSetsItsDefaultPort()
        {
            ConnectionSettings connectionSettings = new ConnectionSettings();
            AppSettingsViewModel viewModel = new AppSettingsViewModel(null, connectionSettings);

            viewModel.IsTelnetActive = true;
            Assert.Equal(23, viewModel.PortNumber);
            Assert.Equal(23, connectionSettings.PortNumber);
            Assert.True(connectionSettings.IsTelnetActive);

            viewModel.IsTelnetActive = false;
            Assert.Equal(8080, viewModel.PortNumber);
            Assert.Equal(8080, connectionSettings.PortNumber);
            Assert.False(connectionSettings.IsTelnetActive);
        }
    }
}
