// Replacement of the EvvaVex library under test: something that reads or writes DICOM in a transfer syntax set on it.
namespace Zentevik.EvvaVex.Private.Interfaces.Dicom.Access
{
    public interface IConfigDICOMTransferSyntax
    {
        IDICOMTransferSyntax TransferSyntax { get; set; }
    }
}
