// Replacement of the EvvaVex library under test: a data attribute that knows the transfer syntax it is encoded in.
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess
{
    /// <summary>Its TransferSyntax throws FailException before the attribute is initialised.</summary>
    public interface IDICOMDataAttribute : IConfigDICOMTransferSyntax
    {
    }
}
