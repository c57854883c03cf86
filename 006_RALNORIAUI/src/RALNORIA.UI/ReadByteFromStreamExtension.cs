/*
 * Reads a stream to its end into a byte array of exactly the right size. Seekable streams are read
 * from position 0 and restored to their original position afterwards; other streams are read from
 * their current position.
 */
using System;
using System.IO;

namespace RALNORIA.UI
{
    public static class ReadByteFromStreamExtension
    {
        public static byte[] ReadAllBinaryBytes(this Stream stream)
        {
            long originalPosition = 0;

            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // A full buffer triggers a one-byte probe, and if more data exists the buffer
                    // doubles and the probed byte is appended. For example, a 5000-byte stream
                    // fills 4096 bytes, probes, grows to 8192 holding 4097, then reads 903 more
                    // before the result is trimmed to 5000.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                // Runs even when a read throws.
                if (stream.CanSeek)
                {
                    stream.Position = originalPosition;
                }
            }
        }
    }
}
