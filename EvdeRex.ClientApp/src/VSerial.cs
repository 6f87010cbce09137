/*
 * Wraps one serial port and hands its incoming bytes to subscribers in batches.
 * StartWithoutLinkEvent configures and opens the port with a handler that throws input away. Link
 * then swaps in the handler that copies bytes into receivedBuffer. A timer drains that buffer
 * every SEND_TIMEOUT milliseconds and raises DataReceivedFromTCPComEvent. The expected order is
 * start, link, send, then Stop or Dispose. The static helpers supply the option lists for the port
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using EvdeRex.Core;
using Talribex.T_Tools;
using System.Timers;
using Talribex.T_Controls;

namespace EvdeRex.ClientApp
{
    //#############################################################################
    //#############################################################################
    class VSerial : IDisposable
    {
        //###############################################################
        // Attributes
        //###############################################################

        public event GenericDataHandler<Byte[]> DataReceivedFromTCPComEvent;

        /// <summary>
        /// Scratch array reused by every DataReceived call; it caps a single read at BUFFER_SIZE
        /// bytes.
        /// </summary>
        readonly Byte[] SerialBuffer = new Byte[BUFFER_SIZE];
        const int BUFFER_SIZE = 4096;
        /// <summary>
        /// Timer interval in milliseconds, so received data is batched and delivered about ten
        /// times a second.
        /// </summary>
        const int SEND_TIMEOUT = 100;
        /// <summary>
        /// Capacity given to receivedBuffer, which holds bytes read from the port until the timer
        /// drains them.
        /// </summary>
        const int SENDING_BUFFER_SIZE = 100000;

        SerialPort serial_TCP;
        /// <summary>
        /// Holds first the count requested from the port, then the count Read actually returned.
        /// </summary>
        int byteToRead;
        /// <summary>
        /// Written by the DataReceived handler and drained by the timer; this is the only path from
        /// the port to subscribers.
        /// </summary>
        readonly ReadWriteBuffer receivedBuffer;
        System.Timers.Timer serialReadWriteTimer;

        //###############################################################
        // Static functions
        //###############################################################
        internal static List<String> GetPortsList()
        {
            return SerialPort.GetPortNames().ToList();
        }

        internal static List<int> GetSpeedList()
        {
            // Baud rates offered for selection; the port accepts whatever value
            // StartWithoutLinkEvent passes to BaudRate.
            return new List<int>() {            75,
                                                 110,
                                                 300,
                                                 1200,
                                                 2400,
                                                 4800,
                                                 9600,
                                                 19200,
                                                 38400,
                                                 57600,
                                                 115200,
                                                 230400   };
        }
        internal static List<String> GetParityModes()
        {
            // Enum names produced by ToString, such as "None" and "Even", are the strings
            // returned.
            return new List<String>() {       Parity.None.ToString(),
                                              Parity.Even.ToString(),
                                              Parity.Odd.ToString(),
                                              Parity.Mark.ToString(),
                                              Parity.Space.ToString() };
        }
        internal static List<String> GetFlowControls()
        {
            return new List<string>() {
                Handshake.None.ToString(),
                Handshake.RequestToSend.ToString(),
                Handshake.RequestToSendXOnXOff.ToString(),
                Handshake.XOnXOff.ToString()};
        }
        internal static List<int> GetDataBits()
        {
            return new List<int>() {5,6,7,8};
        }
        internal static List<string> GetStopBits()
        {
            return new List<string>() {
                StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString()
            };
        }
        internal static List<string> GetTalribexInterfaceMode()
        {
            List<string> modes = new List<string>();
            // Walks every value below __ENUM_MAX. A value with no case adds nothing, so list
            // positions match enum values only while every value has a case.
            for (int i = 0; i < (int)GeneralSettings.Enum_InterfaceMode.__ENUM_MAX; i++)
            {
                switch ((GeneralSettings.Enum_InterfaceMode)i)
                {
                    case GeneralSettings.Enum_InterfaceMode.CAN:
                        modes.Add("CAN Bus");
                        break;
                    case GeneralSettings.Enum_InterfaceMode.RS232:
                        modes.Add("RS-232 serial port");
                        break;
                    case GeneralSettings.Enum_InterfaceMode.RS485:
                        modes.Add("RS-485 serial port");
                        break;
                }
            }
            return modes;
        }
        //###############################################################
        // Constructors
        //###############################################################
        public VSerial()
        {
            // The port stays unconfigured and the timer stopped until StartWithoutLinkEvent runs.
            this.serial_TCP = new SerialPort();
            this.receivedBuffer = new ReadWriteBuffer(SENDING_BUFFER_SIZE);

            serialReadWriteTimer = new System.Timers.Timer() { AutoReset = true };
            serialReadWriteTimer.Elapsed += new System.Timers.ElapsedEventHandler(serialReadWriteTimer_Elapsed);
        }

        private void serial_TCP_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Takes at most BUFFER_SIZE bytes per event. For example, with 5000 bytes waiting,
                // 4096 are read and 904 stay in the port's input buffer.
                byteToRead = Math.Min(serial_TCP.BytesToRead, BUFFER_SIZE);
                // Read may return fewer bytes than requested, so only those it read are written.
                if ((byteToRead = serial_TCP.Read(SerialBuffer, 0, byteToRead)) > 0)
                {
                    receivedBuffer.Write(SerialBuffer, byteToRead);
                }
            }
            catch (Exception  )
            {
                //empty
            }
        }
        /// <summary>
        /// Attached before Link; it empties both port buffers on every event, so data that arrives
        /// before Link never reaches receivedBuffer.
        /// </summary>
        private void serial_TCP_DataReceived_fake(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                if (serial_TCP.IsOpen)
                {
                    serial_TCP.DiscardInBuffer(); serial_TCP.DiscardOutBuffer();
                }
            }
            catch (Exception  )
            {
                //empty
            }
        }
        void serialReadWriteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Raises the event only when there is a subscriber and unread data, passing whatever
            // ReadAvailable returns.
            if (DataReceivedFromTCPComEvent != null && receivedBuffer.Count > 0)
            {
                DataReceivedFromTCPComEvent(this, new GenericDataArgs<Byte[]>(receivedBuffer.ReadAvailable(false)));
            }
        }

        /// <summary>
        /// Empties and closes the port before destroying it, and stops the timer before destroying
        /// it.
        /// </summary>
        public void Dispose()
        {
            if (serial_TCP.IsOpen)
            {
                //Svuotamento send buffer
                serial_TCP.DiscardInBuffer(); serial_TCP.DiscardOutBuffer();
                serial_TCP.Close();
            }
            T_tools.Destroy(ref serial_TCP);
            serialReadWriteTimer.Stop();
            T_tools.Destroy(ref serialReadWriteTimer);
        }

        //###############################################################
        // Public functions
        //###############################################################
        public bool StartWithoutLinkEvent(String portName, int speed, StopBits stopbit, Handshake flowControl,
            Parity parity, int writeTimeout, int databits, bool isRemoteControlled)
        {
            try
            {
                // The timer starts before the port is configured; with no data buffered, its ticks
                // raise nothing.
                serialReadWriteTimer.Interval = SEND_TIMEOUT;
                serialReadWriteTimer.Start();
                // Closes any earlier session. Stop detaches the handlers only from an open port,
                // so they are detached again below: a retry after a failed Open never leaves two
                // handlers attached.
                Stop();
                serial_TCP.PortName = portName; serial_TCP.BaudRate = speed; serial_TCP.Parity = parity;
                serial_TCP.StopBits = stopbit; serial_TCP.Handshake = flowControl; serial_TCP.DataBits = databits;
                // A value of zero or less keeps the port's current WriteTimeout.
                if (writeTimeout > 0) serial_TCP.WriteTimeout = writeTimeout;
                // ISO-8859-1 maps each byte 0 to 255 to one character; this matters only for
                // string-based port calls, not for the byte arrays used here.
                serial_TCP.Encoding = System.Text.Encoding.GetEncoding("iso-8859-1");

                // Removing a handler that is not attached does nothing, so these three lines leave
                // exactly one handler: the discarding one.
                serial_TCP.DataReceived -= serial_TCP_DataReceived;
                serial_TCP.DataReceived -= serial_TCP_DataReceived_fake;
                serial_TCP.DataReceived += serial_TCP_DataReceived_fake;

                // Open comes last so every setting applies. On failure the message box is shown
                // only for local use, and false is returned.
                serial_TCP.Open();
            }
            catch  (Exception e)
            {
                if (!isRemoteControlled)
                    T_messageBox.Show(e.Message, "Error", T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Stop, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Call after StartWithoutLinkEvent. It discards anything already buffered and then swaps
        /// handlers, so only bytes arriving after this call are delivered. On an exception it
        /// always shows a message box and returns false.
        /// </summary>
        public bool Link()
        {
            try
            {
                if (serial_TCP.IsOpen)
                {
                    serial_TCP.DiscardInBuffer(); serial_TCP.DiscardOutBuffer();
                }
                serial_TCP.DataReceived -= serial_TCP_DataReceived_fake;
                serial_TCP.DataReceived += serial_TCP_DataReceived;

            }
            catch (Exception e)
            {
                T_messageBox.Show(e.Message, "Error", T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Stop, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing on a closed port, handlers included. The timer keeps running.
        /// </summary>
        public void Stop()
        {
            if (serial_TCP.IsOpen)
            {
                //Svuotamento send buffer
                serial_TCP.DiscardInBuffer(); serial_TCP.DiscardOutBuffer();

                // Handlers are detached before Close, so a reopen through StartWithoutLinkEvent
                // starts from a single handler.
                serial_TCP.DataReceived -= serial_TCP_DataReceived;
                serial_TCP.DataReceived -= serial_TCP_DataReceived_fake;
                serial_TCP.Close();
            }
        }

        /// <summary>
        /// Writes the whole array synchronously. Any exception, including a write timeout or a null
        /// array, is only printed to the console, so the caller gets no signal that sending failed.
        /// </summary>
        public void SendData(byte[] data)
        {
            try
            {
                serial_TCP.Write(data, 0, data.Length);
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }
}
