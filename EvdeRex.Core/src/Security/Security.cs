/*
 * Produces cryptographically random byte arrays that contain no zero byte, and XORs one buffer
 * into another in place.
 */
using System.Security.Cryptography;

namespace EvdeRex.Core.Security
{
    public static class Security
    {
        private static RandomNumberGenerator rnd = new RNGCryptoServiceProvider();

        public static byte[] GenerateRandomArray(int dimension)
        {
            var buff = new byte[dimension];
            rnd.GetBytes(buff);
            for (var i = 0; i < buff.Length; i++)
            {
                // Each zero is replaced with 0xFF, so 0xFF comes up about twice as often as any
                // other byte value.
                if (buff[i] == 0x00)
                    buff[i] = 0xff;
            }

            return buff;
        }

        public static void Operate(ref byte[] buffer1, byte[] buffer2)
        {
            // The loop runs over buffer2's length, so buffer1 must be at least that long. Any
            // extra bytes in buffer1 are left unchanged.
            for (var i = 0; i < buffer2.Length; i++)
            {
                buffer1[i] ^= buffer2[i];
            }
        }
    }
}
