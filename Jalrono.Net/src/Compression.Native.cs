/*
 * Deflate compression of byte arrays with System.IO.Compression. Each Compress call records its
 * size ratio in the shared static sm_dLastRatio, overwriting the previous value.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Jalrono.Net
{
    public partial class Compression
    {
        /// <summary>
        /// Compresses the data (deflate); LastRatio becomes the uncompressed size divided by the
        /// compressed size.
        /// </summary>
        static public byte[] Compress( byte[] aucData )
        {
            using( MemoryStream xOut = new MemoryStream() )
            {
                // leaveOpen true keeps xOut usable after the DeflateStream is disposed. Disposing
                // it writes the final block, so ToArray has to come after this using.
                using( DeflateStream xDeflate = new DeflateStream( xOut, CompressionMode.Compress, true ) )
                {
                    xDeflate.Write( aucData, 0, aucData.Length );
                }
                byte[] aucCompressed = xOut.ToArray();
                // For example, 1000 bytes compressed to 250 give a ratio of 4.0. A zero-length
                // result gives 0 instead of a division by zero.
                sm_dLastRatio = aucCompressed.Length == 0 ? 0.0 : (double)aucData.Length / aucCompressed.Length;
                return aucCompressed;
            }
        }

        /// <summary>
        /// Restores data compressed by Compress.
        /// </summary>
        static public byte[] Decompress( byte[] aucData )
        {
            using( MemoryStream xIn = new MemoryStream( aucData ) )
            using( DeflateStream xInflate = new DeflateStream( xIn, CompressionMode.Decompress ) )
            using( MemoryStream xOut = new MemoryStream() )
            {
                xInflate.CopyTo( xOut );
                return xOut.ToArray();
            }
        }
    }
}
