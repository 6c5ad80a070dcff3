/*
 * Checks that the app settings view model and ConnectionSettings agree: switching the interface is
 * expected to set port 23 for telnet and 8080 for HTTP in both objects, and saved values are
 * expected to be read by new instances.
 */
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

            // Each switch is asserted on the view model and on the ConnectionSettings passed to
            // it, so the change must reach that same instance.
            viewModel.IsTelnetActive = true;
            Assert.Equal(23, viewModel.PortNumber);
            Assert.Equal(23, connectionSettings.PortNumber);
            Assert.True(connectionSettings.IsTelnetActive);

            viewModel.IsTelnetActive = false;
            Assert.Equal(8080, viewModel.PortNumber);
            Assert.Equal(8080, connectionSettings.PortNumber);
            Assert.False(connectionSettings.IsTelnetActive);
        }

        [Fact]
        public void SavedSettingsAreReadBackByANewInstance()
        {
            // Save writes to the user's settings store, so the values outlive this instance and
            // are seen by each new one below.
            new ConnectionSettings().Save(true, 2323, "127.0.0.2");

            ConnectionSettings connectionSettings = new ConnectionSettings();
            Assert.True(connectionSettings.IsTelnetActive);
            Assert.Equal(2323, connectionSettings.PortNumber);
            Assert.Equal("127.0.0.2", connectionSettings.IpAddress);

            AppSettingsViewModel viewModel =
                new AppSettingsViewModel(null, new ConnectionSettings());
            Assert.True(viewModel.IsTelnetActive);
            Assert.Equal(2323, viewModel.PortNumber);
            Assert.Equal("127.0.0.2", viewModel.IPAddress);
        }
    }
}
