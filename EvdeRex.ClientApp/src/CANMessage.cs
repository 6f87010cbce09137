using System;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Marker bytes of the CAN frames and the CRC of the TCP frame.
    /// </summary>
    public static class Markers
    {
        public const byte SERIAL_ADDRESS_MARKER = 0x10;
        public const byte DLC_MARKER = 0x40;
        public const byte SERIAL_DATA_MARKER = 0x00;
        public const byte TCP_ADDRESS_MARKER = 0x40;

        /// <summary>
        /// CRC-8 (polynomial 0x07, initial value 0) of the first length bytes; -1 takes the whole
        /// array.
        /// </summary>
        public static int CalculateCRC(byte[] data, int length)
        {
            if (length < 0)
                length = data.Length;
            byte crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }
    }

    /// <summary>
    /// One CAN message, read from a serial frame (Enum_serialMessageComposition) or a TCP frame
    /// (Enum_TCPMessageComposition followed by a CRC byte), written back in the other layout.
    /// </summary>
    public class CANMessage
    {
        public enum Enum_messageFromType
        {
            SERIAL,
            TCP
        }

        private readonly byte address1;
        private readonly byte address2;
        private readonly byte[] data;

        public CANMessage(byte[] message, Enum_messageFromType from)
        {
            if (from == Enum_messageFromType.SERIAL)
            {
                address1 = message[(int)Enum_serialMessageComposition.ADDRESS_1];
                address2 = message[(int)Enum_serialMessageComposition.ADDRESS_2];
                // The DLC byte is taken as the data length as it is, and 0 gives empty data. The
                // message must hold that many bytes after DATA_1, otherwise Array.Copy throws.
                data = new byte[message[(int)Enum_serialMessageComposition.DLC_DATA]];
                Array.Copy(message, (int)Enum_serialMessageComposition.DATA_1, data, 0, data.Length);
            }
            else
            {
                address1 = message[(int)Enum_TCPMessageComposition.ADDRESS_1];
                address2 = message[(int)Enum_TCPMessageComposition.ADDRESS_2];
                data = new byte[message[(int)Enum_TCPMessageComposition.DLC_DATA]];
                Array.Copy(message, (int)Enum_TCPMessageComposition.DATA_1, data, 0, data.Length);
            }
        }

        public byte[] GetCANMessageArray_forTCP()
        {
            // One byte past the data holds the CRC, so the frame is DATA_1 + length + 1 bytes. For
            // example, 8 data bytes give DATA_1 + 9.
            var ret = new byte[(int)Enum_TCPMessageComposition.DATA_1 + data.Length + 1];
            ret[(int)Enum_TCPMessageComposition.ADDRESS_MARKER] = Markers.TCP_ADDRESS_MARKER;
            ret[(int)Enum_TCPMessageComposition.ADDRESS_1] = address1;
            ret[(int)Enum_TCPMessageComposition.ADDRESS_2] = address2;
            ret[(int)Enum_TCPMessageComposition.DLC_DATA] = (byte)data.Length;
            data.CopyTo(ret, (int)Enum_TCPMessageComposition.DATA_1);
            // The CRC covers every byte before it, including the marker and the length.
            ret[ret.Length - 1] = (byte)Markers.CalculateCRC(ret, ret.Length - 1);
            return ret;
        }

        public byte[] GetCANMessageArray_forSerial()
        {
            // Serial frames have the fixed size __ENUM_MAX. Bytes after shorter data stay zero,
            // and data longer than __ENUM_MAX - DATA_1 makes CopyTo throw.
            var ret = new byte[(int)Enum_serialMessageComposition.__ENUM_MAX];
            ret[(int)Enum_serialMessageComposition.ADDRESS_MARKER] = Markers.SERIAL_ADDRESS_MARKER;
            ret[(int)Enum_serialMessageComposition.ADDRESS_1] = address1;
            ret[(int)Enum_serialMessageComposition.ADDRESS_2] = address2;
            ret[(int)Enum_serialMessageComposition.DLC_MARKER] = Markers.DLC_MARKER;
            ret[(int)Enum_serialMessageComposition.DLC_DATA] = (byte)data.Length;
            ret[(int)Enum_serialMessageComposition.DATA_MARKER] = Markers.SERIAL_DATA_MARKER;
            data.CopyTo(ret, (int)Enum_serialMessageComposition.DATA_1);
            return ret;
        }
    }
}
