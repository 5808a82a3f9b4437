// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.Encoder, not the SDK itself: hands on to
// SharpCompress's LZMA encoder (SharpCompress.Compressors.LZMA.LzmaStream in write mode).
// The bytes it writes are a raw LZMA stream (no header); WriteCoderProperties writes the 5 property
// bytes (lc/lp/pb byte + little-endian dictionary size) that Decoder.SetDecoderProperties reads.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder : ICoder, ISetCoderProperties, IWriteCoderProperties
    {
        private const int DefaultDictionarySize = 1 << 22;
        private const int DefaultNumFastBytes = 32;

        private int mb_iDictionarySize = DefaultDictionarySize;
        private int mb_iNumFastBytes = DefaultNumFastBytes;
        private bool mb_bEndMarker;

        /// <summary>
        /// Takes the settings the ids name: DictionarySize and NumFastBytes (int), EndMarker (bool).
        /// </summary>
        public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
        {
            for (int i = 0; i < propIDs.Length; i++)
            {
                switch (propIDs[i])
                {
                    case CoderPropID.DictionarySize:
                        mb_iDictionarySize = (int)properties[i];
                        break;
                    case CoderPropID.NumFastBytes:
                        mb_iNumFastBytes = (int)properties[i];
                        break;
                    case CoderPropID.EndMarker:
                        mb_bEndMarker = (bool)properties[i];
                        break;
                    default:
                        throw new ArgumentException("Unsupported coder property " + propIDs[i]);
                }
            }
        }

        /// <summary>
        /// Writes the 5 coder property bytes that the decoder needs before the data.
        /// </summary>
        public void WriteCoderProperties(Stream outStream)
        {
            using (LzmaStream vProbe = new LzmaStream(MakeProperties(), false, new MemoryStream()))
            {
                byte[] vProperties = vProbe.Properties;
                outStream.Write(vProperties, 0, vProperties.Length);
            }
        }

        /// <summary>
        /// Compresses inStream from its position to its end (or inSize bytes when inSize >= 0)
        /// into outStream. outStream stays open. outSize is not used.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            CountingStream vOut = new CountingStream(outStream);
            long lRead = 0;
            using (LzmaStream vLzma = new LzmaStream(MakeProperties(), false, vOut))
            {
                byte[] vBuffer = new byte[1 << 16];
                while (inSize < 0 || lRead < inSize)
                {
                    int iWant = inSize < 0 ? vBuffer.Length : (int)Math.Min(vBuffer.Length, inSize - lRead);
                    int iCount = inStream.Read(vBuffer, 0, iWant);
                    if (iCount <= 0)
                    {
                        break;
                    }
                    vLzma.Write(vBuffer, 0, iCount);
                    lRead += iCount;
                    if (progress != null)
                    {
                        progress.SetProgress(lRead, vOut.Written);
                    }
                }
            }
            if (progress != null)
            {
                progress.SetProgress(lRead, vOut.Written);
            }
        }

        private LzmaEncoderProperties MakeProperties()
        {
            return new LzmaEncoderProperties(mb_bEndMarker, mb_iDictionarySize, mb_iNumFastBytes);
        }

        /// <summary>
        /// Passes writes on to the caller's stream, counts them, and leaves that stream open when closed.
        /// </summary>
        private sealed class CountingStream : Stream
        {
            private readonly Stream mb_vInner;
            public long Written;

            public CountingStream(Stream vInner)
            {
                mb_vInner = vInner;
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position
            {
                get { return Written; }
                set { throw new NotSupportedException(); }
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                mb_vInner.Write(buffer, offset, count);
                Written += count;
            }

            public override void WriteByte(byte value)
            {
                mb_vInner.WriteByte(value);
                Written++;
            }

            public override void Flush()
            {
                mb_vInner.Flush();
            }

            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
