// Stand-in for MiscUtil's MiscUtil.IO.EndianBinaryReader, not the library itself:
// the reads the game's message heads use (byte, UInt16, UInt32) in the converter's byte order.
// It reads straight from the stream with no read-ahead, so callers may rewind and reuse the stream.
using System;
using System.IO;
using MiscUtil.Conversion;

namespace MiscUtil.IO
{
    public class EndianBinaryReader : IDisposable
    {
        private readonly EndianBitConverter mb_vConverter;
        private readonly Stream mb_vStream;
        private readonly byte[] mb_vBuffer = new byte[8];

        public EndianBinaryReader(EndianBitConverter vConverter, Stream vStream)
        {
            mb_vConverter = vConverter;
            mb_vStream = vStream;
        }

        public byte ReadByte()
        {
            ReadInternal(1);
            return mb_vBuffer[0];
        }

        public ushort ReadUInt16()
        {
            ReadInternal(2);
            return mb_vConverter.ToUInt16(mb_vBuffer, 0);
        }

        public uint ReadUInt32()
        {
            ReadInternal(4);
            return mb_vConverter.ToUInt32(mb_vBuffer, 0);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            mb_vStream.Dispose();
        }

        /// <summary>
        /// Fills the first <paramref name="iSize"/> bytes of the buffer, or throws at the stream's end.
        /// </summary>
        private void ReadInternal(int iSize)
        {
            int iRead = 0;
            while (iRead < iSize)
            {
                int iCount = mb_vStream.Read(mb_vBuffer, iRead, iSize - iRead);
                if (iCount <= 0)
                {
                    throw new EndOfStreamException("End of stream reached with " + (iSize - iRead) + " byte(s) left to read.");
                }
                iRead += iCount;
            }
        }
    }
}
