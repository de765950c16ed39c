// Replacement of the EvvaVex library under test: bulk data held in memory, with a read position for stream access.
using System;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.Bulk
{
    public class BulkData : IBulkData, IBulkDataMemory, IBulkDataAccess, IBulkDataRandomAccess, IBulkDataStreamAccess
    {
        private byte[] data = new byte[0];
        private long position;
        private bool isFixed;

        public long Size { get { return data.Length; } }
        public bool IsFixed { get { return isFixed; } }

        public bool Init(byte[] b)
        {
            if (b == null)
                throw new FailException("No bytes for the bulk data");
            data = (byte[])b.Clone();
            position = 0;
            isFixed = true;
            return true;
        }

        public long GetBulk(long lMax, ref byte[] b)
        {
            if (lMax < data.Length)
                throw new FailException("GetBulk needs room for all " + data.Length + " bytes, not " + lMax);
            return Copy(0, data.Length, ref b, 0);
        }

        public long GetBulkSegment(long nOffset, long lMax, ref byte[] b, int nDataOffset)
        {
            if (nOffset < 0 || nOffset > data.Length || lMax < 0 || nDataOffset < 0)
                throw new FailException("Bad bulk data segment: offset " + nOffset + ", length " + lMax);
            return Copy(nOffset, Math.Min(lMax, data.Length - nOffset), ref b, nDataOffset);
        }

        public long ReadNext(long nOffset, long lMax, ref byte[] b, int nDataOffset, out bool atEnd)
        {
            if (nOffset < 0 || lMax < 0 || nDataOffset < 0)
                throw new FailException("Negative argument to ReadNext");
            position = Math.Min(position + nOffset, data.Length);
            long n = Copy(position, Math.Min(lMax, data.Length - position), ref b, nDataOffset);
            position += n;
            atEnd = position == data.Length;
            return n;
        }

        public long SkipNext(long lMax, ref bool atEnd)
        {
            if (lMax < 0)
                throw new FailException("Negative length to SkipNext: " + lMax);
            long n = Math.Min(lMax, data.Length - position);
            position += n;
            atEnd = position == data.Length;
            return n;
        }

        private long Copy(long from, long count, ref byte[] b, int to)
        {
            if (b == null || b.Length < to + count)
                Array.Resize(ref b, (int)(to + count));
            Array.Copy(data, from, b, to, count);
            return count;
        }
    }
}
