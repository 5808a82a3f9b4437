// Stand-in for MiscUtil's MiscUtil.IO.EndianBinaryWriter, not the library itself:
// the writes the game's message heads use (byte, UInt16, UInt32) in the converter's byte order.
// Each write goes straight to the stream (no buffering), so the stream's position is always current.
using System;
using System.IO;
using MiscUtil.Conversion;

namespace MiscUtil.IO
{
    public class EndianBinaryWriter : IDisposable
    {
        private readonly EndianBitConverter mb_vConverter;
        private readonly Stream mb_vStream;
        private readonly byte[] mb_vBuffer = new byte[8];

        public EndianBinaryWriter(EndianBitConverter vConverter, Stream vStream)
        {
            mb_vConverter = vConverter;
            mb_vStream = vStream;
        }

        public void Write(byte bValue)
        {
            mb_vStream.WriteByte(bValue);
        }

        public void Write(ushort uValue)
        {
            mb_vConverter.CopyBytes(uValue, 2, mb_vBuffer, 0);
            mb_vStream.Write(mb_vBuffer, 0, 2);
        }

        public void Write(uint uValue)
        {
            mb_vConverter.CopyBytes(uValue, 4, mb_vBuffer, 0);
            mb_vStream.Write(mb_vBuffer, 0, 4);
        }

        public void Flush()
        {
            mb_vStream.Flush();
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            mb_vStream.Dispose();
        }
    }
}
