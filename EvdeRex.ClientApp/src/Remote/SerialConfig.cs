using System.IO.Ports;

namespace EvdeRex.ClientApp.Remote
{
    /// <summary>
    /// Settings are stored as ints and cast to the System.IO.Ports enums when read. There is no
    /// range check, so an undefined value passes through as is.
    /// </summary>
    public class SerialConfig
    {
        private readonly string name;
        private readonly int baudrate;
        private readonly int parity;
        private readonly int databits = 8;
        private readonly int stopbits = 1;
        private readonly int flowcontrol;
        private readonly int writeTimeout = 250 /*ms*/;
 
        public string Name
        {
            get { return name; }
        }

        public int Baudrate
        {
            get { return baudrate; }
        }

        public Parity Parity
        {
            get { return (Parity) parity; }
        }

        public int Databits
        {
            get { return databits; }
        }

        public StopBits Stopbits
        {
            get { return (StopBits) stopbits; }
        }

        public Handshake FlowControl
        {
            get { return (Handshake) flowcontrol; }
        }

        public int WriteTimeout
        {
            get { return writeTimeout; }
        }

        /// <summary>
        /// The short form keeps the field initialisers: parity 0 (None), flow control 0 (None), 8
        /// data bits, 1 stop bit and a 250 ms write timeout.
        /// </summary>
        public SerialConfig(string name, int baudrate)
        {
            this.name = name;
            this.baudrate = baudrate;
        }

        public SerialConfig(string name, int baudrate, int parity,
                            int databits, int stopbits, int flowcontrol, int writeTimeout)
        {
            this.name = name;
            this.baudrate = baudrate;
            this.parity = parity;
            this.databits = databits;
            this.stopbits = stopbits;
            this.flowcontrol = flowcontrol;
            this.writeTimeout = writeTimeout;
        }
    }
}
