// Part of the stand-in for the reader library: the events that API raises for reader messages.
using System;

namespace SpotLib
{
    /// <summary>
    /// A spot connected or disconnected
    /// </summary>
    public class SpotEvent : EventArgs
    {
        public int SpotId { get; set; }
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// A tag is near a spot
    /// </summary>
    public class PresenceEvent : EventArgs
    {
        public int SpotId { get; set; }
        public string TagId { get; set; }
        public string Proximity { get; set; }
    }

    /// <summary>
    /// A spot received a tag
    /// </summary>
    public class RawHitEvent : EventArgs
    {
        public int SpotId { get; set; }
        public string TagId { get; set; }
        public int Rssi { get; set; }
    }
}
