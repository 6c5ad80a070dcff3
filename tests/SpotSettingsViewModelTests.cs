/*
 * Tests editing one spot's settings against an API that is never initialised, so only its
 * in-memory settings store is used; xUnit makes a new class instance per test, so each test starts
 * with a zero count and only spot 7 stored.
 */
using SpotLib;
using SpotLibApp.SpotSettings;
using Xunit;

namespace SpotLibApp.Tests
{
    public class SpotSettingsViewModelTests
    {
        private readonly API api = new API(0);
        private readonly SpotSettingsViewModel viewModel = new SpotSettingsViewModel();
        private int toSpotViewCount;

        public SpotSettingsViewModelTests()
        {
            this.viewModel.OnAPIInit(ref this.api);
            this.viewModel.ToSpotView += () => this.toSpotViewCount++;
            this.api.SetSpotSettings(7, new SpotParameters { AntPower = 30, MaxQ = 15 });
        }

        [Fact]
        public void InitLoadsTheSettingsOfThatSpot()
        {
            this.viewModel.Init(7);
            Assert.Equal(30, this.viewModel.Settings.AntPower);
            Assert.Equal(15, this.viewModel.Settings.MaxQ);

            // Spot 8 has nothing stored, so GetSpotSettings returns a new SpotParameters with
            // every value zero.
            this.viewModel.Init(8);
            Assert.Equal(0, this.viewModel.Settings.AntPower);
        }

        [Fact]
        public void SaveStoresTheEditsAndReturnsToTheSpots()
        {
            this.viewModel.Init(7);
            this.viewModel.Settings.RfidThreshold = 42;
            this.viewModel.SaveCommand.Execute(null);

            Assert.Equal(1, this.toSpotViewCount);
            Assert.Equal(42, this.api.GetSpotSettings(7).RfidThreshold);
            Assert.Equal(30, this.api.GetSpotSettings(7).AntPower);
        }

        [Fact]
        public void CancelStoresNothingAndReturnsToTheSpots()
        {
            this.viewModel.Init(7);
            // Init took a copy of the stored settings, so this edit reaches the API only through
            // Save and the stored value stays 0.
            this.viewModel.Settings.RfidThreshold = 42;
            this.viewModel.CancelCommand.Execute(null);

            Assert.Equal(1, this.toSpotViewCount);
            Assert.Equal(0, this.api.GetSpotSettings(7).RfidThreshold);
        }
    }
}
