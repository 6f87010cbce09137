using System;

namespace Talribex.T_Tools
{
    /// <summary>
    /// Thread-safe byte FIFO of fixed capacity. Bytes written past the capacity are dropped.
    /// </summary>
    public class ReadWriteBuffer
    {
        private readonly byte[] buffer;
        private readonly object locker = new object();
        private int head;
        private int count;

        public ReadWriteBuffer(int capacity)
        {
            buffer = new byte[capacity];
        }

        public int Count
        {
            get { lock (locker) return count; }
        }

        /// <summary>
        /// The byte at the given position from the oldest one.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                lock (locker)
                {
                    if (index < 0 || index >= count)
                        throw new ArgumentOutOfRangeException("index");
                    return buffer[(head + index) % buffer.Length];
                }
            }
        }

        public void Write(byte[] data)
        {
            Write(data, data.Length);
        }

        public void Write(byte[] data, int length)
        {
            lock (locker)
            {
                int toWrite = Math.Min(length, buffer.Length - count);
                for (int i = 0; i < toWrite; i++)
                    buffer[(head + count + i) % buffer.Length] = data[i];
                count += toWrite;
            }
        }

        /// <summary>
        /// Reads up to length bytes; with peek the bytes stay in the buffer.
        /// </summary>
        public byte[] Read(int length, bool peek)
        {
            lock (locker)
            {
                var ret = new byte[Math.Min(length, count)];
                for (int i = 0; i < ret.Length; i++)
                    ret[i] = buffer[(head + i) % buffer.Length];
                if (!peek)
                    Delete(ret.Length);
                return ret;
            }
        }

        public byte[] ReadAvailable(bool peek)
        {
            lock (locker)
                return Read(count, peek);
        }

        /// <summary>
        /// Drops up to length of the oldest bytes.
        /// </summary>
        public void Delete(int length)
        {
            lock (locker)
            {
                int toDelete = Math.Min(length, count);
                head = (head + toDelete) % buffer.Length;
                count -= toDelete;
            }
        }
    }
}
