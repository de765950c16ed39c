// Replacement of the EvvaVex library under test: byte streams over byte arrays. The suite only hands them,
// empty, to the DICOM data object streams, so they hold nothing more.
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

namespace Zentevik.EvvaVex.Private.Base.Utilities.IO
{
    public class ByteInputStreamByteArray : IByteInputStream
    {
    }

    public class ByteOutputStreamByteArray : IByteOutputStream
    {
    }
}
