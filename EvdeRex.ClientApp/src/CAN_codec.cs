/*
 * Reframes CAN traffic between a serial link and a TCP link. Bytes arriving from either side are
 * appended to a 16384-byte buffer and scanned for a valid frame. Each frame found becomes a
 * CANMessage, re-encoded for the opposite side and raised through the matching event. Both buffers
 * are static, so every instance shares them. Bytes that cannot start a frame are dropped one at a
 * time, so the scan resynchronises on the next marker.
 */
using System;
using System.Linq;

using Talribex.T_Tools;
using EvdeRex.Core;

namespace EvdeRex.ClientApp
{
    public class CAN_codec
    {
        static readonly ReadWriteBuffer serialBuffer = new ReadWriteBuffer(16384);
        static readonly ReadWriteBuffer tcpBuffer = new ReadWriteBuffer(16384);
        readonly object buffer_locker = new object();
        public event GenericDataHandler<byte[]> SerialDataToSendEvent;
        public event GenericDataHandler<byte[]> TCPDataToSendEvent;                 //defines when data, to be sent, was codified
        public void SerialDataReceived(byte[] data)
        {
            serialBuffer.Write(data);
            WorkOnSerialBuffer();
        }
        public void TCPDataReceived(byte[] data)
        {
            lock (buffer_locker)
            {
                tcpBuffer.Write(data);
                WorkOnTCPBuffer();
            }
        }
        void WorkOnSerialBuffer()
        {
            // A serial frame has a fixed length of __ENUM_MAX bytes. The loop runs until fewer
            // bytes remain, consuming a whole frame when the header matches or a single byte
            // otherwise.
            while (serialBuffer.Count >= (int)Enum_serialMessageComposition.__ENUM_MAX)
            {
                if (serialBuffer[0] == Markers.SERIAL_ADDRESS_MARKER
                    && serialBuffer[3] == Markers.DLC_MARKER
					&& serialBuffer[4] <= 8
                    && serialBuffer[5] <= 255)
                {
                    CANMessage cm = new CANMessage(serialBuffer.Read((int)Enum_serialMessageComposition.__ENUM_MAX, false), CANMessage.Enum_messageFromType.SERIAL);
                    TCPDataToSendEvent?.Invoke(this, new GenericDataArgs<byte[]>(cm.GetCANMessageArray_forTCP()));
                }
                else
                {
                    serialBuffer.Delete(1);
                }
            }
        }
        void WorkOnTCPBuffer()
        {
            //           ( header) = 40 + (AD GB) + NN
            //           NN = number of 1 byte record contained in DATA
            while (tcpBuffer.Count >= 4)
            {
                byte[] firstPart = tcpBuffer.Read(4, true);   //read without deleting
                if (firstPart[0] == Markers.TCP_ADDRESS_MARKER && firstPart[3] <= 8)
                {
                    // A frame is three header bytes, then NN data bytes counted by byte 3, then
                    // two trailing bytes, the last being the CRC; for NN = 8 that makes 3 + 8 + 2
                    // = 13 bytes.
                    int msgLength = 3 + tcpBuffer[3] + 2;
                    if (tcpBuffer.Count < msgLength)
                        return;                  //the message is longer than those contained in the buffer => exit and wait for the missing parts
                    byte[] buffermsg = tcpBuffer.Read(msgLength, false);
                    // The CRC covers every byte before the last. A frame that fails the check has
                    // already been read out of the buffer, so it is dropped and nothing is
                    // forwarded.
                    if (buffermsg[buffermsg.Length - 1] == Markers.CalculateCRC(buffermsg, buffermsg.Length - 1))
                    {
                        CANMessage cm = new CANMessage(buffermsg, CANMessage.Enum_messageFromType.TCP);
                        SerialDataToSendEvent?.Invoke(this, new GenericDataArgs<byte[]>(cm.GetCANMessageArray_forSerial()));
                    }
                }
                else
                {
                    tcpBuffer.Delete(1);
                }
            }
        }
        int CRC_Position()
        {
            return 0;
        }

    }
}
