// Replacement of the EvvaVex library under test: copies between signed and unsigned byte arrays, bit for bit.
using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities.NativeUtilities
{
    public static class Copy
    {
        /// <summary>Copies as many bytes as the shorter array holds.</summary>
        public static void SBytesToBytes(sbyte[] source, byte[] destination)
        {
            Buffer.BlockCopy(source, 0, destination, 0, Math.Min(source.Length, destination.Length));
        }

        /// <summary>Copies as many bytes as the shorter array holds.</summary>
        public static void BytesToSBytes(byte[] source, sbyte[] destination)
        {
            Buffer.BlockCopy(source, 0, destination, 0, Math.Min(source.Length, destination.Length));
        }
    }
}
