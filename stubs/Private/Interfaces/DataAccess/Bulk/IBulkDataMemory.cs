// Replacement of the EvvaVex library under test: bulk data held in memory.
namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk
{
    public interface IBulkDataMemory
    {
        /// <summary>Sets the bytes (a copy of b) and puts the read position at the start.</summary>
        bool Init(byte[] b);
    }
}
