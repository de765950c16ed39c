// Replacement of the EvvaVex library under test: bulk data (a block of bytes such as pixel data) and its ways of access.
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk
{
    public interface IBulkData
    {
        long Size { get; }
        /// <summary>True once the bytes are set.</summary>
        bool IsFixed { get; }
    }

    public interface IBulkDataAccess
    {
        /// <summary>Copies all the bytes into b and returns their count; FailException if lMax is less than Size.</summary>
        long GetBulk(long lMax, ref byte[] b);
    }

    public interface IBulkDataRandomAccess
    {
        /// <summary>Copies up to lMax bytes from nOffset into b at nDataOffset and returns their count.</summary>
        long GetBulkSegment(long nOffset, long lMax, ref byte[] b, int nDataOffset);
    }

    public interface IBulkDataStreamAccess
    {
        /// <summary>Skips nOffset bytes, then copies up to lMax bytes from the read position into b at nDataOffset
        /// and returns their count; atEnd tells whether the position has reached the end.</summary>
        long ReadNext(long nOffset, long lMax, ref byte[] b, int nDataOffset, out bool atEnd);

        /// <summary>Moves the read position on by up to lMax bytes and returns by how many; FailException if lMax is negative.</summary>
        long SkipNext(long lMax, ref bool atEnd);
    }
}
