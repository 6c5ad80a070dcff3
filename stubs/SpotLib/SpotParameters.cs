// Part of the stand-in for the reader library: the settings of one spot, all zero until set.
namespace SpotLib
{
    /// <summary>
    /// Settings of a spot's RFID and Bluetooth radios
    /// </summary>
    public class SpotParameters
    {
        public int AntPower { get; set; }
        public int Channel { get; set; }
        public int MinQ { get; set; }
        public int MaxQ { get; set; }
        public int RfidHysteresis { get; set; }
        public int RfidMaxWindow { get; set; }
        public int RfidProximityImmediate { get; set; }
        public int RfidProximityNear { get; set; }
        public int RfidThreshold { get; set; }
        public int BluetoothThreshold { get; set; }
        public int BluetoothHysteresis { get; set; }
        public int BluetoothMaxWindow { get; set; }
        public int BluetoothProximityImmediate { get; set; }
        public int BluetoothProximityNear { get; set; }

        internal SpotParameters Copy()
        {
            return (SpotParameters)this.MemberwiseClone();
        }
    }
}
