// Replacement of the EvvaVex library under test: the byte streams that DICOM data object streams read and write.
namespace Zentevik.EvvaVex.Private.Interfaces.Utilities.IO
{
    /// <summary>A source of bytes.</summary>
    public interface IByteInputStream
    {
    }

    /// <summary>A sink of bytes.</summary>
    public interface IByteOutputStream
    {
    }
}
