// Stand-in for the reader library and the readers, which cannot be had here. It reads reader
// messages, one a line, from the body of HTTP requests to its port (normal mode) or from a
// telnet connection it opens (telnet mode):
//   SPOT <spotId> connected|disconnected
//   PRESENCE <spotId> <tagId> <proximity>
//   HIT <spotId> <tagId> <rssi>
// It keeps spot settings in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SpotLib
{
    /// <summary>
    /// Connection to the readers, which raises an event for each reader message
    /// </summary>
    public class API
    {
        private readonly string ipAddress;
        private readonly int port;
        private HttpListener listener;
        private TcpClient client;
        private readonly Dictionary<int, SpotParameters> spotSettings =
            new Dictionary<int, SpotParameters>();

        /// <summary>
        /// Raised with a SpotEvent when a spot connects or disconnects
        /// </summary>
        public event EventHandler Spot;

        /// <summary>
        /// Raised with a PresenceEvent when a tag is near a spot
        /// </summary>
        public event EventHandler Presence;

        /// <summary>
        /// Raised with a RawHitEvent for each hit of a tag at a spot
        /// </summary>
        public event EventHandler RawHit;

        /// <summary>
        /// True between a successful Init and DeInit
        /// </summary>
        public bool IsInit { get; private set; }

        /// <summary>
        /// Normal mode: the readers send their messages to the HTTP interface on this port
        /// </summary>
        /// <param name="port">HTTP port to listen on</param>
        public API(int port)
        {
            this.port = port;
        }

        /// <summary>
        /// Telnet mode: the messages are read from a telnet connection to this address
        /// </summary>
        /// <param name="ipAddress">address to connect to</param>
        /// <param name="port">port to connect to</param>
        public API(string ipAddress, int port)
        {
            this.ipAddress = ipAddress;
            this.port = port;
        }

        /// <summary>
        /// Starts listening (normal mode) or connects (telnet mode) and reads the messages on a
        /// background thread
        /// </summary>
        /// <exception cref="InvalidOperationException">when it cannot listen or connect</exception>
        public void Init()
        {
            try
            {
                if (this.ipAddress == null)
                {
                    this.listener = new HttpListener();
                    this.listener.Prefixes.Add("http://+:" + this.port + "/");
                    this.listener.Start();
                    this.StartReading(this.ReadRequests);
                }
                else
                {
                    this.client = new TcpClient(this.ipAddress, this.port);
                    StreamReader reader = new StreamReader(this.client.GetStream());
                    this.StartReading(() => this.ReadLines(reader));
                }
            }
            catch (Exception exc) when (exc is HttpListenerException || exc is SocketException)
            {
                throw new InvalidOperationException("Cannot reach the readers on port " +
                    this.port + ": " + exc.Message, exc);
            }
            this.IsInit = true;
        }

        /// <summary>
        /// Closes the listener or the connection
        /// </summary>
        public void DeInit()
        {
            this.IsInit = false;
            if (this.listener != null)
            {
                this.listener.Close();
            }
            if (this.client != null)
            {
                this.client.Close();
            }
        }

        /// <summary>
        /// A copy of the settings last set for the spot, or the defaults
        /// </summary>
        /// <param name="spotId">ID of the spot</param>
        public SpotParameters GetSpotSettings(int spotId)
        {
            SpotParameters parameters;
            return this.spotSettings.TryGetValue(spotId, out parameters)
                ? parameters.Copy() : new SpotParameters();
        }

        /// <summary>
        /// Keeps the settings for the spot
        /// </summary>
        /// <param name="spotId">ID of the spot</param>
        /// <param name="parameters">settings of the spot</param>
        public void SetSpotSettings(int spotId, SpotParameters parameters)
        {
            this.spotSettings[spotId] = parameters.Copy();
        }

        private void StartReading(ThreadStart read)
        {
            new Thread(() =>
            {
                try
                {
                    read();
                }
                // DeInit closing the listener or connection ends the reading.
                catch (Exception) when (!this.IsInit)
                {
                }
            }) { IsBackground = true }.Start();
        }

        private void ReadRequests()
        {
            while (true)
            {
                HttpListenerContext context = this.listener.GetContext();
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    this.ReadLines(reader);
                }
                context.Response.Close();
            }
        }

        private void ReadLines(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                this.OnMessage(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        private void OnMessage(string[] words)
        {
            int spotId, rssi;
            if (words.Length < 3 || !int.TryParse(words[1], out spotId))
            {
                return;
            }
            if (words[0] == "SPOT" && words.Length == 3 &&
                (words[2] == "connected" || words[2] == "disconnected"))
            {
                this.Spot?.Invoke(this, new SpotEvent
                    { SpotId = spotId, IsConnected = words[2] == "connected" });
            }
            else if (words[0] == "PRESENCE" && words.Length == 4)
            {
                this.Presence?.Invoke(this, new PresenceEvent
                    { SpotId = spotId, TagId = words[2], Proximity = words[3] });
            }
            else if (words[0] == "HIT" && words.Length == 4 && int.TryParse(words[3], out rssi))
            {
                this.RawHit?.Invoke(this, new RawHitEvent
                    { SpotId = spotId, TagId = words[2], Rssi = rssi });
            }
        }
    }
}
