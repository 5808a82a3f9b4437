// Stand-in for the LZMA SDK's SevenZip.CoderPropID and SevenZip.ICoder, not the SDK itself.
// The game's own Game/SevenZip/ICoder.cs names CoderPropID but doesn't define it; these
// sources are compiled into the game assembly beside that file. Only the property ids this
// stand-in's Encoder can honour are listed.
using System.IO;

namespace SevenZip
{
    /// <summary>
    /// Ids of the encoder settings that ISetCoderProperties.SetCoderProperties takes.
    /// </summary>
    public enum CoderPropID
    {
        /// <summary>Dictionary size in bytes (int).</summary>
        DictionarySize,
        /// <summary>Number of fast bytes, the longest match the encoder looks for (int).</summary>
        NumFastBytes,
        /// <summary>Whether the encoder writes an end-of-stream marker (bool).</summary>
        EndMarker
    }

    /// <summary>
    /// A coder that turns one stream into another.
    /// </summary>
    public interface ICoder
    {
        /// <summary>
        /// Codes <paramref name="inStream"/> into <paramref name="outStream"/>. inSize/outSize are
        /// the known sizes, or -1 when unknown; progress may be null.
        /// </summary>
        void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress);
    }
}
