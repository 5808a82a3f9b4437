// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.Decoder, not the SDK itself: hands on to
// SharpCompress's public LZMA decoder (SharpCompress.Compressors.LZMA.Decoder), which takes the
// same calls.
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Decoder : ICoder, ISetDecoderProperties
    {
        private readonly SharpCompress.Compressors.LZMA.Decoder mb_vDecoder = new SharpCompress.Compressors.LZMA.Decoder();

        /// <summary>
        /// Takes the 5 property bytes that Encoder.WriteCoderProperties wrote.
        /// </summary>
        public void SetDecoderProperties(byte[] properties)
        {
            mb_vDecoder.SetDecoderProperties(properties);
        }

        /// <summary>
        /// Decompresses a raw LZMA stream from inStream's position until outSize bytes are out
        /// (or, with outSize -1, until the stream's end marker).
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            mb_vDecoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new ProgressRelay(progress));
        }

        /// <summary>
        /// Hands SharpCompress's progress reports on to the SevenZip progress interface.
        /// </summary>
        private sealed class ProgressRelay : SharpCompress.Compressors.LZMA.ICodeProgress
        {
            private readonly ICodeProgress mb_vTarget;

            public ProgressRelay(ICodeProgress vTarget)
            {
                mb_vTarget = vTarget;
            }

            public void SetProgress(long inSize, long outSize)
            {
                mb_vTarget.SetProgress(inSize, outSize);
            }
        }
    }
}
