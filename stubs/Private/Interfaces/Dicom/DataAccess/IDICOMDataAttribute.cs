// Replacement of the EvvaVex library under test: a data attribute that knows the transfer syntax it is encoded in.
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess
{
    public interface IDICOMDataAttribute
    {
        /// <summary>FailException before the attribute is initialised.</summary>
        IDICOMTransferSyntax TransferSyntax { get; set; }
    }
}
